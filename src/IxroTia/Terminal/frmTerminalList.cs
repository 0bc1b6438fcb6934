using System;
using System.Data;
using System.Windows.Forms;
using ADODAL;

namespace IxroTia.Terminal
{
    public partial class frmTerminalList : Form
    {
        private ADOFactory dal = new ADOFactory();
        private string _TerminalNumList = "";
        private string _TerminalNumShowList = "";

        public frmTerminalList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The ticked doors as "TerminalNum-DoorNum" pairs joined by commas, e.g. "27001-1,27001-2".
        /// </summary>
        public string TerminalNumList
        {
            get { return _TerminalNumList; }
        }

        /// <summary>
        /// The same doors as "TerminalName-DoorName", in the same order.
        /// </summary>
        public string TerminalNumShowList
        {
            get { return _TerminalNumShowList; }
        }

        private void frmTerminalList_Load(object sender, EventArgs e)
        {
            DataTable dt = dal.GetDataSet("Select * from sTerminal Order by TerminalNum").Tables[0];
            foreach (DataRow dRow in dt.Rows)
            {
                TreeNode node = tvTerminal.Nodes.Add(dRow["TerminalNum"] + "-" + dRow["TerminalName"]);
                node.Tag = dRow;
                DataTable dtDoor = dal.GetDataSet("Select * from sDoor Where TerminalNum = @p0 Order by DoorNum", dRow["TerminalNum"]).Tables[0];
                foreach (DataRow dRowDoor in dtDoor.Rows)
                {
                    node.Nodes.Add(dRowDoor["DoorNum"] + "-" + dRowDoor["DoorName"]).Tag = dRowDoor;
                }
                dtDoor.Dispose();
            }
            dt.Dispose();
            tvTerminal.ExpandAll();
        }

        /// <summary>
        /// A controller's box ticks or clears all its doors. The changes made here come back with
        /// Action Unknown and are not passed on again.
        /// </summary>
        private void tvTerminal_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Action == TreeViewAction.Unknown) return;
            foreach (TreeNode node in e.Node.Nodes)
            {
                node.Checked = e.Node.Checked;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string List = "";
            string ShowList = "";
            foreach (TreeNode node in tvTerminal.Nodes)
            {
                foreach (TreeNode nodeDoor in node.Nodes)
                {
                    if (!nodeDoor.Checked) continue;
                    DataRow dRowDoor = (DataRow)nodeDoor.Tag;
                    List += "," + dRowDoor["TerminalNum"] + "-" + dRowDoor["DoorNum"];
                    ShowList += "," + ((DataRow)node.Tag)["TerminalName"] + "-" + dRowDoor["DoorName"];
                }
            }
            if (List.Length == 0)
            {
                MessageBox.Show("请选择控制器的门！", "选择控制器", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            _TerminalNumList = List.Substring(1);
            _TerminalNumShowList = ShowList.Substring(1);
            this.DialogResult = DialogResult.OK;
        }
    }
}
