/*
 * Each test builds a reference and a student database from reference.sql, alters the student copy
 * with SQL on MSysObjects and MSysProperties, grades key lines through Db.Grade, and checks which
 * lines were marked and the score. The marks come back in key-line order, and each is the last
 * field of a line that failed. Every score asserted here equals the number of key lines less the
 * number of marks. Each graded test also asserts that no file under the test's folder is still
 * open afterwards, so failing checks must release their databases too. The last test calls
 * WindModule directly, outside AccessEnter.
 */
using Xunit;

namespace AccessHelper.Tests
{
    /// <summary>Forms and their controls, through the Access application.</summary>
    public class FormTests
    {
        [Fact]
        public void FormChecksCompareTheStudentsForm()
        {
            // The student copy gets five changes: three property edits on object 20, the deletion
            // of object 22 and a new OnClick value on object 26. Every other key line should match
            // the reference and pass.
            Db db = Db.WithStudent(
                "UPDATE MSysProperties SET Value = 9000 WHERE ObjectId = 20 AND Name = 'WindowWidth'",
                "UPDATE MSysProperties SET Value = 'False' WHERE ObjectId = 20 AND Name = 'AllowFormView'",
                "UPDATE MSysProperties SET Value = 'False' WHERE ObjectId = 20 AND Name = 'SplitFormSplitterBar'",
                "DELETE FROM MSysObjects WHERE Id = 22",
                "UPDATE MSysProperties SET Value = 'SaveMacro' WHERE ObjectId = 26 AND Name = 'OnClick'");

            // The form name is spelled studentform on the first line only. The grading path still
            // finds the form, since WindExsit is absent from the expected marks, whereas a direct
            // WindExsit call with that spelling returns false in the last test.
            var (score, marks) = db.Grade(
                "a.accdb,Wind_WindExsit,studentform,,,,1,WindExsit",
                "a.accdb,Wind_WindWidth,StudentForm,,,,1,WindWidth",
                "a.accdb,Wind_WindHeigth,StudentForm,,,,1,WindHeigth",
                "a.accdb,Wind_WindFrame,StudentForm,,,,1,WindFrame",
                "a.accdb,Wind_WindLabel,StudentForm,,,,1,WindLabel",
                "a.accdb,Wind_WindHead,StudentForm,,,,1,WindHead",
                "a.accdb,Wind_WindFoot,StudentForm,,,,1,WindFoot",
                "a.accdb,Wind_WindChild,StudentForm,btnSave,,,1,WindChild",
                "a.accdb,Wind_WindBackColor,StudentForm,,,,1,WindBackColor",
                "a.accdb,Wind_WindBackImage,StudentForm,,,,1,WindBackImage",
                "a.accdb,Wind_WindPicturePalette,StudentForm,,,,1,WindPicturePalette",
                "a.accdb,Wind_WindPictureAlignment,StudentForm,,,,1,WindPictureAlignment",
                "a.accdb,Wind_ScrollBars,StudentForm,,,,1,ScrollBars",
                "a.accdb,Wind_MinMaxButtons,StudentForm,3,,,1,MinMaxButtons",
                "a.accdb,ControlNavigator,StudentForm,Yes,,,1,ControlNavigator",
                "a.accdb,TableAllowAdditions,StudentForm,yes,,,1,TableAllowAdditions",
                "a.accdb,TableFilterOn,StudentForm,no,,,1,TableFilterOn",
                "a.accdb,TableRecordSelectors,StudentForm,,,,1,TableRecordSelectors",
                "a.accdb,TableAllowFormView,StudentForm,,,,1,TableAllowFormView",
                "a.accdb,TableSplitFormSplitterBar,StudentForm,,,,1,TableSplitFormSplitterBar",
                "a.accdb,TableRecordSource,StudentForm,Students,,,1,TableRecordSource",
                "a.accdb,TableCloseButton,StudentForm,是,,,1,TableCloseButton",
                "a.accdb,TableControlBox,StudentForm,yes,,,1,TableControlBox",
                "a.accdb,Control_OnClick,StudentForm,btnSave,,,1,other OnClick");

            // Each mark lines up with one change: WindowWidth with WindWidth, AllowFormView and
            // SplitFormSplitterBar with their Table lines, the OnClick edit with "other OnClick",
            // and the deleted object 22 with WindFoot. Order matters, since Assert.Equal compares
            // the arrays element by element.
            Assert.Equal(new[] { "WindWidth", "WindFoot", "TableAllowFormView", "TableSplitFormSplitterBar", "other OnClick" }, marks);
            // 24 key lines minus 5 marks gives 19.
            Assert.Equal(19, score);
            // Db.Grade blocks garbage collection while grading, so a connection the checks left
            // open still holds its file when it is counted here.
            Assert.Equal(0, db.OpenFiles());
        }

