/*
 * Checks clsFunciones against seeded orders for both connection kinds. Pedidos fills statuses,
 * clients, couriers, articles, five orders and two items. Only P'1 and P2 belong to the day's
 * list: P3 is dated yesterday, P4 has status 2 and P5 has type 1. The tests then check the tree
 * from ExistenciaData, the status filter items, status changes through CambioSts, and the text
 * ImprimirTicket writes.
 */
using System;
using System.IO;
using System.Linq;
using RenmeNex.Clases;
using Xunit;

namespace RenmeNex.Tests
{
    public class FuncionesTests
    {
        /// <summary>
        /// Today's orders P'1 (courier R'1, two items, a note) and P2; P3 of yesterday, P4 in
        /// status 2 and P5 of type 1 are not among the day's orders.
        /// </summary>
        private static clsBaseDatos Pedidos(string tipo)
        {
            var bd = Bd.Usa(tipo);
            Bd.Inserta("INSERT INTO tblStatusDoc VALUES (6, 'PENDIENTE'), (11, 'EN RUTA'), (12, 'ASIGNADO'), (2, 'APLICADO')");
            // The apostrophes in the client, courier and folio values check that quoted text
            // survives both the queries and the ticket.
            Bd.Inserta("INSERT INTO tblCatClientes VALUES (@p0, @p1, '555-1234', 'Av. Juarez', '10', '', 'Centro', '44100'), ('C2', 'Ana Ruiz', '555-9876', 'Calle 5', '20', 'B', 'Norte', '44200')", "C'1", "Juan O'Neil");
            Bd.Inserta("INSERT INTO tblVendedores VALUES (@p0, 'Pedro')", "R'1");
            // A 45-character description checks that the ticket cuts item descriptions to 40
            // characters.
            Bd.Inserta("INSERT INTO tblCatArticulos VALUES ('A1', 'Leche'), ('A2', @p0)", new string('X', 45));
            Pedido("P'1", DateTime.Today, 0, 12, "C'1", "Tocar fuerte", "R'1");
            Pedido("P2", DateTime.Today, 4, 6, "C2", null, null);
            Pedido("P3", DateTime.Today.AddDays(-1), 0, 6, "C2", null, null);
            Pedido("P4", DateTime.Today, 0, 2, "C2", null, null);
            Pedido("P5", DateTime.Today, 1, 6, "C2", null, null);
            Bd.Inserta("INSERT INTO tblRenPedidos VALUES (@p0, 'A1', 2, 'PZA', 15.5), (@p0, 'A2', 1, 'KG', 149)", "P'1");
            return bd;
        }

        private static void Pedido(string folio, DateTime fecha, int tipo, int sts, string cliente, string nota, string repartidor)
        {
            // Every order gets time 10:30:00, total 180 and change 20, so the ticket's payment
            // line reads 180 + 20 = 200.
            Bd.Inserta("INSERT INTO tblEncPedidos (FOL_PED, TIPO_PED, FEC_PED, HORA_DOC, STS_PED, COD_CLI, TOT_PED, CAM_PED, NOTA, VEN_ENT) VALUES (@p0, @p1, @p2, '10:30:00', @p3, @p4, 180, 20, @p5, @p6)", folio, tipo, fecha, sts, cliente, nota, repartidor);
        }

        [Theory]
        [InlineData("DSN")]
        [InlineData("DAT")]
        public void ExistenciaData_lists_the_days_orders_with_their_items(string tipo)
        {
            Pedidos(tipo);
            var lista = new clsFunciones().ExistenciaData(1);

            // Ids run from 1 in list order. P'1 is 1, its two items are 2 and 3 with ParentId 1,
            // and P2 is 4.
            Assert.Equal(new[] { 1, 2, 3, 4 }, lista.Select(n => n.Id));
            Assert.Equal(new[] { -1, 1, 1, -1 }, lista.Select(n => n.ParentId));
            var pedido = lista[0];
            Assert.Equal("P'1", pedido.Folio);
            // The date is the first ten characters of DateTime.ToString, so its form follows the
            // current culture.
            Assert.Equal(DateTime.Today.ToString().Substring(0, 10), pedido.Fecha);
            Assert.Equal("10:30:00", pedido.Hora);
            Assert.Equal("Juan O'Neil", pedido.Nombre);
            Assert.Equal("ASIGNADO", pedido.Estatus);
            // The address reads street, number, then the phone in parentheses.
            Assert.Equal("Av. Juarez 10 (555-1234)", pedido.Direccion);
            Assert.Equal(20m.ToString("c"), pedido.Cambio);
            Assert.Equal("Pedro", pedido.Repartidor);
            // An item node puts the quantity with two decimals in Folio, the unit in Fecha, the
            // article code in Cliente and the description in Nombre.
            Assert.Equal(new[] { "2.00", "PZA", "A1", "Leche" }, new[] { lista[1].Folio, lista[1].Fecha, lista[1].Cliente, lista[1].Nombre });
            Assert.Equal("A2", lista[2].Cliente);
            Assert.Equal("P2", lista[3].Folio);
            // An order with no courier shows an empty Repartidor.
            Assert.Equal("", lista[3].Repartidor);

            Assert.Empty(new clsFunciones().ExistenciaData(2));
        }

