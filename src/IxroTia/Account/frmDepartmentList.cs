/*
 * Shows the department hierarchy as a tree and returns the chosen department's ID through
 * DepartmentID when the dialog closes with OK. Load picks the root, FindChildNode adds its
 * descendants recursively, and btnOK_Click reads the selected node's Tag.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace IxroTia.Account
{
    /// <summary>
    /// 选择部门：the department tree as frmAccount builds it; DepartmentID is the chosen one, or ""
    /// when none was chosen.
    /// </summary>
    public partial class frmDepartmentList : Form
    {
        private ADODAL.ADOFactory dal = new ADODAL.ADOFactory();
        /// <summary>
        /// Stays empty unless the dialog is closed through btnOK_Click with a node selected.
        /// </summary>
        private string _DepartmentID = "";

        public frmDepartmentList()
        {
            InitializeComponent();
        }

        public string DepartmentID
        {
            get { return _DepartmentID; }
        }

        private void frmDepartmentList_Load(object sender, EventArgs e)
        {
            // Only the first row, the lowest DepartmentID whose ParentID is '000', becomes the
            // root; any other such rows are not shown.
            DataSet ds = dal.GetDataSet("Select * from sDepartment Where ParentID = @p0 order by DepartmentID", "000");
            if (ds.Tables[0].Rows.Count > 0)
            {
                TreeNode tn = tvData.Nodes.Add(ds.Tables[0].Rows[0]["DepartmentID"] + "-" + ds.Tables[0].Rows[0]["DepartmentName"]);
                tn.Tag = ds.Tables[0].Rows[0]["DepartmentID"];
                FindChildNode(tn, tn.Tag.ToString());
                tn.Expand();
            }
            ds.Dispose();
        }

        private void FindChildNode(TreeNode ParentNode, string ParentID)
        {
            // Issues one query per node and walks depth-first; the recursion ends only if the
            // ParentID links hold no cycle.
            DataSet ds = dal.GetDataSet("Select * from sDepartment Where ParentID = @p0 order by DepartmentID", ParentID);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                TreeNode tn = ParentNode.Nodes.Add(dr["DepartmentID"] + "-" + dr["DepartmentName"]);
                tn.Tag = dr["DepartmentID"];
                FindChildNode(tn, dr["DepartmentID"].ToString());
            }
            ds.Dispose();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (tvData.SelectedNode == null)
            {
                MessageBox.Show("请选择目标部门！", "部门转换", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Tag holds the row's DepartmentID value, so the ID is returned without parsing the
            // node text.
            _DepartmentID = tvData.SelectedNode.Tag.ToString();
            this.DialogResult = DialogResult.OK;
        }
    }
}
