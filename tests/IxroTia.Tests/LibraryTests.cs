/*
 * Tests for the gFunction library and the data layer, run against the fixture's database: Trade's
 * frame encoder and decoder, its byte and operation-code helpers, the encrypted registry setting,
 * version lookup and batched SQL. Hex, Frame and Reply turn frames into readable or hand-built
 * bytes, so encoder tests compare only the status, code and payload while Frame itself asserts
 * header, terminal and checksum. Tests that read tables clear them first, since every class in the
 * App collection shares the fixture's database. Deriving from UiTest makes each test end with
 * Ui.CloseAll.
 */
using System;
using System.Linq;
using gFunction;
using IxroTia.Tests.Harness;
using Microsoft.Win32;
using Xunit;

namespace IxroTia.Tests
{
    public class LibraryTests : UiTest
    {
        public LibraryTests(AppFixture app) : base(app) { }

        /// <summary>
        /// Null stays null; otherwise bytes become uppercase pairs separated by spaces, e.g. {0x1A,
        /// 0xFF} gives "1A FF".
        /// </summary>
        static string Hex(byte[] b) { return b == null ? null : BitConverter.ToString(b).Replace("-", " "); }

        // A frame with its escapes undone (the clock's checksum may hold 0xB7/0xBE): its checksum must hold; returns "status code | payload".
        static string Frame(int dev, byte code, int snr, byte[] data = null)
        {
            byte[] e = new Trade().Encoder(dev, code, snr, data);
            var u = new System.Collections.Generic.List<byte> { e[0] };
            // Between the start and end markers, BE BF turns back into B7 and BE followed by any
            // other byte into BE; the index skips the escape's second byte.
            for (int i = 1; i < e.Length - 1; i++) u.Add(e[i] != 0xBE ? e[i] : e[++i] == 0xBF ? (byte)0xB7 : (byte)0xBE);
            byte[] f = u.Concat(new[] { e[e.Length - 1] }).ToArray();
            int n = f.Length;
            // Start and end are B7, the second byte is 0x01 as the encoder writes it, and bytes
            // 2-3 hold the device number big-endian.
            Assert.True(f[0] == 0xB7 && f[1] == 0x01 && f[n - 1] == 0xB7 && (f[2] << 8) + f[3] == dev);
            // The checksum is the plain sum of the unescaped bytes from index 1 up to before the
            // checksum; for B7 01 69 79 01 30 01 14 B7 that is 01+69+79+01+30 = 0x114.
            Assert.Equal(f.Skip(1).Take(n - 4).Sum(x => x), (f[n - 3] << 8) + f[n - 2]);
            // Header (6 bytes), checksum (2) and end (1) make 9, so only a longer frame has a
            // payload to print after the bar.
            return Hex(f.Skip(4).Take(2).ToArray()) + " |" + (n > 9 ? " " + Hex(f.Skip(6).Take(n - 9).ToArray()) : "");
        }

        // A reply as a controller frames it: B7 02 dev len data sum B7, escaping left to the caller.
        static byte[] Reply(int dev, int len, params byte[] data)
        {
            byte[] f = new byte[] { 0xB7, 0x02, (byte)(dev >> 8), (byte)dev, (byte)len }.Concat(data).ToArray();
            // Summed from the 0x02 byte onward, with no escaping, so the tests pick data bytes
            // that avoid B7 and BE.
            int s = f.Skip(1).Sum(x => x);
            return f.Concat(new byte[] { (byte)(s >> 8), (byte)s, 0xB7 }).ToArray();
        }

