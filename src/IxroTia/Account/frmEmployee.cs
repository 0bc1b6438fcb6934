/*
 * Adds or edits one row of sEmployee. Load fills the department and card-type lists, then fills
 * the fields from that row when editing an existing Account. btnSave_Click checks the input, then
 * inserts or updates, and closes with OK only when a row was written. Account must be set before
 * the form is shown, since Load reads it.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace IxroTia.Account
{
    /// <summary>
    /// 人员信息：Account 0 adds a person, any other Account loads and edits that person. The card
    /// is only shown; it comes from xCardID for a new person and is changed later through the
    /// card menus of frmAccount.
    /// </summary>
    public partial class frmEmployee : Form
    {
        private ADODAL.ADOFactory dal = new ADODAL.ADOFactory();
        /// <summary>
        /// 0 means a new person; otherwise this is the key of the sEmployee row to edit.
        /// </summary>
        private int _Account = 0;
        /// <summary>
        /// Department to preselect; for an existing person Load replaces it with the stored one.
        /// </summary>
        private string _DepartmentID = "";
        private string _xCardID = "";

        public frmEmployee()
        {
            InitializeComponent();
        }

        public int Account
        {
            set { _Account = value; }
        }

        public string DepartmentID
        {
            set { _DepartmentID = value; }
        }

        /// <summary>
        /// 8 upper-case hex digits, as frmGetCardID gives it.
        /// </summary>
        public string xCardID
        {
            set { _xCardID = value; }
        }

        private void frmEmployee_Load(object sender, EventArgs e)
        {
            DataSet dsDepartment = dal.GetDataSet("Select * from sDepartment order by DepartmentID");
            // ValueMember and DisplayMember are set before DataSource so the binding uses them
            // from the start, and SelectedValue then yields DepartmentID.
            cmbDepartment.ValueMember = "DepartmentID";
            cmbDepartment.DisplayMember = "DepartmentName";
            cmbDepartment.DataSource = dsDepartment.Tables[0];
            DataSet dsCardType = dal.GetDataSet("Select * from mCardType order by ID");
            cmbCardType.ValueMember = "ID";
            cmbCardType.DisplayMember = "CardType";
            cmbCardType.DataSource = dsCardType.Tables[0];

            txtCardID.Text = _xCardID;
            if (_Account != 0)
            {
                DataSet ds = dal.GetDataSet("Select * from sEmployee Where Account = @p0", _Account);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    DataRow dr = ds.Tables[0].Rows[0];
                    txtEmployeeID.Text = dr["EmployeeID"].ToString();
                    txtEmployeeName.Text = dr["EmployeeName"].ToString();
                    // Replace strips each run of eight zeros from the stored id before it is
                    // shown.
                    txtCardID.Text = dr["CardID"].ToString().Replace("00000000", "");
                    txtRemark.Text = dr["Remark"].ToString();
                    _DepartmentID = dr["DepartmentID"].ToString();
                    // A NULL CardType leaves the list's default selection in place.
                    if (!(dr["CardType"] is DBNull))
                    {
                        cmbCardType.SelectedValue = dr["CardType"];
                    }
                }
                ds.Dispose();
            }
            // An empty ID keeps the list's default selection.
            if (_DepartmentID.Length > 0)
            {
                cmbDepartment.SelectedValue = _DepartmentID;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string EmployeeID = txtEmployeeID.Text.Trim();
            string EmployeeName = txtEmployeeName.Text.Trim();
            if (EmployeeID.Length == 0 || EmployeeName.Length == 0)
            {
                MessageBox.Show("请填写人员编号和姓名！", "人员信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // SelectedValue is null when no department is selected, as with an empty list.
            if (cmbDepartment.SelectedValue == null)
            {
                MessageBox.Show("请选择部门！", "人员信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // CardType is read unquoted into frmAccount's type filter, so it is never left NULL.
            object CardType = cmbCardType.SelectedValue == null ? (object)0 : cmbCardType.SelectedValue;
            int ret;
            if (_Account == 0)
            {
                string CardID = txtCardID.Text.Trim();
                // An empty card box means no card, so the duplicate check is skipped and the row
                // gets NULL rather than an empty string.
                if (CardID.Length > 0)
                {
                    // Matches the stored CardID exactly; any existing holder blocks the insert,
                    // which also keeps the later subquery to a single row.
                    DataSet ds = dal.GetDataSet("Select * from sEmployee Where CardID = @p0", CardID);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        MessageBox.Show("卡片已经发给 " + ds.Tables[0].Rows[0]["EmployeeName"].ToString() + " ！", "人员信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        ds.Dispose();
                        return;
                    }
                    ds.Dispose();
                }
                // Values bind by position to @p0 through @p5, and Status always starts as 'N'.
                ret = dal.ExecSQL("Insert into sEmployee(EmployeeID,EmployeeName,DepartmentID,CardID,CardType,Status,Remark) Values(@p0,@p1,@p2,@p3,@p4,'N',@p5)",
                    EmployeeID, EmployeeName, cmbDepartment.SelectedValue, CardID.Length > 0 ? (object)CardID : DBNull.Value, CardType, txtRemark.Text.Trim());
                // After a successful insert with a card, the subquery reads back the Account given
                // to the new row through its CardID; only records still at Account 0 are moved.
                if (ret > 0 && CardID.Length > 0)
                {
                    // The card's records gathered while it had no owner now belong to this person,
                    // so frmGetCardID no longer lists them.
                    dal.ExecSQL("Update mData Set Account = (Select Account from sEmployee Where CardID = @p0) Where CardID = @p1 and Account = 0", CardID, CardID);
                }
            }
            else
            {
                // CardID is not in this update, so editing never changes the card.
                ret = dal.ExecSQL("Update sEmployee Set EmployeeID = @p0,EmployeeName = @p1,DepartmentID = @p2,CardType = @p3,Remark = @p4 Where Account = @p5",
                    EmployeeID, EmployeeName, cmbDepartment.SelectedValue, CardType, txtRemark.Text.Trim(), _Account);
            }
            // ret is the number of rows affected by the insert or update; 0 keeps the form open.
            if (ret > 0)
            {
                MessageBox.Show("人员信息保存成功！", "人员信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show("人员信息保存失败！", "人员信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
