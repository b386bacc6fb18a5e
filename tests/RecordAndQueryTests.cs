/*
 * Grades record, table-query and saved-query checks by building a reference file and a student
 * file from the same script. A few extra statements go to the student side only, and the expected
 * marks name the lines those changes should fail. Each check line carries file, action, four
 * argument fields, points and a mark. With one point per line, every expected score is the line
 * count minus the failing lines. Other tests call the public module methods and the DataAccess
 * wrapper directly, pinning their results on missing tables, bad SQL and action statements.
 */
using System.Data;
using System.Data.OleDb;
using Xunit;

namespace AccessHelper.Tests
{
    /// <summary>Records and SQL through ADODB and OLE DB, queries through DAO.</summary>
    public class RecordAndQueryTests
    {
        /// <summary>
        /// Both files get this table so that Table_Update, whose arguments name Sheet1, has a table
        /// to update on each side.
        /// </summary>
        private const string Sheet = "CREATE TABLE Sheet1 (Item TEXT, Qty LONG)";

        [Fact]
        public void RecordChecksCompareTheStudentsRows()
        {
            var db = new Db();
            Db.Make(db.Reference("a.accdb"), "reference.sql", Sheet);
            // Ben's score of 90 is the student's only difference from the reference. So the
            // Students compare, the field-value check for Ben and the Score > 80 check fail, while
            // the Classes and Aiko checks pass.
            Db.Make(db.Student("a.accdb"), "reference.sql", Sheet, "UPDATE Students SET Score = 90 WHERE Name = 'Ben'");

            var (score, marks) = db.Grade(
                "a.accdb,Record_RecordCompare,Classes,,,,1,RecordCompare",
                "a.accdb,Record_RecordCompare,Students,,,,1,RecordCompare changed",
                "a.accdb,Record_RecordCompare222,Classes,,,,1,RecordCompare222",
                "a.accdb,Record_FieldValueCompare,Students,Score,Name,Aiko,1,FieldValueCompare",
                "a.accdb,Record_FieldValueCompare,Students,Score,Name,Ben,1,FieldValueCompare changed",
                "a.accdb,Record_FieldValueNonExist,SELECT * FROM Students WHERE Score < 60,,,,1,FieldValueNonExist",
                "a.accdb,Table_ImportFile,Classes,,,,1,ImportFile",
                "a.accdb,Table_Where,Students,Score < 60,,,1,Where",
                "a.accdb,Table_SqlFindExist,Students,Name = 'Ben',,,1,SqlFindExist",
                "a.accdb,Table_SqlFindEqut,Students,Score > 80,,,1,SqlFindEqut",
                "a.accdb,Table_Update,Qty = Qty + 1,Sheet1,,,1,Update");

            Assert.Equal(new[] { "RecordCompare changed", "FieldValueCompare changed", "SqlFindEqut" }, marks);
            // Eleven one-point lines with three failures give 8.
            Assert.Equal(8, score);
            Assert.Equal(0, db.OpenFiles());
        }

        [Fact]
        public void QueryChecksCompareTheStudentsQueries()
        {
            // The student's only change is a rewritten query text. The exact TopStudents
            // comparisons catch it, while the 32, contains and insert comparisons still accept it,
            // as the marks show.
            Db db = Db.WithStudent("UPDATE MSysProperties SET Value = 'SELECT Name, Score FROM Students WHERE Score > 79 ORDER BY Score DESC' WHERE ObjectId = 8 AND Name = 'SQL'");

            // "topstudents" in lower case still passes ViewExsit. The UpdateAfterCheck field list
            // uses a semicolon so the line keeps its comma-separated fields.
            var (score, marks) = db.Grade(
                "a.accdb,View_ViewExsit,topstudents,,,,1,ViewExsit",
                "a.accdb,View_QueryDefEque,ClassRoster,,,,1,QueryDefEque",
                "a.accdb,View_QueryDefEque,TopStudents,,,,1,QueryDefEque changed",
                "a.accdb,View_ViewCmdCompare,ClassRoster,,,,1,ViewCmdCompare",
                "a.accdb,View_ViewCmdCompare2,TopStudents,,,,1,ViewCmdCompare2 changed",
                "a.accdb,View_ViewQueryDefsCompare32,TopStudents,,,,1,QueryDefsCompare32",
                "a.accdb,View_ViewQueryDefsContains,TopStudents,Score > 79,,,1,QueryDefsContains",
                "a.accdb,View_ViewInsertQueryDefsCompare,TopStudents,,,,1,InsertQueryDefsCompare",
                "a.accdb,View_ViewQueryDefsCompareByInner,ClassRoster,,,,1,CompareByInner",
                "a.accdb,View_ViewQueryDefsCompareByWhere,NameSearch,Score,,,1,CompareByWhere",
                "a.accdb,UpdateAfterCheck,AddClass,SELECT ClassId;Title FROM Classes ORDER BY ClassId,,,1,UpdateAfterCheck");

            Assert.Equal(new[] { "QueryDefEque changed", "ViewCmdCompare2 changed" }, marks);
            // Eleven lines minus two failures give 9.
            Assert.Equal(9, score);
            Assert.Equal(0, db.OpenFiles());
        }

