/*
 * Starts the application, opening the main window only after the login dialog closes with OK.
 */
using System;
using System.Windows.Forms;

namespace IxroTia
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点：先登录，登录成功才打开主窗口。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Any other result, such as cancelling the login, ends the program without showing
            // frmMain.
            if (new frmLogin().ShowDialog() == DialogResult.OK)
            {
                Application.Run(new frmMain());
            }
        }
    }
}
