using System;
using System.Data;
using System.Windows.Forms;
using ADODAL;

namespace IxroTia.Terminal
{
    public partial class frmTerminalAdvance : Form
    {
        private ADOFactory dal = new ADOFactory();
        private int _TerminalNum;

        public frmTerminalAdvance()
        {
            InitializeComponent();
        }

        public int TerminalNum
        {
            set { _TerminalNum = value; }
        }

        /// <summary>
        /// BaudRate holds the serial setting as "baud,parity,data bits,stop bits", e.g. "9600,n,8,1";
        /// each part goes to its own box.
        /// </summary>
        private void frmTerminalAdvance_Load(object sender, EventArgs e)
        {
            Text = Text + "(" + _TerminalNum + ")";
            ComboBox[] cmbs = { cmbBaudRate, cmbParity, cmbDataBits, cmbStopBits };
            string[] Setting = "9600,n,8,1".Split(',');
            DataSet ds = dal.GetDataSet("Select BaudRate from sTerminal Where TerminalNum = @p0", _TerminalNum);
            string[] Saved = ds.Tables[0].Rows.Count > 0 ? ds.Tables[0].Rows[0]["BaudRate"].ToString().Split(',') : Setting;
            ds.Dispose();
            // A part missing from a box's list keeps the default of "9600,n,8,1".
            for (int i = 0; i < cmbs.Length; i++)
            {
                // The default is selected first so no box is left empty. Otherwise a stored value
                // with fewer than four parts would be saved back with empty parts.
                cmbs[i].SelectedItem = Setting[i];
                if (i < Saved.Length && cmbs[i].Items.Contains(Saved[i])) cmbs[i].SelectedItem = Saved[i];
            }
            // Role 1 sees the settings but cannot save them.
            if (frmLogin.GetOperaRole() == 1)
            {
                btnSave.Visible = false;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Joined in the order Load splits it, so a saved value reads back into the same boxes.
            string BaudRate = cmbBaudRate.Text + "," + cmbParity.Text + "," + cmbDataBits.Text + "," + cmbStopBits.Text;
            // No matching row means nothing is saved and the dialog stays open.
            if (dal.ExecSQL("Update sTerminal Set BaudRate = @p0 Where TerminalNum = @p1", BaudRate, _TerminalNum) > 0)
            {
                MessageBox.Show("设置保存成功！", "保存", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show("设置未保存成功！", "保存", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
