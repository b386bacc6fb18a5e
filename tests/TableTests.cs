/*
 * Grades table, field, key, relation, link and datasheet-property checks against student copies
 * changed by schema and catalog edits. The expected marks show which edits each check notices, and
 * where names are trimmed or matched without case. A last test calls TableModule's public catalog
 * readers directly on the reference file. With one point per line, each expected score is the line
 * count minus the failures.
 */
using System.IO;
using Xunit;

namespace AccessHelper.Tests
{
    /// <summary>Tables and fields, through DAO and ADOX.</summary>
    public class TableTests
    {
        [Fact]
        public void TableChecksGradeTheStudentsTables()
        {
            // The student gains a Teacher column on Classes and a changed ColumnWidth property.
            // That fails FieldCompare on Classes while ColumnCompare still passes.
            Db db = Db.WithStudent("ALTER TABLE Classes ADD COLUMN Teacher TEXT(40)",
                "UPDATE MSysProperties SET Value = 2500 WHERE ObjectId = 3 AND Name = 'ColumnWidth'");
            // Table_TableExsit2 and Table_DataInput swap the file name for a sibling's.
            Db.Make(Path.Combine(db.Root, "other.accdb"), "reference.sql");
            // An empty export.xlsx in the test directory is enough for the Table_ExportFile line
            // to pass.
            File.WriteAllText(db.TestDir + "\\export.xlsx", "");

            // "students" in lower case passes TableExsit. The sort direction for
            // Table_PointColumnSort is passed as a word.
            var (score, marks) = db.Grade(
                "a.accdb,Table_ColumnReName,Students,FullName,Name,,1,ColumnReName",
                "a.accdb,Table_PointColumnSort,Students,Name,降序,,1,PointColumnSort",
                "a.accdb,Table_ColumnCompare,Classes,,,,1,ColumnCompare",
                "a.accdb,LinkExsit,Linked,Code,,,1,LinkExsit",
                "a.accdb,Table_FontSize,Students,Name,Full name,,1,FontSize",
                "a.accdb,Table_FontColor,Classes,,,,1,FontColor",
                "a.accdb,Table_TableFontSize,Students,,,,1,TableFontSize",
                "a.accdb,Table_DatasheetFontName,Students,,,,1,DatasheetFontName",
                "a.accdb,Table_TableExsit2,other.accdb,Students,,,1,TableExsit2",
                "a.accdb,Table_TableExsit,students,,,,1,TableExsit",
                "a.accdb,Table_TableExsit,Teachers,,,,1,TableExsit missing",
                "a.accdb,Table_FieldCompare,Classes,,,,1,FieldCompare",
                "a.accdb,Table_FieldCompareOrder,Students,,,,1,FieldCompareOrder",
                "a.accdb,Table_FieldTypeCompare,Students,Score,,,1,FieldTypeCompare",
                "a.accdb,Table_FieldDefSizeCompare,Students,Name,,,1,FieldDefSizeCompare",
                "a.accdb,Table_KeyCompare,Students,,,,1,KeyCompare",
                "a.accdb,Table_ExportFile,export.xlsx,,,,1,ExportFile",
                "a.accdb,Table_RelationCompare,Students,Classes,,,1,RelationCompare",
                "a.accdb,Table_ColumnShow,Students,Name,,,1,ColumnShow",
                "a.accdb,Table_ColumnShow22,Students,Score,,,1,ColumnShow22",
                "a.accdb,Table_ColumnWidth,Students,Name,,,1,ColumnWidth",
                "a.accdb,Table_ColumnHide,Students,Score,,,1,ColumnHide",
                "a.accdb,Table_RowHeigth,Students,,,,1,RowHeigth",
                "a.accdb,Table_FieldDefaultValue,Students,Name,,,1,FieldDefaultValue",
                "a.accdb,Table_FieldInputMaskCompare,Students,Name,,,1,FieldInputMaskCompare",
                "a.accdb,Table_BackGroundColor,Students,,,,1,BackGroundColor",
                "a.accdb,Table_DisplayViewsOnSharePointSite,Students,,,,1,DisplayViewsOnSharePointSite",
                "a.accdb,Table_GridLineColor,Students,,,,1,GridLineColor",
                "a.accdb,Table_TableRelation,Students,Classes,,,1,TableRelation",
                "a.accdb,Table_FeildFontSize,Students,,Enrolled students,,1,FeildFontSize",
                "a.accdb,Table_FeildValidateRule,Students,Name,,,1,FeildValidateRule",
                "a.accdb,Table_FeildNonExist,Students,Name,,,1,FeildNonExist",
                "a.accdb,Table_SplitTable,Classes,Students,,,1,SplitTable",
                "a.accdb,GetColumnNote,Students,name,,,1,GetColumnNote",
                "a.accdb,Table_TableOrderBy,Students,,,,1,TableOrderBy",
                "a.accdb,Table_TableLinkSource,Linked,,,,1,TableLinkSource",
                "a.accdb,Table_ValidationRule,Students,,,,1,ValidationRule",
                "a.accdb,Table_DataInput,other.accdb,Students,,,1,DataInput",
                "a.accdb,Table_TableLinkSourceText,Linked,codes,,,1,TableLinkSourceText",
                "a.accdb,Table_ColumnDeleted,Students,Nickname,,,1,ColumnDeleted",
                "a.accdb,Table_ColunmDataList,Students,Name,Aiko|Ben|Chika,,1,ColunmDataList",
                "a.accdb,Table_TableSourcePic,Students,Name,photo.png,,1,TableSourcePic",
                "a.accdb,Table_ValidationText,Students,,,,1,ValidationText",
                "a.accdb,Table_ReferentialIntegrity,Classes,Students,,,1,ReferentialIntegrity");

            Assert.Equal(new[] { "TableExsit missing", "FieldCompare", "ColumnShow22", "ColumnWidth" }, marks);
            // Forty-four lines minus four failures give 40.
            Assert.Equal(40, score);
            Assert.Equal(0, db.OpenFiles());
        }

