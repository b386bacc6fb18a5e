/*
 * Wraps one OLE DB connection to a password-protected database file and runs SQL against it.
 * Setting DataPath builds that connection from the current password, so SetPwd has to come before
 * it. Every later call reaches the database through the Connection getter, which reopens the
 * connection when it is closed or broken, and most calls share one lazily created command.
 * GetTableBySelect keeps a whole-table copy in an in-memory DataSet and filters it locally, while
 * GetDataTableForAce opens a separate short-lived connection for each call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace AccessHelper
{
    public class DataAccess
    {
        /// <summary>
        /// Holds one cached DataTable per trimmed table name, filled on the first GetTableBySelect
        /// for that name and reused for later calls without re-reading the database.
        /// </summary>
        private readonly DataSet _dataSet = null;
        private string _dataPath;
        private string _pwd;
        private OleDbConnection _connection = null;
        /// <summary>
        /// Shared by most query methods, so each of them overwrites its text and connection before
        /// it runs.
        /// </summary>
        private OleDbCommand _command = null;

        public string DataPath
        {
            get { return _dataPath; }
            set
            {
                _dataPath = value;
                // The connection to the previous path is closed before it is replaced.
                _connection?.Close();
                // The password is read at this moment, so a later SetPwd call has no effect on
                // this connection until DataPath is assigned again.
                Connection = new OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + _dataPath + ";Jet OLEDB:Database Password=" + _pwd);
            }
        }

        /// <summary>
        /// 设置数据库连接口令
        /// </summary>
        /// <param name="pwd">口令</param>
        public void SetPwd(string pwd)
        {
            // A null or empty value leaves the existing password in place, so the password cannot
            // be cleared through this method.
            if (!string.IsNullOrEmpty(pwd))
            {
                _pwd = pwd;
            }
        }

        /// <summary>
        /// 返回OleDbConnection
        /// </summary>
        public OleDbConnection Connection
        {
            get
            {
                // DataPath must be assigned first, because _connection is only created there.
                // Every read of this property can open the connection, and GetDataSet relies on
                // that to reopen it after closing it.
                switch (_connection.State)
                {
                    case ConnectionState.Closed:
                        _connection.Open();
                        break;
                    // A broken connection cannot be opened directly, so it is closed first and
                    // then opened again.
                    case ConnectionState.Broken:
                        _connection.Close();
                        _connection.Open();
                        break;
                }
                return _connection;
            }
            set
            {
                _connection = value;
            }
        }

        public DataAccess()
        {           
            _dataSet = new DataSet();
            _pwd = "<db-password>";
        }

        private OleDbCommand Command
        {
            get
            {
                if (_command == null)
                {
                    _command = new OleDbCommand();
                    // Reading Connection here opens the connection, so the first use of Command
                    // also opens it.
                    _command.Connection = this.Connection;
                }
                return _command;
            }
        }

        /// <summary>
        /// 连接字符串
        /// </summary>
        private string GetConnectionStr()
        {
            // This matches the string built in the DataPath setter. GetDataTableForAce calls it,
            // so that connection uses the password set at call time.
            return "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + _dataPath + ";Jet OLEDB:Database Password=" + _pwd;
        }

        /// <summary>
        /// 查询，返回DataTable
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="sql">筛选条件</param>
        /// <param name="sort">排序</param>
        public DataTable GetTableBySelect(string tableName, string sql, string sort = "")
        {
            // The first call for a table loads every row with "select * from" the trimmed name.
            // Later calls filter that cached copy, so rows changed in the database since then are
            // not seen.
            if (!_dataSet.Tables.Contains(tableName.Trim()))
            {
                //为表做一个缓存                
                _dataSet.Tables.Add(GetDataTable(string.Format("select * from {0}", tableName.Trim()), tableName.Trim()));
            }
            // The filter and sort are DataTable expressions run in memory, not SQL sent to the
            // database. For example, "Age > 30" with sort "Name DESC" keeps only the matching
            // cached rows, ordered by name.
            var rows = _dataSet.Tables[tableName.Trim()].Select(sql, sort);
            if (rows.Length == 0)
            {
                // When nothing matches, the result is a table with no columns, not a copy of the
                // schema.
                return new DataTable();
            }
            return RowsToTable(rows);
        }

        /// <summary>
        /// dataRow转dataTable
        /// </summary>
        private DataTable RowsToTable(DataRow[] rows)
        {
            if (rows == null || rows.Length == 0)
            {
                return null;
            }
            try
            {
                // Clone copies only the columns and constraints. The values are then added row by
                // row from each ItemArray, so the result is not tied to the cached table.
                DataTable viewTable = rows[0].Table.Clone();
                foreach (DataRow currentRow in rows)
                {
                    viewTable.Rows.Add(currentRow.ItemArray);
                }
                return viewTable;
            }
            catch
            {
                // Any failure while copying rows gives an empty table instead of an exception.
                return new DataTable();
            }
        }

        /// <summary>
        ///  更新数据，返回是否有行受影响
        /// </summary>
        /// <param name="safeSql">要操作的sql语句</param>
        /// <returns>是否有行受影响</returns>
        public bool ExecuteCommand(string safeSql)
        {
            try
            {
                Command.Connection = Connection;
                Command.CommandText = safeSql;
                Command.CommandType = CommandType.Text;
                // True only when at least one row is changed. Any exception also gives false, so a
                // failed statement looks the same as one that changed nothing.
                return Command.ExecuteNonQuery() > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 更新操作，参数形式
        /// </summary>
        public bool ExecuteCommand(string sql, params OleDbParameter[] values)
        {
            Command.Connection = Connection;
            Command.CommandText = sql;
            Command.CommandType = CommandType.Text;
            // Parameters from the previous call on the shared command are removed first. Unlike
            // the overload above, exceptions are not caught here.
            Command.Parameters.Clear();
            Command.Parameters.AddRange(values);
            return Command.ExecuteNonQuery() > 0;
        }

        /// <summary>
        /// 查询，返回IDataReader实例
        /// </summary>
        /// <param name="strSql">查询语句</param>
        /// <returns>IDataReader实例</returns>
        public OleDbDataReader GetReader(string strSql)
        {
            try
            {
                Command.Connection = Connection;
                Command.CommandText = strSql;
                Command.CommandType = CommandType.Text;
                // The reader keeps the shared connection busy until the caller closes it.
                return Command.ExecuteReader();
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// 查询，返回DataReader，参数形式
        /// </summary>
        public OleDbDataReader GetReader(string sql, params OleDbParameter[] values)
        {
            Command.Connection = Connection;
            Command.CommandText = sql;
            Command.CommandType = CommandType.Text;
            Command.Parameters.Clear();
            Command.Parameters.AddRange(values);
            return Command.ExecuteReader();
        }

        /// <summary>
        /// 查询，返回数量
        /// </summary>
        public int GetCount(string sql)
        {
            int result = 0;
            Command.Connection = Connection;
            Command.CommandText = sql;
            Command.CommandType = CommandType.Text;
            var dataReader = Command.ExecuteReader();
            try
            {
                if (dataReader.Read())
                {
                    // Only the first column of the first row is read, and it must be a 32-bit
                    // integer, as in a "select count(*)" query. No rows gives 0.
                    result = dataReader.GetInt32(0);
                }
            }
            finally
            {
                // The reader is closed even if reading fails, which frees the shared connection
                // for the next command.
                dataReader.Close();
            }
            return result;
        }

        /// <summary>
        /// 获取数据，返回DataSet
        /// </summary>
        public DataSet GetDataSet(string strSql)
        {
            DataSet ds = new DataSet();
            OleDbDataAdapter comm = new OleDbDataAdapter(strSql, Connection);
            // The result is always stored as a table named "TMPTABLE" in a new DataSet.
            comm.Fill(ds, "TMPTABLE");
            // This closes the shared connection. The next read of Connection opens it again.
            Connection.Close();
            return ds;
        }

        /// <summary>
        /// 获取所有的表名
        /// </summary>
        public List<string> GetAllTablesName()
        {
            DataTable dataTable = Connection.GetSchema("Tables");
            List<string> list = new List<string>();
            foreach (DataRow dataRow in dataTable.Rows)
            {
                // In the "Tables" schema, column 3 is the table type and column 2 is the name.
                // Only user tables of type "TABLE" are kept, views and system tables are skipped,
                // and repeated names are listed once.
                string type = dataRow[3].ToString();
                if (type == "TABLE" && !list.Contains(dataRow[2].ToString()))
                {
                    list.Add(dataRow[2].ToString());
                }
            }
            return list;
        }

        /// <summary>
        /// 获取datatable，为了兼容dataSet
        /// </summary>
        public DataTable GetDataTable(string safeSql, string tableName = "")
        {
            // An empty name is allowed and is the default. Only null is rejected.
            if (tableName == null)
            {
                throw new ArgumentNullException("tablename is null");
            }
            DataTable result = new DataTable(tableName);
            Command.Connection = Connection;
            Command.CommandText = safeSql;
            Command.CommandType = CommandType.Text;
            OleDbDataAdapter dataAdapter = new OleDbDataAdapter(Command);
            dataAdapter.Fill(result);
            return result;
        }

        /// <summary>
        /// 特殊Ace方法(因修改过连接字符串，所以需要特殊方法走，check大数据)
        /// </summary>
        public DataTable GetDataTableForAce(string safeSql, string tableName = "")
        {
            if (tableName == null)
            {
                throw new ArgumentNullException("tablename is null");
            }

            // This connection is used for one call only and is disposed by the using block, so it
            // never touches the shared connection or command.
            using (OleDbConnection mConnection = new OleDbConnection(GetConnectionStr()))
            {
                //在win10操作window server 2008的 Access时会出现“未指定的错误”
                //修复方法：之前没修改前是没有以下语句的，防止出现问题，防止Connection是关闭的状态
                if (mConnection.State != ConnectionState.Open)
                {
                    mConnection.Open();
                }
                DataTable result = new DataTable(tableName);
                using (OleDbCommand mCommand = new OleDbCommand(safeSql, mConnection))
                {
                    OleDbDataAdapter dataAdapter = new OleDbDataAdapter(mCommand);
                    dataAdapter.Fill(result);
                    if (mConnection.State != ConnectionState.Closed)
                    {
                        mConnection.Close();
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// 记录数量
        /// </summary>
        public int GetRecordCount(string sql)
        {
            try
            {
                Command.Connection = Connection;
                Command.CommandText = sql;
                Command.CommandType = CommandType.Text;
                // Returns the affected-row count from ExecuteNonQuery, or -1 when an exception is
                // thrown.
                return Command.ExecuteNonQuery();
            }
            catch (Exception)
            {
                return -1;
            }
        }
    }
}
