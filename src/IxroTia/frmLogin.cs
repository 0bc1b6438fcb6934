using System;
using System.Data;
using System.Windows.Forms;
using ADODAL;

namespace IxroTia
{
    public partial class frmLogin : Form
    {
        ADOFactory dal = new ADOFactory();
        private static int _OperaRole;
        /// <summary>
        /// 当前登录的操作员
        /// </summary>
        public static string CurrOperaName = "";

        public frmLogin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 0 全部权限，1 只读，2 操作员
        /// </summary>
        public static int GetOperaRole()
        {
            return _OperaRole;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string OperaName = txtOperaName.Text.Trim();
            DataTable tb = dal.GetDataSet("Select * from sOperator Where OperaName = @p0 and OperaPwd = @p1", OperaName, txtOperaPwd.Text).Tables[0];
            if (tb.Rows.Count == 0)
            {
                MessageBox.Show("操作员或密码错误！", "门禁管理软件", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtOperaPwd.Focus();
                txtOperaPwd.SelectAll();
                return;
            }
            CurrOperaName = OperaName;
            _OperaRole = Convert.ToInt32(tb.Rows[0]["OperaRole"]);
            this.DialogResult = DialogResult.OK;
        }
    }
}
