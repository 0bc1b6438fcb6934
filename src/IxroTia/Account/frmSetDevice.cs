/*
 * Keeps the single card-issuing device setting in sSignCardDevice. Loading fills the port list
 * from the machine, picks 9600 baud, then overlays the stored row when one exists. Saving tests a
 * desktop reader before anything is written, then replaces the table's contents with one new row.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace IxroTia.Account
{
    /// <summary>
    /// 发卡设备设置：one row in sSignCardDevice. SignType 10 is the virtual reader (cards picked
    /// from controller records in frmGetCardID); 1 is the desktop reader on ComPort at BaudRate.
    /// </summary>
    public partial class frmSetDevice : Form
    {
        private ADODAL.ADOFactory dal = new ADODAL.ADOFactory();

        public frmSetDevice()
        {
            InitializeComponent();
        }

        private void frmSetDevice_Load(object sender, EventArgs e)
        {
            cmbComPort.Items.AddRange(gFunction.EnumSerialPort.ListSerialPorts());
            cmbComPort.SelectedIndex = 0;
            // Defaults that stay in place when no row is stored or the stored values are not
            // offered.
            cmbBaudRate.SelectedItem = "9600";
            DataSet ds = dal.GetDataSet("Select * from sSignCardDevice");
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataRow dr = ds.Tables[0].Rows[0];
                // Only SignType 10 selects the virtual reader; any other value leaves the desktop
                // reader checked, as set in the designer.
                rbVirtual.Checked = Convert.ToInt32(dr["SignType"]) == 10;
                // The stored port is a number, so 3 is matched as "COM3"; a port no longer present
                // leaves the first listed port selected.
                if (cmbComPort.Items.Contains("COM" + dr["ComPort"]))
                {
                    cmbComPort.SelectedItem = "COM" + dr["ComPort"];
                }
                if (cmbBaudRate.Items.Contains(dr["BaudRate"].ToString()))
                {
                    cmbBaudRate.SelectedItem = dr["BaudRate"].ToString();
                }
            }
            ds.Dispose();
        }

        private void rbReader_CheckedChanged(object sender, EventArgs e)
        {
            // The port and baud rate only matter for the desktop reader.
            cmbComPort.Enabled = rbReader.Checked;
            cmbBaudRate.Enabled = rbReader.Checked;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            int SignType = 10;
            // "COM3" becomes 3; port and baud rate are stored even for the virtual reader.
            int ComPort = Convert.ToInt32(cmbComPort.Text.Replace("COM", ""));
            int BaudRate = Convert.ToInt32(cmbBaudRate.Text);
            if (rbReader.Checked)
            {
                SignType = 1;
                // Only the desktop reader is tested; the virtual reader is saved without any
                // device check.
                if (!gFunction.Reader.TestReader(ComPort, BaudRate))
                {
                    MessageBox.Show("读卡器（" + cmbComPort.Text + "）连接失败，设置未保存！", "发卡设备", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            // Clearing first keeps at most one row, which frmReadCardID reads as row 0.
            dal.ExecSQL("Delete from sSignCardDevice");
            if (dal.ExecSQL("Insert into sSignCardDevice(SignType,ComPort,BaudRate) Values(@p0,@p1,@p2)", SignType, ComPort, BaudRate) > 0)
            {
                MessageBox.Show("设置保存成功！", "发卡设备", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show("设置未保存成功！", "发卡设备", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
