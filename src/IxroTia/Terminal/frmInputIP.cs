/*
 * Dialog that asks for one IP address and closes with OK only when gFunction.Match.IsValidIP
 * accepts the trimmed text.
 */
using System;
using System.Windows.Forms;
using gFunction;

namespace IxroTia.Terminal
{
    public partial class frmInputIP : Form
    {
        private string _IPAddress = "";

        public frmInputIP()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The address typed, read by the caller after OK.
        /// </summary>
        public string IPAddress
        {
            get { return _IPAddress; }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // On invalid input the dialog stays open and IPAddress keeps its previous value, "" at
            // first.
            if (!Match.IsValidIP(txtIP.Text.Trim()))
            {
                MessageBox.Show("IP地址格式不正确！", "输入IP地址", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The same trimmed text that passed validation is kept.
            _IPAddress = txtIP.Text.Trim();
            this.DialogResult = DialogResult.OK;
        }
    }
}
