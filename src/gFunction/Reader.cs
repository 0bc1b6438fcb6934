/*
 * Wraps a card reader's native calls to check that a reader answers on a serial port and to read
 * the serial number of a card on it. Each public method opens the device, does its work, then
 * resets and closes it, so calls share no open handle.
 */
using System.Runtime.InteropServices;

namespace gFunction
{
    public class Reader
    {
        [DllImport("mwrf32.dll")]
        private static extern int rf_init(int Port, int Baud);

        [DllImport("mwrf32.dll")]
        private static extern int rf_reset(int IcDev, int Msec);

        [DllImport("mwrf32.dll")]
        private static extern int rf_exit(int IcDev);

        [DllImport("mwrf32.dll")]
        private static extern int rf_beep(int IcDev, int BeepTime);

        [DllImport("mwrf32.dll")]
        private static extern int rf_card(int IcDev, int Mode, ref int Snr);

        [DllImport("mwrf32.dll")]
        private static extern int rf_halt(int IcDev);

        [DllImport("mwrf32.dll")]
        private static extern int rf_authentication(int IcDev, int Mode, int SecNr);

        public static bool TestReader(int Port, int Baud)
        {
            // Port is one-based as in COM3, and the native call takes it zero-based, so 3 becomes
            // 2; only a positive result is used as a device handle.
            int Dev = rf_init(Port - 1, Baud);
            if (Dev > 0)
            {
                rf_reset(Dev, 10);
                // Closing before returning releases the port for the next call.
                rf_exit(Dev);
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool GetSnr(int Port, int Baud, ref int Snr)
        {
            int Dev = rf_init(Port - 1, Baud);
            if (Dev > 0)
            {
                // Its result isn't checked; only the result of rf_card decides Snr.
                rf_authentication(Dev, 0, 0);
                // No card on the reader: Snr is 0, as the callers read it.
                if (rf_card(Dev, 0, ref Snr) != 0)
                {
                    Snr = 0;
                }
                rf_reset(Dev, 10);
                rf_exit(Dev);
                // True means only that the reader answered; a found card and an empty reader both
                // reach this return.
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
