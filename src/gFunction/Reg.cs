/*
 * Reads and writes the application's settings under HKEY_LOCAL_MACHINE\SOFTWARE and checks its
 * registration record. GetAppReg fills five ref values from the registry, decrypts three of them
 * with EncryptDecrypt.Decrypt and returns the decrypted serial, or an empty string at the first
 * missing or failing value. getRegValue and setRegValue find a named value under a given
 * application subkey, giving null or doing nothing when the key path is missing. isNet_DataBase
 * reads the DataBase setting through getRegValue and decrypts it.
 */
using System;
using Microsoft.Win32;


namespace gFunction
{
    public class Reg
    {
        //工程桢常用函数

        public static string GetAppReg(ref string UserName, ref string Serial, ref string Version, ref string RegDate, ref string TodayDate)
        {
            RegistryKey pRegKey = Registry.LocalMachine;
            // Registry key names are matched without regard to case, so this opens the same
            // SOFTWARE path as the other methods.
            pRegKey = pRegKey.OpenSubKey("SoftWare\\JalnoTo\\IxroTia", true);
            if (pRegKey == null)
            {
                return "";
            }

            // Values already assigned to the ref parameters stay set even when a later check
            // returns an empty string.
            UserName = pRegKey.GetValue("UserName", "").ToString();
            if (UserName.Length == 0)
            {
                return "";
            }

            Serial = pRegKey.GetValue("Serial", "").ToString();
            if (Serial.Length == 0)
            {
                return "";
            }
            Version = pRegKey.GetValue("Version", "").ToString();
            if (Version.Length == 0)
            {
                return "";
            }

            RegDate = pRegKey.GetValue("RegDate", "").ToString();
            if (RegDate.Length == 0)
            {
                return "";
            }

            TodayDate = pRegKey.GetValue("AreYouOk", "").ToString();
            if (TodayDate.Length == 0)
            {
                return "";
            }

            // The decrypted serial needs at least two comma-separated fields, and the second must
            // start the user name.
            Serial = gFunction.EncryptDecrypt.Decrypt(Serial);

            if(Serial.Split(',').Length<2)
            {
                return "";
            }

            // These two are decrypted only after the serial check passes, so an early return
            // leaves them holding the hex read from the registry.
            RegDate = gFunction.EncryptDecrypt.Decrypt(RegDate);
            TodayDate = gFunction.EncryptDecrypt.Decrypt(TodayDate);

            // For example, a serial of "A1,ab" passes with user name "abc" and fails with "xbc".
            if (!UserName.StartsWith(Serial.Split(',')[1]))
            {
                return "";
            }
            return Serial;
        }

        //从注册表读取数据
        public static string getRegValue(string ValueName, string MyAppName)
        {
            RegistryKey pRegKey = Registry.LocalMachine;
            // Opening without a writable flag gives read-only access, which is all a lookup needs.
            RegistryKey pRegKey2 = pRegKey.OpenSubKey("SOFTWARE");
            RegistryKey pRegKey3 = pRegKey2.OpenSubKey("JalnoTo");
            if (pRegKey3 == null)
            {
                return null;
            }
            RegistryKey pRegKey4 = pRegKey3.OpenSubKey(MyAppName);
            if (pRegKey4 == null)
            {
                return null;
            }
            string[] KeyValueNames = pRegKey4.GetValueNames();
            foreach (string KeyValueName in KeyValueNames)
            {
                if (KeyValueName == ValueName)
                {
                    // The first value whose name equals ValueName with a case-sensitive comparison
                    // is converted to a string and returned.
                    return pRegKey4.GetValue(KeyValueName).ToString();
                }
            }
            return null;
        }

        //向注册表更新数据
        public static void setRegValue(string ValueName, string ValueStr, string MyAppName)
        {
            RegistryKey pRegKey = Registry.LocalMachine;
            RegistryKey pRegKey2 = pRegKey.OpenSubKey("SOFTWARE");
            RegistryKey pRegKey3 = pRegKey2.OpenSubKey("JalnoTo");
            if (pRegKey3 == null)
            {
                return;
            }
            // ReadWriteSubTree opens the subkey for writing, which SetValue requires.
            RegistryKey pRegKey4 = pRegKey3.OpenSubKey(MyAppName, RegistryKeyPermissionCheck.ReadWriteSubTree);
            if (pRegKey4 == null)
            {
                return;
            }
            string[] KeyValueNames = pRegKey4.GetValueNames();
            foreach (string KeyValueName in KeyValueNames)
            {
                if (KeyValueName == ValueName)
                {
                    pRegKey4.SetValue(ValueName, ValueStr);
                    return;
                }
            }

            // A value that doesn't exist yet is created here, so both branches end in the same
            // SetValue.
            pRegKey4.SetValue(ValueName, ValueStr);
        }

        //检查是否选择了sqlserver数据库
        public static bool isNet_DataBase()
        {
            string Str = getRegValue("DataBase", "IxroTia");
            if (Str == null)
            {
                return false;
            }
            // The stored setting is hex from EncryptDecrypt.Encrypt; any decrypted text other than
            // SQLSERVER gives false.
            if (gFunction.EncryptDecrypt.Decrypt(Str) == "SQLSERVER")
            {
                return true;
            }
            return false;
        }
    }
}