        [Fact]
        public void ExistenciaData_lists_what_the_filter_selects()
        {
            Pedidos("DAT");
            // tipoPedido and filtro are static SQL fragments that replace the default selection;
            // with them set, only P5 (type 1, status 6) is listed.
            clsFunciones.tipoPedido = "TIPO_PED = 1";
            clsFunciones.filtro = "STS_PED = 6";
            Assert.Equal("P5", new clsFunciones().ExistenciaData(1).Single().Folio);
        }

        [Fact]
        public void Filtros_gives_the_status_filter_items()
        {
            // Filtros gives three items, in alphabetical order.
            Assert.Equal(new[] { "APLICADO", "CANCELADO", "PENDIENTE" }, new clsFunciones().Filtros().Select(filtro => filtro.Text));
        }

        [Theory]
        [InlineData("DSN")]
        [InlineData("DAT")]
        public void CambioSts_stores_the_status_and_for_12_the_courier(string tipo)
        {
            var bd = Pedidos(tipo);
            var funciones = new clsFunciones();

            // Status 12 also writes the courier into VEN_ENT.
            Assert.True(funciones.CambioSts("12", "P2", "R'2"), funciones.mensaje);
            Assert.Equal("12 R'2", bd.stringValor("SELECT CONCAT(STS_PED, ' ', VEN_ENT) FROM tblEncPedidos WHERE FOL_PED = 'P2'"));

            // Any other status keeps the stored courier and ignores the one passed in.
            Assert.True(funciones.CambioSts("11", "P'1", "R9"));
            Assert.Equal("11 R'1", bd.stringValor("SELECT CONCAT(STS_PED, ' ', VEN_ENT) FROM tblEncPedidos WHERE FOL_PED = 'P''1'"));

            // Status 7 is refused with false and the order keeps status 11.
            Assert.False(funciones.CambioSts("7", "P'1", "R9"));
            Assert.Equal("11", bd.stringValor("SELECT STS_PED FROM tblEncPedidos WHERE FOL_PED = 'P''1'"));
        }

        [Fact]
        public void ImprimirTicket_prints_the_order_and_a_note_only_when_there_is_one()
        {
            Pedidos("DAT");
            // ImprimirTicket writes to the path given as the printer, so a temporary file lets the
            // test read the ticket back.
            string impresora = Path.GetTempFileName();
            try
            {
                new clsFunciones().ImprimirTicket("P'1", impresora);
                string ticket = File.ReadAllText(impresora);
                var lineas = ticket.Split('\n');
                // The header runs folio, date and time, client code and name, phone, street and
                // number, then neighborhood and postal code. Column titles follow, then a 40-dash
                // rule; the date line is checked apart.
                Assert.Equal(new[] { "Folio: P'1", "Cliente: C'1", "Juan O'Neil", "Telefono: 555-1234", "Dir Av. Juarez # 10", "Col Centro CP 44100", "Articulo        Can    Uni       P.Unit.", new string('-', 40) },
                    lineas.Take(9).Where(l => !l.StartsWith("Fecha")));
                Assert.StartsWith("Fecha: ", lineas[1]);
                Assert.EndsWith("Hora: 10:30:00", lineas[1]);
                // Each item takes two lines. The code is padded to 16, then quantity, unit and the
                // price right-aligned so the line ends at column 40 ("15.50" ends at 40). The
                // description follows, cut from 45 to 40 characters.
                Assert.Equal(new[] { "A1              2      PZA         15.50", "Leche", "A2              1      KG         149.00", new string('X', 40), new string('-', 40) }, lineas.Skip(9).Take(5));
                // Total, payment (180 + 20 = 200) and change are right-aligned to 40; the asterisk
                // rule and the note line follow only because P'1 has a note.
                Assert.Equal(new[] { "TOTAL A PAGAR                     180.00", "SU PAGO                           200.00", "CAMBIO                             20.00", new string('*', 40), "Nota: Tocar fuerte" }, lineas.Skip(14).Take(5));
                Assert.EndsWith("\x1D\x56\x01", ticket);

                File.Delete(impresora);
                new clsFunciones().ImprimirTicket("P2", impresora);
                ticket = File.ReadAllText(impresora);
                // A non-empty interior number is appended after the street number.
                Assert.Contains("Dir Calle 5 # 20 B\n", ticket);
                Assert.DoesNotContain("Nota", ticket);
                Assert.DoesNotContain("****", ticket);
            }
            finally
            {
                // The file is deleted even when an assertion fails.
                File.Delete(impresora);
            }
        }
    }
}
