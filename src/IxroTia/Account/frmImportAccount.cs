/*
 * Imports people from a text file into sEmployee, one line at a time, after the file is picked
 * with the browse dialog. Each non-blank line is split into five trimmed fields and checked in a
 * fixed order: ID and name, department, card format, card already issued. The first failing check
 * gives the reason; a line is inserted only when every check passes. Rejected lines are listed in
 * txtResult with their line number and reason, and a message box reports the count inserted.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace IxroTia.Account
{
    /// <summary>
    /// 导入人员信息：one person a line, fields separated by tabs or commas: ID, name, department
    /// (its ID or name), card (8 hex digits, may be empty), remark. Lines that cannot be imported
    /// are listed with the reason.
    /// </summary>
    public partial class frmImportAccount : Form
    {
        private ADODAL.ADOFactory dal = new ADODAL.ADOFactory();

        public frmImportAccount()
        {
            InitializeComponent();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "文本文件(*.txt;*.csv)|*.txt;*.csv|所有文件(*.*)|*.*";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                txtFileName.Text = dlg.FileName;
            }
            dlg.Dispose();
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            if (!File.Exists(txtFileName.Text))
            {
                MessageBox.Show("请选择要导入的文件！", "导入人员信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            txtResult.Clear();
            // Counts only lines whose insert reported at least one affected row.
            int Count = 0;
            // Encoding.Default is the system code page, in which such text files are usually saved.
            string[] Lines = File.ReadAllLines(txtFileName.Text, System.Text.Encoding.Default);
            for (int i = 0; i < Lines.Length; i++)
            {
                if (Lines[i].Trim().Length == 0) continue;
                // A tab anywhere on the line makes tab the only separator, so commas then stay
                // inside fields: "1001\t张三,A" gives two fields, while "1001,张三,A" gives three.
                string[] f = Lines[i].Split(Lines[i].Contains("\t") ? '\t' : ',');
                string[] v = new string[5];
                for (int j = 0; j < 5; j++)
                {
                    // Missing trailing fields become "" and fields past the fifth are ignored, so
                    // "1001,张三" yields department, card and remark all empty.
                    v[j] = j < f.Length ? f[j].Trim() : "";
                }
                string Reason = "";
                uint Card;
                // The third field is matched against both the department ID and its name; the
                // first matching row's DepartmentID is the one stored on insert.
                DataSet ds = dal.GetDataSet("Select * from sDepartment Where DepartmentID = @p0 or DepartmentName = @p1", v[2], v[2]);
                if (v[0].Length == 0 || v[1].Length == 0)
                {
                    Reason = "编号或姓名为空";
                }
                else if (ds.Tables[0].Rows.Count == 0)
                {
                    Reason = "部门不存在";
                }
                else if (v[3].Length > 0 && (v[3].Length > 8 || !uint.TryParse(v[3], NumberStyles.AllowHexSpecifier, null, out Card)))
                {
                    Reason = "卡号格式不对";
                }
                else if (v[3].Length > 0 && dal.GetDataSet("Select * from sEmployee Where CardID = @p0", v[3].PadLeft(8, '0').ToUpper()).Tables[0].Rows.Count > 0)
                {
                    Reason = "卡片已经发出";
                }
                else if (dal.ExecSQL("Insert into sEmployee(EmployeeID,EmployeeName,DepartmentID,CardID,CardType,Status,Remark) Values(@p0,@p1,@p2,@p3,0,'N',@p4)",
                    v[0], v[1], ds.Tables[0].Rows[0]["DepartmentID"], v[3].Length > 0 ? (object)v[3].PadLeft(8, '0').ToUpper() : DBNull.Value, v[4]) > 0)
                {
                    Count++;
                }
                else
                {
                    Reason = "保存失败";
                }
                ds.Dispose();
                if (Reason.Length > 0)
                {
                    // i + 1 is the 1-based position in the raw file, blank lines included, so it
                    // matches the line number shown in a text editor.
                    txtResult.AppendText("第" + (i + 1) + "行（" + Reason + "）：" + Lines[i] + "\r\n");
                }
            }
            Cursor.Current = Cursors.Default;
            // The pointer to the list is added only when at least one line was rejected.
            MessageBox.Show("共导入 " + Count + " 条人员信息！" + (txtResult.Text.Length > 0 ? "未导入的行见列表。" : ""), "导入人员信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