        [Fact]
        public void ControlChecksCompareTheStudentsControls()
        {
            // Three edits, on objects 23, 25 and 24, and the expected marks hold exactly three
            // lines, one for each.
            Db db = Db.WithStudent(
                "UPDATE MSysProperties SET Value = 2500 WHERE ObjectId = 23 AND Name = 'Width'",
                "UPDATE MSysProperties SET Value = 'Pupil' WHERE ObjectId = 25 AND Name = 'Caption'",
                "UPDATE MSysProperties SET Value = 3 WHERE ObjectId = 24 AND Name = 'TabIndex'");

            var (score, marks) = db.Grade(
                "a.accdb,Wind_ControlExsit,StudentForm,cboClass,,,1,ControlExsit",
                "a.accdb,Wind_ControlCount,StudentForm,5,,,1,ControlCount",
                "a.accdb,Wind_ControlStyleImage,StudentForm,txtName,,,1,ControlStyleImage",
                "a.accdb,ControlSource,StudentForm,cboClass,select classid; title from classes,,1,ControlSource",
                "a.accdb,ControlEnable,StudentForm,cboClass,,,1,ControlEnable",
                "a.accdb,ControlTabIndex,StudentForm,txtName;cboClass;btnSave,,,1,ControlTabIndex",
                "a.accdb,ControlSourceTable,StudentForm,,,,1,ControlSourceTable",
                "a.accdb,Control_ControlSpecialEffect,StudentForm,txtName,,,1,SpecialEffect",
                "a.accdb,Control_ControlFontBold,StudentForm,txtName,,,1,FontBold",
                "a.accdb,Control_ControlFontUnderline,StudentForm,txtName,,,1,FontUnderline",
                "a.accdb,ControlCode,StudentForm,acCmdSaveRecord,,,1,ControlCode",
                "a.accdb,Control_ControlWidth,StudentForm,txtName,,,1,ControlWidth",
                "a.accdb,Control_ControlHeight,StudentForm,txtName,,,1,ControlHeight",
                "a.accdb,Control_ControlLabel,StudentForm,lblTitle,,,1,ControlLabel",
                "a.accdb,Control_ControlFrame,StudentForm,txtName,,,1,ControlFrame",
                "a.accdb,Control_ControlEdit,StudentForm,txtName,,,1,ControlEdit",
                "a.accdb,Control_ControlLeft,StudentForm,txtName,,,1,ControlLeft",
                "a.accdb,Control_ControlTop,StudentForm,txtName,,,1,ControlTop",
                "a.accdb,Control_ControlTextColor,StudentForm,txtName,,,1,ControlTextColor",
                "a.accdb,Control_ControlType,StudentForm,cboClass,,,1,ControlType",
                "a.accdb,Control_ControlTipText,StudentForm,txtName,,,1,ControlTipText",
                "a.accdb,Control_OnClick,StudentForm,btnSave,,,1,OnClick",
                "a.accdb,Control_ControlLabelFontSize,StudentForm,lblTitle,,,1,LabelFontSize",
                "a.accdb,Control_ControlLabelFontName,StudentForm,lblTitle,,,1,LabelFontName",
                "a.accdb,Control_ControlSource,StudentForm,txtName,,,1,Control_ControlSource",
                "a.accdb,Control_SourceObject,StudentForm,subGrades,,,1,SourceObject",
                "a.accdb,Control_RowSource,StudentForm,cboClass,,,1,RowSource",
                "a.accdb,Control_ControlControlSource,StudentForm,cboClass,,,1,ControlControlSource",
                "a.accdb,Control_ControlInputMask,StudentForm,txtName,,,1,InputMask",
                "a.accdb,Control_ControlVisible,StudentForm,txtName,,,1,Visible",
                "a.accdb,Control_ControlBackColor,StudentForm,txtName,,,1,BackColor",
                "a.accdb,Control_ControlFontItalic,StudentForm,txtName,,,1,FontItalic");

            // The tab order line, the txtName width line and the lblTitle label line are marked,
            // matching the TabIndex, Width and Caption edits. The Caption value 'Pupil' on object
            // 25 surfaces as ControlLabel.
            Assert.Equal(new[] { "ControlTabIndex", "ControlWidth", "ControlLabel" }, marks);
            // 32 key lines minus 3 marks gives 29.
            Assert.Equal(29, score);
            Assert.Equal(0, db.OpenFiles());
        }

