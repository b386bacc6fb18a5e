// Stand-in for Microsoft Access: DAO (the Access database engine) over a SQLite file.
using System;
using System.Collections.Generic;
using System.Data;
using AccessStub;

namespace Microsoft.Office.Interop.Access.Dao
{
    public class DBEngineClass
    {
        /// <summary>
        /// Only Name is used. Options, ReadOnly and Connect are ignored in this stub, while DAO
        /// opens the file read-only when ReadOnly is true and uses Connect as connection
        /// information.
        /// </summary>
        public Database OpenDatabase(string Name, object Options, object ReadOnly, object Connect)
        {
            return new Database(new AccessFile(Name));
        }
    }

    public class PrivDBEngineClass : DBEngineClass
    {
    }

    public class Properties : NamedList<Property>
    {
        /// <summary>"Name" first, then the stored properties in order.</summary>
        internal Properties(Stored stored) : base(new List<Property>(), p => p.Name)
        {
            // This stub's collection holds only Name and the stored properties, while DAO's
            // collection also carries the object's built-in properties.
            Items.Add(new Property("Name", stored.Name));
            foreach (KeyValuePair<string, object> p in stored.Props)
            {
                Items.Add(new Property(p.Key, AccessFile.Shown(p.Value)));
            }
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

        /// <summary>The DAO type of the value: dbBoolean 1, dbLong 4, dbDouble 7, dbText 10.</summary>
        public short Type
        {
            // Any other value, a date or null included, reports dbText 10 here, while DAO reports
            // a date property as dbDate.
            get { return (short)(Value is bool ? 1 : Value is long ? 4 : Value is double ? 7 : 10); }
        }
    }

    public class Database
    {
        private readonly AccessFile file;

        internal Database(AccessFile file)
        {
            this.file = file;
        }

        public TableDefs TableDefs
        {
            get { return new TableDefs(file.TableNames().ConvertAll(t => new TableDef(file, t))); }
        }

        public QueryDefs QueryDefs
        {
            get { return new QueryDefs(file.Objects("Query", null).ConvertAll(q => new QueryDef(file, q))); }
        }

        public Relations Relations
        {
            get { return new Relations(file.Objects("Relation", null).ConvertAll(r => new Relation(r))); }
        }

        public Properties Properties
        {
            get
            {
                List<Stored> own = file.Objects("Database", null);
                return new Properties(own.Count > 0 ? own[0] : new Stored(-1, file.Connection.DataSource));
            }
        }

        public void Close()
        {
            file.Connection.Close();
        }
    }

    public class TableDefs : NamedList<TableDef>
    {
        internal TableDefs(List<TableDef> items) : base(items, t => t.Name)
        {
        }
    }

    public class TableDef
    {
        private readonly AccessFile file;
        private readonly Stored stored;

        internal TableDef(AccessFile file, string name)
        {
            this.file = file;
            stored = file.ObjectOrEmpty("Table", name, null);
            stored.Name = name;
        }

        public string Name
        {
            get { return stored.Name; }
        }

        public Fields Fields
        {
            get
            {
                return new Fields(file.Columns(Name).ConvertAll(c =>
                    new Field(file.ObjectOrEmpty("Field", (string)c[0], stored.Id), (string)c[0])));
            }
        }

        public Properties Properties
        {
            get { return new Properties(stored); }
        }

        public string Connect
        {
            get { return stored.Get<string>("Connect"); }
        }

        public string SourceTableName
        {
            get { return stored.Get<string>("SourceTableName"); }
        }

        public string ValidationRule
        {
            get { return stored.Get<string>("ValidationRule"); }
        }

        public string ValidationText
        {
            get { return stored.Get<string>("ValidationText"); }
        }

        public int RecordCount
        {
            // Every table is counted with SELECT COUNT(*) here, whereas DAO gives -1 for a linked
            // table.
            get { return Convert.ToInt32(file.Rows("SELECT COUNT(*) FROM " + AccessFile.Quote(Name))[0][0]); }
        }
    }

    public class Fields : NamedList<Field>
    {
        internal Fields(List<Field> items) : base(items, f => f.Name)
        {
        }
    }

    public class Field
    {
        private readonly Stored stored;

        internal Field(Stored stored, string sourceField)
        {
            this.stored = stored;
            SourceField = sourceField;
        }

        public string Name
        {
            get { return stored.Name; }
        }

        /// <summary>The base column a query field comes from; a table field's own name.</summary>
        public string SourceField { get; }

        public Properties Properties
        {
            get { return new Properties(stored); }
        }

        public object Value
        {
            get { return AccessFile.Shown(stored.Raw("Value")); }
        }
    }

    public class Relations : NamedList<Relation>
    {
        internal Relations(List<Relation> items) : base(items, r => r.Name)
        {
        }
    }

    public class Relation
    {
        private readonly Stored stored;

        internal Relation(Stored stored)
        {
            this.stored = stored;
        }

        public string Name
        {
            get { return stored.Name; }
        }
    }

    public class QueryDefs : NamedList<QueryDef>
    {
        internal QueryDefs(List<QueryDef> items) : base(items, q => q.Name)
        {
        }
    }

    public class QueryDef
    {
        private readonly AccessFile file;
        private readonly Stored stored;

        internal QueryDef(AccessFile file, Stored stored)
        {
            this.file = file;
            this.stored = stored;
        }

        public string Name
        {
            get { return stored.Name; }
        }

        public string SQL
        {
            get { return stored.Get<string>("SQL"); }
        }

        public Properties Properties
        {
            get { return new Properties(stored); }
        }

        public Parameters Parameters
        {
            get { return new Parameters(file.Objects("Parameter", stored.Id).ConvertAll(p => new Parameter(p))); }
        }

        /// <summary>The result columns of the SQL, read without running it.</summary>
        public Fields Fields
        {
            get
            {
                var fields = new List<Field>();
                // SQLite still runs an action query read SchemaOnly, so its change is rolled back.
                using (var transaction = file.Connection.BeginTransaction())
                using (var command = file.Connection.CreateCommand())
                {
                    command.Transaction = transaction;
                    command.CommandText = SQL;
                    using (var reader = command.ExecuteReader(CommandBehavior.SchemaOnly))
                    {
                        // An action query has no result columns.
                        foreach (DataRow column in reader.FieldCount == 0 ? new DataRow[0] : reader.GetSchemaTable().Select())
                        {
                            string name = column["ColumnName"].ToString();
                            string source = column["BaseColumnName"] as string;
                            fields.Add(new Field(new Stored(-1, name), source ?? name));
                        }
                    }
                }
                return new Fields(fields);
            }
        }
    }

    public class Parameters : NamedList<Parameter>
    {
        internal Parameters(List<Parameter> items) : base(items, p => p.Name)
        {
        }
    }

    public class Parameter
    {
        private readonly Stored stored;

        internal Parameter(Stored stored)
        {
            this.stored = stored;
        }

        public string Name
        {
            get { return stored.Name; }
        }

        public short Type
        {
            get { return stored.Get<short>("Type"); }
        }
    }
}