        [Fact]
        public void MissingNamesOneSidedPropertiesAndDifferentKeysFail()
        {
            // The student loses Born and gains Nick. Classes is rebuilt with its key on Title, the
            // ClassesStudents relation and one DatasheetFontName property are removed, and Extra
            // exists only on the student side.
            Db db = Db.WithStudent("ALTER TABLE Students DROP COLUMN Born",
                "ALTER TABLE Students ADD COLUMN Nick TEXT",
                "DROP TABLE Classes",
                "CREATE TABLE Classes (ClassId LONG, Title TEXT(30) PRIMARY KEY, Room SHORT)",
                "DELETE FROM MSysObjects WHERE Name = 'ClassesStudents'",
                "DELETE FROM MSysProperties WHERE ObjectId = 2 AND Name = 'DatasheetFontName'",
                "CREATE TABLE Extra (Id LONG)");

            // TableExsit trims " students " and ignores case, but FieldCompareOrder fails on
            // "students". FieldTypeCompare accepts " Score " with a lower-case table name. Linked
            // has no key on either side, so "no key" passes.
            var (score, marks) = db.Grade(
                "a.accdb,Table_TableExsit, students ,,,,1,trimmed any case",
                "a.accdb,Table_FieldCompareOrder,students,,,,1,table case",
                "a.accdb,Table_FieldTypeCompare,students, Score ,,,1,type trimmed",
                "a.accdb,Table_FieldTypeCompare,Students,Born,,,1,type student lacks",
                "a.accdb,Table_FieldTypeCompare,Students,Nick,,,1,type reference lacks",
                "a.accdb,Table_FieldDefSizeCompare,Students,Born,,,1,size student lacks",
                "a.accdb,Table_FieldDefSizeCompare,Students,Name,,,1,size",
                "a.accdb,Table_FieldCompare,Teachers,,,,1,no table",
                "a.accdb,Table_FieldCompare,Extra,,,,1,reference lacks table",
                "a.accdb,Table_FieldCompareOrder,Extra,,,,1,order reference lacks table",
                "a.accdb,Table_DatasheetFontName,Students,,,,1,font one side",
                "a.accdb,Table_FieldDefaultValue,Students,Score,,,1,default neither side",
                "a.accdb,Table_KeyCompare,Classes,,,,1,other key",
                "a.accdb,Table_KeyCompare,Linked,,,,1,no key",
                "a.accdb,Table_SplitTable,Classes,Students,,,1,split other key",
                "a.accdb,Table_ReferentialIntegrity,Classes,Students,,,1,no relation");

            Assert.Equal(new[]
            {
                "table case", "type student lacks", "type reference lacks", "size student lacks", "no table",
                "reference lacks table", "order reference lacks table",
                "font one side", "default neither side", "other key", "split other key", "no relation"
            }, marks);
            // Sixteen lines with twelve failures give 4.
            Assert.Equal(4, score);
            Assert.Equal(0, db.OpenFiles());
        }

        [Fact]
        public void PublicChecksOutsideTheSwitchReadTheCatalog()
        {
            var db = new Db();
            string path = Db.Make(db.Reference("a.accdb"), "reference.sql");
            var tables = new TableModule();

            // The relation check depends on argument order: Classes then Students passes, and the
            // reverse fails.
            Assert.True(tables.Table_FeildRelation(path, "Classes", "Students"));
            Assert.False(tables.Table_FeildRelation(path, "Students", "Classes"));
            // Field lookup compares with case, so "score" is not found.
            Assert.True(tables.Table_FindTableField(path, "Students", "Score"));
            Assert.False(tables.Table_FindTableField(path, "Students", "score"));
            // The table name is trimmed before the link is looked up.
            Assert.True(tables.Table_LinkExsit(path, " Linked ", "Code"));
            Assert.False(tables.Table_LinkExsit(path, "Linked", "Label"));
            // Students has 6 fields, and a missing table counts 0.
            Assert.Equal(6, tables.Table_GetTableFieldConut(path, "Students"));
            Assert.Equal(0, tables.Table_GetTableFieldConut(path, "Teachers"));
            // The student path was never created in this test, so the table is reported absent.
            Assert.False(tables.Table_TableExsit(db.Student("a.accdb"), "Students"));
        }
    }
}
