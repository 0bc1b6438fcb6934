/*
 * Edits named groups of employees on a checkbox tree of departments and their employees. Load
 * builds the tree before filling the group combo, because GetGroup touches tvData.Nodes[0]. A
 * group row stores its members in GroupMember as comma-separated Account values, which are bound
 * as the combo value. Choosing a group checks the matching employee leaves, Save turns the checked
 * leaves back into such a list and inserts or updates the row, and Delete removes it. Department
 * nodes carry the DepartmentID as Tag and image 0; employee nodes carry "Account-CardID" and image
 * 1.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using ADODAL;

namespace IxroTia.Controller
{
    public partial class frmGroup : System.Windows.Forms.Form
    {
        public frmGroup()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Every query on the form shares this instance. Each of its calls opens its own
        /// connection, so keeping it for the form's lifetime holds nothing open.
        /// </summary>
        ADOFactory dal = new ADOFactory();

        private string _GroupName = "";
        /// <summary>
        /// Write-only. A caller sets it before the form loads so that GetGroup selects that group
        /// by its text instead of clearing the selection.
        /// </summary>
        public string CurrGroupName
        {
            set { _GroupName = value; }
        }


        private void frmGroup_Load(object sender, EventArgs e)
        {
            GetDepartment();
            GetGroup();

            // When the login role is 1, the form becomes view-only: Save, Delete and New are
            // hidden, while browsing and searching still work.
            if (frmLogin.GetOperaRole() == 1)
            {
                btnSave.Visible = false;
                btnDelete.Visible = false;
                btnNew.Visible = false;
            }

            gFunction.NormalFunction normal = new gFunction.NormalFunction();
            string strVer = normal.GetVersion();
            // A version string starting with "9999" switches the window caption; GetDepartment
            // uses the same test to choose the name of a seeded root department.
            if (strVer.StartsWith("9999"))
            {
                this.Text = "住户分组";
            }
        }

        private void SetEmployeeFlag()
        {
        }

        /// <summary>
        /// Doubles single quotes so the text can sit inside a quoted SQL literal, e.g. O'Hara
        /// becomes O''Hara.
        /// </summary>
        private static string EscapeSql(string text)
        {
            return text.Replace("'", "''");
        }

        private void GetGroup()
        {
            cmbGroup.DataSource = null;
            DataSet ds = dal.GetDataSet("Select * from sGroup Order by GroupName");
            this.cmbGroup.ValueMember = "GroupMember";
            this.cmbGroup.DisplayMember = "GroupName";
            this.cmbGroup.DataSource = ds.Tables[0];
            ds.Dispose();

            if (_GroupName.Length > 0)
            {
                cmbGroup.Text = _GroupName;
            }
            else
            {
                // With no preset name, the selection is cleared and the whole tree is unchecked.
                // These checks set from code raise AfterCheck with an Unknown action, which
                // tvData_AfterCheck ignores.
                cmbGroup.SelectedIndex = -1;
                tvData.Nodes[0].Checked = false;
                CheckAllChildNodes(tvData.Nodes[0], false);
            }
        }

        private void GetDepartment()
        {
            tvData.Nodes.Clear();
            // Only the first row with ParentID '000' becomes the single root. If there is none, a
            // root department '001' is inserted and shown, so Nodes[0] exists for the rest of the
            // form.
            DataSet ds = dal.GetDataSet("Select * from sDepartment Where ParentID = '000' order by DepartmentID");
            if (ds.Tables[0].Rows.Count == 0)
            {
                gFunction.NormalFunction normal = new gFunction.NormalFunction();
                string strVer = normal.GetVersion();
                if (strVer.StartsWith("9999"))
                {
                    dal.UpdateRecordset("Insert into sDepartment(DepartmentID,DepartmentName,ParentID) Values('001','物业','000')");
                    tvData.Nodes.Add("001-物业");
                    tvData.Nodes[0].Tag = "001";
                }
                else
                {
                    dal.UpdateRecordset("Insert into sDepartment(DepartmentID,DepartmentName,ParentID) Values('001','总部','000')");
                    tvData.Nodes.Add("001-总部");
                    tvData.Nodes[0].Tag = "001";
                }
            }
            else
            {
                tvData.Nodes.Add(ds.Tables[0].Rows[0]["DepartmentID"] + "-" + ds.Tables[0].Rows[0]["DepartmentName"]);
                tvData.Nodes[0].Tag = ds.Tables[0].Rows[0]["DepartmentID"];
            }
            tvData.Nodes[0].ImageIndex = 0;
            tvData.Nodes[0].SelectedImageIndex = 0;
            // Employees are added before sub-departments, so within each department the employee
            // leaves come first. FindChildNode then recurses depth-first through the hierarchy.
            GetEmployee(tvData.Nodes[0].Tag.ToString(), tvData.Nodes[0]);
            ds.Dispose();
            FindChildNode(tvData.Nodes[0], tvData.Nodes[0].Tag.ToString());
            tvData.Nodes[0].Expand();
        }

        /// <summary>
        /// Adds every department whose ParentID matches under ParentNode, fills each one with its
        /// employees, then recurses into it. A department with no child departments ends that
        /// branch.
        /// </summary>
        private void FindChildNode(TreeNode ParentNode, string ParentID)
        {
            DataSet ds = dal.GetDataSet("Select * from sDepartment Where ParentID = '" + ParentID + "' order by DepartmentID");
            if (ds.Tables[0].Rows.Count == 0)
            {
                ds.Dispose();
                return;
            }

            TreeNode node;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                node = new TreeNode(dr["DepartmentID"] + "-" + dr["DepartmentName"]);
                node.Tag = dr["DepartmentID"];
                node.ImageIndex = 0;
                node.SelectedImageIndex = 0;
                ParentNode.Nodes.Add(node);
                GetEmployee(dr["DepartmentID"].ToString(), node);

                FindChildNode(node, dr["DepartmentID"].ToString());
            }
            ds.Dispose();
        }

        private void GetEmployee(string DepartmentID, TreeNode ParentNode)
        {
            string strText;
            // Only employees with a card and a Status other than 'X' are listed, so no others can
            // be grouped or found in the tree.
            strText = "Select * from sEmployee Where DepartmentID = '" + DepartmentID + "' And CardID is not null";
            strText += " And Status <> 'X' Order by EmployeeID";

            DataSet ds = dal.GetDataSet(strText);
            TreeNode node;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                node = new TreeNode(dr["EmployeeID"] + "-" + dr["EmployeeName"]);
                // The part of the Tag before the first '-' is the account used as a group member.
                // Account 12 with CardID 0001234 gives Tag "12-0001234" and member "12".
                node.Tag = dr["Account"] + "-" + dr["CardID"];
                node.ImageIndex = 1;
                node.SelectedImageIndex = 1;
                ParentNode.Nodes.Add(node);
            }
            ds.Dispose();  
        }

        private void cmbGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedValue is null while no bound item is selected, e.g. during rebinding or
            // after SelectedIndex = -1.
            if (cmbGroup.SelectedValue == null)
            {
                return;
            }
            string GroupMember = cmbGroup.SelectedValue.ToString();
            string[] Accounts;
            Accounts = GroupMember.Split(',');
            // An empty GroupMember splits into {""}, which matches no account, so every node below
            // the root ends unchecked.
            if (Accounts.Length > 0)
            {
                ForeachNode(tvData.Nodes[0], Accounts);
            }
        }

        /// <summary>
        /// Walks the tree below RootNode and unchecks each node as it visits it. A leaf is checked
        /// when its Tag text before the first '-' equals one of the accounts, and SetParentNode
        /// then checks every ancestor. Departments are unchecked on entry and checked again only
        /// through a matching descendant. So for group "12,15", the leaves of accounts 12 and 15
        /// and the departments above them are checked.
        /// </summary>
        private void ForeachNode(TreeNode RootNode,string[] GroupMember)
        {
            if (RootNode.GetNodeCount(true) == 0)
            {
                return;
            }

            foreach (TreeNode node in RootNode.Nodes)
            {
                node.Checked = false;
                if (node.Nodes.Count == 0)
                {
                    foreach (string str in GroupMember)
                    {
                        if (node.Tag.ToString().Split('-')[0].Equals(str))
                        {
                            node.Checked = true;
                            SetParentNode(node);
                            break;
                        }
                    }
                }
                else
                {
                    ForeachNode(node, GroupMember);
                }
            }
        }

        /// <summary>
        /// Copies the node's check state to its parent and repeats upward until the root is set,
        /// e.g. leaf, then department, then root.
        /// </summary>
        private void SetParentNode(TreeNode node)
        {
            node.Parent.Checked = node.Checked;
            if (node.Parent.Parent != null)
            {
                SetParentNode(node.Parent);
            }
        }

        private void tvData_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Unknown marks checks set from code, whether by this handler, ForeachNode or
            // GetGroup. Returning here stops the cascade below from re-entering itself for every
            // node it touches.
            if (e.Action == TreeViewAction.Unknown)
            {
                return;
            }

            // Checking or unchecking a department applies the same state to all of its
            // descendants.
            if (e.Node.Nodes.Count >0)
            {
                e.Node.ForeColor = SystemColors.WindowText;
                CheckAllChildNodes(e.Node, e.Node.Checked);
            }
            if (e.Node.Parent != null)
            {
                // Each step re-evaluates one ancestor from the node below it, all the way up to
                // the root.
                for (TreeNode node = e.Node; node.Parent != null; node = node.Parent)
                {
                    SetParentChecked(node);
                }
            }
        }

        /// <summary>
        /// A parent is checked when tn is checked. When tn is unchecked, the parent stays checked
        /// only if another child still is. E.g. with employees A and B both checked, unchecking A
        /// leaves the department checked because of B.
        /// </summary>
        private void SetParentChecked(TreeNode tn)
        {
            if (tn.Parent != null)
            {
                if (tn.Checked)
                {
                    tn.Parent.Checked = true;
                }
                else
                {
                    tn.Parent.Checked = false;
                    foreach (TreeNode tnSub in tn.Parent.Nodes)
                    {
                        if (tnSub.Checked && tnSub != tn)
                        {
                            tn.Parent.Checked = true;
                        }
                    }
                }
            }
        }

        private void CheckAllChildNodes(TreeNode treeNode, bool nodeChecked)
        {
            foreach (TreeNode node in treeNode.Nodes)
            {
                node.Checked = nodeChecked;
                if (node.Nodes.Count > 0)
                {
                    CheckAllChildNodes(node, nodeChecked);
                }
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (cmbGroup.Text.Trim().Length == 0)
            {
                MessageBox.Show("请选择删除的组信息！", "删除人员组", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            DialogResult result;
            result = MessageBox.Show("删除组信息不删除人员信息，\r\n\r\n确定删除 【" + cmbGroup.Text + "】 组信息吗？", "删除帐户组", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.No)
            {
                return;
            }

            string[] tsql = new string[2];
            // Both deletes go through one ExecSQL batch, so they succeed or fail together. The
            // first removes mWarrant rows with Account 0 whose CardID equals the group name.
            tsql[0] = "Delete from mWarrant Where Account = 0 and CardID = '" + EscapeSql(cmbGroup.Text.Trim()) + "'";
            tsql[1] = "Delete from sGroup Where GroupName = '" + EscapeSql(cmbGroup.Text.Trim()) + "'";
            // The summed row count is tested, so success is reported if either statement removed a
            // row.
            if (dal.ExecSQL(tsql) > 0)
            {
                MessageBox.Show("删除组信息成功！", "人员分组", MessageBoxButtons.OK, MessageBoxIcon.Information);
                GetGroup();
            }
            else
            {
                MessageBox.Show("删除组信息失败！", "人员分组", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string strMember = "";
            // Appends "account," for each checked employee leaf. The trailing comma is stripped
            // below, e.g. "12,15," becomes "12,15".
            GetGroupMember(tvData.Nodes[0], ref strMember);
            if (strMember.Length == 0)
            {
                MessageBox.Show("请选择小组成员！", "人员分组", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            string strName = cmbGroup.Text.Trim();
            if (strName.Length == 0)
            {
                MessageBox.Show("请填写组名！", "人员分组", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            strMember = strMember.Substring(0, strMember.Length - 1);

            // An existing item with exactly this text means the group is updated in place;
            // otherwise a new row is inserted.
            int intFound = cmbGroup.FindStringExact(cmbGroup.Text.Trim());
            string strText;
            strText = "Insert into sGroup(GroupName,GroupMember) Values('" + EscapeSql(strName) + "','" + EscapeSql(strMember) + "')";
            if (intFound >= 0)
            {
                strText = "Update sGroup Set GroupMember = '" + EscapeSql(strMember) + "' Where GroupName = '" + EscapeSql(cmbGroup.Text.Trim()) + "'";
            }

            if (dal.UpdateRecordset(strText) > 0)
            {
                MessageBox.Show("保存组信息成功！", "人员分组", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Reloading runs GetGroup, which clears the selection and all checks unless
                // CurrGroupName was set.
                GetGroup();
            }
            else
            {
                MessageBox.Show("保存组信息失败！", "人员分组", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void GetGroupMember(TreeNode RootNode, ref string GroupMember)
        {
            foreach (TreeNode node in RootNode.Nodes)
            {
                if (node.Nodes.Count == 0)
                {
                    // ImageIndex 1 marks employee leaves. A department with no employees or
                    // sub-departments is also a leaf, but it is never collected.
                    if (node.Checked && node.ImageIndex == 1)
                    {
                        GroupMember += node.Tag.ToString().Split('-')[0] + ",";
                    }
                }
                else
                {
                    GetGroupMember(node, ref GroupMember);
                }
            }
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            // With blank text, Save inserts a new group unless an existing name is typed. The
            // current checks are kept as the new group's starting members.
            cmbGroup.Text = "";
            cmbGroup.Focus();
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            if (txtSearchInfo.Text.Trim().Length == 0)
            {
                MessageBox.Show("请输入查询条件，可以是编号、卡号或者姓名！", "查询信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            string strSearch = EscapeSql(txtSearchInfo.Text.Trim());
            // Matches the text anywhere in name, card number or ID. Only the first returned row is
            // looked up in the tree.
            DataSet ds = dal.GetDataSet("Select * from sEmployee Where EmployeeName Like '%" + strSearch + "%' OR CardID Like '%" + strSearch + "%' OR EmployeeID Like '%" + strSearch +"%'");
            if (ds.Tables[0].Rows.Count > 0)
            {
                string strTag;
                TreeNode nodeFind;

                strTag = ds.Tables[0].Rows[0]["Account"] + "-" + ds.Tables[0].Rows[0]["CardID"];
                nodeFind = GetDestineNode(tvData.Nodes[0], strTag);
                // A match that is not in the tree, such as an employee without a card or with
                // Status 'X', gives no node and shows no message.
                if (nodeFind != null)
                {
                    tvData.ExpandAll();
                    tvData.SelectedNode = nodeFind;
                    tvData.Focus();
                }
            }
            else
            {
                MessageBox.Show("没有符合查询条件的信息！", "查询信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            ds.Dispose();
        }

        /// <summary>
        /// Depth-first search that returns the first node, starting with tnData itself, whose Tag
        /// text equals NodeTag, or null if none does.
        /// </summary>
        private TreeNode GetDestineNode(TreeNode tnData, string NodeTag)
        {
            if (tnData.Tag.ToString().Equals(NodeTag))
            {
                return tnData;
            }

            TreeNode tnTemp = null;
            foreach (TreeNode tnNode in tnData.Nodes)
            {
                if (tnNode.Tag.ToString().Equals(NodeTag))
                {
                    tnTemp = tnNode;
                    break;
                }

                if (tnNode.Nodes.Count > 0)
                {
                    TreeNode tn = GetDestineNode(tnNode, NodeTag);
                    if (tn != null)
                    {
                        tnTemp = tn;
                        break;
                    }
                }
            }

            return tnTemp;
        }
    }
}
