using System.Windows.Forms;
using IxroTia.Tests.Harness;
using Xunit;

namespace IxroTia.Tests
{
    public class LoginTests : UiTest
    {
        public LoginTests(AppFixture app) : base(app) { }

        [Fact]
        public void SeededOperatorLogsInAndWrongPasswordOrEmptyNameIsRefused()
        {
            DialogResult result = DialogResult.None;
            var shown = Ui.Start(() => result = new frmLogin().ShowDialog());
            frmLogin f = Ui.WaitForm<frmLogin>();

            Ui.Do(() => { Ui.Field<TextBox>(f, "txtOperaName").Text = "admin"; Ui.Field<TextBox>(f, "txtOperaPwd").Text = "wrong"; });
            Assert.Equal("操作员或密码错误！", Ui.Message(() => Ui.Field<Button>(f, "btnOK").PerformClick()));
            Assert.True(Ui.Get(() => f.Visible));
            // An empty (blank) name is refused even when an operator row matches it.
            Db.Exec("Insert into sOperator(OperaName,OperaPwd,OperaRole) Values('','',0)");
            try
            {
                Ui.Do(() => { Ui.Field<TextBox>(f, "txtOperaName").Text = "  "; Ui.Field<TextBox>(f, "txtOperaPwd").Text = ""; });
                Assert.Equal("操作员或密码错误！", Ui.Message(() => Ui.Field<Button>(f, "btnOK").PerformClick()));
                Assert.True(Ui.Get(() => f.Visible));
            }
            finally { Db.Exec("Delete from sOperator Where OperaName = ''"); }
            Ui.Do(() => Ui.Field<TextBox>(f, "txtOperaName").Text = "admin");

            Ui.Do(() => { Ui.Field<TextBox>(f, "txtOperaPwd").Text = "admin"; Ui.Field<Button>(f, "btnOK").PerformClick(); });
            Ui.Wait(shown);
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("admin", frmLogin.CurrOperaName);
            Assert.Equal(0, frmLogin.GetOperaRole());
        }
    }
}
