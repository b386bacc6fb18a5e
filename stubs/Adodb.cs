// Stand-in for Microsoft Access: ADO (ADODB) over a SQLite file; the given SQL runs on SQLite as it stands.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using AccessStub;
using Microsoft.Data.Sqlite;

namespace ADODB
{
    public enum CursorLocationEnum
    {
        adUseClient = 3
    }

    public enum CursorTypeEnum
    {
        adOpenUnspecified = -1
    }

    public enum LockTypeEnum
    {
        adLockUnspecified = -1
    }

    public enum StringFormatEnum
    {
        adClipString = 2
    }

    public class Connection
    {
        internal SqliteConnection Sqlite;

        public string ConnectionString { get; set; }

        /// <summary>0 closed, 1 open.</summary>
        public int State
        {
            get { return Sqlite == null ? 0 : 1; }
        }

        /// <summary>Opens the file named by the last "Data Source" of the connection string.</summary>
        public void Open(string ConnectionString, string UserID, string Password, int Options)
        {
            // The ConnectionString, UserID, Password and Options arguments are ignored and only
            // the property is read, whereas ADO uses a connection string passed here.
            var builder = new DbConnectionStringBuilder { ConnectionString = this.ConnectionString };
            Sqlite = AccessFile.Connect((string)builder["Data Source"]);
        }

        public void Close()
        {
            Sqlite?.Close();
            Sqlite = null;
        }
    }

    public class ConnectionClass : Connection
    {
    }

    /// <summary>A client-cursor recordset: all rows are read when it opens.</summary>
    public class Recordset
    {
        private List<string> names = new List<string>();
        private List<object[]> rows = new List<object[]>();

        public object ActiveConnection { get; set; }

        public CursorLocationEnum CursorLocation { get; set; }

        public int RecordCount
        {
            get { return rows.Count; }
        }

        public Fields Fields
        {
            get
            {
                var fields = new List<Field>();
                for (int i = 0; i < names.Count; i++)
                {
                    fields.Add(new Field(names[i], rows.Count > 0 ? rows[0][i] : null, rows.Count > 0));
                }
                return new Fields(fields);
            }
        }

        public void Open(object Source, object ActiveConnection, CursorTypeEnum CursorType, LockTypeEnum LockType, int Options)
        {
            if (string.IsNullOrWhiteSpace((string)Source))
            {
                throw new InvalidOperationException("The command text is empty.");
            }
            using (var command = ((Connection)this.ActiveConnection).Sqlite.CreateCommand())
            {
                command.CommandText = (string)Source;
                using (var reader = command.ExecuteReader())
                {
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        names.Add(reader.GetName(i));
                    }
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                }
            }
        }

        /// <summary>The rows as text: columns joined by ColumnDelimeter, each row ended by RowDelimeter.</summary>
        public string GetString(StringFormatEnum StringFormat, int NumRows, string ColumnDelimeter, string RowDelimeter, string NullExpr)
        {
            // StringFormat and NumRows are ignored and every row is returned; ADO returns at most
            // NumRows rows and moves the recordset forward.
            var text = new StringBuilder();
            foreach (object[] row in rows)
            {
                for (int i = 0; i < row.Length; i++)
                {
                    text.Append(i > 0 ? ColumnDelimeter : "").Append(row[i] is DBNull ? NullExpr : row[i].ToString());
                }
                text.Append(RowDelimeter);
            }
            return text.ToString();
        }

        public Recordset Clone(LockTypeEnum LockType)
        {
            return new Recordset { names = names, rows = rows };
        }

        /// <summary>
        /// Close does nothing, so fields stay readable afterwards, unlike ADO, where a closed
        /// recordset throws on use.
        /// </summary>
        public void Close()
        {
        }
    }

    public class RecordsetClass : Recordset
    {
    }

    public class Fields : NamedList<Field>
    {
        internal Fields(List<Field> items) : base(items, f => f.Name)
        {
        }
    }

    public class Field
    {
        private readonly object value;
        private readonly bool hasRow;

        internal Field(string name, object value, bool hasRow)
        {
            Name = name;
            this.value = value;
            this.hasRow = hasRow;
        }

        public string Name { get; }

        /// <summary>The value in the current (first) row; with no row it throws, as at EOF.</summary>
        public object Value
        {
            get { return hasRow ? value : throw new InvalidOperationException("Either BOF or EOF is True."); }
        }
    }
}
