/*
 * Sends one encoded command packet to a controller over TCP or a serial port and reads back one
 * reply frame bounded by 0xB7 bytes. NetTrans and ComTrans both encode through Trade.Encoder,
 * write the packet and share ReadFrame for the reply. The Decode variants then pass that frame to
 * Trade.Decoder. Every failure ends in null, with a message box only when IsNormalFunction is
 * true.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Net.Sockets;
using System.Windows.Forms;
using gFunction;

namespace CommTrans
{
    /// <summary>
    /// 控制器通讯：网口（TCP）或串口发送一个命令包，收回一个应答包
    /// </summary>
    public partial class ucCommTrans : UserControl
    {
        private bool _IsNormalFunction = true;

        public ucCommTrans()
        {
            InitializeComponent();
        }

        /// <summary>
        /// true：通讯失败时弹出提示；false：不提示
        /// </summary>
        public bool IsNormalFunction
        {
            get { return _IsNormalFunction; }
            set { _IsNormalFunction = value; }
        }

        #region 网口通讯
        /// <summary>
        /// 网口发送一个命令包，返回应答包（0xB7...0xB7），失败返回null
        /// </summary>
        public byte[] NetTrans(int TerminalNum, string IP, byte Txcode, int Snr, byte[] DataBuff, int PortNum)
        {
            try
            {
                byte[] SendBuff = new Trade().Encoder(TerminalNum, Txcode, Snr, DataBuff);
                using (TcpClient client = new TcpClient())
                {
                    // Waits at most 3000 ms for the connection; a late connect raises
                    // TimeoutException, which the catch below turns into null.
                    if (!client.ConnectAsync(IP, PortNum).Wait(3000))
                    {
                        throw new TimeoutException("连接超时！");
                    }
                    // Each blocking read then fails after 3000 ms without data, which also ends in
                    // the catch.
                    client.ReceiveTimeout = 3000;
                    NetworkStream ns = client.GetStream();
                    ns.Write(SendBuff, 0, SendBuff.Length);
                    return ReadFrame(ns.ReadByte);
                }
            }
            catch (Exception ex)
            {
                // GetBaseException unwraps the AggregateException that Wait throws when the
                // connect itself fails, so the underlying socket message is shown.
                ShowError(ex.GetBaseException().Message);
                return null;
            }
        }

        /// <summary>
        /// 网口通讯并译码，返回应答数据，失败返回null
        /// </summary>
        public byte[] NetTransDecode(int TerminalNum, string IP, byte Txcode, int Snr, byte[] DataBuff, int PortNum)
        {
            return Decode(TerminalNum, NetTrans(TerminalNum, IP, Txcode, Snr, DataBuff, PortNum));
        }
        #endregion

        #region 串口通讯
        /// <summary>
        /// 串口发送一个命令包，返回应答包，失败返回null。Setting如"9600,n,8,1"，TimeOut为秒
        /// </summary>
        public byte[] ComTrans(int TerminalNum, int ComPort, string Setting, byte Txcode, int Snr, byte[] DataBuff, int TimeOut)
        {
            try
            {
                byte[] SendBuff = new Trade().Encoder(TerminalNum, Txcode, Snr, DataBuff);
                string[] s = Setting.Split(',');
                // Setting "9600,n,8,1" gives 9600 baud and parity letter n, at index 0 of "noems",
                // which is Parity.None (o, e, m and s map to Odd, Even, Mark and Space). It also
                // gives 8 data bits and StopBits.One.
                using (SerialPort sp = new SerialPort("COM" + ComPort, Convert.ToInt32(s[0]),
                    (Parity)"noems".IndexOf(s[1].Trim().ToLower()), Convert.ToInt32(s[2]), (StopBits)Convert.ToInt32(s[3])))
                {
                    // TimeOut is in seconds and ReadTimeout takes milliseconds, so 3 becomes 3000.
                    sp.ReadTimeout = TimeOut * 1000;
                    sp.Open();
                    sp.Write(SendBuff, 0, SendBuff.Length);
                    return ReadFrame(sp.ReadByte);
                }
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 串口通讯并译码，返回应答数据，失败返回null
        /// </summary>
        public byte[] ComTransDecode(int TerminalNum, int ComPort, string Setting, byte Txcode, int Snr, byte[] DataBuff, int TimeOut)
        {
            return Decode(TerminalNum, ComTrans(TerminalNum, ComPort, Setting, Txcode, Snr, DataBuff, TimeOut));
        }
        #endregion

        /// <summary>
        /// 从首个0xB7读到结束的0xB7
        /// </summary>
        private byte[] ReadFrame(Func<int> ReadByte)
        {
            List<byte> Buff = new List<byte>();
            int b;
            // A negative value means the stream ended; a read timeout throws instead and reaches
            // the caller's catch.
            while ((b = ReadByte()) >= 0)
            {
                // Bytes before the first 0xB7 are dropped, and the next 0xB7 closes the frame: 00
                // B7 01 02 B7 yields B7 01 02 B7.
                if (Buff.Count == 0 && b != 0xb7) continue;
                Buff.Add((byte)b);
                if (b == 0xb7 && Buff.Count > 1) return Buff.ToArray();
            }
            throw new Exception("设备无应答！");
        }

        private byte[] Decode(int TerminalNum, byte[] RetBuff)
        {
            if (RetBuff == null) return null;
            byte[] Data = null;
            string Res = new Trade().Decoder(RetBuff, TerminalNum, ref Data);
            // Decoder reports failure as text starting with "Err:", and those four characters are
            // cut before the message is shown. Data is returned only when there is no such prefix.
            if (Res.StartsWith("Err:"))
            {
                ShowError(Res.Substring(4));
                return null;
            }
            return Data;
        }

        private void ShowError(string Msg)
        {
            if (_IsNormalFunction)
            {
                MessageBox.Show("通讯失败！" + Msg, "通讯", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
