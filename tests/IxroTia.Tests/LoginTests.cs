/*
 * Opens frmLogin modally, enters admin with a wrong password and expects clicking OK to show the
 * wrong-operator-or-password message while the dialog stays visible rather than closing.
 */
using System.Windows.Forms;
using IxroTia.Tests.Harness;
using Xunit;

namespace IxroTia.Tests
{
    public class LoginTests : UiTest
    {
        public LoginTests(AppFixture app) : base(app) { }

        // The successful login is taken by MainTests' start test.
        [Fact]
        public void WrongPasswordIsRefusedAndTheDialogStays()
        {
            Ui.Start(() => new frmLogin().ShowDialog());
            frmLogin f = Ui.WaitForm<frmLogin>();

            Ui.Do(() => { Ui.Field<TextBox>(f, "txtOperaName").Text = "admin"; Ui.Field<TextBox>(f, "txtOperaPwd").Text = "wrong"; });
            Assert.Equal("操作员或密码错误！", Ui.Message(() => Ui.Field<Button>(f, "btnOK").PerformClick()));
            Assert.True(Ui.Get(() => f.Visible));
        }
    }
}
