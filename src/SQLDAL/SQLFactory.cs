using System;
using System.Data;
using System.Data.SqlClient;

namespace SQLDAL
{
    /// <summary>
    /// The SQL Server side of ADODAL.ADOFactory, with the same semantics as its Access branches.
    /// </summary>
    public class SQLFactory
    {
        public DataSet GetDataSet(string MyText)
        {
            return GetDataSet(MyText, new object[0]);
        }

        public DataSet GetDataSet(string MyText, params object[] Values)
        {
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(SQLHelper.CONN_STRING))
            {
                new SqlDataAdapter(SQLHelper.PrepareCommand(conn, null, MyText, Values)).Fill(ds);
            }
            return ds;
        }

        public int UpdateRecordset(string MyText)
        {
            return ExecSQL(MyText, new object[0]);
        }

        public int ExecSQL(string MyText)
        {
            return ExecSQL(MyText, new object[0]);
        }

        public int ExecSQL(string MyText, params object[] Values)
        {
            return Exec(new string[] { MyText }, Values);
        }

        /// <summary>
        /// Null or empty entries are skipped; all commit together or not at all; returns the summed rows affected.
        /// </summary>
        public int ExecSQL(string[] tSQLs)
        {
            return Exec(Array.FindAll(tSQLs, s => !string.IsNullOrEmpty(s)), new object[0]);
        }

        // Runs the statements in one transaction; on error rolls back and passes the exception on.
        private int Exec(string[] tSQLs, object[] Values)
        {
            using (SqlConnection conn = new SqlConnection(SQLHelper.CONN_STRING))
            {
                conn.Open();
                using (SqlTransaction myTrans = conn.BeginTransaction())
                {
                    try
                    {
                        int result = 0;
                        foreach (string tSQL in tSQLs)
                        {
                            result = result + SQLHelper.PrepareCommand(conn, myTrans, tSQL, Values).ExecuteNonQuery();
                        }
                        myTrans.Commit();
                        return result;
                    }
                    catch
                    {
                        myTrans.Rollback();
                        throw;
                    }
                }
            }
        }
    }
}
