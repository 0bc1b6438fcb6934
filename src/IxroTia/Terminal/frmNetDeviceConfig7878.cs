using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace IxroTia.Terminal
{
    public partial class frmNetDeviceConfig7878 : Form
    {
        private DataGridViewRow _CurrRow;

        public frmNetDeviceConfig7878()
        {
            InitializeComponent();
        }

        /// <summary>
        /// An SCE3211 row of frmNetDeviceList7878's grid; its cells hold the values that the G-queries read.
        /// </summary>
        public DataGridViewRow CurrRow
        {
            set { _CurrRow = value; }
        }

        private void frmNetDeviceConfig7878_Load(object sender, EventArgs e)
        {
            txtIP.Text = _CurrRow.Cells["xIP"].Value.ToString();
            txtGateWay.Text = _CurrRow.Cells["xGateWay"].Value.ToString();
            txtSubNet.Text = _CurrRow.Cells["xSubNet"].Value.ToString();
            txtPort.Text = _CurrRow.Cells["xPort"].Value.ToString();
            txtDesIP.Text = _CurrRow.Cells["xDesIP"].Value.ToString();
            txtDesPort.Text = _CurrRow.Cells["xDesPort"].Value.ToString();
        }

        /// <summary>
        /// Login L, then the S-commands that mirror the G-queries of the list (GGI, GNM, GPN, GDI,
        /// GDP), each stopping on no reply or a non-'A' reply, then E.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            string DeviceIP = txtIP.Text;
            byte[] RecBuff = new byte[255];

            int recCount = SocketTrans(DeviceIP, Encoding.ASCII.GetBytes("L"), ref RecBuff);
            if (recCount <= 0)
            {
                MessageBox.Show("登录网络设备失败！", "设置网络设备", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            string sRet = Encoding.ASCII.GetString(RecBuff, 0, recCount);
            if (!sRet.StartsWith("A"))
            {
                MessageBox.Show(sRet.Replace("F", "网络设备内部故障！").Replace("D", "登录密码不正确！"), "设置网络设备",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            string[] Cmds = { "SGI" + txtGateWay.Text.Trim(), "SNM" + txtSubNet.Text.Trim(), "SPN" + txtPort.Text.Trim(),
                              "SDI" + txtDesIP.Text.Trim(), "SDP" + txtDesPort.Text.Trim() };
            string[] Names = { "网关", "子网掩码", "设备端口号", "服务器IP地址", "服务器端口号" };
            for (int i = 0; i < Cmds.Length; i++)
            {
                recCount = SocketTrans(DeviceIP, Encoding.ASCII.GetBytes(Cmds[i]), ref RecBuff);
                sRet = Encoding.ASCII.GetString(RecBuff, 0, recCount);
                if (recCount <= 0 || !sRet.StartsWith("A"))
                {
                    MessageBox.Show("设置" + Names[i] + "失败！", "设置网络设备", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            SocketTrans(DeviceIP, Encoding.ASCII.GetBytes("E"), ref RecBuff);
            // As after a change of IP in the list: the device gets time to restart before the list
            // searches again.
            Thread.Sleep(3000);

            MessageBox.Show("修改通讯配置成功！", "设置网络设备", MessageBoxButtons.OK, MessageBoxIcon.Information);
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// As frmNetDeviceList7878.SocketTrans: one datagram to port 65535, 50 ms, then 10 ms for the
        /// reply. Returns the byte count, or 0 on any exception.
        /// </summary>
        private int SocketTrans(string strIP, byte[] SendBuff, ref byte[] RecBuff)
        {
            Cursor.Current = Cursors.WaitCursor;
            int iLen = 0;
            try
            {
                Socket UdpServer = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                UdpServer.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 255);
                UdpServer.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 10);
                EndPoint LocalEndPoint = new IPEndPoint(IPAddress.Parse(strIP), 65535);
                UdpServer.SendTo(SendBuff, 0, SendBuff.Length, SocketFlags.None, LocalEndPoint);
                Thread.Sleep(50);
                iLen = UdpServer.ReceiveFrom(RecBuff, RecBuff.Length, SocketFlags.None, ref LocalEndPoint);
                UdpServer.Close();
            }
            catch
            {
            }
            Cursor.Current = Cursors.Default;
            return iLen;
        }
    }
}
