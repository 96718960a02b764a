/*
 * Builds data on top of clsBaseDatos. ExistenciaData turns tblEncPedidos headers and their
 * tblRenPedidos rows into one flat list of parent and child ExistenciaNode rows. CambioSts updates
 * the STS_PED of a header, and ImprimirTicket reads a header, its tblCatClientes row and its lines
 * and feeds them to a CreaTicket. All SQL is assembled as text, with string values passed through
 * Escapa, whose quoting depends on clsBaseDatos.TipoBaseDatos. The static strings filtro and
 * tipoPedido replace the default WHERE clause of ExistenciaData when filtro is non-empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using PSComponentesNET;

namespace RenmeNex.Clases
{
    class clsFunciones
    {
        /// <summary>
        /// Obtiene los datos en un TreeNodeView.
        /// </summary>
        public List<ExistenciaNode> ExistenciaData(int caso)
        {
            // Only caso 1 fills the list, and any other value returns it empty. The capacity of 3
            // is just a starting size.
            List<ExistenciaNode> result = new List<ExistenciaNode>(3);
            int folio = 1;
            string sentencia = ""; int iFolio;
            switch (caso)
            {
                case 1:
                    iFolio = 0;
                    clsBaseDatos objBasedatos = new clsBaseDatos();
                    // With filtro empty, the query takes headers whose FEC_PED equals today as
                    // yyyyMMdd, with TIPO_PED 0, 4 or 5 and STS_PED 6, 11 or 12. Otherwise it uses
                    // "WHERE " + tipoPedido + " AND " + filtro, so both strings must then hold SQL
                    // conditions.
                    sentencia = "SELECT a.FOL_PED, a.FEC_PED, a.HORA_DOC, a.COD_CLI, b.NOM_CLI, a.NOTA, b.NOM_CLI, c.DES_STS, b.CALL_NUM, b.NUM_EXT, b.TEL1_CLI, a.CAM_PED, a.VEN_ENT, a.FOL_REF FROM tblEncPedidos as a INNER JOIN tblcatclientes as b ON a.COD_CLI = b.COD_CLI INNER JOIN tblStatusDoc as c ON a.STS_PED = c.COD_STS " + (filtro.Length == 0 ? "WHERE TIPO_PED In (0,4,5) AND FEC_PED='" + System.DateTime.Now.ToString("yyyyMMdd") + "' AND STS_PED IN(6, 11, 12)" : "WHERE " + tipoPedido + " AND " + filtro) + " order by FOL_PED;";
                    DataTable pedidos = objBasedatos.datatableBD(sentencia);
                    foreach (DataRow myReader in pedidos.Rows)
                    {
                        // Ids run on one counter across headers and lines. A header with Id 1 and
                        // two lines gives the lines Ids 2 and 3 with ParentId 1, and the next
                        // header gets Id 4.
                        iFolio = folio;
                        // Fecha keeps the first 10 characters of the FEC_PED text, which must be
                        // at least that long. Cambio is CAM_PED in the current culture's currency
                        // format. Repartidor costs one extra query per header and is "" when
                        // VEN_ENT is empty or no tblvendedores row matches.
                        result.Add(new ExistenciaNode()
                        {
                            Id = iFolio,
                            ParentId = -1,
                            Folio = myReader["FOL_PED"].ToString(),
                            Fecha = myReader["FEC_PED"].ToString().Substring(0, 10),
                            Hora = myReader["HORA_DOC"].ToString(),
                            Nombre = myReader["NOM_CLI"].ToString(),
                            Nota = myReader["NOTA"].ToString(),
                            Estatus = myReader["DES_STS"].ToString(),
                            Cliente = myReader["COD_CLI"].ToString(),
                            Direccion = myReader["CALL_NUM"].ToString() + " " + myReader["NUM_EXT"].ToString() + " (" + myReader["TEL1_CLI"].ToString() + ")",
                            Cambio = Convert.ToDecimal(myReader["CAM_PED"].ToString()).ToString("c"),
                            Repartidor = myReader["VEN_ENT"].ToString().Length > 0 ? objBasedatos.stringValor("SELECT NOM_VEN FROM tblvendedores WHERE COD_VEN='" + Escapa(myReader["VEN_ENT"].ToString()) + "'") : "",
                            Ref_Pago = myReader["FOL_REF"].ToString()
                        });
                        // Runs one query per header for its lines. The child nodes reuse fields
                        // for other columns: Folio gets CAN_BACK, Fecha gets COD_UND, Cliente gets
                        // COD1_ART and Nombre gets DES1_ART.
                        DataTable renglones = objBasedatos.datatableBD("select a.CAN_BACK, a.COD_UND, a.COD1_ART, b.DES1_ART FROM tblRenPedidos as a INNER JOIN tblCatArticulos as b ON a.COD1_ART = b.COD1_ART WHERE a.FOL_PED = '" + Escapa(myReader["FOL_PED"].ToString()) + "';");
                        foreach (DataRow myReader2 in renglones.Rows)
                        {
                            folio++;
                            result.Add(new ExistenciaNode()
                            {
                                Id = folio,
                                ParentId = iFolio,
                                Folio = myReader2["CAN_BACK"].ToString(),
                                Fecha = myReader2["COD_UND"].ToString(),
                                Cliente = myReader2["COD1_ART"].ToString(),
                                Nombre = myReader2["DES1_ART"].ToString()
                            });
                        }
                        // Moves past the last line Id so the next header gets an unused one.
                        folio++;
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Returns a new list of the same three fixed texts on each call.
        /// </summary>
        public List<RadCheckedListDataItem> Filtros()
        {
            List<RadCheckedListDataItem> listado = new List<RadCheckedListDataItem>();
            listado.Add(new RadCheckedListDataItem() { Text = "APLICADO" });
            listado.Add(new RadCheckedListDataItem() { Text = "CANCELADO" });
            listado.Add(new RadCheckedListDataItem() { Text = "PENDIENTE" });
            return listado;
        }

        public bool CambioSts(string sts, string folio, string VEN_ENT)
        {
            clsBaseDatos objBasedatos = new clsBaseDatos();
            bool pasa = false;
            string sentencia = "";
            // Only sts "12", "2", "13" and "11" build an UPDATE, and only "12" also stores
            // VEN_ENT; sts goes into the statement unquoted. Any other sts leaves sentencia empty,
            // so ejecuta returns false without running a query.
            switch (sts)
            {
                case "12":
                    sentencia = "UPDATE tblEncPedidos SET STS_PED=" + sts + ", VEN_ENT='" + Escapa(VEN_ENT) + "' WHERE FOL_PED='" + Escapa(folio) + "';";
                    break;
                case "2":
                case "13":
                case "11":
                    sentencia = "UPDATE tblEncPedidos SET STS_PED=" + sts + " WHERE FOL_PED='" + Escapa(folio) + "';";
                    break;
            }
            pasa = objBasedatos.ejecuta(sentencia);
            // Passes the statement or error text from clsBaseDatos on to the caller.
            mensaje = objBasedatos.mensaje;
            return pasa;
        }

        /// <summary>
        /// Copy of clsBaseDatos.mensaje after the last CambioSts call.
        /// </summary>
        internal string mensaje = "";

        public clsFunciones()
        {
        }


        /// <summary>
        /// Static and shared. When filtro is non-empty, ExistenciaData uses tipoPedido and filtro
        /// as raw WHERE conditions in place of its default.
        /// </summary>
        internal static string filtro = "";
        internal static string tipoPedido = "";

        /// <summary>
        /// Prepares a value for a single-quoted SQL literal. Null gives "", backslashes are doubled
        /// on every back end except MSSQL, and single quotes are doubled on all of them. Example
        /// under MySQL: a'b\c becomes a''b\\c.
        /// </summary>
        private static string Escapa(string valor)
        {
            if (valor == null)
                return "";
            if (clsBaseDatos.TipoBaseDatos != "MSSQL")
                valor = valor.Replace("\\", "\\\\");
            return valor.Replace("'", "''");
        }

        /// <summary>
        /// Reads the header, its tblCatClientes row and its lines by folio, then calls the
        /// CreaTicket methods in print order, ending with CortaTicket.
        /// </summary>
        public void ImprimirTicket(string folio, string impresora)
        {
            clsBaseDatos objBasedatos = new clsBaseDatos();
            CreaTicket objTicket = new CreaTicket();
            objTicket.impresora = impresora;
            DataTable encabezado = objBasedatos.datatableBD("SELECT FEC_PED, HORA_DOC, STS_PED, COD_CLI, TOT_PED, NOTA, CAM_PED FROM tblEncPedidos WHERE FOL_PED = '" + Escapa(folio) + "';");
            string fecha = "";
            string hora = "";
            string clave = "";
            string cliente = "";
            string telefono = "";
            string direccion = "";
            string colonia = "";
            string articulo = "";
            string total = "";
            string nota = "";
            string cambio = "";
            foreach (DataRow myReader in encabezado.Rows)
            {
                fecha = myReader["FEC_PED"].ToString();
                hora = myReader["HORA_DOC"].ToString();
                clave = myReader["COD_CLI"].ToString();
                total = myReader["TOT_PED"].ToString();
                nota = myReader["NOTA"].ToString();
                cambio = myReader["CAM_PED"].ToString();
            }
            DataTable clientes = objBasedatos.datatableBD("SELECT * FROM tblCatClientes WHERE COD_CLI = '" + Escapa(clave) + "';");
            foreach (DataRow reader in clientes.Rows)
            {
                cliente = reader["NOM_CLI"].ToString();
                telefono = reader["TEL1_CLI"].ToString();
                // NUM_INT and its leading space are added only when NUM_INT is non-empty.
                direccion = "Dir " + reader["Call_NUM"].ToString() + " # " + reader["NUM_EXT"].ToString() + (reader["NUM_INT"].ToString().Length > 0 ? " " + reader["NUM_INT"].ToString() : "");
                colonia = "Col " + reader["COL_CLI"].ToString() + " CP " + reader["COP_CLI"].ToString();
            }
            objTicket.TextoIzquierda("Folio: " + folio);
            objTicket.TextoExtremos("Fecha: " + fecha, "Hora: " + hora);
            objTicket.TextoIzquierda("Cliente: " + clave);
            objTicket.TextoIzquierda(cliente);
            objTicket.TextoIzquierda("Telefono: " + telefono);
            objTicket.TextoIzquierda(direccion);
            objTicket.TextoIzquierda(colonia);
            objTicket.TextoIzquierda("Articulo        Can    Uni       P.Unit.");
            objTicket.LineasGuion();
            DataTable renglones = objBasedatos.datatableBD("SELECT * FROM tblrenpedidos WHERE FOL_PED = '" + Escapa(folio) + "';");
            foreach (DataRow reader in renglones.Rows)
            {
                // Runs one description lookup per line, which gives "" when no article matches.
                // The description is cut to 40 characters and printed on its own line after the
                // AgregaArticulo call.
                articulo = objBasedatos.stringValor("SELECT DES1_ART FROM tblcatarticulos WHERE COD1_ART = '" + Escapa(reader["COD1_ART"].ToString()) + "';");
                objTicket.AgregaArticulo(reader["COD1_ART"].ToString(), Convert.ToDouble(reader["CAN_BACK"].ToString()), reader["COD_UND"].ToString(), Convert.ToDouble(reader["PCIO_UNI"].ToString()));
                if (articulo.Length > 40)
                    articulo = articulo.Substring(0, 40);
                objTicket.TextoIzquierda(articulo);
            }
            objTicket.LineasGuion();
            objTicket.AgregaTotales("TOTAL A PAGAR", Convert.ToDouble(total));
            // SU PAGO is derived as total plus change: TOT_PED 150 and CAM_PED 50 print 200.
            objTicket.AgregaTotales("SU PAGO", Convert.ToDouble(total) + Convert.ToDouble(cambio));
            objTicket.AgregaTotales("CAMBIO", Convert.ToDouble(cambio));
            // The asterisk line and note are printed only when NOTA is non-empty.
            if (nota.Length > 0)
            {
                objTicket.LineasAsterisco();
                objTicket.TextoNotas("Nota: " + nota);
            }
            objTicket.CortaTicket();

        }
    }
}
