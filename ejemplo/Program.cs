/*
 * Runs the library end to end from the command line. It puts the connection string in the shared
 * clsBaseDatos.cxnBD and checks the link. It then prints the status filters and the day's orders
 * with their items, asks before assigning one order to a courier, and sends that order's ticket to
 * a printer. The connection string must be set before any clsBaseDatos or clsFunciones is created.
 */
using System;
using RenmeNex.Clases;
using RenmeNex.Forms;
using Telerik.WinControls.UI;

namespace Ejemplo
{
    /// <summary>
    /// Uses the library as a caller does: connects, lists the day's orders, assigns one to a
    /// courier after asking, and prints its ticket.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Windows Forms dialogs such as frmMensaje need a single-threaded apartment, so ShowDialog
        /// works only with this attribute on the entry method.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // All four arguments are needed; with fewer, only the usage line is printed and the
            // database is never touched.
            if (args.Length < 4)
            {
                Console.WriteLine("Uso: Ejemplo.exe \"<cadena de conexion>\" <folio> <repartidor> <impresora>");
                return;
            }
            string folio = args[1];
            string repartidor = args[2];
            string impresora = args[3];

            // cxnBD is static and shared by every instance, and the tests show the constructor
            // reads it to pick TipoBaseDatos, so it is set before the first new.
            clsBaseDatos.cxnBD = args[0];
            clsBaseDatos objBasedatos = new clsBaseDatos();
            // TestConexion answers with the strings "S" or "N", not a bool.
            if (objBasedatos.TestConexion() == "N")
            {
                // Type 1 is the notice with only an OK button.
                frmMensaje objAviso = new frmMensaje(1);
                objAviso.Mensaje = "No hay conexion con la base de datos";
                objAviso.ShowDialog();
                return;
            }

            clsFunciones objFunciones = new clsFunciones();
            foreach (RadCheckedListDataItem filtro in objFunciones.Filtros())
                Console.WriteLine("Filtro: " + filtro.Text);
            foreach (ExistenciaNode nodo in objFunciones.ExistenciaData(1))
            {
                // A ParentId of -1 marks an order header; other nodes are its items, with
                // quantity, unit, code and description in Folio, Fecha, Cliente and Nombre.
                if (nodo.ParentId == -1)
                    Console.WriteLine(nodo.Folio + "  " + nodo.Fecha + " " + nodo.Hora + "  " + nodo.Estatus + "  " + nodo.Nombre + "  " + nodo.Direccion + "  Cambio " + nodo.Cambio + "  Repartidor " + nodo.Repartidor);
                else
                    Console.WriteLine("    " + nodo.Folio + " " + nodo.Fecha + "  " + nodo.Cliente + "  " + nodo.Nombre);
            }

            // Type 2 is the yes/no dialog; respuesta is true only when Yes is pressed.
            frmMensaje objPregunta = new frmMensaje(2);
            objPregunta.Mensaje = "Asignar el pedido " + folio + " al repartidor " + repartidor + "?";
            objPregunta.ShowDialog();
            // Status 12 is the one that also stores the courier; on failure CambioSts returns
            // false and leaves the reason in mensaje.
            if (objPregunta.respuesta)
                Console.WriteLine(objFunciones.CambioSts("12", folio, repartidor) ? "Pedido " + folio + " asignado a " + repartidor : objFunciones.mensaje);

            // The ticket is printed even when the assignment was declined or failed.
            objFunciones.ImprimirTicket(folio, impresora);
            Console.WriteLine("Ticket enviado a " + impresora);
        }
    }
}
