/*
 * Grades report, macro, module and data-access-page checks against a student copy changed by a few
 * catalog edits, or not changed at all. Each expected mark list names exactly the lines that an
 * edit, a missing name or a mismatched argument should fail. With one point per line, each
 * expected score is the line count minus the failures. The cases also show which names match
 * without regard to case or surrounding spaces.
 */
using Xunit;

namespace AccessHelper.Tests
{
    /// <summary>Reports, macros, modules and pages, through the Access application.</summary>
    public class ReportAndModuleTests
    {
        [Fact]
        public void ReportChecksCompareTheStudentsReport()
        {
            // Four student-only edits: a font size, a caption, a height and one deleted object.
            // The marks show which checks they reach; Report_Caption, for one, still passes.
            Db db = Db.WithStudent("UPDATE MSysProperties SET Value = 10 WHERE ObjectId = 43 AND Name = 'FontSize'",
                "UPDATE MSysProperties SET Value = 'Pupils' WHERE ObjectId = 45 AND Name = 'Caption'",
                "UPDATE MSysProperties SET Value = 450 WHERE ObjectId = 41 AND Name = 'Height'",
                "DELETE FROM MSysObjects WHERE Id = 50");

            // "studentreport" in lower case passes ReportExist. The record source written without
            // spaces still matches. A report argument of "2" makes the ControlWidth line fail.
            var (score, marks) = db.Grade(
                "a.accdb,Report_ControlFontSize,StudentReport,txtName,12,,1,ControlFontSize",
                "a.accdb,Report_ControlFontItalic,StudentReport,txtName,,,1,ControlFontItalic",
                "a.accdb,GetFeildContrAr,Students,Name,True,,1,GetFeildContrAr",
                "a.accdb,GetReportSorting,StudentReport,,,,1,GetReportSorting",
                "a.accdb,Report_ControlFontBold,StudentReport,txtName,,,1,ControlFontBold",
                "a.accdb,Report_ControlFontUnderline,StudentReport,txtName,,,1,ControlFontUnderline",
                "a.accdb,Report_ControlLeft,StudentReport,txtName,,,1,ControlLeft",
                "a.accdb,Report_ControlTop,StudentReport,txtName,,,1,ControlTop",
                "a.accdb,GetReportContrAr,StudentReport,txtName,name,,1,GetReportContrAr",
                "a.accdb,Report_Caption,StudentReport,Student list,,,1,Caption",
                "a.accdb,Report_ControlFontName,StudentReport,txtName,Arial,,1,ControlFontName",
                "a.accdb,GetReportControlSpecialEffect,StudentReport,txtName,0,,1,SpecialEffect",
                "a.accdb,Report_ReportExist,studentreport,,,,1,ReportExist",
                "a.accdb,Report_ReportCount,1,,,,1,ReportCount",
                "a.accdb,Report_ControlWidth,2,lblA,,,1,student lacks report",
                "a.accdb,Report_ControlExist,StudentReport,chkActive,,,1,ControlExist",
                "a.accdb,Report_ReportGroup,StudentReport,,,,1,ReportGroup",
                "a.accdb,Report_ReportLayout,StudentReport,,,,1,ReportLayout",
                "a.accdb,Report_ReportTextLayout,StudentReport,,,,1,ReportTextLayout",
                "a.accdb,Report_ReportHead,StudentReport,,,,1,ReportHead",
                "a.accdb,Report_ReportFoot,StudentReport,,,,1,ReportFoot",
                "a.accdb,Report_ControlWidth,StudentReport,txtName,,,1,ControlWidth",
                "a.accdb,Report_ControlHeight,StudentReport,txtName,,,1,ControlHeight",
                "a.accdb,Report_ControlLabel,StudentReport,lblTitle,,,1,ControlLabel",
                "a.accdb,Report_ControlBackGround,StudentReport,txtName,,,1,ControlBackGround",
                "a.accdb,Report_RecordSource,StudentReport,SELECT*FROMStudents,,,1,RecordSource",
                "a.accdb,Report_ControlSource,StudentReport,txtName,Name,,1,ControlSource",
                "a.accdb,GetReportControlForeColor,StudentReport,txtName,255,,1,ForeColor",
                "a.accdb,GetReportControlTextAlign,StudentReport,txtName,1,,1,TextAlign");

            Assert.Equal(new[] { "ControlFontSize", "student lacks report", "ReportHead", "ControlLabel" }, marks);
            // Twenty-nine lines minus four failures give 25.
            Assert.Equal(25, score);
            Assert.Equal(0, db.OpenFiles());
        }

        [Fact]
        public void MacroModuleAndPageChecks()
        {
            // A single Type property edit, which only the Logger module-type line is expected to
            // catch.
            Db db = Db.WithStudent("UPDATE MSysProperties SET Value = 0 WHERE ObjectId = 62 AND Name = 'Type'");

            var (score, marks) = db.Grade(
                "a.accdb,Marco_MarcoExsit,AutoExec,,,,1,MarcoExsit",
                "a.accdb,Marco_MarcoRun,AutoExec,,,,1,MarcoRun",
                "a.accdb,Model_ModelExsit,Utilities,,,,1,ModelExsit",
                "a.accdb,Model_ModelType,Utilities,,,,1,ModelType",
                "a.accdb,Model_ModelType,Logger,,,,1,ModelType other type",
                "a.accdb,DataAcessPage_Exist,StudentPage,,,,1,PageExist");

            Assert.Equal(new[] { "ModelType other type" }, marks);
            // Six lines minus one failure give 5.
            Assert.Equal(5, score);
        }

        [Fact]
        public void MissingReportsControlsGroupLevelsAndMacrosFail()
        {
            // The student copy has no edits, so every failure here comes from a name or argument
            // that doesn't fit.
            Db db = Db.WithStudent();

            // " TXTNAME " with spaces and upper case still finds txtName, and chkActive's source
            // matches Active. "utilities" in lower case fails the module check that "Utilities"
            // passes in the previous test, so module names compare with case.
            var (score, marks) = db.Grade(
                "a.accdb,Report_Caption,NoReport,Student list,,,1,no report",
                "a.accdb,Report_ReportExist,NoReport,,,,1,report not listed",
                "a.accdb,Report_ControlExist,StudentReport,txtNope,,,1,no control",
                "a.accdb,Report_ControlExist,StudentReport, TXTNAME ,,,1,control any case",
                "a.accdb,Report_ControlSource,StudentReport,lblTitle,Students,,1,label has no source",
                "a.accdb,Report_ControlSource,StudentReport,chkActive,Active,,1,check box source",
                "a.accdb,GetReportSorting,2,,,,1,no group level",
                "a.accdb,Report_ReportGroup,2,,,,1,no group",
                "a.accdb,Marco_MarcoRun,NoMacro,,,,1,no macro",
                "a.accdb,Marco_MarcoExsit,NoMacro,,,,1,macro not listed",
                "a.accdb,Model_ModelExsit,utilities,,,,1,module case");

            Assert.Equal(new[]
            {
                "no report", "report not listed", "no control", "label has no source", "no group level",
                "no group", "no macro", "macro not listed", "module case"
            }, marks);
            // Eleven lines with nine failures give 2.
            Assert.Equal(2, score);
            Assert.Equal(0, db.OpenFiles());
        }
    }
}
