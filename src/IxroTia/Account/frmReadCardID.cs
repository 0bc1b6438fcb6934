using System;
using System.Data;
using System.Windows.Forms;

namespace IxroTia.Account
{
    /// <summary>
    /// 读卡：reads the card on the desktop reader on the port and baud rate kept in
    /// sSignCardDevice. CardID is 8 upper-case hex digits, as sEmployee holds it.
    /// </summary>
    public partial class frmReadCardID : Form
    {
        private ADODAL.ADOFactory dal = new ADODAL.ADOFactory();
        private int _DeviceType;
        private bool _IsCreateNew;
        private string _CardID = "";
        private int ComPort = 0;
        private int BaudRate = 0;

        public frmReadCardID()
        {
            InitializeComponent();
        }

        /// <summary>
        /// sSignCardDevice.SignType of the reader.
        /// </summary>
        public int DeviceType
        {
            set { _DeviceType = value; }
        }

        /// <summary>
        /// True when the card is read to be issued, false when it is read to be looked up.
        /// </summary>
        public bool IsCreateNew
        {
            set { _IsCreateNew = value; }
        }

        public string CardID
        {
            get { return _CardID; }
        }

        private void frmReadCardID_Load(object sender, EventArgs e)
        {
            Text = _IsCreateNew ? "读卡 -- 发卡" : "读卡 -- 查询";
            DataSet ds = dal.GetDataSet("Select * from sSignCardDevice");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ComPort = Convert.ToInt32(ds.Tables[0].Rows[0]["ComPort"]);
                BaudRate = Convert.ToInt32(ds.Tables[0].Rows[0]["BaudRate"]);
            }
            ds.Dispose();
        }

        private void btnRead_Click(object sender, EventArgs e)
        {
            int Snr = 0;
            if (!gFunction.Reader.GetSnr(ComPort, BaudRate, ref Snr))
            {
                MessageBox.Show("读卡器（COM" + ComPort + "）连接失败！", "读卡", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (Snr == 0)
            {
                MessageBox.Show("未读到卡片，请将卡片放在读卡器上！", "读卡", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The controllers report a card as 3 bytes (frmGetCardID pads them to "00xxxxxx"), so
            // only the low 3 bytes of the reader's serial number are kept.
            _CardID = (Snr & 0xFFFFFF).ToString("X8");
            this.DialogResult = DialogResult.OK;
        }
    }
}
