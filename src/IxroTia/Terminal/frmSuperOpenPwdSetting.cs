using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using ADODAL;
using gFunction;

namespace IxroTia.Terminal
{
    public partial class frmSuperOpenPwdSetting : Form
    {
        private ADOFactory dal = new ADOFactory();
        private int _xTerminalNum;

        public frmSuperOpenPwdSetting()
        {
            InitializeComponent();
        }

        public int xTerminalNum
        {
            set { _xTerminalNum = value; }
        }

        private void frmSuperOpenPwdSetting_Load(object sender, EventArgs e)
        {
            ucCommTrans1.IsNormalFunction = false;
            Text = Text + "(" + _xTerminalNum + ")";
        }

        /// <summary>
        /// Sends the password digits as ASCII bytes with command 0x11; the Encoder copies DataBuff
        /// into the frame unchanged. The reply is checked as frmTerminalExpand checks its commands:
        /// only 0x05 0x33 is success.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Only digits pass, and the box caps input at six characters. The same trimmed text is
            // encoded below, so the device never sees surrounding spaces.
            if (!Match.IsUnsign(txtPwd.Text.Trim()))
            {
                MessageBox.Show("超级密码只能由数字组成！", "超级密码设置", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            byte[] DataBuff = Encoding.ASCII.GetBytes(txtPwd.Text.Trim());
            byte[] Data = null;

            Cursor.Current = Cursors.WaitCursor;
            // If no terminal row exists, Data stays null and the user gets the
            // communication-failure message.
            DataSet ds = dal.GetDataSet("Select * from sTerminal Where TerminalNum = @p0", _xTerminalNum);
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataRow dr = ds.Tables[0].Rows[0];
                string TcpComID = dr["tComID"].ToString();
                // tComID holds either an IP address for network transfer or a serial port number;
                // any other text makes Convert.ToInt32 throw.
                if (Match.IsValidIP(TcpComID))
                {
                    // Used only when PortNum is empty.
                    int PortNum = 20001;
                    if (dr["PortNum"].ToString().Length > 0)
                        PortNum = Convert.ToInt32(dr["PortNum"]);
                    Data = ucCommTrans1.NetTransDecode(_xTerminalNum, TcpComID, 0x11, 0, DataBuff, PortNum);
                }
                else
                {
                    Data = ucCommTrans1.ComTransDecode(_xTerminalNum, Convert.ToInt32(TcpComID), dr["BaudRate"].ToString(), 0x11, 0, DataBuff, 3);
                }
            }
            ds.Dispose();
            Cursor.Current = Cursors.Default;

            // A reply of any length other than two bytes is reported as malformed rather than as a
            // refusal.
            if (Data == null)
            {
                MessageBox.Show("设置超级密码：通讯失败！", "超级密码设置", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (Data.Length != 2)
            {
                MessageBox.Show("设置超级密码：返回信息有误！", "超级密码设置", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if ((Data[0] == 0x05) && (Data[1] == 0x33))
            {
                MessageBox.Show("设置超级密码：成功！", "超级密码设置", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("设置超级密码：失败！", "超级密码设置", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