        [Fact]
        public void EncoderFramesEscapesAndPayloads()
        {
            var t = new Trade();
            // Header, big-endian checksum (0x114) and the escapes of 0xB7 (BE BF) and 0xBE (BE BD), also in the checksum.
            Assert.Equal("B7 01 69 79 01 30 01 14 B7", Hex(t.Encoder(27001, 0x30, 0, null)));
            // Both device bytes are escaped, yet the checksum 0x1A7 is the sum of the unescaped
            // 01+B7+BE+01+30.
            Assert.Equal("B7 01 BE BF BE BD 01 30 01 A7 B7", Hex(t.Encoder(0xB7BE, 0x30, 0, null)));
            Assert.Equal("B7 01 00 01 02 29 BE BF 00 E4 B7", Hex(t.Encoder(1, 0x29, 0xB7, null)));
            // 01+00+09+02+29+89 = 0xBE, so the checksum's low byte is itself escaped.
            Assert.Equal("B7 01 00 09 02 29 89 00 BE BD B7", Hex(t.Encoder(9, 0x29, 0x89, null)));
            Assert.Equal("11 11 | 01 02 03", Frame(27001, 0x11, 0, new byte[] { 1, 2, 3 }));
            Assert.Equal("11 EA | 09", Frame(27001, 0xEA, 0, new byte[] { 9 }));
            // With code 0x12 the number 5 is not sent: only status and code follow the header.
            Assert.Equal("01 12 |", Frame(27001, 0x12, 5));
            Assert.Equal("03 22 | 01 03", Frame(27001, 0x22, 0x0107));
            Assert.Equal("02 23 | 78", Frame(27001, 0x23, 600));
            Assert.Equal("05 24 | 01 02 03 04", Frame(27001, 0x24, 0x01020304));
            Assert.Equal("03 26 | 01 02", Frame(27001, 0x26, 0x0102));
            Assert.Equal("02 F1 | 05", Frame(27001, 0xF1, 0x0105));
            Assert.Equal("03 2D | 01 14", Frame(27001, 0x2D, 0x0102));
            Assert.Equal("03 32 | 01 02", Frame(27001, 0x32, 0x0102));
            Assert.Equal("04 33 | 01 02 03", Frame(27001, 0x33, 0x04010203));
            Assert.Equal("0C 61 |", Frame(27001, 0x61, 0));
            // A code of no group writes no status byte.
            Assert.Equal("B7 01 69 79 99 01 7C B7", Hex(t.Encoder(27001, 0x99, 0, null)));
            // 0x1C: the PC clock in BCD, Sunday as 7.
            DateTime now = DateTime.Now;
            string clock = Frame(27001, 0x1C, 0);
            Assert.StartsWith("08 1C | " + now.ToString("yy MM dd") + " 0" + (now.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)now.DayOfWeek), clock);
            // Seven payload bytes of three characters each after the seven-character prefix; only
            // the first four are pinned above.
            Assert.Equal(7 + 7 * 3, clock.Length);

            // From the database: time zone (0x15), holiday (0x19), door often-open (0x1F); a missing row sends the header only.
            Db.Clear("sTimeArea", "sHoliday", "mDoorOftenStatus");
            Db.Exec("Insert into sTimeArea(ID,TimeNum,Holiday,Week1,Week2,Week3,Week4,Week5,Week6,Week7,sTime1,eTime1,sTime2,eTime2,sTime3,eTime3) " +
                "Values(3,2,1,1,0,0,0,0,0,1,'1900-01-01 08:30:00','1900-01-01 12:00:00','1900-01-01 14:35:00','1900-01-01 18:00:00','1900-01-01 00:00:00','1900-01-01 00:00:00')");
            Db.Exec("Insert into sHoliday(ID,StartDate,EndDate) Values(4,'2024-10-01','2024-10-07')");
            Db.Exec("Insert into mDoorOftenStatus(ID,DoorNumCmb,OftenTime,WeekHoliday) Values(5,3,8001730,127)");
            // The start and end times come out as hour and minute byte pairs (14:35 as 14 35), the
            // unused third period as zeros, then twenty zero bytes.
            Assert.Equal("21 15 | 02 C1 00 00 08 30 12 00 14 35 18 00" + string.Concat(Enumerable.Repeat(" 00", 20)), Frame(27001, 0x15, 3));
            // Only month and day of each holiday date are sent; the year is dropped.
            Assert.Equal("05 19 | 10 01 10 07", Frame(27001, 0x19, 4));
            // DoorNumCmb 3, OftenTime 8001730 split as 08 00 17 30, and WeekHoliday 127 as 7F.
            Assert.Equal("07 1F | 03 08 00 17 30 7F", Frame(27001, 0x1F, 5));
            Assert.Equal("21 15 |", Frame(27001, 0x15, 9));
        }

