/*
 * Shows a borderless message form. The constructor's tipo picks the visible buttons, Load copies
 * Mensaje into the label, and btnSi or btnNo set respuesta before closing, so a caller reads
 * respuesta after the form closes.
 */
using System;
using System.Windows.Forms;

namespace RenmeNex.Forms
{
    public partial class frmMensaje : Form
    {
        /// <summary>
        /// Read only in Load, so it must be set before the form is shown.
        /// </summary>
        internal string Mensaje = "";
        /// <summary>
        /// Stays false unless btnSi closed the form.
        /// </summary>
        internal bool respuesta = false;

        /// <summary>
        /// Constructor con tipo de mensaje 1 = un boton, 2 = dos botones si y no
        /// </summary>
        /// <param name="tipo"></param>
        public frmMensaje(int tipo)
        {
            InitializeComponent();
            // Any other tipo leaves all three buttons hidden.
            switch (tipo)
            {
                case 1:
                    this.btnOk.Visible = true;
                    break;
                case 2:
                    this.btnSi.Visible = true;
                    this.btnNo.Visible = true;
                    break;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnSi_Click(object sender, EventArgs e)
        {
            this.respuesta = true;
            this.Close();
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            this.respuesta = false;
            this.Close();
        }

        private void lblMensaje_Click(object sender, EventArgs e)
        {

        }

        private void frmMensaje_Load(object sender, EventArgs e)
        {
            this.lblMensaje.Text = this.Mensaje;
        }
    }
}
