/*
 * Checks frmMensaje: the type given to the constructor decides which buttons show. Each button
 * click closes and disposes the form, and only Yes leaves respuesta true.
 */
using System.Windows.Forms;
using RenmeNex.Forms;
using Xunit;

namespace RenmeNex.Tests
{
    public class MensajeTests
    {
        private static frmMensaje Muestra(int tipo, string mensaje)
        {
            // Show is used instead of ShowDialog so the test keeps control and can click the
            // buttons itself.
            var forma = new frmMensaje(tipo) { Mensaje = mensaje };
            forma.Show();
            return forma;
        }

        private static void Pulsa(Form forma, string boton)
        {
            // The button is first asserted visible for this dialog type; its name is passed as the
            // failure text.
            Assert.True(forma.Controls[boton].Visible, boton);
            ((Button)forma.Controls[boton]).PerformClick();
        }

        [Fact]
        public void Yes_no_dialog_shows_the_message_and_Yes_answers_true()
        {
            var forma = Muestra(2, "Asignar el pedido?");
            Assert.Equal("Asignar el pedido?", forma.Controls["lblMensaje"].Text);
            // Type 2 hides OK, while type 1 hides Yes.
            Assert.False(forma.Controls["btnOk"].Visible);
            Pulsa(forma, "btnSi");
            Assert.True(forma.respuesta);
            Assert.True(forma.IsDisposed);
        }

        [Fact]
        public void OK_and_No_close_with_respuesta_false()
        {
            var aviso = Muestra(1, "Sin conexion");
            Assert.False(aviso.Controls["btnSi"].Visible);
            Pulsa(aviso, "btnOk");
            // OK and No both leave respuesta false, and the form is disposed either way.
            Assert.False(aviso.respuesta);
            Assert.True(aviso.IsDisposed);

            var pregunta = Muestra(2, "Asignar el pedido?");
            Pulsa(pregunta, "btnNo");
            Assert.False(pregunta.respuesta);
            Assert.True(pregunta.IsDisposed);
        }
    }
}
