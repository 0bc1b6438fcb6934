/*
 * Runs OleDb commands on the Access database beside the executable. ExecuteReader opens its own
 * connection and hands its closing to the returned reader. ExecuteNonQuery works inside a caller's
 * open transaction. Both build their command in PrepareCommand.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace ADODAL
{
    /// <summary>
    /// OleDb helper for the Access file IxroTia.mdb in the program folder.
    /// </summary>
    public abstract class ADOHelper
    {
        public static readonly string CONN_ACCESS = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Application.StartupPath + "\\IxroTia.mdb";

        /// <summary>
        /// The reader closes the connection when it is closed.
        /// </summary>
        public static OleDbDataReader ExecuteReader(string connString, CommandType cmdType, string cmdText, params OleDbParameter[] cmdParms)
        {
            OleDbConnection conn = new OleDbConnection(connString);
            try
            {
                conn.Open();
                // CloseConnection ties the connection to the reader, so the caller must close the
                // reader to release it.
                return PrepareCommand(conn, null, cmdType, cmdText, cmdParms).ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                // On failure no reader owns the connection, so it is closed here before the
                // exception is rethrown.
                conn.Close();
                throw;
            }
        }

        public static int ExecuteNonQuery(OleDbTransaction trans, CommandType cmdType, string cmdText, params OleDbParameter[] cmdParms)
        {
            // Uses the transaction's own connection, which must already be open; nothing is opened
            // or closed here.
            return PrepareCommand(trans.Connection, trans, cmdType, cmdText, cmdParms).ExecuteNonQuery();
        }

        private static OleDbCommand PrepareCommand(OleDbConnection conn, OleDbTransaction trans, CommandType cmdType, string cmdText, OleDbParameter[] cmdParms)
        {
            OleDbCommand cmd = new OleDbCommand(cmdText, conn, trans);
            cmd.CommandType = cmdType;
            if (cmdParms != null)
            {
                // OleDb binds parameters by position, so their order must follow the placeholders
                // in cmdText.
                cmd.Parameters.AddRange(cmdParms);
            }
            return cmd;
        }
    }
}
