using System;
using System.Data;
using System.Data.SqlClient;

namespace SQLDAL
{
    /// <summary>
    /// SqlClient helper: the connection string is the registry value ConnString under
    /// HKLM\SOFTWARE\JalnoTo\IxroTia; values are bound in order as @p0, @p1, ...
    /// </summary>
    public abstract class SQLHelper
    {
        public static string CONN_STRING
        {
            get { return gFunction.Reg.getRegValue("ConnString", "IxroTia"); }
        }

        public static SqlCommand PrepareCommand(SqlConnection conn, SqlTransaction trans, string cmdText, object[] Values)
        {
            SqlCommand cmd = new SqlCommand(cmdText, conn, trans);
            for (int i = 0; i < Values.Length; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, Values[i] ?? DBNull.Value);
            }
            return cmd;
        }
    }
}
