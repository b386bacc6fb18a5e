// Stand-in for Microsoft Access: ADOX (ADO Extensions) over a SQLite file, the catalog of its tables.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using AccessStub;

namespace ADOX
{
    public enum DataTypeEnum
    {
        adSmallInt = 2,
        adInteger = 3,
        adSingle = 4,
        adDouble = 5,
        adCurrency = 6,
        adDate = 7,
        adBoolean = 11,
        adUnsignedTinyInt = 17,
        adVarWChar = 202,
        adLongVarWChar = 203
    }

    public enum SortOrderEnum
    {
        adSortAscending = 1,
        adSortDescending = 2
    }

    public class Catalog
    {
        /// <summary>An open ADODB.Connection.</summary>
        public object ActiveConnection { get; set; }

        public Tables Tables
        {
            get
            {
                var file = new AccessFile(((ADODB.Connection)ActiveConnection).Sqlite);
                return new Tables(file.TableNames().ConvertAll(t => new Table(file, t)));
            }
        }
    }

    public class Tables : NamedList<Table>
    {
        internal Tables(List<Table> items) : base(items, t => t.Name)
        {
        }
    }

    public class _Table
    {
        private readonly AccessFile file;

        internal _Table(AccessFile file, string name)
        {
            this.file = file;
            Name = name;
        }

        public string Name { get; }

        public string Type
        {
            // Every table here reads as TABLE, and the catalog lists only the ordinary SQLite
            // tables, while ADOX also lists system tables, views and linked tables, each with its
            // own Type text.
            get { return "TABLE"; }
        }

        public Columns Columns
        {
            get
            {
                Stored table = file.ObjectOrEmpty("Table", Name, null);
                return new Columns(file.Columns(Name).ConvertAll(c =>
                    new Column((string)c[0], (string)c[1], file.ObjectOrEmpty("Field", (string)c[0], table.Id))));
            }
        }

        /// <summary>"PrimaryKey" from the PRIMARY KEY columns, then the indexes made by CREATE INDEX.</summary>
        public Indexes Indexes
        {
            get
            {
                var indexes = new List<Index>();
                List<object[]> key = file.Columns(Name).FindAll(c => Convert.ToInt64(c[2]) > 0);
                if (key.Count > 0)
                {
                    key.Sort((a, b) => Convert.ToInt64(a[2]).CompareTo(Convert.ToInt64(b[2])));
                    indexes.Add(new Index("PrimaryKey", true, key.ConvertAll(c => (string)c[0])));
                }
                foreach (object[] index in file.Rows("SELECT name FROM pragma_index_list($0) WHERE origin = 'c' ORDER BY seq DESC", Name))
                {
                    string indexName = (string)index[0];
                    indexes.Add(new Index(indexName, false,
                        file.Rows("SELECT name FROM pragma_index_info($0) ORDER BY seqno", indexName).ConvertAll(c => (string)c[0])));
                }
                return new Indexes(indexes);
            }
        }

        /// <summary>"PrimaryKey", and one key named like each relation whose foreign table this is.</summary>
        public Keys Keys
        {
            get
            {
                var keys = new List<Key>();
                if (file.Columns(Name).Exists(c => Convert.ToInt64(c[2]) > 0))
                {
                    keys.Add(new Key("PrimaryKey"));
                }
                foreach (Stored relation in file.Objects("Relation", null))
                {
                    if (string.Equals(relation.Get<string>("ForeignTable"), Name, StringComparison.OrdinalIgnoreCase))
                    {
                        keys.Add(new Key(relation.Name));
                    }
                }
                return new Keys(keys);
            }
        }
    }

    public class Table : _Table
    {
        internal Table(AccessFile file, string name) : base(file, name)
        {
        }
    }

    public class Columns : NamedList<Column>
    {
        internal Columns(List<Column> items) : base(items, c => c.Name)
        {
        }
    }

    public class _Column
    {
        private readonly string declared;
        private readonly Stored stored;

        internal _Column(string name, string declared, Stored field)
        {
            Name = name;
            this.declared = declared.ToUpperInvariant();
            this.stored = field;
        }

        public string Name { get; }

        private string BaseType
        {
            get { return Regex.Replace(declared, @"\s*\(.*$", "").Trim(); }
        }

        public DataTypeEnum Type
        {
            get
            {
                switch (BaseType)
                {
                    case "MEMO": return DataTypeEnum.adLongVarWChar;
                    case "BYTE": return DataTypeEnum.adUnsignedTinyInt;
                    case "SHORT": return DataTypeEnum.adSmallInt;
                    case "LONG":
                    case "INTEGER":
                    case "COUNTER": return DataTypeEnum.adInteger;
                    case "SINGLE": return DataTypeEnum.adSingle;
                    case "DOUBLE": return DataTypeEnum.adDouble;
                    case "CURRENCY": return DataTypeEnum.adCurrency;
                    case "DATETIME": return DataTypeEnum.adDate;
                    case "YESNO": return DataTypeEnum.adBoolean;
                    // Any other declared type, a binary one included, reads as adVarWChar here,
                    // while ADOX gives each Access field type its own value.
                    default: return DataTypeEnum.adVarWChar;
                }
            }
        }

        /// <summary>n for TEXT(n) or VARCHAR(n), 255 for text without n, else 0.</summary>
        public int DefinedSize
        {
            get
            {
                Match size = Regex.Match(declared, @"\((\d+)\)");
                if (Type != DataTypeEnum.adVarWChar)
                {
                    return 0;
                }
                return size.Success ? int.Parse(size.Groups[1].Value) : 255;
            }
        }

        public SortOrderEnum SortOrder
        {
            get { return stored.Has("SortOrder") ? stored.Get<SortOrderEnum>("SortOrder") : SortOrderEnum.adSortAscending; }
        }

        /// <summary>Autoincrement, Default, Description, Nullable, then the field's stored properties.</summary>
        public Properties Properties
        {
            get
            {
                var list = new List<Property>
                {
                    new Property("Autoincrement", BaseType == "COUNTER"),
                    new Property("Default", stored.Get<string>("DefaultValue")),
                    new Property("Description", stored.Get<string>("Description")),
                    new Property("Nullable", !stored.Get<bool>("Required"))
                };
                foreach (KeyValuePair<string, object> p in stored.Props)
                {
                    list.Add(new Property(p.Key, AccessFile.Shown(p.Value)));
                }
                return new Properties(list);
            }
        }
    }

    public class Column : _Column
    {
        internal Column(string name, string declared, Stored field) : base(name, declared, field)
        {
        }
    }

    public class Properties : NamedList<Property>
    {
        internal Properties(List<Property> items) : base(items, p => p.Name)
        {
        }
    }

    public class Property
    {
        internal Property(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public object Value { get; }
    }

    public class Indexes : NamedList<Index>
    {
        internal Indexes(List<Index> items) : base(items, i => i.Name)
        {
        }
    }

    public class Index
    {
        internal Index(string name, bool primaryKey, List<string> columns)
        {
            Name = name;
            PrimaryKey = primaryKey;
            Columns = new Columns(columns.ConvertAll(c => new Column(c, "", new Stored(-1, c))));
        }

        public string Name { get; }

        public bool PrimaryKey { get; }

        public Columns Columns { get; }
    }

    public class Keys : NamedList<Key>
    {
        internal Keys(List<Key> items) : base(items, k => k.Name)
        {
        }
    }

    public class Key
    {
        internal Key(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