        [Fact]
        public void FailingSqlMissingObjectsRowOrderAndActionQueries()
        {
            var db = new Db();
            Db.Make(db.Reference("a.accdb"), "reference.sql", "INSERT INTO Linked VALUES ('b', 'B'), ('a', 'A')");
            // The Linked rows go in opposite orders on the two sides, and only the student file
            // loses the ClassRoster catalog row.
            Db.Make(db.Student("a.accdb"), "reference.sql", "INSERT INTO Linked VALUES ('a', 'A'), ('b', 'B')",
                "DELETE FROM MSysObjects WHERE Name = 'ClassRoster'");

            // Only three lines pass. "other row order" passes, so RecordCompare does not depend on
            // row order. "query neither has" passes when both files lack the query. The action
            // query passes and adds a row to the student's Classes table.
            var (score, marks) = db.Grade(
                "a.accdb,Table_Where,Students,NoSuchColumn = 1,,,1,bad column",
                "a.accdb,Record_FieldValueNonExist,SELECT * FROM Nowhere,,,,1,bad table",
                "a.accdb,Record_FieldValueNonExist,,,,,1,empty sql",
                "a.accdb,Record_RecordCompare,Linked,,,,1,other row order",
                "a.accdb,View_QueryDefEque,ClassRoster,,,,1,query student lacks",
                "a.accdb,View_ViewCmdCompare,NoSuchQuery,,,,1,query neither has",
                "a.accdb,View_ViewQueryDefsCompareByWhere,NameSearch,Name,WHERE,,1,where fails",
                "missing.accdb,Record_RecordCompare,Classes,,,,1,no file",
                "missing.accdb,Record_RecordCompare222,Classes,,,,1,no file 222",
                "missing.accdb,View_ViewExsit,TopStudents,,,,1,no file query",
                "a.accdb,UpdateAfterCheck,AddClass,SELECT Title FROM Classes ORDER BY Title,,,1,action query");

            Assert.Equal(new[] { "bad column", "bad table", "empty sql", "query student lacks", "where fails", "no file", "no file 222", "no file query" }, marks);
            // Eleven lines with eight failures give 3.
            Assert.Equal(3, score);
            Assert.Equal(0, db.OpenFiles());
            // The action query ran on the student's file.
            Assert.Equal(3, new RecordModule().GetTableRecordCount(db.Student("a.accdb"), "Classes"));
        }

        [Fact]
        public void PublicQueryAndRecordChecksOutsideTheSwitch()
        {
            var db = new Db();
            string reference = Db.Make(db.Reference("a.accdb"), "reference.sql");
            // The student loses two catalog objects, one of them NameSearch, and Ben's score drops
            // to 0.
            string student = Db.Make(db.Student("a.accdb"), "reference.sql",
                "DELETE FROM MSysObjects WHERE Id = 9", "DELETE FROM MSysObjects WHERE Name = 'NameSearch'",
                "UPDATE Students SET Score = 0 WHERE Name = 'Ben'");
            var views = new ViewModule();
            var records = new RecordModule();

            // Against itself the reference passes with "score >= 80" and fails with "score > 90",
            // so the fourth argument decides the outcome even for identical files.
            Assert.True(views.View_ViewQueryDefsCompare(reference, reference, "TopStudents", "score >= 80"));
            Assert.False(views.View_ViewQueryDefsCompare(reference, reference, "TopStudents", "score > 90"));
            Assert.False(views.View_ViewQueryDefsCompare(student, reference, "TopStudents", ""));
            Assert.True(views.ViewQueryDefsCompare(reference, reference, "TopStudents", ""));
            Assert.True(views.ViewQueryDefsCompare(reference, reference, "ClassRoster", ""));
            Assert.False(views.ViewQueryDefsCompare(student, reference, "TopStudents", ""));
            Assert.True(views.ViewCmdCompare(student, reference, "ClassRoster"));
            Assert.True(views.ViewQueryDefsCompareProperty(student, reference, "TopStudents"));
            Assert.False(views.ViewQueryDefsCompareProperty(student, reference, "NameSearch"));
            Assert.True(views.ViewInsertQueryDefsCompare(student, reference, "TopStudents"));
            // Both record-count spellings give 2 on the student file.
            Assert.Equal(2, views.View_ViewQueryRecordcount(student, "SELECT * FROM Students WHERE Score > 80"));
            Assert.Equal(2, views.ViewQueryRecordCount(student, "SELECT * FROM Students WHERE Score > 80"));
            // The DELETE returns 0, and Students still counts 3 rows further down, so this call
            // leaves the table intact.
            Assert.Equal(0, views.ViewQueryRecordCount(student, "DELETE FROM Students"));
            // An unknown field or an unknown table makes the field-value comparison return false.
            Assert.False(records.Record_FieldValueCompare(student, reference, "Students", "Nope", "Name", "Aiko"));
            Assert.False(records.Record_FieldValueCompare(student, reference, "Nowhere", "Score", "Name", "Aiko"));
            Assert.False(records.RecordCompare(student, reference, "Students"));
            Assert.True(records.RecordCompare(student, reference, "Classes"));
            Assert.Equal(3, records.GetTableRecordCount(student, "Students"));
            // A missing table gives -1 from the count and an empty string from the string lookup.
            Assert.Equal(-1, records.GetTableRecordCount(student, "Nowhere"));
            Assert.Equal("", records.GetTableRecordString(student, "Nowhere", "Name"));
            Assert.Equal(0, db.OpenFiles());
        }

