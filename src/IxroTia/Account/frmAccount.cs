/*
 * Manages a department tree and the people in each department, including issuing, changing,
 * suspending and closing their cards. Loading waits for the first timer tick: GetDepartment builds
 * the tree from sDepartment by recursing through FindChildNode, then the root is selected and
 * GetEmployee fills the grid. Each tree node's Tag holds its DepartmentID, and the selected node
 * decides which department every grid query and menu action uses. Grid actions write to sEmployee
 * and mWarrant through the shared dal object, then call GetEmployee to reload and try to reselect
 * the same row index.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

namespace IxroTia.Account
{
    public partial class frmAccount : Form
    {
        #region 窗体加载及初始化
        /// <summary>
        /// 人员管理
        /// </summary>
        public frmAccount()
        {
            // InitializeComponent enables timer1, so the heavy loading in timer1_Tick starts only
            // after Load has run and the form has begun showing.
            InitializeComponent();
        }

        #endregion

        #region UI 操作
        /// <summary>
        /// One data-access object serves every query in the form. Its UpdateRecordset and ExecSQL
        /// results count as success only when above zero.
        /// </summary>
        private ADODAL.ADOFactory dal = new ADODAL.ADOFactory();

        /// <summary>
        /// Runs before the first timer tick, so the restrictions below are in place before any data
        /// appears.
        /// </summary>
        private void frmAccount_Load(object sender, EventArgs e)
        {
            // For role 1 the three add/import buttons are disabled. The right-click handlers for
            // both tree and grid are unhooked, so neither context menu can open. Unhooking with a
            // new delegate works because delegates compare equal by target and method.
            if (frmLogin.GetOperaRole() == 1)
            {
                btnNewDepartment.Enabled = false;
                btnNewEmployee.Enabled = false;
                btnImportData.Enabled = false;
                dgData.MouseDown -= new MouseEventHandler(dgData_MouseDown);
                tvData.MouseDown -= new MouseEventHandler(tvData_MouseDown);
            }
        }
        #endregion

        #region 部门树操作

        /// <summary>
        /// 读取部门信息
        /// </summary>
        private void GetDepartment()
        {
            // The tree is rebuilt from scratch each time, so after adding or deleting a department
            // only the root stays expanded.
            tvData.Nodes.Clear();
            // Top-level departments have ParentID '000'. Only the first row, the lowest
            // DepartmentID, becomes the single root node.
            DataSet dsDepartment = dal.GetDataSet("Select * from sDepartment Where ParentID = '000' order by DepartmentID");
            // An empty table is seeded with root '001'. Its name depends on the version prefix,
            // the same check timer1_Tick uses to relabel the buttons.
            if (dsDepartment.Tables[0].Rows.Count == 0)
            {
                gFunction.NormalFunction nf = new gFunction.NormalFunction();
                if (nf.GetVersion().StartsWith("9999"))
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
                // Node text is "ID-Name" and Tag is the ID. tvData_AfterLabelEdit relies on this
                // format, and every department query reads the Tag.
                tvData.Nodes.Add(dsDepartment.Tables[0].Rows[0]["DepartmentID"] + "-" + dsDepartment.Tables[0].Rows[0]["DepartmentName"]);
                tvData.Nodes[0].Tag = dsDepartment.Tables[0].Rows[0]["DepartmentID"];
            }
            dsDepartment.Dispose();

            tvData.Nodes[0].ImageIndex = 0;
            tvData.Nodes[0].SelectedImageIndex = 0;
            // Fills the whole tree below the root in one pass, one query per department.
            FindChildNode(tvData.Nodes[0], tvData.Nodes[0].Tag.ToString());
            tvData.Nodes[0].Expand();
        }

        /// <summary>
        /// 查找下级部门
        /// </summary>
        /// <param name="ParentNode">父级部门节点</param>
        /// <param name="ParentID">父级部门编码</param>
        private void FindChildNode(TreeNode ParentNode, string ParentID)
        {
            // Depth-first recursion. It stops only at a department with no child rows, so the
            // ParentID links must form a tree.
            DataSet dsChild = dal.GetDataSet("Select * from sDepartment Where ParentID = '" + ParentID.Replace("'", "''") + "' order by DepartmentID");
            if (dsChild.Tables[0].Rows.Count == 0)
            {
                dsChild.Dispose();
                return;
            }

            // Children start with image 1 below, but any node that turns out to have children is
            // switched to image 0. For example, if 002 has child 005, 002 first gets 1 and then 0
            // when its own call finds 005.
            ParentNode.ImageIndex = 0;
            ParentNode.SelectedImageIndex = 0;
            foreach (DataRow dr in dsChild.Tables[0].Rows)
            {
                TreeNode tn = new TreeNode(dr["DepartmentID"] + "-" + dr["DepartmentName"]);
                tn.Tag = dr["DepartmentID"];
                tn.ImageIndex = 1;
                tn.SelectedImageIndex = 1;
                ParentNode.Nodes.Add(tn);
                FindChildNode(tn, dr["DepartmentID"].ToString());
            }
            dsChild.Dispose();
        }

        /// <summary>
        /// 鼠标点击部门树控件
        /// </summary>
        private void tvData_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A right click does not move the TreeView selection by itself, so the clicked node is
            // selected here. The department menu items act on SelectedNode.
            TreeNode tn = tvData.GetNodeAt(e.X, e.Y);
            tvData.SelectedNode = tn;
            GetEmployee();
        }

        /// <summary>
        /// 修改部门节点
        /// </summary>
        private void tvData_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Label is null when the edit was cancelled or left unchanged, and the node keeps its
            // old text.
            if (e.Label == null)
            {
                return;
            }

            TreeNode Node = e.Node;

            // A blank name is rejected and CancelEdit restores the previous label.
            if (e.Label.Trim().Equals(""))
            {
                MessageBox.Show("请填写节点名称！", "重命名", MessageBoxButtons.OK, MessageBoxIcon.Error);
                tvData.SelectedNode = e.Node;
                e.CancelEdit = true;
                return;
            }

            // Keeps only the text after the last '-'. For example, "002-Sales" becomes "Sales",
            // "Sales" stays "Sales", and "A-B" keeps only "B". The node shows the label as typed
            // until the next GetDepartment restores the "ID-Name" form.
            string newlabel = e.Label.Trim();
            if(newlabel.Split('-').Length > 0)
            {
                newlabel = newlabel.Split('-')[newlabel.Split('-').Length - 1];
            }
            // Single quotes are doubled so the name fits inside the SQL string literal.
            dal.UpdateRecordset("Update sDepartment Set DepartmentName = '" + newlabel.Replace("'", "''") + "' Where DepartmentID = '" + Node.Tag.ToString().Replace("'", "''") + "'");
        }

        #endregion

        #region 切换部门
        /// <summary>
        /// 查看人员信息
        /// </summary>
        private void dgData_DoubleClick(object sender, EventArgs e)
        {
            // Narrows the selection to the current row so ShowEmployee edits exactly the row that
            // was double-clicked.
            if (dgData.CurrentCell != null)
            {
                dgData.ClearSelection();
                dgData.Rows[dgData.CurrentCell.RowIndex].Selected = true;
                ShowEmployee();
            }
        }

        /// <summary>
        /// 显示快捷菜单
        /// </summary>
        private void tvData_MouseDown(object sender, MouseEventArgs e)
        {
            // The menu opens only over a node, at the click point relative to the tree.
            if (e.Button == MouseButtons.Right)
            {
                if (tvData.GetNodeAt(e.X, e.Y) != null)
                {
                    cmDepartment.Show((Control)sender, new Point(e.X, e.Y));
                }
            }
        }
        #endregion

        #region 显示部门人员列表

        /// <summary>
        /// Switching radio buttons raises CheckedChanged on both of them, so the grid reloads twice
        /// for one switch.
        /// </summary>
        private void rbNone_CheckedChanged(object sender, EventArgs e)
        {
            GetEmployee();
        }

        private void rbAll_CheckedChanged(object sender, EventArgs e)
        {
            GetEmployee();
        }

        /// <summary>
        /// 加载部门下的员工信息
        /// </summary>
        private void GetEmployee()
        {
            // Clearing first leaves the grid blank while the queries run.
            dgData.DataSource = null;
            dgData.Refresh();
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // With no selected node this throws. The empty catch below swallows it and the
                // grid stays empty.
                string departmentID = tvData.SelectedNode.Tag.ToString().Replace("'", "''");
                // The default is the no-card view: a CardID of '00000000' or NULL counts as having
                // no card. The empty xCardType column is added so each row can carry the type name
                // for the grid column of that name.
                string strSQL = "Select '' as xCardType,* from sEmployee Where DepartmentID = '" + departmentID + "' And (CardID = '00000000' or CardID is NULL)";
                if (rbAll.Checked)
                {
                    strSQL = "Select '' as xCardType,* from sEmployee Where DepartmentID = '" + departmentID + "'";
                }

                strSQL = strSQL + " Order by EmployeeID";

                // Card types are read once per reload and looked up in memory for each row.
                DataSet dsCardType = dal.GetDataSet("Select * from mCardType");
                DataSet dsData = dal.GetDataSet(strSQL);
                foreach (DataRow dr in dsData.Tables[0].Rows)
                {
                    // Blanks the zero card value for display. dgData_MouseDown then sees an empty
                    // CardID for these people.
                    dr["CardID"] = dr["CardID"].ToString().Replace("00000000", "");
                    // CardType is placed into the filter unquoted, so it has to be a number for
                    // the expression to parse. A person without a type keeps an empty type name.
                    if (dr["CardType"] is DBNull) continue;
                    // The filter is "ID = 3" for a CardType of 3, and the type name goes into
                    // xCardType.
                    DataRow[] drType = dsCardType.Tables[0].Select("ID = " + dr["CardType"]);
                    if (drType.Length > 0)
                    {
                        dr["xCardType"] = drType[0]["CardType"].ToString();
                    }
                }
                // Only the designer columns show. They bind by DataPropertyName, which keeps
                // Account and Status present but hidden. Binding raises DataBindingComplete, which
                // colours the rows.
                dgData.AutoGenerateColumns = false;
                dgData.DataSource = dsData.Tables[0];
                dsData.Dispose();
                dsCardType.Dispose();
            }
            catch
            { }
            // Reached after success and after any swallowed failure alike.
            Cursor.Current = Cursors.Default;
        }
        #endregion

        #region 人员信息操作

        /// <summary>
        /// 显示人员信息
        /// </summary>
        private void ShowEmployee()
        {
            // The row index is kept across the reload. Rows are ordered by EmployeeID, so the same
            // index normally finds the same person.
            int RowInd = dgData.CurrentCell.RowIndex;
            frmEmployee ui = new frmEmployee();
            // The hidden Account column identifies the person. mnuNewAccount_Click passes 0 here
            // instead.
            ui.Account = Convert.ToInt32(dgData.CurrentRow.Cells["Account"].Value);
            DialogResult ret = ui.ShowDialog();
            if (ret == DialogResult.OK)
            {
                GetEmployee();

                // The reload may return fewer rows, for example when the edit moved the person out
                // of the current view.
                if (RowInd < dgData.Rows.Count)
                {
                    dgData.ClearSelection();
                    dgData.Rows[RowInd].Selected = true;
                }
            }
        }

        /// <summary>
        /// 标注颜色
        /// </summary>
        private void dgData_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Runs after every bind. Rows with Status "X" are painted red.
            foreach (DataGridViewRow dgvr in dgData.Rows)
            {
                if (dgvr.Cells["Status"].Value.ToString().Equals("X"))
                {
                    dgvr.DefaultCellStyle.BackColor = Color.Red;
                }
            }
        }

        /// <summary>
        /// 导入待发卡人员基本信息
        /// </summary>
        private void btnImportData_Click(object sender, EventArgs e)
        {
            // The grid is reloaded whatever the import dialog returns.
            frmImportAccount fInfo = new frmImportAccount();
            fInfo.ShowDialog();
            GetEmployee();
        }
        #endregion

        #region 员工信息左键菜单操作

        /// <summary>
        /// 添加人员
        /// </summary>
        private void mnuNewAccount_Click(object sender, EventArgs e)
        {
            // Shared with btnNewEmployee_Click, which may run with nothing selected.
            if (tvData.SelectedNode == null)
            {
                MessageBox.Show("请选择待增加人员的部门！", "新增人员", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            frmEmployee fInfo = new frmEmployee();
            fInfo.Account = 0;
            // The new person is created in the department of the selected node.
            fInfo.DepartmentID = tvData.SelectedNode.Tag.ToString();
            DialogResult ret = fInfo.ShowDialog();
            if (ret == DialogResult.OK)
            {
                GetEmployee();
            }
        }
        #endregion

        #region 部门节点快捷菜单响应

        /// <summary>
        /// 删除部门
        /// </summary>
        private void mnuDeleteDepartment_Click(object sender, EventArgs e)
        {
            // The child check uses the tree and the person check reads sEmployee, so people that
            // the no-card view hides count too.
            if (tvData.SelectedNode.Nodes.Count > 0)
            {
                MessageBox.Show("该部门下有子部门，请先删除子部门！", "删除部门", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Counts every person in the department directly, including those the no-card view
            // hides.
            if (dal.GetDataSet("Select Account from sEmployee Where DepartmentID = @p0", tvData.SelectedNode.Tag.ToString()).Tables[0].Rows.Count > 0)
            {
                MessageBox.Show("该部门下有人员，请先删除人员！", "删除部门", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult dr = MessageBox.Show("确定删除该部门吗？", "删除部门", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dr == DialogResult.No)
            {
                return;
            }
            string DepartmentID = tvData.SelectedNode.Tag.ToString().Replace("'", "''");
            // Statements are stored in array order: [0] releases the department's warrant rows,
            // [1] deletes child departments, [2] the department itself, and [3] its people. The
            // checks above mean [1] and [3] normally match nothing.
            string[] strSQL = new string[4];
            strSQL[0] = "Update mWarrant Set dFlag = 0,Account = 0 Where Account in ( Select Account from sEmployee Where DepartmentID = '" + DepartmentID + "')";
            strSQL[3] = "Delete from sEmployee Where DepartmentID = '" + DepartmentID + "'";
            strSQL[1] = "Delete from sDepartment Where ParentID = '" + DepartmentID + "'";
            strSQL[2] = "Delete from sDepartment Where DepartmentID = '" + DepartmentID + "'";
            try
            {
                int ret = dal.ExecSQL(strSQL);
                if (ret > 0)
                {
                    MessageBox.Show("部门删除成功！", "删除部门", MessageBoxButtons.OK, MessageBoxIcon.Question);
                    // Only the tree is rebuilt. The grid keeps its last list until another
                    // department is clicked.
                    GetDepartment();
                }
                else
                {
                    MessageBox.Show("部门删除失败！", "删除部门", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("删除部门过程中出错了！具体原因：" + ex.Message, "删除部门", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 添加部门
        /// </summary>
        private void mnuNewDepartment_Click(object sender, EventArgs e)
        {
            if (tvData.SelectedNode == null)
            {
                MessageBox.Show("请选择待增加子部门的部门！", "新增部门", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            frmDepartment ui = new frmDepartment();
            // The new department's parent is the selected node. The tree reloads only when the
            // dialog returns OK.
            ui.ParentID = tvData.SelectedNode.Tag.ToString();
            if (ui.ShowDialog() == DialogResult.OK)
            {
                GetDepartment();
            }
        }
        #endregion

        #region 员工信息快捷菜单操作

        /// <summary>
        /// 部门转换
        /// </summary>
        private void mnuChangeDepartment_Click(object sender, EventArgs e)
        {
            try
            {
                frmDepartmentList ui = new frmDepartmentList();
                ui.ShowDialog();
                // An empty DepartmentID means no target was chosen, and nothing happens.
                if (ui.DepartmentID.Length > 0)
                {
                    string SrcDepartmentID = tvData.SelectedNode.Tag.ToString();
                    string DstDepartmentID = ui.DepartmentID;
                    string strDstDepartmentName = "";

                    // The target's name is read only for the confirmation text. If no row is
                    // found, the prompt shows an empty name.
                    DataSet dsName = dal.GetDataSet("Select top 1 DepartmentName from sDepartment Where DepartmentID = '" + DstDepartmentID.Replace("'", "''") + "'");
                    if (dsName.Tables[0].Rows.Count == 1)
                    {
                        strDstDepartmentName = dsName.Tables[0].Rows[0][0].ToString();
                    }
                    dsName.Dispose();

                    // The source is the department currently shown in the tree, not each person's
                    // stored department.
                    if (DstDepartmentID.Equals(SrcDepartmentID))
                    {
                        MessageBox.Show("目标部门跟源部门相同，不必进行转换！", "部门转换", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    DialogResult res = MessageBox.Show("确定将选定人员转移到〈" + strDstDepartmentName + "〉下吗？", "部门转换", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (res == DialogResult.No)
                    {
                        return;
                    }

                    // Each selected person is moved by a separate update. Answering No stops the
                    // loop, but people already moved stay moved.
                    for (int i = 0; i < dgData.SelectedRows.Count; i++)
                    {
                        string Account = dgData.SelectedRows[i].Cells["Account"].Value.ToString();
                        string EmployeeName = dgData.SelectedRows[i].Cells["EmployeeName"].Value.ToString();
                        // Account comes from the grid and goes into the SQL unquoted, so it must
                        // be numeric. A result of 0 means no row matched.
                        int ret0 = dal.UpdateRecordset("Update sEmployee Set DepartmentID = '" + DstDepartmentID.Replace("'", "''") + "' Where Account = " + Account);
                        if (ret0 == 0)
                        {
                            if (MessageBox.Show(EmployeeName + " 部门转换失败，要继续吗？", "部门转换", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                break;
                            }
                        }
                    }

                    // Moved people drop out of the reloaded list, because it shows only the source
                    // department.
                    GetEmployee();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "出错了", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// 弹出快捷菜单
        /// </summary>
        private void dgData_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Header and empty areas give negative indexes and open no menu.
                DataGridView.HitTestInfo hti = dgData.HitTest(e.X, e.Y);
                if (hti.RowIndex >= 0 && hti.ColumnIndex >= 0)
                {
                    // The count is taken before the clicked row is selected. So a single earlier
                    // selection, even on another row, moves to the clicked row and gets the card
                    // submenu. With several rows selected, the selection is kept and the card
                    // submenu is hidden. Edit then acts on CurrentRow, while convert and delete
                    // act on all SelectedRows.
                    if (dgData.SelectedRows.Count == 1)
                    {
                        mnuAccountManager.Visible = true;

                        dgData.ClearSelection();
                        dgData.Rows[hti.RowIndex].Selected = true;
                        // The card actions read CurrentRow, so the current cell must follow the
                        // clicked row.
                        dgData.CurrentCell = dgData.Rows[hti.RowIndex].Cells[hti.ColumnIndex];

                        // Unlock starts disabled and is turned on only for status "G" below.
                        mnuDissmiss.Enabled = false;

                        // A person holding a card can change or suspend it, and one without a card
                        // can be issued one. Issue and change both run mnuChangeCard_Click.
                        if (dgData.Rows[hti.RowIndex].Cells["CardID"].Value.ToString().Length > 0 && dgData.Rows[hti.RowIndex].Cells["CardID"].Value.ToString() != "00000000")
                        {
                            mnuDisCard.Enabled = false;
                            mnuChangeCard.Enabled = true;
                            mnuLoss.Enabled = true;
                        }
                        else
                        {
                            mnuDisCard.Enabled = true;
                            mnuChangeCard.Enabled = false;
                            mnuLoss.Enabled = false;
                        }

                        // Status then overrides the card-based choice. For example, card
                        // "12345678" with status "G" ends with issue and suspend off and change
                        // and unlock on. Status "X" disables the card submenu, convert and edit.
                        string Status = dgData.Rows[hti.RowIndex].Cells["Status"].Value.ToString();
                        mnuAccountManager.Enabled = true;
                        mnuConvertDepartment.Enabled = true;
                        mnuEditEmployee.Enabled = true;
                        if (Status.Equals("G"))
                        {
                            mnuDisCard.Enabled = false;
                            mnuLoss.Enabled = false;

                            mnuDissmiss.Enabled = true;
                        }
                        else if (Status.Equals("J"))
                        {
                            mnuChangeCard.Enabled = true;
                            mnuLoss.Enabled = true;
                        }
                        else if (Status.Equals("X"))
                        {
                            mnuAccountManager.Enabled = false;
                            mnuChangeCard.Enabled = false;
                            mnuConvertDepartment.Enabled = false;
                            mnuEditEmployee.Enabled = false;
                        }
                        // Maps the status letter to a readable label. None of the labels contain
                        // these letters, so the order of the Replace calls does not matter.
                        txtInfo.Text = "人员状态："+ dgData.Rows[hti.RowIndex].Cells["Status"].Value.ToString().Replace("N", "正常").Replace("X", "销户").Replace("G", "挂失").Replace("J", "解挂").Replace("H", "换卡");
                    }
                    else
                    {
                        mnuAccountManager.Visible = false;
                    }
                    // Shown for multi-row selections too, where only the items outside the card
                    // submenu apply.
                    cmEmployee.Show((Control)sender, new Point(e.X, e.Y));
                }
            }
        }

        /// <summary>
        /// 重命名
        /// </summary>
        private void mnuReName_Click(object sender, EventArgs e)
        {
            // The new name is saved by tvData_AfterLabelEdit.
            tvData.SelectedNode.BeginEdit();
        }

        /// <summary>
        /// 编辑员工
        /// </summary>
        private void mnuEditEmployee_Click(object sender, EventArgs e)
        {
            ShowEmployee();
        }

        /// <summary>
        /// 删除员工
        /// </summary>
        private void mnuDeleteEmployee_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show("确定删除选定人员吗？", "删除", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (dr == DialogResult.Cancel)
            {
                return;
            }
            // Two statements per selected person: release their warrant rows, then delete them.
            // For example, three selected rows give six statements.
            string[] strSQL = new string[dgData.SelectedRows.Count * 2];
            for (int i = 0; i < dgData.SelectedRows.Count; i++)
            {
            string Account = dgData.SelectedRows[i].Cells["Account"].Value.ToString();

            strSQL[i * 2] = "Update mWarrant Set dFlag = 0,Account = 0 Where Account = " + Account;
            strSQL[i * 2 + 1] = "Delete from sEmployee Where Account = " + Account;
            }
            // The success message needs a positive result, but the grid is reloaded either way.
            if (dal.ExecSQL(strSQL) > 0)
            {
                MessageBox.Show("人员信息删除成功，刷卡权限重新同步控制器权限信息后生效！", "删除人员", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            GetEmployee();
        }

        /// <summary>
        /// 读取读卡器卡号
        /// </summary>
        /// <returns>卡号</returns>
        private string GetCardID(bool IsCreateNew)
        {
            // Returns "" when no reader row exists, when the read dialog is not confirmed, or when
            // the typed entry gives null. Callers treat "" as abort. Only the first
            // sSignCardDevice row is used, and its SignType chooses the dialog.
            string CardID = "";
            DataSet ds = dal.GetDataSet("Select * from sSignCardDevice");

            if (ds.Tables[0].Rows.Count>0)
            {
                int devType = Convert.ToInt32(ds.Tables[0].Rows[0]["SignType"]);

                if (devType == 10)//虚拟读卡器
                {
                    frmGetCardID ui = new frmGetCardID();
                    ui.ShowDialog();
                    CardID = ui.CardID is null ? "" : ui.CardID;
                }
                else
                {
                    frmReadCardID ui = new frmReadCardID();
                    ui.DeviceType = devType;
                    // true comes from issuing or changing a card, and false from the card lookup.
                    ui.IsCreateNew = IsCreateNew;
                    DialogResult dr = ui.ShowDialog();
                    if (dr == DialogResult.OK)
                    {
                        CardID = ui.CardID;
                    }
                }
            }
            ds.Dispose();
            return CardID;
        }

        /// <summary>
        /// 挂失
        /// </summary>
        private void mnuLoss_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show("确定将当前卡挂失吗？", "挂失",MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (dr == DialogResult.Cancel)
            {
                return;
            }

            // dgData_MouseDown made the clicked row current, so this is the person the menu was
            // opened on.
            string Account = dgData.CurrentRow.Cells["Account"].Value.ToString();

            // "G" is the status that later enables the unlock item and disables issue and suspend.
            if (dal.UpdateRecordset("Update sEmployee Set Status = 'G' Where Account = " + Account) > 0)
            {
                MessageBox.Show("挂失成功！", "挂失", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Restores the same index after the reload. The person stays in the list because
                // the card is unchanged.
                int RowInd = dgData.CurrentCell.RowIndex;
                GetEmployee();

                dgData.CurrentCell = dgData.Rows[RowInd].Cells["EmployeeID"];
                dgData.Rows[RowInd].Selected = true;
            }
            else
            {
                MessageBox.Show("挂失失败！", "挂失", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 解挂
        /// </summary>
        private void mnuDissmiss_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show("确定将当前卡解挂吗？", "解挂", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (dr == DialogResult.Cancel)
            {
                return;
            }
            string Account = dgData.CurrentRow.Cells["Account"].Value.ToString();

            // "J" keeps change and suspend available in dgData_MouseDown.
            if (dal.UpdateRecordset("Update sEmployee Set Status = 'J' Where Account = " + Account) > 0)
            {
                MessageBox.Show("解挂成功！", "解挂", MessageBoxButtons.OK, MessageBoxIcon.Information);
                int RowInd = dgData.CurrentCell.RowIndex;
                GetEmployee();

                dgData.CurrentCell = dgData.Rows[RowInd].Cells["EmployeeID"];
                dgData.Rows[RowInd].Selected = true;
            }
            else
            {
                MessageBox.Show("解挂失败！", "解挂", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 销户
        /// </summary>
        private void mnuRevoke_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show("确定销户吗？", "销户", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (dr == DialogResult.Cancel)
            {
                return;
            }
            string Account = dgData.CurrentRow.Cells["Account"].Value.ToString();

            // After the reload the row turns red and its card submenu is disabled.
            if (dal.UpdateRecordset("Update sEmployee Set Status = 'X' Where Account = " + Account) > 0)
            {
                MessageBox.Show("销户成功！", "销户", MessageBoxButtons.OK, MessageBoxIcon.Information);
                GetEmployee();
            }
            else
            {
                MessageBox.Show("销户失败！", "销户", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 换卡
        /// </summary>
        private void mnuChangeCard_Click(object sender, EventArgs e)
        {
            // The same handler issues a first card and replaces an existing one. A read that
            // yields nothing ends it silently.
            string CardID = GetCardID(true).Replace("'", "''");
            if (CardID.Length == 0)
            {
                return;
            }
            // A card already assigned to anyone, including this person, is refused.
            DataSet ds = dal.GetDataSet("Select * from sEmployee Where CardID = '" + CardID + "'");
            if (ds.Tables[0].Rows.Count > 0)
            {
                MessageBox.Show("卡片已经发给 " + ds.Tables[0].Rows[0]["EmployeeName"].ToString() + " ！", "卡操作", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                string Account = dgData.CurrentRow.Cells["Account"].Value.ToString();
                // This is the value the grid displays, which GetEmployee blanked if it was the
                // zero marker.
                string OldCardID = dgData.CurrentRow.Cells["CardID"].Value.ToString().Replace("'", "''");

                string[] cmd = new string[4];
                // Order matters. Stale rows for the new card are removed first so the copy does
                // not duplicate them. The old card's permissions are copied with dFlag 0 before
                // the old rows are zeroed, since zeroing sets Warrant and Account to 0. Finally
                // the person gets the new card.
                cmd[0] = "Delete from mWarrant Where CardID = '" + CardID + "'";
                cmd[1] = " Insert into mWarrant(Account,CardID,TerminalNum,DoorNum,TimeNum,Warrant,dFlag,FirstCard) "
                       + " Select Account,'" + CardID + "',TerminalNum,DoorNum,TimeNum,Warrant,0,FirstCard from mWarrant Where CardID = '" + OldCardID + "'";
                cmd[2] = "Update mWarrant Set Warrant = 0,dFlag = 0,Account = 0 Where CardID = '" + OldCardID + "'";
                cmd[3] = "Update sEmployee Set CardID = '" + CardID + "' Where Account = " + Account ;
                if (dal.ExecSQL(cmd )> 0)
                {
                    MessageBox.Show("操作成功，刷卡权限重新同步控制器权限信息后生效！", "卡操作", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    int RowInd = dgData.CurrentCell.RowIndex;
                    GetEmployee();

                    // In the no-card view the person has left the list, and may have been its last row.
                    if (RowInd < dgData.RowCount)
                    {
                        dgData.CurrentCell = dgData.Rows[RowInd].Cells["EmployeeID"];
                        dgData.Rows[RowInd].Selected = true;
                    }
                }
                else
                {
                    MessageBox.Show("操作失败！", "卡操作", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            ds.Dispose();
        }

        #endregion

        #region 快捷按钮菜单响应

        /// <summary>
        /// 卡信息查询
        /// </summary>
        private void btnQuery_Click(object sender, EventArgs e)
        {
            // Looks up whoever holds the card just read, then navigates the tree and grid to them.
            string CardID = GetCardID(false).Replace("'", "''");
            if (CardID.Length == 0)
            {
                return;
            }
            int i = 0;
            for (i = 0; i < dgData.Rows.Count;i++ )
            {
                dgData.Rows[i].Selected = false;
            }
            // Joins to sDepartment to find the holder's department. If several rows match, the
            // first is used.
            string strSQL = "Select sEmployee.*,sDepartment.DepartmentName from sEmployee,sDepartment Where sEmployee.DepartmentID = sDepartment.DepartmentID and CardID = '" + CardID + "'";
            DataSet ds = dal.GetDataSet(strSQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                string DepartmentID = ds.Tables[0].Rows[0]["DepartmentID"].ToString();
                string EmployeeID = ds.Tables[0].Rows[0]["EmployeeID"].ToString();

                // If the department is not in the tree, nothing is selected and no message is
                // shown.
                TreeNode tn = GetDestineNode(tvData.Nodes[0], DepartmentID);
                if (tn != null)
                {
                    tvData.ExpandAll();
                    tvData.SelectedNode = tn;
                    tvData.Focus();
                    // The reload follows the radio filter. In the no-card view a card holder is
                    // not listed, so no row gets selected.
                    GetEmployee();
                    for (i = 0; i < dgData.Rows.Count; i++)
                    {
                        if (dgData.Rows[i].Cells["EmployeeID"].Value.ToString().Equals(EmployeeID))
                        {
                            dgData.Rows[i].Selected = true;
                            // Cells[1] is EmployeeID, because the current cell cannot be the
                            // hidden Account column at index 0.
                            dgData.CurrentCell = dgData.Rows[i].Cells[1];
                            break;
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show("查无此卡！", "卡信息查询", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            ds.Dispose();
        }

        /// <summary>
        /// 获取指定部门节点
        /// </summary>
        /// <param name="tnData">树形控件</param>
        /// <param name="NodeTag">部门编码</param>
        /// <returns>指定部门节点</returns>
        private TreeNode GetDestineNode(TreeNode tnData,string NodeTag)
        {
            // Depth-first search that returns the first node whose Tag matches, or null. Each
            // child is tested before its subtree is searched.
            if (tnData.Tag.ToString().Equals(NodeTag))
            {
                return tnData;
            }
            else
            {
                foreach(TreeNode tn in tnData.Nodes)
                {
                    if (tn.Tag.ToString().Equals(NodeTag))
                    {
                        return tn;
                    }
                    if(tn.Nodes.Count>0)
                    {
                        TreeNode tnSub = GetDestineNode(tn, NodeTag);
                        if (tnSub != null)
                        {
                            return tnSub;
                        }
                    }
                }
                return null;
            }
        }

        //响应快捷菜单
        private void btnNewDepartment_Click(object sender, EventArgs e)
        {
            // The buttons reuse the menu handlers, which check that a node is selected.
            mnuNewDepartment_Click(sender, e);
        }

        /// <summary>
        /// Like the department button, this creates a person in the selected department.
        /// </summary>
        private void btnNewEmployee_Click(object sender, EventArgs e)
        {
            mnuNewAccount_Click(sender, e);
        }
        #endregion

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Disabling first makes this a one-shot load. With the default 100 ms interval, it
            // runs just after the form is shown.
            timer1.Enabled = false;
            Cursor.Current = Cursors.WaitCursor;
            // The suffix is removed at the end by an exact Replace, so both strings must stay
            // identical.
            Text = Text + " > 正在加载信息，请稍候……";
            GetDepartment();
            if (tvData.Nodes.Count > 0)
            {
                // After GetDepartment the root is the node at the tree's top-left corner.
                TreeNode tn = tvData.GetNodeAt(0, 0);
                tvData.SelectedNode = tn;
                GetEmployee();
            }

            gFunction.NormalFunction nf = new gFunction.NormalFunction();
            // The same version check used when seeding the root renames the buttons, radio labels
            // and menu items.
            if (nf.GetVersion().StartsWith("9999"))
            {
                this.btnNewDepartment.Text = "新增物业";
                this.btnNewEmployee.Text = "新增住户";
                this.rbAll.Text = "显示全部住户";
                this.rbNone.Text = "仅显示未发卡住户";
                this.btnImportData.Text = "导入住户信息";
                this.btnQuery.Text = "住户信息查询";

                //快捷菜单响应
                this.mnuNewDepartment.Text = "新增子物业";
                this.mnuDeleteDepartment.Text = "删除物业";
                this.mnuConvertDepartment.Text = "转换物业";
            }

            Text = Text.Replace(" > 正在加载信息，请稍候……","");
            Cursor.Current = Cursors.Default;
        }
    }
}
