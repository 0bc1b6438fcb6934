/*
 * Reads the version text from the sVersion table. GetVersion returns the first row with xEnabled
 * not zero as xVer, a hyphen and xRemark, or an empty string.
 */
using System.Windows.Forms;
using System.Data;
using Microsoft.Win32;

namespace gFunction
{
    /// <summary>
    /// 常规功能类
    /// </summary>
    public class NormalFunction
    {
        ADODAL.ADOFactory dal = new ADODAL.ADOFactory();

        #region 获取版本信息
        /// <summary>
        /// 获取版本信息
        /// </summary>
        /// <returns></returns>
        public string GetVersion()
        {
            string Rtn = "";
            // If several rows are enabled, only the first row the query returns is used.
            DataTable myTable = dal.GetDataSet("Select * from sVersion Where xEnabled <> 0 ").Tables[0];
            if (myTable.Rows.Count > 0)
            {
                Rtn = myTable.Rows[0]["xVer"] + "-" + myTable.Rows[0]["xRemark"];
            }
            myTable.Dispose();
            return Rtn;
        }

        #endregion 获取版本信息

    }
}
