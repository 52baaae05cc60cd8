/*
 * Runs SQL text against the OLE DB database named in the application settings and reports any
 * failure to the web client. Each public method builds its own connection from connstr and runs
 * one statement, and its using block releases that connection. On any error the method passes the
 * message to ExceptionHandle.ShowException, which writes it into the current HTTP response and
 * ends the response.
 */
using System;
using System.Drawing.Imaging;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Xml.Serialization;
using System.Web.UI.WebControls;

namespace RaltaRo
{
    public class DataManage
    {

        /// <summary>
        /// Opens the connection only when it is closed, so a call on one that is already open does
        /// nothing instead of throwing.
        /// </summary>
        protected static void OpenConn(System.Data.OleDb.OleDbConnection tconn)
        {
            if (tconn.State == System.Data.ConnectionState.Closed)
            {
                tconn.Open();
            }
        }

        protected static void CloseConn(System.Data.OleDb.OleDbConnection tconn)
        {
            if (tconn.State == System.Data.ConnectionState.Open)
            {
                tconn.Close();
            }
        }
        /// <summary>
        /// This is read once, when the class is first used. If the DataConnectionString key is
        /// missing, ToString on null throws and the type fails to initialise.
        /// </summary>
        public static string connstr = System.Configuration.ConfigurationSettings.AppSettings["DataConnectionString"].ToString();//数据库连接字符串

        ///<summary>
        ///执行无返回的SQL语句方法
        ///</summary>
        public static void ExcuteNoQuerySql(string sqlStr)
        {
            using (System.Data.OleDb.OleDbConnection tconn = new System.Data.OleDb.OleDbConnection(connstr))
            {
                // The using block disposes the connection even when the command fails, which also
                // closes it when CloseConn was skipped.
                System.Data.OleDb.OleDbCommand cmd = tconn.CreateCommand();
                cmd.CommandText = sqlStr;
                try
                {

                    OpenConn(tconn);
                    cmd.ExecuteNonQuery();
                    CloseConn(tconn);

                }
                catch (Exception err)
                {
                    ExceptionHandle.ShowException(err.Message);
                }
            }
        }

        ///<summary>
        ///执行单个值的SQL语句方法
        ///</summary>
        public static object ExcuteScalarSql(string sqlStr)
        {
            using (System.Data.OleDb.OleDbConnection tconn = new System.Data.OleDb.OleDbConnection(connstr))
            {
                System.Data.OleDb.OleDbCommand cmd = tconn.CreateCommand();
                cmd.CommandText = sqlStr;
                // This stays null when the query fails and ShowException returns. ExecuteScalar
                // also gives null when the query yields no rows, so null alone does not tell the
                // two apart.
                object val = null;
                try
                {
                    OpenConn(tconn);
                    val = cmd.ExecuteScalar();
                    CloseConn(tconn);
                }
                catch (Exception err)
                {
                    ExceptionHandle.ShowException(err.Message);
                }
                return val;
            }
        }

        ///<summary>
        ///返回数据集(DataSet)
        ///</summary>
        public static System.Data.DataSet GetDSsql(string sqlStr)
        {
            System.Data.OleDb.OleDbDataAdapter da;
            System.Data.DataSet ds = new System.Data.DataSet();
            try
            {
                using (System.Data.OleDb.OleDbConnection conn = new System.Data.OleDb.OleDbConnection(connstr))
                {
                    // Fill opens the closed connection itself and closes it again, so OpenConn is
                    // not needed. The rows land in the first table, which callers read as
                    // Tables[0], and a failure returns an empty DataSet.
                    da = new System.Data.OleDb.OleDbDataAdapter(sqlStr, conn);
                    da.Fill(ds);
                }
            }
            catch (Exception err)
            {
                ExceptionHandle.ShowException(err.Message);
            }
            return ds;
        }

        ///<summary>
        ///返回数据表（DataTable）
        ///</summary>
        public static System.Data.DataTable GetTablesql(string sqlStr)
        {
            System.Data.OleDb.OleDbDataAdapter da = new System.Data.OleDb.OleDbDataAdapter();
            System.Data.DataTable TB = new System.Data.DataTable();
            try
            {
                using (System.Data.OleDb.OleDbConnection conn = new System.Data.OleDb.OleDbConnection(connstr))
                {
                    System.Data.OleDb.OleDbCommand cmd = conn.CreateCommand();
                    cmd.CommandText = sqlStr;
                    // The command is built from this connection, so Fill uses it and again opens
                    // and closes it itself. A failure leaves TB empty, with no columns.
                    da.SelectCommand = cmd;
                    da.Fill(TB);
                }
            }
            catch (Exception err)
            {
                ExceptionHandle.ShowException(err.Message);
            }
            return TB;
        }
    }
    class ExceptionHandle : System.ApplicationException
    {
        public ExceptionHandle()
        {

        }
        /// <summary>
        /// Writes a fixed prefix and the HTML-encoded message, so near "&lt;" appears as near
        /// &amp;quot;&amp;lt;&amp;quot;, then ends the response so nothing written later is sent.
        /// Outside a request HttpContext.Current is null, so the access throws and the catch passes
        /// that exception to the caller.
        /// </summary>
        public static void ShowException(string err)
        {
            try
            {
                HttpContext.Current.Response.Write("连接数据出错！出错原因：" + HttpUtility.HtmlEncode(err));
                HttpContext.Current.Response.End();
            }
            catch
            {
                throw;
            }
        }
    }
}
