// Stand-in for Microsoft Access: the Access OLE DB provider (System.Data.OleDb) over a SQLite file;
// the given SQL runs on SQLite as it stands, each ? becoming a positional parameter.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using AccessStub;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : IDisposable
    {
        internal SqliteConnection Sqlite;
        private readonly string path;

        /// <summary>The file is the last "Data Source" of the connection string; a password is not checked.</summary>
        public OleDbConnection(string connectionString)
        {
            path = (string)new DbConnectionStringBuilder { ConnectionString = connectionString }["Data Source"];
        }

        public ConnectionState State
        {
            get { return Sqlite == null ? ConnectionState.Closed : ConnectionState.Open; }
        }

        public void Open()
        {
            Sqlite = AccessFile.Connect(path);
        }

        public void Close()
        {
            Sqlite?.Close();
            Sqlite = null;
        }

        public OleDbTransaction BeginTransaction()
        {
            // On a closed connection Sqlite is null, so this throws NullReferenceException,
            // whereas OleDbConnection throws InvalidOperationException.
            return new OleDbTransaction(Sqlite.BeginTransaction());
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>"Tables": TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, TABLE_TYPE, one row per table.</summary>
        public DataTable GetSchema(string collectionName)
        {
            var table = new DataTable(collectionName);
            foreach (string column in new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "TABLE_TYPE" })
            {
                table.Columns.Add(column);
            }
            foreach (string name in new AccessFile(Sqlite).TableNames())
            {
                table.Rows.Add(null, null, name, "TABLE");
            }
            return table;
        }
    }

    public sealed class OleDbTransaction
    {
        internal readonly SqliteTransaction Sqlite;

        internal OleDbTransaction(SqliteTransaction transaction)
        {
            Sqlite = transaction;
        }

        public void Rollback()
        {
            Sqlite.Rollback();
        }
    }

    public sealed class OleDbParameter
    {
        public OleDbParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public string ParameterName { get; }

        public object Value { get; }
    }

    public sealed class OleDbParameterCollection : List<OleDbParameter>
    {
    }

    public sealed class OleDbCommand : IDisposable
    {
        public OleDbCommand()
        {
        }

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public OleDbCommand(string cmdText, OleDbConnection connection, OleDbTransaction transaction) : this(cmdText, connection)
        {
            Transaction = transaction;
        }

        internal OleDbTransaction Transaction;

        public OleDbConnection Connection { get; set; }

        public string CommandText { get; set; }

        /// <summary>
        /// CommandType is stored but never read, so a stored procedure or table name runs as plain
        /// SQL, unlike OleDbCommand.
        /// </summary>
        public CommandType CommandType { get; set; }

        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        /// <summary>
        /// The SQLite command. Each ? outside a quoted string takes the next parameter by position;
        /// the parameters after those bind by name (@score).
        /// </summary>
        internal SqliteCommand Sqlite()
        {
            if (string.IsNullOrWhiteSpace(CommandText))
            {
                throw new InvalidOperationException("The command text is empty.");
            }
            var text = new StringBuilder();
            char quote = '\0';
            int positions = 0;
            foreach (char c in CommandText)
            {
                if (c == quote)
                {
                    quote = '\0';
                }
                else if (quote == '\0' && (c == '\'' || c == '"'))
                {
                    quote = c;
                }
                text.Append(quote == '\0' && c == '?' ? "?" + ++positions : c.ToString());
            }
            SqliteCommand command = Connection.Sqlite.CreateCommand();
            command.CommandText = text.ToString();
            command.Transaction = Transaction?.Sqlite;
            for (int i = 0; i < Parameters.Count; i++)
            {
                // OleDbCommand binds parameters only by position and ignores their names; here
                // those past the count of ? marks bind by ParameterName instead.
                command.Parameters.AddWithValue(i < positions ? "?" + (i + 1) : Parameters[i].ParameterName, Parameters[i].Value ?? DBNull.Value);
            }
            return command;
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = Sqlite())
            {
                return command.ExecuteNonQuery();
            }
        }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(Sqlite().ExecuteReader());
        }

        public void Dispose()
        {
        }
    }

    public sealed class OleDbDataReader
    {
        internal readonly SqliteDataReader Sqlite;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            Sqlite = reader;
        }

        public bool Read()
        {
            return Sqlite.Read();
        }

        public int GetInt32(int ordinal)
        {
            return Sqlite.GetInt32(ordinal);
        }

        public void Close()
        {
            Sqlite.Close();
        }
    }

    public sealed class OleDbDataAdapter
    {
        private readonly OleDbCommand command;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            command = selectCommand;
        }

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
            : this(new OleDbCommand(selectCommandText, selectConnection))
        {
        }

        public int Fill(DataTable dataTable)
        {
            using (SqliteCommand sqlite = command.Sqlite())
            using (SqliteDataReader reader = sqlite.ExecuteReader())
            {
                dataTable.Load(reader);
            }
            return dataTable.Rows.Count;
        }

        public int Fill(DataSet dataSet, string srcTable)
        {
            DataTable table = dataSet.Tables.Contains(srcTable) ? dataSet.Tables[srcTable] : dataSet.Tables.Add(srcTable);
            return Fill(table);
        }
    }
}
