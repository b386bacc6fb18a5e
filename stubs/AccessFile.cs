// Stand-in for Microsoft Access: reads an Access database that is kept as a SQLite file
// (see README). Tables are the SQLite tables; everything else sits in MSysObjects and
// MSysProperties.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Data.Sqlite;

namespace AccessStub
{
    /// <summary>A list indexed by position or by name (ignoring case); a missing item throws.</summary>
    public class NamedList<T> : IEnumerable where T : class
    {
        internal readonly List<T> Items;
        private readonly Func<T, string> name;

        internal NamedList(List<T> items, Func<T, string> name)
        {
            Items = items;
            this.name = name;
        }

        public short Count
        {
            get { return (short)Items.Count; }
        }

        public T this[object Item]
        {
            get
            {
                T found = Item is int position ? Items[position] : Items.Find(i => string.Equals(name(i), Item.ToString(), StringComparison.OrdinalIgnoreCase));
                return found ?? throw new ArgumentException("Item not found in this collection: " + Item);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }

    /// <summary>One object of MSysObjects with its properties in rowid order.</summary>
    internal sealed class Stored
    {
        internal long Id;
        internal string Name;
        internal List<KeyValuePair<string, object>> Props = new List<KeyValuePair<string, object>>();

        internal Stored(long id, string name)
        {
            Id = id;
            Name = name;
        }

        internal bool Has(string name)
        {
            return Props.Exists(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase));
        }

        internal object Raw(string name)
        {
            return Props.Find(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)).Value;
        }

        /// <summary>The stored property converted to T, or T's default ("" for text) when it is not stored.</summary>
        internal T Get<T>(string name)
        {
            object value = Has(name) ? Raw(name) : null;
            if (value == null || value is DBNull)
            {
                return typeof(T) == typeof(string) ? (T)(object)"" : default(T);
            }
            Type target = typeof(T).IsEnum ? Enum.GetUnderlyingType(typeof(T)) : typeof(T);
            object converted = Convert.ChangeType(AccessFile.Shown(value), target, CultureInfo.InvariantCulture);
            return typeof(T).IsEnum ? (T)Enum.ToObject(typeof(T), converted) : (T)converted;
        }
    }

    /// <summary>An open Access database file.</summary>
    internal sealed class AccessFile
    {
        internal readonly SqliteConnection Connection;

        internal AccessFile(SqliteConnection connection)
        {
            Connection = connection;
        }

        internal AccessFile(string path) : this(Connect(path))
        {
        }

        /// <summary>Opens an existing file for reading and writing; a missing file throws.</summary>
        internal static SqliteConnection Connect(string path)
        {
            var builder = new SqliteConnectionStringBuilder { DataSource = path, Mode = SqliteOpenMode.ReadWrite, Pooling = false };
            var connection = new SqliteConnection(builder.ToString());
            connection.Open();
            return connection;
        }

        /// <summary>A Yes/No value is stored as the text 'True' or 'False'; it is shown as a bool.</summary>
        internal static object Shown(object value)
        {
            if (value is string s && (s == "True" || s == "False"))
            {
                return s == "True";
            }
            return value;
        }

        internal static string Quote(string identifier)
        {
            return "\"" + identifier.Replace("\"", "\"\"") + "\"";
        }

        internal List<object[]> Rows(string sql, params object[] args)
        {
            var rows = new List<object[]>();
            using (var command = Connection.CreateCommand())
            {
                command.CommandText = sql;
                for (int i = 0; i < args.Length; i++)
                {
                    command.Parameters.AddWithValue("$" + i, args[i] ?? DBNull.Value);
                }
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                }
            }
            return rows;
        }

        /// <summary>The ordinary tables, which are the Access tables.</summary>
        internal List<string> TableNames()
        {
            return Rows("SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%' AND name NOT IN ('MSysObjects', 'MSysProperties') ORDER BY rowid")
                .ConvertAll(r => (string)r[0]);
        }

        /// <summary>Columns of a table: name, declared type and position in the primary key (0 for none).</summary>
        internal List<object[]> Columns(string table)
        {
            return Rows("SELECT name, type, pk FROM pragma_table_info($0) ORDER BY cid", table);
        }

        private bool HasMSys()
        {
            return Rows("SELECT 1 FROM sqlite_master WHERE type = 'table' AND name = 'MSysObjects'").Count > 0;
        }

        /// <summary>The stored objects of a type under a parent (null: top level), in Id order.</summary>
        internal List<Stored> Objects(string type, long? parentId)
        {
            var list = new List<Stored>();
            if (!HasMSys())
            {
                return list;
            }
            string sql = "SELECT Id, Name FROM MSysObjects WHERE Type = $0 AND "
                         + (parentId == null ? "ParentId IS NULL" : "ParentId = $1") + " ORDER BY Id";
            foreach (object[] row in parentId == null ? Rows(sql, type) : Rows(sql, type, parentId.Value))
            {
                var stored = new Stored((long)row[0], (string)row[1]);
                foreach (object[] p in Rows("SELECT Name, Value FROM MSysProperties WHERE ObjectId = $0 ORDER BY rowid", stored.Id))
                {
                    stored.Props.Add(new KeyValuePair<string, object>((string)p[0], p[1]));
                }
                list.Add(stored);
            }
            return list;
        }

        /// <summary>The stored object of that type and name (ignoring case), or null.</summary>
        internal Stored Object(string type, string name, long? parentId)
        {
            return Objects(type, parentId).Find(o => string.Equals(o.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The stored object, or an empty one when the file holds none of that name.</summary>
        internal Stored ObjectOrEmpty(string type, string name, long? parentId)
        {
            return Object(type, name, parentId) ?? new Stored(-1, name);
        }
    }
}
