/*
 * Finds network devices with two UDP broadcast scans, lists them in the grid, and lets the user
 * re-address, reset or configure a listed device. SearchNode clears the grid and sends 'X'; each
 * device that answers is passed to ToTable, which runs a short text request-reply session with it
 * through SocketTrans. SearchNetNode then sends 'Z' and decodes fixed-layout binary replies
 * straight into new rows, so every scan calls SearchNode first and SearchNetNode second. The
 * button handlers send command sequences, update tComID in sTerminal when an address changes, and
 * rescan. A confirmed row is exposed to the caller through CurrDevice.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using ADODAL;
using System.Runtime.InteropServices;
namespace IxroTia.Terminal
{
    public partial class frmNetDeviceList7878 : Form
    {
        /// <summary>
        /// Blocks the calling thread, which here is the UI thread, so the form does not repaint
        /// while it waits.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern void Sleep(int dwMilliseconds);

        /// <summary>
        /// Selected device as "terminal numbers,IP,port,server port". It is set only by btnOk_Click
        /// or by a double-click in picker mode.
        /// </summary>
        private string _CurrDevice = "";
        /// <summary>
        /// Data access used to read and rewrite sTerminal rows whose tComID holds a device IP.
        /// </summary>
        private ADODAL.ADOFactory dal = new ADODAL.ADOFactory();
        public frmNetDeviceList7878()
        {
            InitializeComponent();
        }
        public string CurrDevice
        {
            get { return _CurrDevice; }
        }
       
        /// <summary>
        /// Sends one 'X' datagram to xIP on port 65535 and adds a row for each reply. The receive
        /// timeout is 10 ms, so ReceiveFrom throws once the replies stop. The empty catch treats
        /// that as the normal end of the scan and returns with no message.
        /// </summary>
        private void SearchNode(string xIP)
        {
            // The grid is cleared only here, so SearchNetNode must run after this method or the
            // two scans' rows would pile up.
            dgData.Rows.Clear(); 
            // Both buttons act on the current row, so they are hidden until dgData_MouseDown shows
            // them again.
            btnChangeIP.Visible = false;
            btnConfig.Visible = false; 

            Socket UdpServer = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            try
            {
                IPAddress BroadcastIP = IPAddress.Parse(xIP);
                // Broadcast has to be enabled before SendTo will accept an address such as
                // 255.255.255.255.
                UdpServer.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 255);
                UdpServer.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 10);
                 
                IPEndPoint BroadCastEndPoint = new IPEndPoint(BroadcastIP, 65535);
                // This variable is passed by ref to ReceiveFrom, so after each receive it holds
                // the sender of that reply, not the broadcast target.
                EndPoint LocalEndPoint = BroadCastEndPoint;
                Byte[] SendBuff = new Byte[1];
                SendBuff[0] = Convert.ToByte('X');
                UdpServer.SendTo(SendBuff, 0, SendBuff.Length, SocketFlags.None, LocalEndPoint); 
                // Reads at most 255 replies. A reply of zero length also ends the loop.
                for (short i = 0; i < 255; i++)
                {
                    byte[] ReadBuff = new byte[255];
                    int recCount = UdpServer.ReceiveFrom(ReadBuff, ReadBuff.Length, SocketFlags.None, ref LocalEndPoint);
                    if (recCount <= 0) { break; }
                    else
                    {
                        // The sender's address is read back from the text form of its serialized
                        // bytes, which looks like "...{b0,b1,...}".
                        SocketAddress soc = LocalEndPoint.Serialize();
                        string SocString = soc.ToString();
                        string[] SocArray;

                        SocArray = SocString.Split('{');
                        string[] SocArray2 = SocArray[1].Split(',');
                        // For a 16-value list, Len - 12 = 4, so values 4 to 7 are joined as a
                        // dotted address. Shorter lists fall back to the first four values.
                        int Len = SocArray2.Length;
                        string DeviceIP = "";
                        if (Len >= 12)
                        {
                            DeviceIP = string.Format("{0}.{1}.{2}.{3}", SocArray2[Len - 12], SocArray2[Len - 11], SocArray2[Len - 10], SocArray2[Len - 9]);
                        }
                        else
                        {
                            DeviceIP = string.Format("{0}.{1}.{2}.{3}", SocArray2[0], SocArray2[1], SocArray2[2], SocArray2[3]);
                        }

                        string RecString = System.Text.Encoding.ASCII.GetString(ReadBuff, 0, recCount);
                        // The reply is text split on '/'. The first piece, minus its first
                        // character, becomes the MAC shown in the grid.
                        string[] CountText = RecString.Split('/');
                        string xMac = CountText[0].Substring(1);

                        ToTable(DeviceIP, xMac);
                    }
                }
                UdpServer.Shutdown(SocketShutdown.Both);
            }
            catch
            { }
            finally
            {
                UdpServer.Close();
            }
        }
        /// <summary>
        /// Adds a row for a device found by SearchNode, then fills it by querying the device
        /// through SocketTrans. A pair of IP and MAC that is already listed is skipped.
        /// </summary>
        private void ToTable(string xIP, string xMac)
        {
            foreach (DataGridViewRow rr in dgData.Rows)
            {
                // Rows with the same IP but a different MAC are still added, because both cells
                // must match to skip.
                if (rr.Cells["xIP"].Value.ToString().Equals(xIP) && rr.Cells["xMac"].Value.ToString().Equals(xMac)) return;
            }

            int index = dgData.Rows.Add();
            DataGridViewRow dr = dgData.Rows[index];
            dr.Cells["xIP"].Value = xIP;
            dr.Cells["xMac"].Value = xMac;
            dr.Cells["xDeviceType"].Value = "SCE3211";
            dr.Cells["xTerminalNum"].Value = "";
                 
            // Placeholders stay in the row if the device does not answer the login below. The row
            // is already added at that point.
            dr.Cells["xGateWay"].Value = "0.0.0.0";
            dr.Cells["xSubNet"].Value = "0.0.0.0";
            dr.Cells["xPort"].Value = "0";
            dr.Cells["xDesIP"].Value = "0.0.0.0";
            dr.Cells["xDesPort"].Value = "0";

            byte[] SendBuff = null;
            byte[] RecBuff = new byte[255];

            // Every session opens with "L". A reply that starts with 'A' means the device accepted
            // it, and the following G commands depend on that.
            SendBuff = System.Text.Encoding.ASCII.GetBytes("L");
            int recCount = SocketTrans(xIP, 65535, SendBuff, 50, ref RecBuff, ref xIP);
            if (recCount <= 0)
            {
                // A device that does not answer keeps its row with the placeholder values, and no
                // message is shown.
                return;
            }
            string sRet = System.Text.Encoding.ASCII.GetString(RecBuff, 0, recCount);
            if (!sRet.StartsWith("A"))
            {
                // The 'F' and 'D' characters in the reply are replaced by readable error texts, so
                // the raw reply text appears in the message box.
                MessageBox.Show(sRet.Replace("F", "网络设备内部故障！").Replace("D", "登录密码不正确！"), "获取设备参数",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Each query reply has the form "A<value>". The leading 'A' is dropped and the value
            // goes into its cell. Any other reply leaves the placeholder in place.
            SendBuff = System.Text.Encoding.ASCII.GetBytes("GGI");
            recCount = SocketTrans(xIP, 65535, SendBuff, 50, ref RecBuff, ref xIP);
            sRet = System.Text.Encoding.ASCII.GetString(RecBuff, 0, recCount);
            if (sRet.StartsWith("A")) { dr.Cells["xGateWay"].Value = sRet.Substring(1); }

            SendBuff = System.Text.Encoding.ASCII.GetBytes("GNM");
            recCount = SocketTrans(xIP, 65535, SendBuff, 50, ref RecBuff, ref xIP);
            sRet = System.Text.Encoding.ASCII.GetString(RecBuff, 0, recCount);
            if (sRet.StartsWith("A")) { dr.Cells["xSubNet"].Value = sRet.Substring(1); }

            SendBuff = System.Text.Encoding.ASCII.GetBytes("GPN");
            recCount = SocketTrans(xIP, 65535, SendBuff, 50, ref RecBuff, ref xIP);
            sRet = System.Text.Encoding.ASCII.GetString(RecBuff, 0, recCount);
            if (sRet.StartsWith("A")) { dr.Cells["xPort"].Value = sRet.Substring(1); }

            SendBuff = System.Text.Encoding.ASCII.GetBytes("GDI");
            recCount = SocketTrans(xIP, 65535, SendBuff, 50, ref RecBuff, ref xIP);
            sRet = System.Text.Encoding.ASCII.GetString(RecBuff, 0, recCount);
            if (sRet.StartsWith("A")) { dr.Cells["xDesIP"].Value = sRet.Substring(1); }

            SendBuff = System.Text.Encoding.ASCII.GetBytes("GDP");
            recCount = SocketTrans(xIP, 65535, SendBuff, 50, ref RecBuff, ref xIP);
            sRet = System.Text.Encoding.ASCII.GetString(RecBuff, 0, recCount);
            if (sRet.StartsWith("A")) { dr.Cells["xDesPort"].Value = sRet.Substring(1); }
             
            // "E" closes the session. Its reply is not checked.
            SendBuff = System.Text.Encoding.ASCII.GetBytes("E");
            recCount = SocketTrans(xIP, 65535, SendBuff, 50, ref RecBuff, ref xIP);
            dr.Cells["xTerminalNum"].Value = "";
            // Collects the terminal numbers whose tComID equals this device's IP. Quotes are
            // doubled before the value goes into the SQL text.
            string sSQL = "Select * from sTerminal Where tComID = '" + xIP.Replace("'", "''") + "'"; 
            string sTerminals = "";
            DataTable dt = dal.GetDataSet(sSQL).Tables[0];
            for (int iRow = 0; iRow < dt.Rows.Count; iRow++)
            {
                sTerminals = sTerminals + dt.Rows[iRow]["TerminalNum"] + "，";
            }
            // The joined list ends with a full-width comma, which is trimmed off. For example,
            // terminals 3 and 7 give "3，7，" and then "3，7".
            if (sTerminals.Length > 0)
            {
                sTerminals = sTerminals.Substring(0, sTerminals.Length - 1);
                dr.Cells["xTerminalNum"].Value = sTerminals;
            }
            dt.Dispose();
            dgData.ClearSelection();
            // Odd rows get the Control background for alternating row colours. The rows start at
            // index 0.
            if (index % 2 == 1) dgData.Rows[index].DefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
        }
        private void frmNetDeviceList7878_Load(object sender, EventArgs e)
        {
            
        }
         
        /// <summary>
        /// Resets the selected device by running one session: login "L", then "I", then "SPN1001",
        /// "SBR3" and "STP1". It stops at the first step that gets no reply or a reply not starting
        /// with 'A', and shows the message for that step.
        /// </summary>
        private void btnInitDevice_Click(object sender, EventArgs e)
        {
            if (dgData.SelectedRows.Count == 0)
            {
                MessageBox.Show("请选择待初始化的网络设备", "Ds Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (MessageBox.Show("确定初始化网络设备吗？", "初始化网络设备", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;

            // This uses SelectedRows, while btnChangeIP_Click and btnConfig_Click use CurrentRow.
            string DeviceIP = dgData.SelectedRows[0].Cells["xIP"].Value.ToString();

            byte[] SendBuffLogin = new byte[1];
            byte[] RecBuffLogin = new byte[255];
            SendBuffLogin[0] = Convert.ToByte('L');
            // SleepTime 50 is how long to wait between sending and reading the one reply.
            int recCount = SocketTrans(DeviceIP, 65535, SendBuffLogin, 50, ref RecBuffLogin, ref DeviceIP);
            if (recCount <= 0) { return; }
            string sRetLogin = System.Text.Encoding.ASCII.GetString(RecBuffLogin, 0, recCount);
            if (!sRetLogin.StartsWith("A"))
            {
                MessageBox.Show(sRetLogin.Replace("F", "网络设备内部故障！").Replace("D", "登录密码不正确！"),
                    "初始化网络设备",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            SendBuffLogin[0] = Convert.ToByte('I');
            recCount = SocketTrans(DeviceIP, 65535, SendBuffLogin, 50, ref RecBuffLogin, ref DeviceIP);
            if (recCount <= 0)
            {
                MessageBox.Show("初始化网络设备失败！", "初始化网络设备", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            sRetLogin = System.Text.Encoding.ASCII.GetString(RecBuffLogin, 0, recCount);
            if (!sRetLogin.StartsWith("A"))
            {
                MessageBox.Show(sRetLogin.Replace("F", "网络设备内部故障！").Replace("D", "登录密码不正确！"),
                    "初始化网络设备",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            SendBuffLogin = System.Text.Encoding.ASCII.GetBytes("SPN1001");
            recCount = SocketTrans(DeviceIP, 65535, SendBuffLogin, 50, ref RecBuffLogin, ref DeviceIP);
            sRetLogin = System.Text.Encoding.ASCII.GetString(RecBuffLogin, 0, recCount);
            if (recCount <= 0 || !sRetLogin.StartsWith("A"))
            {
                MessageBox.Show("设置数据端口失败！", "设置网络设备", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            SendBuffLogin = System.Text.Encoding.ASCII.GetBytes("SBR3");
            recCount = SocketTrans(DeviceIP, 65535, SendBuffLogin, 50, ref RecBuffLogin, ref DeviceIP);
            sRetLogin = System.Text.Encoding.ASCII.GetString(RecBuffLogin, 0, recCount);
            if (recCount <= 0 || !sRetLogin.StartsWith("A"))
            {
                MessageBox.Show("设设置波特率失败！", "设置网络设备", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            SendBuffLogin = System.Text.Encoding.ASCII.GetBytes("STP1");
            recCount = SocketTrans(DeviceIP, 65535, SendBuffLogin, 50, ref RecBuffLogin, ref DeviceIP);
            sRetLogin = System.Text.Encoding.ASCII.GetString(RecBuffLogin, 0, recCount);
            if (recCount <= 0 || !sRetLogin.StartsWith("A"))
            {
                MessageBox.Show("设置通讯方式失败！", "设置网络设备", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            SendBuffLogin = System.Text.Encoding.ASCII.GetBytes("E");
            // The reply to "E" is ignored. The 5-second wait before rescanning gives the device
            // time to come back on the network, and the UI is frozen meanwhile.
            recCount = SocketTrans(DeviceIP, 65535, SendBuffLogin, 50, ref RecBuffLogin, ref DeviceIP);

            Sleep(5000);

            MessageBox.Show("初始化网络设备成功！", "初始化网络设备",
                 MessageBoxButtons.OK, MessageBoxIcon.Information);
            SearchNode("255.255.255.255");
            SearchNetNode("255.255.255.255");
        }
        /// <summary>
        /// Sends SendBuff to strIP on port 65535, whatever PortNum is, waits SleepTime ms, and
        /// reads a single datagram into RecBuff. Returns its length, or 0 if any step throws,
        /// including a receive that times out. DeviceIP is never changed here.
        /// </summary>
        private int SocketTrans(string strIP, int PortNum, byte[] SendBuff, int SleepTime, ref byte[] RecBuff, ref string DeviceIP)
        {
            // The wait cursor is reset at the end even when an exception occurred, because the
            // catch swallows it.
            Cursor.Current = Cursors.WaitCursor;
            int iLen = 0; 
            Socket UdpServer = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            try
            {
                IPAddress BroadcastIP = IPAddress.Parse(strIP);
                UdpServer.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 255);
                UdpServer.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 10);
                IPEndPoint BroadCastEndPoint = new IPEndPoint(BroadcastIP, 65535);
                EndPoint LocalEndPoint = BroadCastEndPoint;
 
                UdpServer.SendTo(SendBuff, 0, SendBuff.Length, SocketFlags.None, LocalEndPoint);
                Sleep(SleepTime);
                // Only the first datagram is read. A reply longer than RecBuff's 255 bytes, or a
                // second reply, is not seen by the caller.
                iLen = UdpServer.ReceiveFrom(RecBuff, RecBuff.Length, SocketFlags.None, ref LocalEndPoint); 
                UdpServer.Shutdown(SocketShutdown.Both);
            }
            catch
            {
               
            }
            finally
            {
                UdpServer.Close();
            }

            Cursor.Current = Cursors.Default;
            return iLen;
        }

        /// <summary>
        /// Gives the current row's device the IP typed into frmInputIP, using one of two protocols
        /// chosen by the xDeviceType cell. On success, sTerminal rows that pointed at the old IP
        /// are moved to the new one and the grid is rescanned.
        /// </summary>
        private void btnChangeIP_Click(object sender, EventArgs e)
        {
            if (dgData.SelectedRows == null)
            {
                MessageBox.Show("请选择待修改IP的网络设备", "Ds Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            frmInputIP frm = new frmInputIP();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                byte[] SendBuff = null;
                byte[] RecBuff = new byte[255];

                string newIP = frm.IPAddress;
                string oldIP = dgData.CurrentRow.Cells["xIP"].Value.ToString();
                // xPort is only used by the binary protocol in the else branch. For rows from
                // SearchNode it holds the value reported by "GPN", or "0" if there was none.
                int oldPort = Convert.ToInt32(dgData.CurrentRow.Cells["xPort"].Value.ToString());
                string deviceType = dgData.CurrentRow.Cells["xDeviceType"].Value.ToString();
                int recCount;
                string sRet;
                // Rows created by ToTable carry "SCE3211". Rows from SearchNetNode carry
                // "TcpDevice" and take the else branch.
                if (deviceType.Equals("SCE3211"))
                {
                    SendBuff = System.Text.Encoding.ASCII.GetBytes("L");
                    recCount = SocketTrans(oldIP, 65535, SendBuff, 50, ref RecBuff, ref oldIP);
                    if (recCount <= 0)
                    {
                        MessageBox.Show("登录网络设备失败！", "初始化网络设备", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    sRet = System.Text.Encoding.ASCII.GetString(RecBuff, 0, recCount);
                    if (!sRet.StartsWith("A"))
                    {
                        MessageBox.Show(sRet.Replace("F", "网络设备内部故障！").Replace("D", "登录密码不正确！"),
                            "初始化网络设备", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    string MAC = dgData.CurrentRow.Cells["xMac"].Value.ToString();
                    // The command is 'A', the MAC text, "//" and the new IP. It is sent to the old
                    // address, and a reply starting with 'A' confirms it.
                    SendBuff = System.Text.Encoding.ASCII.GetBytes("A" + MAC + "//" + newIP);
                    recCount = SocketTrans(oldIP, 65535, SendBuff, 50, ref RecBuff, ref newIP);
                    if (recCount <= 0)
                    {
                        MessageBox.Show("修改IP地址失败！", "DS Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    sRet = System.Text.Encoding.ASCII.GetString(RecBuff, 0, recCount);
                    if (!sRet.StartsWith("A"))
                    {
                        MessageBox.Show("修改IP地址失败！", "DS Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    SendBuff = System.Text.Encoding.ASCII.GetBytes("E");
                    // Once the change is accepted, the device is expected at the new IP, so the
                    // closing "E" goes there.
                    recCount = SocketTrans(newIP, 65535, SendBuff, 50, ref RecBuff, ref newIP);

                    Sleep(3000);

                }
                else
                {
                    string[] NewIPS = oldIP.Split('.');
                    string sSC = "LSEASON";

                    SendBuff = new byte[11];
                    for (int i = 0; i < sSC.Length; i++)
                    {
                        SendBuff[i] = Convert.ToByte(Convert.ToChar(sSC.Substring(i, 1)));
                    }
                    for (int i = 0; i < NewIPS.Length; i++)
                    {
                        SendBuff[sSC.Length + i] = Convert.ToByte(NewIPS[i]);
                    }

                    // xSocketTrans may set oldIP to the broadcast address on a retry. Later calls
                    // in this branch then go to that address, but the database update reads the
                    // grid cell, not oldIP.
                    recCount = xSocketTrans(oldIP, oldPort, SendBuff, 50, ref RecBuff, ref oldIP);
                    if (recCount <= 0)
                    {
                        MessageBox.Show("登录网络设备失败！", "DS Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    sRet = System.Text.Encoding.ASCII.GetString(RecBuff, 0, recCount);
                    if (!sRet.StartsWith("A"))
                    {
                        MessageBox.Show("登录网络设备失败！", "DS Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // One tagged write per entry in TagID, with NewIPs matched by index. Each
                    // packet is 'P', the tag byte, then the new IP's octets, so 2 + 4 = 6 bytes
                    // for a dotted IPv4 address.
                    string[] NewIPs = { newIP };
                    byte[] TagID = { 5 };
                    for (int i = 0; i < TagID.Length; i++)
                    {
                        SendBuff = new byte[2 + NewIPs[i].Split('.').Length];
                        SendBuff.Initialize();
                        SendBuff[0] = Convert.ToByte('P');
                        SendBuff[1] = TagID[i];
                        for (int j = 0; j < NewIPs[i].Split('.').Length; j++)
                        {
                            SendBuff[j + 2] = Convert.ToByte(NewIPs[i].Split('.')[j]);
                        }

                        recCount = xSocketTrans(oldIP, oldPort, SendBuff, 50, ref RecBuff, ref oldIP);
                        if (recCount <= 0)
                        {
                            MessageBox.Show(TagID[i] + "，修改配置失败！", "DS Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        sRet = System.Text.Encoding.ASCII.GetString(RecBuff, 0, recCount);
                        if (!sRet.StartsWith("A"))
                        {
                            MessageBox.Show(TagID[i] + "，修改配置失败！", "DS Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }

                    // Sent after all tagged writes succeed. Its reply is not checked.
                    SendBuff = System.Text.Encoding.ASCII.GetBytes("RSEASON");
                    recCount = xSocketTrans(oldIP, oldPort, SendBuff, 50, ref RecBuff, ref oldIP);
                }
                // The old IP is read again from the grid cell, so the rewrite matches the row's
                // address even if oldIP was changed by a retry.
                dal.UpdateRecordset("Update sTerminal Set tComID = '" + newIP.Replace("'", "''") + "' Where tComID = '" + dgData.CurrentRow.Cells["xIP"].Value.ToString().Replace("'", "''") + "'");

                MessageBox.Show("修改IP地址成功！", "DS Manager", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                SearchNode("255.255.255.255");
                SearchNetNode("255.255.255.255");
            }
        }
        /// <summary>
        /// Same request-reply exchange as SocketTrans, but it sends to PortNum and waits up to 3000
        /// ms for the reply. If that fails, it retries once by broadcast.
        /// </summary>
        private int xSocketTrans(string strIP, int PortNum, byte[] SendBuff, int SleepTime, ref byte[] RecBuff, ref string DeviceIP)
        {
            Cursor.Current = Cursors.WaitCursor;
            int iLen = 0;
            Socket UdpServer = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            try
            {
                IPAddress BroadcastIP = IPAddress.Parse(strIP);
                UdpServer.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 255);
                UdpServer.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 10);
                // Replaces the 10 ms timeout set on the line above, so the receive waits up to 3
                // seconds.
                UdpServer.ReceiveTimeout = 3000;
                IPEndPoint BroadCastEndPoint = new IPEndPoint(BroadcastIP, PortNum);
                EndPoint LocalEndPoint = BroadCastEndPoint;

                UdpServer.SendTo(SendBuff, 0, SendBuff.Length, SocketFlags.None, LocalEndPoint);
                Sleep(SleepTime);

                iLen = UdpServer.ReceiveFrom(RecBuff, RecBuff.Length, SocketFlags.None, ref LocalEndPoint); 
                UdpServer.Shutdown(SocketShutdown.Both);
            }
            catch
            {
                // On the first failure the caller's DeviceIP (a ref parameter) is set to broadcast
                // and the whole exchange is repeated. On the second failure DeviceIP already
                // equals broadcast, so the method falls through and returns 0.
                if (DeviceIP!="255.255.255.255")
                {
                    DeviceIP="255.255.255.255";
                    // The return value is computed before the finally block runs, so this socket
                    // stays open until the retry finishes. The cursor is reset by the inner call.
                    return xSocketTrans(DeviceIP, PortNum, SendBuff, SleepTime, ref RecBuff, ref DeviceIP);
                }
            }
            finally
            {
                UdpServer.Close();
            }

            Cursor.Current = Cursors.Default;
            return iLen;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (dgData.CurrentRow == null)
            {
                MessageBox.Show("请选择设备", "Ds Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            _CurrDevice = dgData.CurrentRow.Cells["xTerminalNum"].Value.ToString() + "," + 
                          dgData.CurrentRow.Cells["xIP"].Value.ToString() + "," +   
                          dgData.CurrentRow.Cells["xPort"].Value.ToString() + "," + 
                          dgData.CurrentRow.Cells["xDesPort"].Value.ToString(); 

            // Callers read CurrDevice after the form is closed. It stays "" if no row was
            // confirmed.
            this.Close();
        }
        /// <summary>
        /// Full rescan over the limited broadcast address: the text scan first, because it clears
        /// the grid, then the binary scan.
        /// </summary>
        private void btnSearchNode_Click(object sender, EventArgs e)
        {
            SearchNode("255.255.255.255");
            SearchNetNode("255.255.255.255");
        }
        /// <summary>
        /// Opens the configuration dialog that matches the row's device type, passing it the grid
        /// row. The grid is rescanned only if the dialog returns OK.
        /// </summary>
        private void btnConfig_Click(object sender, EventArgs e)
        {
            if (dgData.CurrentRow == null) return;


            if (dgData.CurrentRow.Cells["xDeviceType"].Value.ToString().StartsWith("SCE3211"))
            {
                frmNetDeviceConfig7878 frm = new frmNetDeviceConfig7878();
                frm.CurrRow = dgData.CurrentRow;
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    SearchNode("255.255.255.255");
                    SearchNetNode("255.255.255.255");
                }
            }
            else
            {
                frmNetDeviceConfig frm = new frmNetDeviceConfig();
                frm.CurrRow = dgData.CurrentRow;
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    SearchNode("255.255.255.255");
                    SearchNetNode("255.255.255.255");
                }
            }
        }

        /// <summary>
        /// The timer is enabled in the designer, so this runs once shortly after the form opens.
        /// Disabling it first stops the scan from repeating on every tick.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            SearchNode("255.255.255.255");
            SearchNetNode("255.255.255.255");   
        }

        /// <summary>
        /// When a caller has set Tag, the form works as a picker: a double-click returns the row
        /// the same way btnOk_Click does. Otherwise a double-click opens the configuration dialog.
        /// </summary>
        private void dgData_DoubleClick(object sender, EventArgs e)
        {
            if (dgData.CurrentRow == null) return;

            if (this.Tag != null)
            {
                _CurrDevice = dgData.CurrentRow.Cells["xTerminalNum"].Value.ToString() + "," +
                               dgData.CurrentRow.Cells["xIP"].Value.ToString() + "," +
                               dgData.CurrentRow.Cells["xPort"].Value.ToString() + "," +
                               dgData.CurrentRow.Cells["xDesPort"].Value.ToString();
                this.Close();
                return;
            }
            btnConfig_Click(sender, e);
        }

        /// <summary>
        /// Shows the two buttons that need a current row. Every rescan hides them again.
        /// </summary>
        private void dgData_MouseDown(object sender, MouseEventArgs e)
        {
            if (dgData.CurrentRow == null) return;

            btnChangeIP.Visible = true;
            btnConfig.Visible = true;

        } 
        /// <summary>
        /// Sends one 'Z' datagram to xIP on port 65535 and decodes each binary reply into a row of
        /// type "TcpDevice". It does not clear the grid, so it adds to what SearchNode left.
        /// </summary>
        private void SearchNetNode(string xIP)
        {
            Socket UdpServer = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            try
            {
                IPAddress BroadcastIP = IPAddress.Parse(xIP);
                UdpServer.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 255);
                UdpServer.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 10);

                IPEndPoint BroadCastEndPoint = new IPEndPoint(BroadcastIP, 65535);
                EndPoint LocalEndPoint = BroadCastEndPoint;
                Byte[] SendBuff = new Byte[1];
                SendBuff[0] = Convert.ToByte('Z');
                UdpServer.SendTo(SendBuff, 0, SendBuff.Length, SocketFlags.None, LocalEndPoint);
                for (short i = 0; i < 255; i++)
                {
                    byte[] RecBuff = new byte[255];
                    int recCount = UdpServer.ReceiveFrom(RecBuff, RecBuff.Length, SocketFlags.None, ref LocalEndPoint);

                    // A reply shorter than 30 bytes, or whose second byte is not 42, ends the scan
                    // instead of being skipped. Any later replies are not read.
                    if (recCount <30 || RecBuff[1] != 42) break;

                        // Bytes 2 to 7 are written as six dotted decimals to form the MAC text.
                        string sMAC = RecBuff[2].ToString();
                        for (int j = 3; j < 8; j++)
                        {
                            sMAC = sMAC + "." + RecBuff[j].ToString();
                        }
                        // Two-byte values are big-endian. For example, bytes 0x03 and 0xE9 give (3
                        // << 8) + 233 = 1001.
                        string sSelfPort = Convert.ToString((RecBuff[8] << 8) + RecBuff[9]);
                        // Four-byte dotted addresses follow in order: own IP in bytes 10–13,
                        // gateway in 14–17, mask in 18–21 and server IP in 22–25.
                        string sSelfIP = RecBuff[10].ToString();
                        for (int j = 11; j < 14; j++)
                        {
                            sSelfIP = sSelfIP + "." + RecBuff[j].ToString();
                        }
                        string sGateWay = RecBuff[14].ToString();
                        for (int j = 15; j < 18; j++)
                        {
                            sGateWay = sGateWay + "." + RecBuff[j].ToString();
                        }
                        string sNetMask = RecBuff[18].ToString();
                        for (int j = 19; j < 22; j++)
                        {
                            sNetMask = sNetMask + "." + RecBuff[j].ToString();
                        }
                        string sDesIP = RecBuff[22].ToString();  
                        for (int j = 23; j < 26; j++)
                        {
                            sDesIP = sDesIP + "." + RecBuff[j].ToString();
                        }
                        // Bytes 26–27 give the terminal number and 28–29 the server port, both
                        // big-endian.
                        string sxTerminalNum = Convert.ToString((RecBuff[26] << 8) + RecBuff[27]);
                        string sDesPort = Convert.ToString((RecBuff[28] << 8) + RecBuff[29]);
                        // Bytes 30–33 may lie beyond a 30-byte reply. RecBuff is a new zeroed
                        // array on each pass, so those bytes then read as 0.
                        string sDesIP2 = RecBuff[30].ToString();
                        for (int j = 31; j < 34; j++)
                        {
                            sDesIP2 = sDesIP2 + "." + RecBuff[j].ToString();
                        }

                        bool bDevice = false;
                        foreach (DataGridViewRow dr in dgData.Rows)
                        {
                            // Uses the same IP-and-MAC match as ToTable to skip devices that are
                            // already listed.
                            if (dr.Cells["xIP"].Value.ToString().Equals(sSelfIP) && dr.Cells["xMac"].Value.ToString().Equals(sMAC))
                            {
                                bDevice = true;
                                break;
                            }
                        }
                        if (!bDevice)
                        {
                            int index = dgData.Rows.Add();
                            DataGridViewRow dr = dgData.Rows[index];
                            dr.Cells["xIP"].Value = sSelfIP;
                            dr.Cells["xMac"].Value = sMAC;
                            dr.Cells["xPort"].Value = sSelfPort;
                            dr.Cells["xGateWay"].Value = sGateWay;
                            dr.Cells["xSubNet"].Value = sNetMask;
                            dr.Cells["xDesIP"].Value = sDesIP;
                            dr.Cells["xDesPort"].Value = sDesPort;
                            dr.Cells["xTerminalNum"].Value = sxTerminalNum; 
                            dr.Cells["xDesIP2"].Value = sDesIP2;
                            dr.Cells["xDeviceType"].Value = "TcpDevice";


                            dgData.ClearSelection();
                            if (index % 2 == 1) dgData.Rows[index].DefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
                        }
                }
                UdpServer.Shutdown(SocketShutdown.Both);
            }
            catch
            { }
            finally
            {
                UdpServer.Close();
            }
        }

        /// <summary>
        /// Runs both scans against one user-entered address instead of the limited broadcast
        /// address. Replies come only from what that address reaches.
        /// </summary>
        private void btnSearchByIP_Click(object sender, EventArgs e)
        {
            frmInputIP frm = new frmInputIP();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                SearchNode(frm.IPAddress);
                SearchNetNode(frm.IPAddress);
            }
        }
    }
}
