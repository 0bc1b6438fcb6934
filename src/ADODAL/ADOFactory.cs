/*
 * Routes data access either to SQLFactory or to an Access database over OLE DB, asking
 * gFunction.Reg.isNet_DataBase() on each call. Every public method except GetRecordset checks that
 * flag first and, when it is true, passes its arguments unchanged to the matching SQLFactory
 * method. Otherwise it opens a fresh OleDbConnection on ADOHelper.CONN_ACCESS for that one call.
 * Access writes run inside a transaction that is committed on success and rolled back before the
 * exception is passed on. No state is kept between calls.
 */
using System;
using System.Data;
using System.Data.OleDb;
using SQLDAL;

namespace ADODAL
{
    public class ADOFactory
    {
        public ADOFactory()
        {
        }

        /// <summary>
        /// Returns true only if a connection on ADOHelper.CONN_ACCESS opens; any exception yields
        /// false. The finally block closes the connection either way. Only the Access string is
        /// tested, whatever isNet_DataBase returns.
        /// </summary>
        public bool IsCanConnected()
        {
            OleDbConnection conn = new OleDbConnection();
            try
            {
                conn.ConnectionString = ADOHelper.CONN_ACCESS;
                conn.Open();
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                conn.Close();
            }
        }


        /// <summary>
        /// Runs MyText as plain SQL text and returns whatever the adapter fills. A single SELECT
        /// gives one table at Tables[0], which the frmGroup callers read. The connection is closed
        /// in the finally block whether Fill succeeds or throws.
        /// </summary>
        public DataSet GetDataSet(string MyText)
        {
            if (gFunction.Reg.isNet_DataBase())
            {
                SQLFactory sqlDal = new SQLFactory();
                return sqlDal.GetDataSet(MyText);
            }

            DataSet ds = new DataSet();
            OleDbConnection conn = new OleDbConnection();
            try
            {
                conn.ConnectionString = ADOHelper.CONN_ACCESS;
                conn.Open();

                OleDbCommand cmd = new OleDbCommand();
                cmd.Connection = conn;
                cmd.CommandText = MyText;
                cmd.CommandType = CommandType.Text;

                OleDbDataAdapter adapter = new OleDbDataAdapter(cmd);
                adapter.Fill(ds);
                return ds;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Values are bound in order as @p0, @p1, ... (by name on SQL Server, by position on Access).
        /// </summary>
        public DataSet GetDataSet(string MyText, params object[] Values)
        {
            if (gFunction.Reg.isNet_DataBase())
            {
                SQLFactory sqlDal = new SQLFactory();
                return sqlDal.GetDataSet(MyText, Values);
            }

            DataSet ds = new DataSet();
            using (OleDbConnection conn = new OleDbConnection(ADOHelper.CONN_ACCESS))
            {
                OleDbCommand cmd = new OleDbCommand(MyText, conn);
                cmd.Parameters.AddRange(ToParams(Values));
                // The adapter opens the closed connection itself and closes it again after
                // filling, so no explicit Open is needed here.
                new OleDbDataAdapter(cmd).Fill(ds);
            }
            return ds;
        }

        /// <summary>
        /// Always uses the Access connection string without consulting isNet_DataBase, and returns
        /// the reader exactly as ADOHelper.ExecuteReader produced it.
        /// </summary>
        public OleDbDataReader GetRecordset(CommandType cmdType, string cmdText, params OleDbParameter[] cmdParms)
        {
            OleDbDataReader dr = ADOHelper.ExecuteReader(ADOHelper.CONN_ACCESS, cmdType, cmdText, cmdParms);
            return dr;
        }

        /// <summary>
        /// 对数据库插入、修改、删除数据
        /// </summary>
        public int UpdateRecordset(string MyText)
        {
            // The body matches ExecSQL(string): the single statement runs in its own transaction,
            // so a failing statement is rolled back. The result is the affected-row count from
            // ADOHelper.ExecuteNonQuery.
            if (gFunction.Reg.isNet_DataBase())
            {
                SQLFactory sqlDal = new SQLFactory();
                return sqlDal.UpdateRecordset(MyText);
            }

            using (OleDbConnection conn = new OleDbConnection(ADOHelper.CONN_ACCESS))
            {
                conn.Open();
                using (OleDbTransaction myTrans = conn.BeginTransaction())
                {
                    try
                    {
                        int val = ADOHelper.ExecuteNonQuery(myTrans, CommandType.Text, MyText, null);
                        myTrans.Commit();
                        return val;
                    }
                    catch (Exception ex)
                    {
                        myTrans.Rollback();
                        throw ex;
                    }
                }
            }
        }

        /// <summary>
        /// 对数据库插入、修改、删除数据
        /// </summary>
        public int ExecSQL(string MyText)
        {
            if (gFunction.Reg.isNet_DataBase())
            {
                SQLFactory sqlDal = new SQLFactory();
                return sqlDal.ExecSQL(MyText);
            }

            using (OleDbConnection conn = new OleDbConnection(ADOHelper.CONN_ACCESS))
            {
                conn.Open();
                using (OleDbTransaction myTrans = conn.BeginTransaction())
                {
                    try
                    {
                        int val = ADOHelper.ExecuteNonQuery(myTrans, CommandType.Text, MyText, null);
                        myTrans.Commit();
                        return val;
                    }
                    catch (Exception ex)
                    {
                        myTrans.Rollback();
                        throw ex;
                    }
                }
            }
        }

        /// <summary>
        /// Values are bound in order as @p0, @p1, ... (by name on SQL Server, by position on Access).
        /// </summary>
        public int ExecSQL(string MyText, params object[] Values)
        {
            if (gFunction.Reg.isNet_DataBase())
            {
                SQLFactory sqlDal = new SQLFactory();
                return sqlDal.ExecSQL(MyText, Values);
            }

            using (OleDbConnection conn = new OleDbConnection(ADOHelper.CONN_ACCESS))
            {
                conn.Open();
                using (OleDbTransaction myTrans = conn.BeginTransaction())
                {
                    try
                    {
                        int val = ADOHelper.ExecuteNonQuery(myTrans, CommandType.Text, MyText, ToParams(Values));
                        myTrans.Commit();
                        return val;
                    }
                    catch
                    {
                        myTrans.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Every parameter is named "?" because OLE DB text commands bind by position: Values[0]
        /// fills the first ? marker, Values[1] the second, and so on. A null element becomes
        /// DBNull.Value, so {5, null} gives two parameters holding 5 and DBNull.Value.
        /// </summary>
        private static OleDbParameter[] ToParams(object[] Values)
        {
            return Array.ConvertAll(Values, v => new OleDbParameter("?", v ?? DBNull.Value));
        }

        /// <summary>
        /// Runs all of tSQLs in one transaction and returns the sum of their affected-row counts,
        /// skipping null or empty entries. For {update touching 3 rows, "", delete touching 1 row}
        /// the result is 3 + 0 + 1 = 4. If any statement throws, the whole batch is rolled back and
        /// the exception propagates. An empty array commits an empty transaction and returns 0.
        /// </summary>
        public int ExecSQL(string[] tSQLs)
        {
            if (gFunction.Reg.isNet_DataBase())
            {
                SQLFactory sqlDal = new SQLFactory();
                return sqlDal.ExecSQL(tSQLs);
            }

            using (OleDbConnection conn = new OleDbConnection(ADOHelper.CONN_ACCESS))
            {
                conn.Open();
                using (OleDbTransaction myTrans = conn.BeginTransaction())
                {
                    int result = 0;
                    try
                    {
                        foreach (string tSQL in tSQLs)
                        {
                            if (!string.IsNullOrEmpty(tSQL))
                            {
                                result = result + ADOHelper.ExecuteNonQuery(myTrans, CommandType.Text, tSQL, null);
                            }
                        }
                        
                        // Committing once, after the loop, is what makes the batch all-or-nothing.
                        myTrans.Commit();
                    }
                    catch (Exception ex)
                    {
                        myTrans.Rollback();
                        result = 0;
                        throw ex;
                    }

                    return result;
                }
            }
        }
    }
}
