// Replacement for the ticket component of the PSComponentesNET library, which no package registry
// here serves. It holds only the members that clsFunciones.ImprimirTicket calls. The ticket is 40
// columns wide; CortaTicket sends it to the printer. The printer itself is a device and is not
// rebuilt: impresora names a path that the ticket is appended to, as a receipt printer is written
// through its device file, and a plain file stands in for it.
using System.Collections.Generic;
using System.IO;

namespace PSComponentesNET
{
    public class CreaTicket
    {
        private const int Ancho = 40;
        // Paper feed before the cut, and the printer's cut command (GS V 1).
        private const string Avance = "\n\n\n\n";
        private const string Corte = "\x1D\x56\x01";

        public string impresora = "";
        private readonly List<string> lineas = new List<string>();

        /// <summary>
        /// Text from the left; longer text goes on in the next lines.
        /// </summary>
        public void TextoIzquierda(string texto)
        {
            do
            {
                lineas.Add(texto.Length > Ancho ? texto.Substring(0, Ancho) : texto);
                texto = texto.Length > Ancho ? texto.Substring(Ancho) : "";
            } while (texto.Length > 0);
        }

        /// <summary>
        /// Two texts at the two ends of one line; the left one is cut when both do not fit.
        /// </summary>
        public void TextoExtremos(string izquierda, string derecha)
        {
            int espacio = Ancho - derecha.Length - 1;
            if (izquierda.Length > espacio)
                izquierda = izquierda.Substring(0, System.Math.Max(espacio, 0));
            lineas.Add(izquierda.PadRight(Ancho - derecha.Length) + derecha);
        }

        public void TextoNotas(string texto)
        {
            TextoIzquierda(texto);
        }

        public void LineasGuion()
        {
            lineas.Add(new string('-', Ancho));
        }

        public void LineasAsterisco()
        {
            lineas.Add(new string('*', Ancho));
        }

        /// <summary>
        /// One item line under the header "Articulo        Can    Uni       P.Unit.": code from
        /// column 0, quantity from 16, unit from 23 and the unit price ending at column 40.
        /// </summary>
        public void AgregaArticulo(string articulo, double cantidad, string unidad, double precio)
        {
            lineas.Add(Columna(articulo, 16) + Columna(cantidad.ToString("0.##"), 7) + Columna(unidad, 7) + precio.ToString("0.00").PadLeft(10));
        }

        public void AgregaTotales(string texto, double total)
        {
            TextoExtremos(texto, total.ToString("0.00"));
        }

        /// <summary>
        /// Sends the ticket, the paper feed and the cut to the printer, then empties the ticket.
        /// </summary>
        public void CortaTicket()
        {
            File.AppendAllText(impresora, string.Join("\n", lineas) + Avance + Corte);
            lineas.Clear();
        }

        // Cuts the text to leave at least one blank before the next column.
        private static string Columna(string texto, int ancho)
        {
            return (texto.Length >= ancho ? texto.Substring(0, ancho - 1) : texto).PadRight(ancho);
        }
    }
}
