using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ADODAL;
using gFunction;

namespace IxroTia.Terminal
{
    public partial class frmNetDeviceConfig : Form
    {
        private ADOFactory dal = new ADOFactory();
        private DataGridViewRow _CurrRow;

        public frmNetDeviceConfig()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A TcpDevice row of frmNetDeviceList7878's grid (the fields of its 'Z' reply).
        /// </summary>
        public DataGridViewRow CurrRow
        {
            set { _CurrRow = value; }
        }

        private void frmNetDeviceConfig_Load(object sender, EventArgs e)
        {
            txtIP.Text = _CurrRow.Cells["xIP"].Value.ToString();
            txtMac.Text = _CurrRow.Cells["xMac"].Value.ToString();
            txtPort.Text = _CurrRow.Cells["xPort"].Value.ToString();
            txtGateWay.Text = _CurrRow.Cells["xGateWay"].Value.ToString();
            txtSubNet.Text = _CurrRow.Cells["xSubNet"].Value.ToString();
            txtDesIP.Text = _CurrRow.Cells["xDesIP"].Value.ToString();
            txtDesIP2.Text = _CurrRow.Cells["xDesIP2"].Value.ToString();
            txtDesPort.Text = _CurrRow.Cells["xDesPort"].Value.ToString();
            txtTerminalNum.Text = _CurrRow.Cells["xTerminalNum"].Value.ToString();
        }

        /// <summary>
        /// The byte commands of frmNetDeviceList7878.btnChangeIP_Click: "LSEASON" plus the old IP's
        /// four octets, then 'P' + tag + value bytes, then "RSEASON". Tag 5 (the IP) is the only tag
        /// known, so the other fields are shown read-only.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            string newIP = txtIP.Text.Trim();
            if (!Match.IsValidIP(newIP))
            {
                MessageBox.Show("IP地址格式不正确！", "DS Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            string oldIP = _CurrRow.Cells["xIP"].Value.ToString();
            int oldPort = Convert.ToInt32(_CurrRow.Cells["xPort"].Value.ToString());
            // The send address; it turns into the broadcast address if the device does not answer
            // at its own.
            string DeviceIP = oldIP;
            byte[] RecBuff = new byte[255];

            byte[] SendBuff = new byte[11];
            Encoding.ASCII.GetBytes("LSEASON").CopyTo(SendBuff, 0);
            for (int i = 0; i < 4; i++)
            {
                SendBuff[7 + i] = Convert.ToByte(oldIP.Split('.')[i]);
            }
            int recCount = xSocketTrans(oldPort, SendBuff, ref RecBuff, ref DeviceIP);
            if (recCount <= 0 || !Encoding.ASCII.GetString(RecBuff, 0, recCount).StartsWith("A"))
            {
                MessageBox.Show("登录网络设备失败！", "DS Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            SendBuff = new byte[6];
            SendBuff[0] = Convert.ToByte('P');
            SendBuff[1] = 5;
            for (int i = 0; i < 4; i++)
            {
                SendBuff[2 + i] = Convert.ToByte(newIP.Split('.')[i]);
            }
            recCount = xSocketTrans(oldPort, SendBuff, ref RecBuff, ref DeviceIP);
            if (recCount <= 0 || !Encoding.ASCII.GetString(RecBuff, 0, recCount).StartsWith("A"))
            {
                MessageBox.Show("5，修改配置失败！", "DS Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Sent last; its reply is ignored.
            xSocketTrans(oldPort, Encoding.ASCII.GetBytes("RSEASON"), ref RecBuff, ref DeviceIP);

            // Terminals are linked to the device by tComID equal to its IP.
            dal.ExecSQL("Update sTerminal Set tComID = @p0 Where tComID = @p1", newIP, oldIP);

            MessageBox.Show("修改通讯配置成功！", "DS Manager", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// As frmNetDeviceList7878.xSocketTrans: one datagram to DeviceIP:PortNum, up to 50 ms + 3 s
        /// for the reply; on no reply it tries again once at 255.255.255.255 and keeps that address.
        /// </summary>
        private int xSocketTrans(int PortNum, byte[] SendBuff, ref byte[] RecBuff, ref string DeviceIP)
        {
            Cursor.Current = Cursors.WaitCursor;
            int iLen = 0;
            try
            {
                Socket UdpServer = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                UdpServer.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 255);
                UdpServer.ReceiveTimeout = 3000;
                EndPoint LocalEndPoint = new IPEndPoint(IPAddress.Parse(DeviceIP), PortNum);
                UdpServer.SendTo(SendBuff, 0, SendBuff.Length, SocketFlags.None, LocalEndPoint);
                Thread.Sleep(50);
                iLen = UdpServer.ReceiveFrom(RecBuff, RecBuff.Length, SocketFlags.None, ref LocalEndPoint);
                UdpServer.Close();
            }
            catch
            {
                if (DeviceIP != "255.255.255.255")
                {
                    DeviceIP = "255.255.255.255";
                    return xSocketTrans(PortNum, SendBuff, ref RecBuff, ref DeviceIP);
                }
            }
            Cursor.Current = Cursors.Default;
            return iLen;
        }
    }
}