        [Fact]
        public void DataAccessRunsSqlOnTheFile()
        {
            var db = new Db();
            var access = new DataAccess();
            access.SetPwd("secret");
            access.DataPath = Db.Make(db.Reference("a.accdb"), "reference.sql");

            // The table names come back in the order Classes, Students, Linked.
            Assert.Equal(new[] { "Classes", "Students", "Linked" }, access.GetAllTablesName());
            Assert.Equal(3, access.GetCount("SELECT COUNT(*) FROM Students"));
            Assert.True(access.ExecuteCommand("UPDATE Students SET Score = 70 WHERE Name = 'Ben'"));
            // A failing statement makes ExecuteCommand return false.
            Assert.False(access.ExecuteCommand("UPDATE Nowhere SET X = 1"));
            // The two parameters fill the two unquoted ? marks in order, score then name. The ?
            // inside the quoted 'Who?' literal is not expected to take one.
            Assert.True(access.ExecuteCommand("UPDATE Students SET Score = ? WHERE Name = ? AND Name <> 'Who?'",
                new OleDbParameter("score", 75), new OleDbParameter("name", "Ben")));
            // GetRecordCount returns the rows affected: 1 for Chika's row, and -1 when the
            // statement fails. Students is left with 2 rows, which GetDataTable counts below.
            Assert.Equal(1, access.GetRecordCount("DELETE FROM Students WHERE Name = 'Chika'"));
            Assert.Equal(-1, access.GetRecordCount("DELETE FROM Nowhere"));

            // The named @name parameter finds Ben, whose score the earlier parameterised update
            // set to 75. Each reader is closed before the next GetReader call.
            OleDbDataReader reader = access.GetReader("SELECT Score FROM Students WHERE Name = @name", new OleDbParameter("@name", "Ben"));
            Assert.True(reader.Read());
            Assert.Equal(75, reader.GetInt32(0));
            reader.Close();
            reader = access.GetReader("SELECT COUNT(*) FROM Classes");
            Assert.True(reader.Read());
            Assert.Equal(2, reader.GetInt32(0));
            reader.Close();
            // A failing query gives null rather than a reader.
            Assert.Null(access.GetReader("SELECT * FROM Nowhere"));

            DataTable ben = access.GetTableBySelect("Students", "Name = 'Ben'");
            // Score reads back from the DataTable as a double, 75.0.
            Assert.Equal(75.0, ben.Rows[0]["Score"]);
            Assert.Empty(access.GetTableBySelect("Students", "Name = 'Nobody'").Rows);
            Assert.Equal(2, access.GetDataTable("SELECT * FROM Students", "S").Rows.Count);
            Assert.Equal("Math", access.GetDataTableForAce("SELECT Title FROM Classes ORDER BY ClassId").Rows[0][0]);
            // GetDataSet names its table TMPTABLE, and Classes holds the 2 rows the COUNT above
            // returned.
            Assert.Equal(2, access.GetDataSet("SELECT * FROM Classes").Tables["TMPTABLE"].Rows.Count);
        }
    }
}
