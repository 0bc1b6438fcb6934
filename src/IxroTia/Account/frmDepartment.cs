using System;
using System.Data;
using System.Windows.Forms;

namespace IxroTia.Account
{
    /// <summary>
    /// 新增部门：a new department ID and name under ParentID. frmAccount builds its tree from
    /// ParentID, with '000' as the parent of the root.
    /// </summary>
    public partial class frmDepartment : Form
    {
        private ADODAL.ADOFactory dal = new ADODAL.ADOFactory();
        private string _ParentID = "";

        public frmDepartment()
        {
            InitializeComponent();
        }

        public string ParentID
        {
            set { _ParentID = value; }
        }

        private void frmDepartment_Load(object sender, EventArgs e)
        {
            txtParent.Text = _ParentID;
            DataSet ds = dal.GetDataSet("Select * from sDepartment Where DepartmentID = @p0", _ParentID);
            if (ds.Tables[0].Rows.Count > 0)
            {
                txtParent.Text = _ParentID + "-" + ds.Tables[0].Rows[0]["DepartmentName"];
            }
            ds.Dispose();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string DepartmentID = txtDepartmentID.Text.Trim();
            string DepartmentName = txtDepartmentName.Text.Trim();
            if (DepartmentID.Length == 0 || DepartmentName.Length == 0)
            {
                MessageBox.Show("请填写部门编号和部门名称！", "新增部门", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // '000' is the root's ParentID: a department with that ID would hold the root as its
            // own child and the tree would never end.
            DataSet ds = dal.GetDataSet("Select * from sDepartment Where DepartmentID = @p0", DepartmentID);
            int Count = ds.Tables[0].Rows.Count;
            ds.Dispose();
            if (Count > 0 || DepartmentID.Equals("000"))
            {
                MessageBox.Show("部门编号“" + DepartmentID + "”已经存在！", "新增部门", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (dal.ExecSQL("Insert into sDepartment(DepartmentID,DepartmentName,ParentID) Values(@p0,@p1,@p2)", DepartmentID, DepartmentName, _ParentID) > 0)
            {
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show("部门增加失败！", "新增部门", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
