/*
 * Lists the machine's COM port names by calling the print spooler's EnumPorts for level-1 port
 * records and keeping those whose name starts with COM. EnumPorts is called twice: first with no
 * buffer to learn the size needed, then into an unmanaged buffer of that size, which is walked one
 * PORT_INFO_1 at a time and freed in finally. When an exception occurs, a message box is shown and
 * the fallback array holding only COM1 is returned. The same fallback is returned when no COM port
 * is found.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace gFunction
{
    public class EnumSerialPort
    {
        [DllImport("winspool.drv", EntryPoint = "EnumPorts", CharSet = CharSet.Auto)]
        public static extern bool EnumPorts(String pName, Int32 level, IntPtr bufptr, Int32 cbBuf, out Int32 pcbNeeded, out Int32 pcReturned);

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct PORT_INFO_1
        {
            /// <summary>
            /// LPTStr lets the marshaller read the name through the pointer stored in each record,
            /// using the platform's character width.
            /// </summary>
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pName;
        }

        //获取系统可用的串口号数组
        public static string[] ListSerialPorts()
        {
            Int32 cbNeeded = 0;
            Int32 cbBuffer = 0;
            int num, count;
            IntPtr pPortInfo = IntPtr.Zero;
            // This one-entry fallback is returned both when no COM port is found and after an
            // exception.
            string[] ports = { "COM1" };

            try
            {
                // With a zero-size buffer this call only reports the needed byte count in
                // cbNeeded; cbBuffer receives the number of records, not a size.
                EnumPorts(null, 1, pPortInfo, 0, out cbNeeded, out cbBuffer);
                pPortInfo = Marshal.AllocHGlobal(cbNeeded + 1);
                EnumPorts(null, 1, pPortInfo, cbNeeded, out cbNeeded, out cbBuffer);
                PORT_INFO_1[] pi1 = new PORT_INFO_1[cbBuffer];
                IntPtr pTemp = pPortInfo;
                string[] strs = new string[cbBuffer];
                count = 0;

                for (num = 0; num < cbBuffer; num++)
                {
                    pi1[num] = (PORT_INFO_1)Marshal.PtrToStructure(pTemp, typeof(PORT_INFO_1));
                    // Records lie back to back, so the pointer moves forward by the marshalled
                    // size of one record.
                    pTemp = (IntPtr)((long)pTemp + Marshal.SizeOf(typeof(PORT_INFO_1)));
                    if (pi1[num].pName.StartsWith("COM"))
                    {
                        // The last character of the trimmed name is cut off, so a name such as
                        // "COM3:" becomes "COM3".
                        strs[count] = pi1[num].pName.Trim().Substring(0, pi1[num].pName.Trim().Length - 1).Trim();
                        count++;
                    }
                }
                if (count == 0)
                {
                    return ports;
                }
                // Copies only the found names into an array sized to count, so no null slots are
                // returned.
                string[] p1 = new string[count];
                for (num = 0; num < count; num++)
                {
                    p1[num] = strs[num];
                }
                return p1;
            }
            catch (Exception e)
            {
                MessageBox.Show("请开启Print Spooler服务：" + e.Message, "系统故障！", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return ports;
            }
            finally
            {
                // FreeHGlobal does nothing for IntPtr.Zero, so this also runs when the exception
                // came before the allocation.
                Marshal.FreeHGlobal(pPortInfo);
            }
        }
    }
}
