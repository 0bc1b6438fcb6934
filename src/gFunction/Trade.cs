/*
 * Builds request frames for a device, and checks and unpacks its reply frames. Encoder writes a
 * start marker, a direction byte, the big-endian device number, a length byte, the command byte
 * Txcode and its data. That data comes from DataBuff, from Snr, from the clock or from a database
 * row found by Snr. Encoder then appends a checksum and an end marker and escapes marker bytes
 * inside the frame. Decoder undoes the escaping, validates the frame with the same CheckSum and
 * returns the payload as hex text or an "Err:" message. String2Byte makes the BCD bytes the
 * encoder sends.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace gFunction
{
    public class Trade
    {
        /// <summary>
        /// Each Trade instance has its own factory, and Encoder uses it for the table lookups keyed
        /// by Snr.
        /// </summary>
        ADODAL.ADOFactory dal = new ADODAL.ADOFactory();

        #region 编码器

        /// <summary>
        /// 通讯协议编码
        /// </summary>
        /// <param name="DeviceNum">设备号</param>
        /// <param name="Txcode">功能码</param>
        /// <param name="Snr">操作序号</param>
        /// <param name="DataBuff">设置的字节数组</param>
        /// <returns>返回字节数组</returns>
        public byte[] Encoder(int DeviceNum, byte Txcode, int Snr, byte[] DataBuff)
        {
            // Len is both the next write index and the current frame length. Tmp starts zeroed, so
            // any position Len jumps over is sent as 0. The largest payload built here, for 0x15,
            // fills 41 of the 50 bytes before escaping.
            int Len = 0;
            byte[] Tmp = new byte[50];
            // Index 0 is the start marker and index 1 is the direction byte. Decoder's first
            // overload expects 0x02 there in replies.
            Tmp[Len++] = 0xb7;
            Tmp[Len++] = 0x01;

            // Device number, high byte first: 300 gives 0x01 0x2C. DeviceNum above 65535 makes
            // Convert.ToByte throw OverflowException.
            Tmp[Len++] = Convert.ToByte(DeviceNum >> 8);
            Tmp[Len++] = Convert.ToByte(DeviceNum % 256);
            // The byte chosen here counts Txcode plus the data bytes that the second switch writes
            // after it, which is the field Decoder checks as Len == DataLen + 8. For example, 0x22
            // gets 0x03 for Txcode and two Snr bytes, and 0x15 gets 0x21 for Txcode and a 32-byte
            // block.
            switch (Txcode)
            {
                case 0x10:
                case 0x11:
                case 0xea:
                    Tmp[Len++] = 0x11;
                    break;
                case 0x15:
                    Tmp[Len++] = 0x21;
                    break;
                case 0x12:
                case 0x14:
                case 0x18:
                case 0x1d:
                case 0x1e:
                case 0x2a:
                case 0x30:
                case 0x31:
                case 0x37:
                case 0x3a:
                case 0x3b:
                case 0x3c:
                case 0x3d:
                case 0x3e:
                case 0x43:
                case 0x60:
                case 0x62:
                case 0x72:
                case 0x74:
                case 0x75:
                case 0x94:
                case 0xb0:
                case 0xb1:
                case 0xb2:
                case 0xb3:
                case 0xc2:
                case 0xe7:
                case 0xe9:
                case 0xf2:
                    Tmp[Len++] = 0x01;	//OK
                    break;
                case 0x23:
                case 0x29:
                case 0x2c:
                case 0x2f:
                case 0x34:
                case 0x35:
                case 0x36:
                case 0x38:
                case 0x39:
                case 0x3f:
                case 0x40:
                case 0x41:
                case 0x42:
                case 0x51:
                case 0x63:
                case 0x71:
                case 0x73:
                case 0x93:
                case 0xe3:
                case 0xe4:
                case 0xe5:
                case 0xe6:
                case 0xeb:
                case 0xf1:
                    Tmp[Len++] = 0x02;
                    break;
                case 0x22:
                case 0x26:
                case 0x27:
                case 0x28:
                case 0x2b:
                case 0x2d:
                case 0x2e:
                case 0x32:
                case 0xc0:
                case 0xc1:
                case 0xc3:
                case 0xe0:
                case 0xe1:
                case 0xe2:
                case 0xe8:
                    Tmp[Len++] = 0x03;	//状态字 禁止
                    break;
                case 0x33:
                case 0xD0:
                    Tmp[Len++] = 0x04;	//状态字 锁号错误
                    break;
                case 0x19:
                case 0x24:
                case 0x25:
                    Tmp[Len++] = 0x05;
                    break;
                case 0x1f:
                    Tmp[Len++] = 0x07;
                    break;
                case 0x1c:
                    Tmp[Len++] = 0x08;
                    break;
                case 0x61:
                    Tmp[Len++] = 0x0c;
                    break;
            }
            // For a Txcode that the first switch does not list, no length byte is written, so
            // Txcode lands at index 4.
            Tmp[Len++] = Txcode;

            DataSet myset = new DataSet();
            switch (Txcode)
            {
                case 0x10:
                case 0x11:
                case 0xea://修改设备密码 // 设备设置密码 // 回写IC卡数据
                    // DataBuff is read only for these three codes, so the other codes never touch
                    // it. The length byte 0x11 matches a 16-byte DataBuff.
                    for (int I = 0; I < DataBuff.Length; I++)
                    {
                        Tmp[Len++] = DataBuff[I];
                    }
                    break;


                case 0x15://下载一个时区
                    // Snr serves as the row ID here. When no row matches, no data bytes follow
                    // Txcode.
                    myset = dal.GetDataSet("Select * from sTimeArea Where ID = " +
                        Snr.ToString());

                        if (myset.Tables[0].Rows.Count > 0)
                    {
                        DataRow dr1 = myset.Tables[0].Rows[0];
                        Tmp[Len++] = Convert.ToByte(dr1["TimeNum"]);
                        // Packs the day flags into one byte: Holiday ends in bit 7, Week7 in bit
                        // 6, down to Week1 in bit 0. With Holiday = 1, Week1 = 1 and the rest 0,
                        // the byte is 0x81. Each flag is expected to be 0 or 1.
                        int hold = Convert.ToInt32(dr1["Holiday"]);
                        for (int J = 7; J > 0; J--)
                        {
                            hold = (hold << 1) + Convert.ToInt32(dr1["Week" + J]);
                        }
                        Tmp[Len++] = Convert.ToByte(hold);
                        // Two bytes are left as zero between the flag byte and the seven time
                        // slots.
                        Len = Len + 2;
                        // There are seven slots of four BCD bytes each: start hour, start minute,
                        // end hour, end minute.
                        for (int j = 0; j < 7; j++)
                        {
                            DateTime sTime = Convert.ToDateTime(dr1["sTime" + (j + 1)]);
                            // A slot whose start and end are both 00:00 ends the list.
                            if (sTime.ToString("HH:mm").Equals("00:00"))
                            {

                                DateTime eTime = Convert.ToDateTime(dr1["eTime" + (j + 1)]);
                                if (eTime.ToString("HH:mm").Equals("00:00"))
                                {
                                    // Skips the remaining (7 - j) slots of 4 bytes, leaving them
                                    // zero. At j = 2 this skips 20 bytes, so the block is always
                                    // 28 bytes long.
                                    Len = Len + 28 - j * 4;
                                    break;
                                }
                            }
                            // String2Byte(int) sends each value as BCD, so 9:45 becomes 0x09 0x45.
                            Tmp[Len++] = String2Byte(Convert.ToDateTime(dr1["sTime" + (j + 1)]).Hour);
                            Tmp[Len++] = String2Byte(Convert.ToDateTime(dr1["sTime" + (j + 1)]).Minute);
                            Tmp[Len++] = String2Byte(Convert.ToDateTime(dr1["eTime" + (j + 1)]).Hour);
                            Tmp[Len++] = String2Byte(Convert.ToDateTime(dr1["eTime" + (j + 1)]).Minute);
                        }
                    }
                    myset.Dispose();
                    break;
                case 0x19://下载一个节假日
                    myset = dal.GetDataSet("Select * from sHoliday Where ID = " +
                        Snr.ToString());
                    if (myset.Tables[0].Rows.Count > 0)
                    {
                        DataRow dr2 = myset.Tables[0].Rows[0];
                        Tmp[Len++] = String2Byte(Convert.ToDateTime(dr2["StartDate"]).Month);
                        Tmp[Len++] = String2Byte(Convert.ToDateTime(dr2["StartDate"]).Day);
                        Tmp[Len++] = String2Byte(Convert.ToDateTime(dr2["EndDate"]).Month);
                        Tmp[Len++] = String2Byte(Convert.ToDateTime(dr2["EndDate"]).Day);
                    }
                    myset.Dispose();
                    break;
                case 0x1c://设置设备时钟
                    // Sets the clock from the PC's local time, sending the two-digit year in BCD,
                    // so 2024 becomes 0x24. DateTime.Now is read once, so every field is of the
                    // same instant.
                    DateTime ClockNow = DateTime.Now;
                    Tmp[Len++] = String2Byte(ClockNow.Year % 100);
                    Tmp[Len++] = String2Byte(ClockNow.Month);
                    Tmp[Len++] = String2Byte(ClockNow.Day);

                    // .NET numbers Sunday 0 and Monday to Saturday 1 to 6. The frame uses 7 for
                    // Sunday, so the weekday runs 1 to 7.
                    if (ClockNow.DayOfWeek == DayOfWeek.Sunday)
                    {
                        Tmp[Len++] = Convert.ToByte(7);
                    }
                    else
                    {
                        Tmp[Len++] = Convert.ToByte(ClockNow.DayOfWeek);
                    }
                    Tmp[Len++] = String2Byte(ClockNow.Hour);
                    Tmp[Len++] = String2Byte(ClockNow.Minute);
                    Tmp[Len++] = String2Byte(ClockNow.Second);
                    break;
                case 0x1f://远程开门
                    myset = dal.GetDataSet("Select * from mDoorOftenStatus Where ID = " +
                        Snr.ToString());

                        if (myset.Tables[0].Rows.Count > 0)
                    {
                        DataRow dr = myset.Tables[0].Rows[0];

                        Tmp[Len++] = Convert.ToByte(dr["DoorNumCmb"]);
                        // OftenTime is split into four two-digit parts, each sent as BCD. For
                        // 12345678: /10000 gives 1234, split into 12 and 34; %10000 gives 5678,
                        // split into 56 and 78. The bytes are 0x12 0x34 0x56 0x78.
                        Tmp[Len++] = String2Byte(Convert.ToInt32(dr["OftenTime"]) / 10000 / 100);
                        Tmp[Len++] = String2Byte(Convert.ToInt32(dr["OftenTime"]) / 10000 % 100);
                        Tmp[Len++] = String2Byte(Convert.ToInt32(dr["OftenTime"]) % 10000 / 100);
                        Tmp[Len++] = String2Byte(Convert.ToInt32(dr["OftenTime"]) % 10000 % 100);
                        // WeekHoliday and DoorNumCmb are sent as raw byte values, not BCD.
                        Tmp[Len++] = Convert.ToByte(dr["WeekHoliday"]);
                    }
                    myset.Dispose();

                    break;
                case 0x22:
                    Tmp[Len++] = Convert.ToByte(Snr >> 8);
                    // Sends the high byte of Snr, then half the low byte rounded down. Snr 0x0150
                    // gives 0x01 and 80 * 5 / 10 = 40.
                    Tmp[Len++] = Convert.ToByte((Snr % 256) * 5 / 10);
                    break;
                case 0x23:
                    // Sends Snr divided by five, keeping the low byte: Snr 300 gives 60.
                    Tmp[Len++] = Convert.ToByte(Snr / 5 % 256);
                    break;
                case 0x24:
                case 0x25:
                    // Sends Snr as four bytes, high byte first.
                    Tmp[Len++] = Convert.ToByte(Snr >> 8 >> 8 >> 8);
                    Tmp[Len++] = Convert.ToByte((Snr >> 8 >> 8) % 256);
                    Tmp[Len++] = Convert.ToByte((Snr >> 8) % 256);
                    Tmp[Len++] = Convert.ToByte(Snr % 256);
                    break;
                case 0x26:
                case 0x27:
                case 0x28:
                case 0x2b:
                case 0x2e:
                case 0xe8:
                    // Sends two bytes, high first. Snr must stay within 0..65535 or Convert.ToByte
                    // throws.
                    Tmp[Len++] = Convert.ToByte(Snr >> 8);
                    Tmp[Len++] = Convert.ToByte(Snr % 256);
                    break;
                case 0x29:
                case 0x2c:
                case 0x2f:
                case 0x34:
                case 0x35:
                case 0x36:
                case 0x38:
                case 0x39:
                case 0x3f:
                case 0x40:
                case 0x41:
                case 0x42:
                case 0x51:
                case 0x63:
                case 0x71:
                case 0x73:
                case 0x93:
                case 0xe3:
                case 0xe4:
                case 0xe5:
                case 0xe6:
                case 0xeb:
                case 0xf1:
                    // Only the low byte of Snr is sent, so 0x0105 sends 0x05.
                    Tmp[Len++] = Convert.ToByte(Snr % 256);
                    break;
                case 0x2d:
                    Tmp[Len++] = Convert.ToByte(Snr >> 8);
                    // The low byte is multiplied by ten. A low byte above 25 makes Convert.ToByte
                    // throw OverflowException.
                    Tmp[Len++] = Convert.ToByte((Snr % 256) * 10);
                    break;
                case 0x32:
                case 0xc0:
                case 0xc1:
                case 0xc3:
                case 0xe0:
                case 0xe1:
                case 0xe2:
                    Tmp[Len++] = Convert.ToByte(Snr >> 8);
                    Tmp[Len++] = Convert.ToByte(Snr % 256);
                    break;
                case 0x33:
                case 0xd0:
                    // Sends the low three bytes of Snr, high first: 0x012345 gives 0x01 0x23 0x45.
                    Tmp[Len++] = Convert.ToByte((Snr >> 8 >> 8) % 256);
                    Tmp[Len++] = Convert.ToByte((Snr >> 8) % 256);
                    Tmp[Len++] = Convert.ToByte(Snr % 256);
                    break;
            }

            // The checksum is the plain sum of index 1 through the last data byte. It leaves out
            // the start marker and is taken before escaping, which is the same range Decoder sums
            // after unescaping.
            int sum = CheckSum(Tmp, 1, Len - 1);
            // The sum goes out as two bytes, high first, ahead of the end marker.
            Tmp[Len++] = Convert.ToByte((sum >> 8) % 256);
            Tmp[Len++] = Convert.ToByte(sum % 256);
            Tmp[Len++] = 0xb7;

            //处理转义
            for (int i = 1; i < (Len - 1); i++)
            {
                // Escaping covers index 1 up to the byte before the end marker, checksum included.
                // A 0xb7 becomes 0xbe 0xbf and a 0xbe becomes 0xbe 0xbd, so 0xb7 appears only at
                // the two ends.
                if (Tmp[i] == 0xb7)
                {
                    Tmp[i] = 0xbe;
                    // Shifts everything from i upward one place to make room. The loop bound Len -
                    // 1 is re-read on each pass, so the end marker stays outside the scan as Len
                    // grows.
                    for (int j = Len; j > i; j--)
                    {
                        Tmp[j] = Tmp[j - 1];
                    }
                    // The inserted 0xbf or 0xbd matches neither test on the next pass, so no byte
                    // is escaped twice.
                    Tmp[i + 1] = 0xbf;
                    Len++;

                }
                else
                    if (Tmp[i] == 0xbe)
                    {
                        for (int j = Len; j > i; j--)
                        {
                            Tmp[j] = Tmp[j - 1];
                        }
                        Tmp[i + 1] = 0xbd;
                        Len++;
                    }
            }

            // Copies only the used Len bytes, so the result has the frame's exact length.
            byte[] res = new byte[Len];
            for (int i = 0; i < Len; i++)
            {
                res[i] = Tmp[i];
            }
            return res;
        }
        #endregion

        #region 求校验和
        /// <summary>
        /// 求校验和
        /// </summary>
        /// <param name="Buffer">字节数组</param>
        /// <param name="StartP">开始位置</param>
        /// <param name="EndP">结束位置</param>
        /// <returns></returns>
        public int CheckSum(byte[] Buffer, int StartP, int EndP)
        {
            // Adds Buffer[StartP] through Buffer[EndP], with both ends included. If EndP is less
            // than StartP, the result is 0.
            int res = 0;
            for (int i = StartP; i <= EndP; i++)
            {
                res = res + Convert.ToInt32(Buffer[i]);
            }
            return res;
        }
        #endregion

        #region 译码器
        /// <summary>
        /// 译码器
        /// </summary>
        /// <param name="Buffer">串口读取数组</param>
        /// <param name="DeviceNum">设备号</param>
        /// <param name="DataBuffer">应答字节数组</param>
        /// <returns></returns>
        public string Decoder(byte[] Buffer, int DeviceNum, ref byte[] DataBuffer)
        {
            // Returns the payload as uppercase hex on success, or a string starting with "Err:".
            // DataBuffer is replaced only on success. The checks run in this order: no reply, too
            // short, unescape, start marker, direction, end marker, device, checksum, length.
            try
            {

                if (Buffer.Length == 0)
                {
                    return "Err:设备无应答！";
                }
                if (Buffer.Length < 7)
                {
                    return "Err:非Varnhold应答包！";
                }
                //反转义处理
                int Len = Buffer.Length;
                // Unescaping changes the caller's array in place. Len tracks the shortened length,
                // and bytes past Len are left stale.
                for (int i = 1; i < (Len - 1); i++)
                {
                    if (Buffer[i] == 0xbe && Buffer[i + 1] == 0xbf)
                    {
                        Buffer[i] = 0xb7;
                        // For 0xbe 0xbf, the 0xbe becomes 0xb7 and the 0xbf is removed by shifting
                        // the rest down one place.
                        for (int j = (i + 1); j < (Len - 1); j++)
                        {
                            Buffer[j] = Buffer[j + 1];
                        }
                        Len--;
                    }
                    else
                        if (Buffer[i] == 0xbe && Buffer[i + 1] == 0xbd)
                        {
                            // For 0xbe 0xbd, the 0xbe is kept and only the 0xbd is removed.
                            for (int j = (i + 1); j < (Len - 1); j++)
                            {
                                Buffer[j] = Buffer[j + 1];
                            }
                            Len--;
                        }
                }

                // The marker checks run after unescaping, so an escaped 0xb7 in the data cannot be
                // taken for a marker.
                if (Buffer[0] != 0xb7)
                {
                    return "Err:首标记错误！";
                }
                // Replies must carry 0x02 here. A frame built by Encoder carries 0x01, so it fails
                // this check.
                if (Buffer[1] != 0x02)
                {
                    return "Err:非应答包！";
                }
                if (Buffer[Len - 1] != 0xb7)
                {
                    return "Err:结束符错误！";
                }
                // The device number is read high byte first and must match the device the request
                // was sent to.
                if ((Buffer[2] << 8) + Buffer[3] != DeviceNum)
                {
                    return "Err:非请求终端的应答包！";
                }
                    // The two bytes before the end marker hold the sum of index 1 through Len - 4,
                    // high byte first.
                    int CheckSum1 = (Buffer[Len - 3] << 8) + Buffer[Len - 2];
                if (CheckSum(Buffer, 1, Len - 4) != CheckSum1)
                {
                    return "Err:校验和错误！";
                }
                string Res = "";
                // The length byte counts the data bytes. The frame is 8 bytes plus that count: the
                // start marker, direction, two device bytes and the length byte, then the data,
                // two checksum bytes and the end marker. DataLen 3 needs Len 11.
                int DataLen = Buffer[4];
                if (Len != DataLen + 8)
                {
                    return "Err:应答包长度与应答包中指示的包长度不相符！";
                }
                else
                {
                    // The data starts at index 5. The bytes {0x0A, 0xFF} give "0AFF".
                    DataBuffer = new byte[DataLen];
                    for (int i = 0; i < DataLen; i++)
                    {
                        DataBuffer[i] = Buffer[5 + i];
                        Res = Res + Buffer[5 + i].ToString("X").PadLeft(2, '0');
                    }
                    return Res;
                }

            }
            catch (Exception ex)
            {
                // Any exception, such as an index past the end of a malformed frame, shows a
                // message box and returns an error string instead of being rethrown.
                MessageBox.Show(ex.Message, "译码错误！", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "Err:译码错误！";
            }
        }
        /// <summary>
        /// 译码器
        /// </summary>
        /// <param name="Buffer">串口读取数组</param>
        /// <param name="DataBuffer">应答字节数组</param>
        /// <returns></returns>
        public string Decoder(byte[] Buffer, ref byte[] DataBuffer)
        {
            // Unescapes the frame and checks the start marker, end marker and checksum the same
            // way as the overload above. It skips the direction, device and length checks.
            try
            {

                if (Buffer.Length == 0)
                {
                    return "Err:设备无应答！";
                }
                if (Buffer.Length < 7)
                {
                    return "Err:非Varnhold应答包！";
                }
                //反转义处理
                int Len = Buffer.Length;
                for (int i = 1; i < (Len - 1); i++)
                {
                    if (Buffer[i] == 0xbe && Buffer[i + 1] == 0xbf)
                    {
                        Buffer[i] = 0xb7;
                        for (int j = (i + 1); j < (Len - 1); j++)
                        {
                            Buffer[j] = Buffer[j + 1];
                        }
                        Len--;
                    }
                    else
                        if (Buffer[i] == 0xbe && Buffer[i + 1] == 0xbd)
                        {
                            for (int j = (i + 1); j < (Len - 1); j++)
                            {
                                Buffer[j] = Buffer[j + 1];
                            }
                            Len--;
                        }
                }
                if (Buffer[0] != 0xb7)
                {
                    return "Err:首标记错误！";
                }
                if (Buffer[Len - 1] != 0xb7)
                {
                    return "Err:结束符错误！";
                }
                int CheckSum1 = (Buffer[Len - 3] << 8) + Buffer[Len - 2];
                if (CheckSum(Buffer, 1, Len - 4) != CheckSum1)
                {
                    return "Err:校验和错误！";
                }
                string Res = "";
                // Returns the whole unescaped frame, including the markers and checksum, both as
                // bytes and as hex text.
                DataBuffer = new byte[Len];
                for (int i = 0; i < Len; i++)
                {
                    DataBuffer[i] = Buffer[i];
                    Res = Res + Buffer[i].ToString("X").PadLeft(2, '0');
                }
                return Res;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "译码错误！", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "Err:译码错误！";
            }
        }

        #region String2Byte
        /// <summary>
        /// String2Byte
        /// </summary>
        /// <param name="Str"></param>
        /// <returns></returns>
        public byte String2Byte(string Str)
        {
            // Parses the text as hexadecimal: "1f" becomes "1F" and then 31. Any character at or
            // above 'A' counts as a letter digit. A value above 255 makes Convert.ToByte throw.
            Str = Str.ToUpper();
            int Rtn = 0;
            for (int i = 0; i < Str.Length; i++)
            {
                if (Convert.ToChar(Str.Substring(i, 1)) >= Convert.ToChar("A"))
                {
                    Rtn = (Rtn << 4) + Convert.ToChar(Str.Substring(i, 1)) - Convert.ToChar("A") + 10;
                }
                else
                {
                    Rtn = (Rtn << 4) + Convert.ToChar(Str.Substring(i, 1)) - Convert.ToChar("0");
                }
            }
            return Convert.ToByte(Rtn);
        }

        /// <summary>
        /// String2Byte
        /// </summary>
        /// <param name="Str"></param>
        /// <returns></returns>
        public byte String2Byte(int Str)
        {
            // Reads the decimal digits as hex digits, which gives BCD: 59 becomes 0x59 (89). Only
            // 0 to 99 fit, because 100 would become 256 and throw.
            string Str1 = Str.ToString();

            int Rtn = 0;
            for (int i = 0; i < Str1.Length; i++)
            {
                if (Convert.ToChar(Str1.Substring(i, 1)) >= Convert.ToChar("A"))
                {
                    Rtn = (Rtn << 4) + Convert.ToChar(Str1.Substring(i, 1)) - Convert.ToChar("A") + 10;
                }
                else
                {
                    Rtn = (Rtn << 4) + Convert.ToChar(Str1.Substring(i, 1)) - Convert.ToChar("0");
                }
            }
            return Convert.ToByte(Rtn);
        }
        #endregion

        #region 刷卡操作代码结果解析
        /// <summary>
        /// 刷卡操作代码结果解析
        /// </summary>
        /// <param name="OperaCode"></param>
        public string ParseOperaCode(int OperaCode)
        {
            // Pads to two decimal digits, so 5 becomes "05" before the replacements. In a
            // two-digit code the replacement text holds no ASCII digits, so after one match no
            // later Replace can match.
            string s = Convert.ToString(OperaCode).PadLeft(2, '0');

            s = s.Replace("00", "正常通过");
            s = s.Replace("01", "超级密码开门");
            s = s.Replace("18", "出门按钮开门");

            s = s.Replace("03", "组合卡①");
            s = s.Replace("04", "组合卡②");
            s = s.Replace("05", "胁迫码开门");
            s = s.Replace("06", "卡过期");
            s = s.Replace("07", "读头被拆");
            s = s.Replace("08", "互锁错");
            s = s.Replace("09", "无此卡");
            s = s.Replace("10", "防反潜，无法开门");
            s = s.Replace("11", "卡无权");
            s = s.Replace("12", "门常闭");
            s = s.Replace("13", "密码错");

            s = s.Replace("14", "开门超时报警");
            s = s.Replace("15", "非法开门报警");
            s = s.Replace("16", "另一扇门未关");
            s = s.Replace("17", "另一扇门未锁");
            s = s.Replace("18", "出门按钮");
            s = s.Replace("24", "出门按钮互锁错");
            s = s.Replace("26", "出门按钮防反潜错");

            s = s.Replace("32", "紧急闭锁事件发生");
            s = s.Replace("33", "双开发生");
            s = s.Replace("34", "复位按钮发生");
            s = s.Replace("35", "紧急闭锁状态下刷卡");
            s = s.Replace("36", "双开状态下刷卡");
            s = s.Replace("37", "当前锁处于闭锁状态");
            s = s.Replace("38", "常开状态");

            s = s.Replace("39", "等待确认");
            s = s.Replace("40", "确认通过");
            s = s.Replace("41", "正常进门");
            s = s.Replace("42", "正常出门");
            s = s.Replace("43", "组合卡③");
            s = s.Replace("44", "组合卡④");
            s = s.Replace("45", "组合卡⑤");
            s = s.Replace("48", "互锁错");

            // A code with no mapping comes back as its digits, so 2 returns "02".
            return s;
        }

        #endregion 刷卡操作代码结果解析
        #endregion
    }
}