        [Fact]
        public void DecoderAnswersEachErrorAndAGoodFrame()
        {
            var t = new Trade();
            byte[] d = null;
            // Data B7 BE 05 travels escaped; its checksum is 0x261.
            byte[] good = { 0xB7, 0x02, 0x69, 0x79, 0x03, 0xBE, 0xBF, 0xBE, 0xBD, 0x05, 0x02, 0x61, 0xB7 };
            // Cloning gives each call its own copy of good; with a terminal the result is the data
            // in hex without spaces, and d gets the unescaped data bytes.
            Assert.Equal("B7BE05", t.Decoder((byte[])good.Clone(), 27001, ref d));
            Assert.Equal("B7 BE 05", Hex(d));
            Func<byte[], int, string> dec = (b, dev) => { byte[] x = null; return t.Decoder(b, dev, ref x); };
            Assert.Equal("Err:设备无应答！", dec(new byte[0], 27001));
            Assert.Equal("Err:非Varnhold应答包！", dec(new byte[6], 27001));
            byte[] r = Reply(27001, 2, 5, 6);
            Assert.Equal("0506", dec((byte[])r.Clone(), 27001));
            Assert.Equal("Err:非请求终端的应答包！", dec((byte[])r.Clone(), 27002));
            // Each bad frame changes one byte: index 0 the start marker, 1 the direction byte, the
            // last the end marker, and 6 a data byte so only the checksum breaks.
            Func<int, byte, byte[]> bad = (i, v) => { byte[] x = (byte[])r.Clone(); x[i] = v; return x; };
            Assert.Equal("Err:首标记错误！", dec(bad(0, 0xB8), 27001));
            Assert.Equal("Err:非应答包！", dec(bad(1, 0x01), 27001));
            Assert.Equal("Err:结束符错误！", dec(bad(r.Length - 1, 0), 27001));
            Assert.Equal("Err:校验和错误！", dec(bad(6, 7), 27001));
            // The length byte says 3 but only two data bytes follow.
            Assert.Equal("Err:应答包长度与应答包中指示的包长度不相符！", dec(Reply(27001, 3, 5, 6), 27001));
            // A null buffer makes the decoder show a message box; Ui.Message runs the call on the
            // UI thread, answers the box and returns its non-empty text.
            Assert.NotEmpty(Ui.Message(() => Assert.Equal("Err:译码错误！", dec(null, 27001))));
            // Without the terminal: the whole unescaped frame, or the framing and checksum errors.
            Assert.Equal("B7026979" + "03B7BE05" + "0261B7", t.Decoder((byte[])good.Clone(), ref d));
            Assert.Equal(13 - 2, d.Length);
            Assert.Equal("Err:校验和错误！", t.Decoder(bad(6, 7), ref d));
            Assert.Equal("Err:结束符错误！", t.Decoder(bad(r.Length - 1, 0), ref d));

            // Text is read as hex, and an int's decimal digits are read as hex too: 59 gives 0x59.
            Assert.Equal(new byte[] { 0x1A, 0xFF, 0x59, 0x07 }, new[] { t.String2Byte("1a"), t.String2Byte("FF"), t.String2Byte(59), t.String2Byte(7) });
            // Known codes give their text; 2 has none and comes back as two hex digits.
            Assert.Equal("正常通过 超级密码开门 胁迫码开门 无此卡 卡无权 出门按钮开门 正常进门 02",
                string.Join(" ", new[] { 0, 1, 5, 9, 11, 18, 41, 2 }.Select(t.ParseOperaCode)));
        }

        [Fact]
        public void SettingsVersionAndTransactions()
        {
            string enc = EncryptDecrypt.Encrypt("SQLSERVER");
            Assert.Matches("^[0-9A-F]{32}$", enc);
            Assert.Equal("SQLSERVER", EncryptDecrypt.Decrypt(enc));

            // isNet_DataBase: only the encrypted "SQLSERVER" selects SQL Server (no data call while it is off).
            RegistryKey k = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\JalnoTo\IxroTia");
            try
            {
                // The fixture wrote the encrypted "SQLSERVER", so this starts true; the finally
                // block restores it for later tests.
                Assert.True(Reg.isNet_DataBase());
                k.SetValue("DataBase", EncryptDecrypt.Encrypt("ACCESS"));
                Assert.False(Reg.isNet_DataBase());
                k.DeleteValue("DataBase");
                Assert.False(Reg.isNet_DataBase());
            }
            finally { k.SetValue("DataBase", enc); k.Close(); }

            // GetVersion: "version-remark" of the enabled row, "" without one.
            Db.Clear("sVersion");
            var fcn = new NormalFunction();
            // With no rows the result is the empty string.
            Assert.Equal("", fcn.GetVersion());
            Db.Exec("Insert into sVersion(xVer,xRemark,xEnabled) Values('7878','旧',0)");
            Db.Exec("Insert into sVersion(xVer,xRemark,xEnabled) Values('0801','门禁',1)");
            // Only the row with xEnabled = 1 counts, joined as version, hyphen, remark.
            Assert.Equal("0801-门禁", fcn.GetVersion());
            Db.Clear("sVersion");

            // ExecSQL(string[]): counts summed, empty entries skipped, all rolled back when one fails.
            var dal = new ADODAL.ADOFactory();
            Db.Clear("sHoliday");
            string ins = "Insert into sHoliday(ID,StartDate,EndDate) Values({0},'2024-01-01','2024-01-02')";
            // The null and empty entries are skipped; two inserts give 1 each and the update
            // touches both rows, so 4.
            Assert.Equal(4, dal.ExecSQL(new[] { string.Format(ins, 1), null, "", string.Format(ins, 2), "Update sHoliday Set EndDate = '2024-01-03'" }));
            // The last statement inserts ID 1 again and throws, so the insert of 3 and the update
            // to February are undone.
            Assert.ThrowsAny<Exception>(() => dal.ExecSQL(new[] { string.Format(ins, 3), "Update sHoliday Set EndDate = '2024-02-01'", string.Format(ins, 1) }));
            Assert.Equal("1:2024-01-03 2:2024-01-03", string.Join(" ", Db.Query("Select ID, EndDate from sHoliday Order by ID").Rows.Cast<System.Data.DataRow>()
                .Select(x => x[0] + ":" + Convert.ToDateTime(x[1]).ToString("yyyy-MM-dd"))));
        }
    }
}