        [Fact]
        public void MissingFormsControlsAndSectionsBadCountsAndCodeSearch()
        {
            // Deleting objects 22 and 26 makes the WindFoot line and the btnSave OnClick line
            // fail, as their labels "no footer" and "student lacks control" say.
            Db db = Db.WithStudent("DELETE FROM MSysObjects WHERE Id IN (22, 26)");

            // The labels name the case each line tests: a form missing from both files, a missing
            // control, different capitalization, a section present or absent, arguments that are
            // not numbers, and text searched for in the form's code.
            var (score, marks) = db.Grade(
                "a.accdb,Wind_WindWidth,NoForm,,,,1,no form",
                "a.accdb,Wind_ControlExsit,StudentForm,txtNope,,,1,no control",
                "a.accdb,Control_OnClick,StudentForm,btnSave,,,1,student lacks control",
                "a.accdb,Wind_ControlExsit,StudentForm,TXTNAME,,,1,any case",
                "a.accdb,Control_ControlLeft,StudentForm,TXTNAME,,,1,left any case",
                "a.accdb,Wind_WindChild,StudentForm,TXTNAME,,,1,child case",
                "a.accdb,Wind_WindHead,StudentForm,,,,1,header",
                "a.accdb,Wind_WindFoot,StudentForm,,,,1,no footer",
                "a.accdb,Wind_ControlCount,StudentForm,four,,,1,count not a number",
                "a.accdb,Wind_MinMaxButtons,StudentForm,three,,,1,buttons not a number",
                "a.accdb,ControlCode,StudentForm,docmd.runcommand,,,1,code any case",
                "a.accdb,ControlCode,StudentForm,DoCmd.Close,,,1,code absent");

            // Upper-case TXTNAME passes for ControlExsit and ControlLeft but fails for WindChild.
            // docmd.runcommand is found in lower case while DoCmd.Close is not found. The lines
            // given "four" and "three" are marked, and grading goes on to the lines after them.
            Assert.Equal(new[]
            {
                "no form", "no control", "student lacks control", "child case", "no footer",
                "count not a number", "buttons not a number", "code absent"
            }, marks);
            // 12 key lines minus 8 marks leaves 4: any case, left any case, header and code any
            // case.
            Assert.Equal(4, score);

            // Checks that fail on a missing form still close Access.
            Db noForm = Db.WithStudent("DELETE FROM MSysObjects WHERE Id = 20");
            // Removing object 20 leaves the student without StudentForm, so each of these seven
            // lines runs a different check against a missing form.
            var (_, failed) = noForm.Grade(
                "a.accdb,Wind_WindLabel,StudentForm,,,,1,label",
                "a.accdb,Wind_WindFrame,StudentForm,,,,1,frame",
                "a.accdb,Wind_ControlExsit,StudentForm,txtName,,,1,control",
                "a.accdb,Wind_MinMaxButtons,StudentForm,3,,,1,buttons",
                "a.accdb,TableRecordSelectors,StudentForm,,,,1,selectors",
                "a.accdb,Control_OnClick,StudentForm,btnSave,,,1,click",
                "a.accdb,Control_ControlLabelFontName,StudentForm,lblTitle,,,1,font");
            // All seven lines are marked.
            Assert.Equal(7, failed.Length);
            // Even after seven failures, no file under the folder is left open.
            Assert.Equal(0, noForm.OpenFiles());
        }

        [Fact]
        public void PublicFormChecksOutsideTheSwitch()
        {
            // Only the reference database is built here. Its full path goes straight to
            // WindModule, with null as the first argument.
            var db = new Db();
            string path = Db.Make(db.Reference("a.accdb"), "reference.sql");
            var forms = new WindModule();

            // Control names compare case-sensitively here: btnSave is found and btnsave is not,
            // unlike the TXTNAME lines graded through AccessEnter above.
            Assert.True(forms.ControlExsit(null, path, "StudentForm", "btnSave"));
            Assert.False(forms.ControlExsit(null, path, "StudentForm", "btnsave"));
            // Form names behave the same way: StudentForm is found and studentform is not, though
            // the grading path accepted studentform in the first test.
            Assert.True(forms.WindExsit(null, path, "StudentForm"));
            Assert.False(forms.WindExsit(null, path, "studentform"));
            Assert.True(forms.ControlCount(null, path, "StudentForm", 5));
            // A form that does not exist gives false, even when the expected count is 0.
            Assert.False(forms.ControlCount(null, path, "NoForm", 0));
        }
    }
}
