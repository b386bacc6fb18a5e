/*
 * Compares one named control on one named Access form between two database files: a file under
 * test and a reference file. Each file is opened in its own hidden Access automation instance.
 * OpenTestForm and OpenCorrectForm start the instances, store them in the two fields and return
 * the open form. Each public check finds the control by name ignoring case and compares one
 * property, read by name at run time, or, in a few checks, inspects the test file alone. The
 * matching CloseTestAccess and CloseCorrectAccess calls then close the databases and quit the
 * instances. A check returns true only when a match is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Access;
using Microsoft.Office.Interop.Access.Dao;
using System.Runtime.CompilerServices;
namespace AccessHelper
{
    /// <summary>
    /// At most one test instance and one reference instance are held at a time, in the two fields.
    /// Two checks running at once on one object would overwrite each other's instances, because
    /// every open call replaces the field it uses.
    /// </summary>
    public sealed class ControlModule
    {
        /// <summary>
        /// Access instance for the file under test. OpenTestForm sets it and CloseTestAccess reads
        /// it. It is not reset to null after quitting, so a later close call reaches Quit on the
        /// same instance again and relies on the empty catch there.
        /// </summary>
        Microsoft.Office.Interop.Access.Application _testAccess;
        /// <summary>
        /// Access instance for the reference file. OpenCorrectForm sets it and CloseCorrectAccess
        /// reads it. Like the test field, it keeps its value after the instance has quit.
        /// </summary>
        Microsoft.Office.Interop.Access.Application _correctAccess;

        /// <summary>
        /// 打开一个Access数据库,获取Form窗体
        /// </summary>
        /// <param name="dbFullName">数据库文件名称</param>
        /// <param name="formName">窗口名称</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Microsoft.Office.Interop.Access.Form OpenTestForm(string dbFullName, string formName)
        {
            // A new Access instance is started on every call. Any instance already held in
            // _testAccess is replaced here, not closed.
            _testAccess = new Microsoft.Office.Interop.Access.Application();
            _testAccess.Visible = false;
            // Macros and code in the tested file are disabled while it is opened programmatically,
            // so its startup code does not run during the check.
            _testAccess.AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable;
            // The second argument false opens the file non-exclusively, and the third passes an
            // empty database password.
            _testAccess.OpenCurrentDatabase(dbFullName, false, "");
            // The exact-name check in FormExists runs before OpenForm. A missing form then yields
            // null instead of an Access error, and the instance stays open for the caller's close
            // call.
            if (!FormExists(_testAccess.CurrentProject.AllForms, formName))
            {
                return null;
            }
            else
            {
                // The form is opened in design view, read-only and in a hidden window. Its control
                // properties and its code module can then be read without showing the form in form
                // view.
                _testAccess.DoCmd.OpenForm(formName, AcFormView.acDesign, "", "",
                    AcFormOpenDataMode.acFormReadOnly, AcWindowMode.acHidden, Type.Missing);
                // Forms holds only forms that are currently open, which is why OpenForm must run
                // before this lookup by name.
                return _testAccess.Forms[formName];
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Microsoft.Office.Interop.Access.Form OpenCorrectForm(string dbFullName, string formName)
        {
            // Follows the same steps as OpenTestForm, but for the reference file and the
            // _correctAccess field. Each call starts a fresh instance.
            _correctAccess = new Microsoft.Office.Interop.Access.Application();
            _correctAccess.Visible = false;
            // Low automation security lets macros and code in the reference file run, unlike the
            // forced disable used for the file under test.
            _correctAccess.AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityLow;
            _correctAccess.OpenCurrentDatabase(dbFullName, false, "");
            if (!FormExists(_correctAccess.CurrentProject.AllForms, formName))
            {
                return null;
            }
            else
            {
                // The reference form is opened in normal view rather than design view. Its data
                // mode is taken from the form's own property settings, and the window mode is
                // normal.
                _correctAccess.DoCmd.OpenForm(formName, AcFormView.acNormal, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
                return _correctAccess.Forms[formName];
            }
        }

        /// <summary>
        /// 判断当前数据库是否存在此窗体
        /// </summary>
        /// <param name="allForms">AllForm对象</param>
        /// <param name="formName">窗体名称</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool FormExists(Microsoft.Office.Interop.Access.AllObjects allForms, string formName)
        {
            // Gathers the name of every form object, then tests membership with List.Contains,
            // which uses ordinal, case-sensitive equality. With a form named "Orders", passing
            // "orders" returns false. An empty project, or a null formName, also returns false.
            List<string> names = new List<string>();
            foreach (AccessObject objAO in allForms)
            {
                // AllForms is expected to list forms only, so this type test acts as a filter that
                // keeps the list restricted to forms.
                if (objAO.Type == AcObjectType.acForm)
                {
                    names.Add(objAO.Name);
                }
            }
            return names.Contains(formName);
        }

        /// <summary>
        /// 关闭和释放Access组件资源
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CloseTestAccess()
        {
            // Any exception raised while closing, for example from an instance that has already
            // quit, is swallowed. Callers can therefore run cleanup without it throwing.
            try
            {
                if (_testAccess != null)
                {
                    // The database is closed before Access quits. acQuitSaveAll saves changed
                    // objects instead of asking, so quitting does not stop on a dialog.
                    _testAccess.CloseCurrentDatabase();
                    _testAccess.Quit(AcQuitOption.acQuitSaveAll);
                }

            }
            catch { }
        }
        /// <summary>
        /// Same close-and-quit sequence as CloseTestAccess, applied to the reference instance in
        /// _correctAccess, with errors swallowed in the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CloseCorrectAccess()
        {
            try
            {
                if (_correctAccess != null)
                {
                    _correctAccess.CloseCurrentDatabase();
                    _correctAccess.Quit(AcQuitOption.acQuitSaveAll);
                }

            }
            catch { }
        }

        /// <summary>
        /// 判断access窗体中的控件是否与正确的窗体一样
        /// </summary>
        /// <param name="para1">待验证的窗口名称</param>
        /// <param name="para2">窗体中控件名字</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Control_ControlLabelFontName(string testObjPath, string cretObjPath, string para1, string para2)
        {
            // Stays false unless a control with the requested name exists in both forms and both
            // report the same FontName text.
            bool flg = false;

            // The finally block closes both instances even when opening a form or reading a
            // property throws. The exception still reaches the caller after cleanup.
            try
            {
                // Both forms are opened before the loops because the reference form is searched
                // inside the loop over the test form.
                Form testForm = OpenTestForm(testObjPath, para1);
                Form correctForm = OpenCorrectForm(cretObjPath, para1);
                // The loop walks the test form's controls and matches para2 by upper-casing both
                // names. For example, "lblTitle" matches a control named "LBLTITLE".
                foreach (Control control in testForm)
                {
                    if (control.Name.ToUpper() == para2.ToUpper())
                    {
                        // For the matching test control, the reference form's Controls are scanned
                        // for the same name, this time compared in lower case.
                        foreach (Control control1 in correctForm.Controls)
                        {
                            if (control1.Name.ToLower() == para2.ToLower())
                            {
                                // FontName is fetched by property name through reflection on each
                                // control, and the two values are compared as strings. "Arial"
                                // against "Arial" is true; "Arial" against "arial" is false.
                                if (control.GetType().GetProperty(@"FontName").GetValue(control, null).ToString() == control1.GetType().GetProperty(@"FontName").GetValue(control1, null).ToString())
                                {
                                    flg = true;
                                    // This break leaves only the inner loop. The flag check that
                                    // follows ends the outer loop.
                                    break;
                                }
                            }
                        }
                        if (flg)
                        {
                            break;
                        }
                    }
                }
            }
            finally
            {
                // Runs on both normal and exceptional exit, so neither Access instance is left
                // open by this check.
                CloseTestAccess();
                CloseCorrectAccess();
            }
            return flg;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Control_ControlLabelFontSize(string testObjPath, string cretObjPath, string para1, string para2)
        {
            // Follows the same search as the font name check but has no try/finally. The close
            // calls below are reached only when nothing earlier throws.
            bool flg = false;

            Form testForm = OpenTestForm(testObjPath, para1);
            Form correctForm = OpenCorrectForm(cretObjPath, para1);
            foreach (Control control in testForm)
            {
                if (control.Name.ToUpper() == para2.ToUpper())
                {
                    foreach (Control control1 in correctForm.Controls)
                    {
                        if (control1.Name.ToLower() == para2.ToLower())
                        {
                            // FontSize values are compared through their text form. A size of 11
                            // on both sides gives "11" == "11" and sets the flag.
                            if (control.GetType().GetProperty(@"FontSize").GetValue(control, null).ToString() == control1.GetType().GetProperty(@"FontSize").GetValue(control1, null).ToString())
                            {
                                flg = true;
                                break;
                            }
                        }
                    }
                    if (flg)
                    {
                        break;
                    }
                }
            }
            // Reached whether or not a match was found, so both instances are closed on every
            // normal return.
            CloseTestAccess();
            CloseCorrectAccess();
            return flg;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Control_OnClick(string testObjPath, string cretObjPath, string para1, string para2, string para3)
        {
            bool result = false;
            // Any exception sends control to the catch block, which closes both instances, calls
            // DataBase.Kill and leaves the result false.
            try
            {
                // Only the test form is opened up front. The reference file is opened only once a
                // test control with the requested name is found, so a name absent from the test
                // form never opens the reference file.
                Form testForm = OpenTestForm(testObjPath, para1);
                foreach (Control testControl in testForm)
                {
                    if (testControl.Name.ToUpper() == para2.ToUpper())
                    {
                        // Opened inside the loop. Each test control whose name matches starts a
                        // new reference instance stored in _correctAccess.
                        Form form1 = OpenCorrectForm(cretObjPath, para1);
                        foreach (Control control in form1)
                        {
                            if (control.Name.ToUpper() == para2.ToUpper())
                            {
                                // Both OnClick values are lowered before comparing, so "[Event
                                // Procedure]" and "[event procedure]" count as equal.
                                string onClick = testControl.GetType().GetProperty(@"OnClick").GetValue(testControl, null).ToString().ToLower();
                                string onClick2 = control.GetType().GetProperty(@"OnClick").GetValue(control, null).ToString().ToLower();
                                if (onClick == onClick2)
                                {
                                    result = true;
                                    break;
                                }
                            }
                        }
                        if (result == true)
                        {
                            // The reference instance is closed as soon as a match is found. The
                            // later CloseCorrectAccess call reaches the same instance again, and
                            // any error from that second close is absorbed by the method's own
                            // catch.
                            CloseCorrectAccess();
                            break;
                        }
                    }
                }
                // Reached when the loops finish, whether or not a match was found. Both close
                // calls run here on the normal path.
                CloseTestAccess();
                CloseCorrectAccess();
            }
            catch
            {
                CloseTestAccess();
                CloseCorrectAccess();
                // Called only after both close attempts in this error path; the method then
                // returns false.
                DataBase.Kill();
            }
            return result;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Control_ControlTipText(string testObjPath, string cretObjPath, string para1, string para2)
        {
            // Stays false unless the named control exists in both forms with identical tip text.
            // There is no try block, so the close calls run only on a normal path.
            bool result = false;
            Form testForm = OpenTestForm(testObjPath, para1);
            Form form1 = OpenCorrectForm(cretObjPath, para1);
            foreach (Control control in testForm)
            {
                if (control.Name.ToUpper() == para2.ToUpper())
                {
                    foreach (Control control1 in form1.Controls)
                    {
                        if (control1.Name.ToLower() == para2.ToLower())
                        {
                            // The tip text is compared exactly, so case and spaces count. "Enter
                            // name" against "Enter Name" gives false.
                            if (control.GetType().GetProperty(@"ControlTipText").GetValue(control, null).ToString() == control1.GetType().GetProperty(@"ControlTipText").GetValue(control1, null).ToString())
                            {
                                result = true;
                                break;
                            }
                        }
                    }
                    if (result == true)
                    {
                        break;
                    }
                }
            }
            CloseTestAccess();
            CloseCorrectAccess();
            return result;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ControlCode(string testObjPath, string para1, string para2)
        {
            // Searches the code module of the test form for a text and reports whether it occurs.
            // No reference file is involved.
            bool result = false;
            Form testForm = OpenTestForm(testObjPath, para1);
            // Every semicolon in the search text is turned into a comma before searching.
            // "Format(x; y)" is therefore looked for as "Format(x, y)".
            para2 = para2.Replace(';', ',');
            Module module = testForm.Module;
            // The search begins at the first column of the first line of the module.
            int StartLine = 1;
            int StartColumn = 1;
            // End positions of 0, as empty variables, let the search run to the end of the module.
            int EndLine = 0;
            int EndColumn = 0;
            // The three false flags turn off whole-word matching, case matching and pattern
            // search, so this is a plain substring search that ignores case. Find also writes the
            // match position into the ref variables, but only its boolean result is used.
            if (module.Find(para2, ref StartLine, ref StartColumn,
                                ref EndLine, ref EndColumn, false, false, false))
            {
                result = true;
            }
            // Only the test instance was opened by this method, so it is the only one closed.
            CloseTestAccess();
            return result;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Control_ControlFontUnderline(string testObjPath, string para, string para1, string para2)
        {
            // Looks at the file under test only. It is true when the control named para1 on the
            // form named para has underlining switched on.
            bool result = false;

            Form testForm = OpenTestForm(testObjPath, para);
            foreach (Control control in testForm)
            {
                if (control.Name.ToUpper() == para1.ToUpper())
                {
                    // Convert.ToBoolean maps true, or any nonzero number, to true. A value of -1
                    // counts as underlined and 0 does not.
                    if (Convert.ToBoolean(control.GetType().GetProperty(@"FontUnderline").GetValue(control, null)) == true)
                    {
                        result = true;
                        break;
                    }
                }
            }
            CloseTestAccess();
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Control_ControlType(string testObjPath, string cretObjPath, string para1, string para2)
        {
            // Compares the ControlType of the named control in both forms. The value is reduced to
            // text, so the same number on both sides gives a match.
            bool result = false;
            Form testForm = OpenTestForm(testObjPath, para1);
            Form correctForm = OpenCorrectForm(cretObjPath, para1);
            // Walks the form's Controls collection, with upper-cased names for the test control
            // and lower-cased names for the reference control.
            foreach (Control control in testForm.Controls)
            {
                if (control.Name.ToUpper() == para2.ToUpper())
                {
                    foreach (Control control1 in correctForm.Controls)
                    {
                        if (control1.Name.ToLower() == para2.ToLower())
                        {
                            if (control.GetType().GetProperty(@"ControlType").GetValue(control, null).ToString() == control1.GetType().GetProperty(@"ControlType").GetValue(control1, null).ToString())
                            {
                                result = true;
                                break;
                            }
                        }
                    }
                    if (result == true)
                    {
                        break;
                    }
                }
            }
            CloseTestAccess();
            CloseCorrectAccess();
            return result;

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Control_ControlTextColor(string testObjPath, string cretObjPath, string para1, string para2)
        {
            // Compares text colour, and falls back to comparing the underline flag when either
            // control has no ForeColor property.
            bool result = false;
            Form testForm = OpenTestForm(testObjPath, para1);
            Form correctForm = OpenCorrectForm(cretObjPath, para1);
            foreach (Control control in testForm.Controls)
            {
                if (control.Name.ToUpper() == para2.ToUpper())
                {
                    foreach (Control control1 in correctForm.Controls)
                    {
                        if (control1.Name.ToLower() == para2.ToLower())
                        {

                            // GetProperty returns null when the control's runtime type has no
                            // property of that name, so this test decides whether the colour
                            // comparison can run at all.
                            if (control.GetType().GetProperty(@"ForeColor") != null && control1.GetType().GetProperty(@"ForeColor") != null)
                            {
                                // object.Equals compares the two boxed values, so 255 against 255
                                // is equal. Unequal colours jump straight to the next reference
                                // control and skip the underline check below.
                                if (!object.Equals(control.GetType().GetProperty(@"ForeColor").GetValue(control, null), control1.GetType().GetProperty(@"ForeColor").GetValue(control1, null)))
                                {
                                    continue;
                                }
                                else
                                {
                                    result = true;
                                    break;
                                }
                            }
                            // Reached only when one of the two controls lacks ForeColor. The
                            // FontUnderline text then decides the result, for example "True"
                            // against "True".
                            if (control.GetType().GetProperty(@"FontUnderline") != null && control1.GetType().GetProperty(@"FontUnderline") != null)
                            {
                                if (control.GetType().GetProperty(@"FontUnderline").GetValue(control, null).ToString() == control1.GetType().GetProperty(@"FontUnderline").GetValue(control1, null).ToString())
                                {
                                    result = true;
                                    break;
                                }
                            }

                        }
                    }
                    if (result == true)
                    {
                        break;
                    }
                }
            }

            // Reached after the loops on the normal path; both instances are closed whether or not
            // a match was found.
            CloseTestAccess();
            CloseCorrectAccess();
            return result;

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Control_ControlTop(string testObjPath, string cretObjPath, string para1, string para2)
        {
            // Stays false unless the named control sits at the same Top position in both forms.
            bool result = false;
            Form testForm = OpenTestForm(testObjPath, para1);
            Form correctForm = OpenCorrectForm(cretObjPath, para1);
            foreach (Control control in testForm)
            {
                if (control.Name.ToUpper() == para2.ToUpper())
                {
                    foreach (Control control1 in correctForm.Controls)
                    {
                        if (control1.Name.ToLower() == para2.ToLower())
                        {
                            // Top values are compared as text, so 1440 on both sides matches,
                            // while a one-unit difference such as 1440 against 1441 does not.
                            if (control.GetType().GetProperty(@"Top").GetValue(control, null).ToString() == control1.GetType().GetProperty(@"Top").GetValue(control1, null).ToString())
                            {
                                result = true;
                                break;
                            }
                        }
                    }
                    if (result == true)
                    {
                        break;
                    }
                }
            }
            CloseTestAccess();
            CloseCorrectAccess();
            return result;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Control_ControlLeft(string testObjPath, string cretObjPath, string para1, string para2)
        {

            bool result = false;
            // Both forms are iterated directly rather than through Controls. Names are compared
            // after upper-casing on both sides.
            Form testForm = OpenTestForm(testObjPath, para1);
            Form correctForm = OpenCorrectForm(cretObjPath, para1);
            foreach (Control control in testForm)
            {
                if (control.Name.ToUpper() == para2.ToUpper())
                {
                    foreach (Control control1 in correctForm)
                    {
                        if (control1.Name.ToUpper() == para2.ToUpper())
                        {
                            // The Left positions of the two same-named controls are compared
                            // through their string forms.
                            if (control.GetType().GetProperty(@"Left").GetValue(control, null).ToString() == control1.GetType().GetProperty(@"Left").GetValue(control1, null).ToString())
                            {
                                result = true;
                                break;
                            }
                        }
                    }
                    if (result == true)
                    {
                        break;
                    }
                }
            }
            CloseTestAccess();
            CloseCorrectAccess();
            return result;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Control_ControlFontBold(string testObjPath, string para1, string para2, string para3, string cretObjPath)
        {
            // The parameter order differs from most checks: the form name comes second, the
            // control name third and the reference path last.
            bool result = false;
            Form testForm = OpenTestForm(testObjPath, para1);
            foreach (Control control in testForm.Controls)
            {
                if (control.Name.ToLower() == para2.ToLower())
                {
                    // The reference file is opened only after a test control with the requested
                    // name is found. If none is found, the later CloseCorrectAccess acts on
                    // whatever _correctAccess already holds, which is null on a new object.
                    Form form1 = OpenCorrectForm(cretObjPath, para1);
                    foreach (Control control1 in form1.Controls)
                    {
                        if (control1.Name.ToLower() == para2.ToLower())
                        {
                            // The FontBold values of both controls are compared as text.
                            if (control.GetType().GetProperty(@"FontBold").GetValue(control, null).ToString() == control1.GetType().GetProperty(@"FontBold").GetValue(control1, null).ToString())
                            {
                                result = true;
                                break;
                            }
                        }
                    }
                    if (result == true)
                    {
                        break;
                    }
                }
            }
            CloseTestAccess();
            CloseCorrectAccess();
            return result;

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Control_ControlEdit(string testObjPath, string cretObjPath, string para1, string para2)
        {
            // Compares the tip text of the named control. The test control is matched after
            // trimming para2, while the reference control is matched against para2 as given.
            bool result = false;
            Form testForm = OpenTestForm(testObjPath, para1);
            Form form1 = OpenCorrectForm(cretObjPath, para1);
            foreach (Control control in testForm.Controls)
            {
                if (control.Name.ToUpper() == para2.Trim().ToUpper())
                {
                    foreach (Control control1 in form1.Controls)
                    {
                        if (control1.Name.ToLower() == para2.ToLower())
                        {
                            // Reads the same ControlTipText property as Control_ControlTipText,
                            // through the same reflection lookup.
                            if (control.GetType().GetProperty(@"ControlTipText").GetValue(control, null).ToString() == control1.GetType().GetProperty(@"ControlTipText").GetValue(control1, null).ToString())
                            {
                                result = true;
                                break;
                            }
                        }
                    }
                    if (result == true)
                    {
                        break;
                    }
                }
            }
            CloseTestAccess();
            CloseCorrectAccess();
            return result;

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Control_ControlFrame(string testObjPath, string cretObjPath, string para1, string para2)
        {
            // Compares the SpecialEffect value of the named control in both forms. The test
            // control is matched on trimmed para2 and the reference control on para2 as given.
            bool result = false;
            Form testForm = OpenTestForm(testObjPath, para1);
            Form form1 = OpenCorrectForm(cretObjPath, para1);
            foreach (Control control in testForm.Controls)
            {
                if (control.Name.ToUpper() == para2.Trim().ToUpper())
                {
                    foreach (Control control1 in form1.Controls)
                    {
                        if (control1.Name.ToLower() == para2.ToLower())
                        {
                            // The two SpecialEffect values are compared through their text, so
                            // equal numbers give a match.
                            if (control.GetType().GetProperty(@"SpecialEffect").GetValue(control, null).ToString() == control1.GetType().GetProperty(@"SpecialEffect").GetValue(control1, null).ToString())
                            {
                                result = true;
                                break;
                            }
                        }
                    }
                    if (result == true)
                    {
                        break;
                    }

                }
            }
            CloseTestAccess();
            CloseCorrectAccess();
            return result;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Control_ControlLabel(string testObjPath, string cretObjPath, string para1, string para2)
        {
            // Stays false unless the named control has the same Caption text in both forms.
            bool result = false;
            Form testForm = OpenTestForm(testObjPath, para1);
            Form correctForm = OpenCorrectForm(cretObjPath, para1);
            foreach (Control control in testForm.Controls)
            {
                if (control.Name.ToUpper() == para2.Trim().ToUpper())
                {
                    foreach (Control control1 in correctForm.Controls)
                    {
                        if (control1.Name.ToLower() == para2.ToLower())
                        {
                            // Captions are compared exactly. "Name:" against "Name" is false.
                            if (control.GetType().GetProperty(@"Caption").GetValue(control, null).ToString() == control1.GetType().GetProperty(@"Caption").GetValue(control1, null).ToString())
                            {
                                result = true;
                                break;
                            }
                        }
                    }
                    if (result == true)
                    {
                        break;
                    }
                }
            }
            // The reference instance is closed before the test instance here. Each instance is
            // separate, so both are closed either way.
            CloseCorrectAccess();
            CloseTestAccess();
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Control_ControlHeight(string testObjPath, string cretObjPath, string para1, string para2)
        {
            // Unlike most checks, there is no break on the outer loop after a match. Scanning
            // continues over the remaining test controls, but result is never reset, so once it is
            // true it stays true.
            bool result = false;
            Form testForm = OpenTestForm(testObjPath, para1);
            Form correctForm = OpenCorrectForm(cretObjPath, para1);
            foreach (Control control in testForm.Controls)
            {
                if (control.Name.ToUpper() == para2.Trim().ToUpper())
                {
                    foreach (Control control1 in correctForm.Controls)
                    {
                        if (control1.Name.ToLower() == para2.ToLower())
                        {
                            // The Height values of the two controls are compared as text.
                            if (control.GetType().GetProperty(@"Height").GetValue(control, null).ToString() == control1.GetType().GetProperty(@"Height").GetValue(control1, null).ToString())
                            {
                                result = true;
                                break;
                            }
                        }
                    }

                }
            }
            CloseTestAccess();
            CloseCorrectAccess();
            return result;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Control_ControlSpecialEffect(string testObjPath, string para1, string para2, string para3, string crpath)
        {
            // The parameter order is form name second, control name third and reference path last.
            // Both control-name comparisons trim para2.
            bool result = false;
            Form testForm = OpenTestForm(testObjPath, para1);
            foreach (Control control in testForm.Controls)
            {
                if (control.Name.ToUpper() == para2.Trim().ToUpper())
                {
                    // The reference file is reopened for every test control whose trimmed name
                    // matches, because this call sits inside the outer loop.
                    Form form1 = OpenCorrectForm(crpath, para1);
                    foreach (Control control1 in form1.Controls)
                    {
                        if (control1.Name.ToUpper() == para2.Trim().ToUpper())
                        {
                            // SpecialEffect is compared as text. As in Control_ControlHeight,
                            // there is no outer break, and a true result is never cleared.
                            if (control.GetType().GetProperty(@"SpecialEffect").GetValue(control, null).ToString() == control1.GetType().GetProperty(@"SpecialEffect").GetValue(control1, null).ToString())
                            {
                                result = true;
                                break;
                            }
                        }
                    }
                }
            }
            CloseTestAccess();
            CloseCorrectAccess();
            return result;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Control_ControlWidth(string testObjPath, string cretObjPath, string para1, string para2)
        {
            // The whole check is wrapped in a try block. The catch closes both instances and
            // returns false, so an error, such as a missing form making OpenTestForm return null,
            // reports a mismatch instead of throwing.
            try
            {
                bool result = false;
                Form testForm = OpenTestForm(testObjPath, para1);
                Form correctForm = OpenCorrectForm(cretObjPath, para1);
                foreach (Control control in testForm)
                {
                    if (control.Name.ToLower() == para2.ToLower())
                    {
                        foreach (Control control1 in correctForm)
                        {
                            if (control1.Name.ToLower() == para2.ToLower())
                            {

                                // The Width values of both controls are compared through their
                                // string forms.
                                if (control.GetType().GetProperty(@"Width").GetValue(control, null).ToString() == control1.GetType().GetProperty(@"Width").GetValue(control1, null).ToString())
                                {
                                    result = true;
                                    break;
                                }

                            }
                        }
                        if (result == true)
                        {
                            break;
                        }
                    }
                }
                CloseTestAccess();
                CloseCorrectAccess();
                return result;
            }
            catch
            {
                CloseTestAccess();
                CloseCorrectAccess();
                return false;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Control_ControlSource(string testObjPath, string cretObjPath, string para1, string para2)
        {
            // Opens the reference file lazily, only after the named control is found in the test
            // form.
            bool result = false;
            Form testForm = OpenTestForm(testObjPath, para1);
            foreach (Control control in testForm.Controls)
            {
                if (control.Name.ToUpper() == para2.ToUpper())
                {
                    Form correctForm = OpenCorrectForm(cretObjPath, para1);
                    foreach (Control control1 in correctForm.Controls)
                    {
                        if (control1.Name.ToLower() == para2.ToLower())
                        {
                            // ControlSource is compared exactly as text. "=[Price]*[Qty]" matches
                            // only the identical expression, including spacing and case.
                            if (control.GetType().GetProperty(@"ControlSource").GetValue(control, null).ToString() == control1.GetType().GetProperty(@"ControlSource").GetValue(control1, null).ToString())
                            {
                                result = true;
                                break;
                            }

                        }
                    }
                    if (result == true)
                    {
                        break;
                    }
                }
            }
            CloseTestAccess();
            CloseCorrectAccess();
            return result;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Control_RowSource(string testObjPath, string cretObjPath, string para1, string para2)
        {
            // Opens the reference file only after the named control is found in the test form.
            bool result = false;
            Form testForm = OpenTestForm(testObjPath, para1);
            foreach (Control control in testForm.Controls)
            {
                if (control.Name.ToUpper() == para2.ToUpper())
                {
                    Form correctForm = OpenCorrectForm(cretObjPath, para1);
                    foreach (Control control1 in correctForm.Controls)
                    {
                        if (control1.Name.ToLower() == para2.ToLower())
                        {
                            // RowSource text is compared exactly, so two SQL strings that differ
                            // only in spacing or letter case do not match.
                            if (control.GetType().GetProperty(@"RowSource").GetValue(control, null).ToString() == control1.GetType().GetProperty(@"RowSource").GetValue(control1, null).ToString())
                            {
                                result = true;
                                break;
                            }

                        }
                    }
                    if (result == true)
                    {
                        break;
                    }
                }
            }
            CloseTestAccess();
            CloseCorrectAccess();
            return result;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Control_SourceObject(string testObjPath, string cretObjPath, string para1, string para2)
        {
            bool result = false;
            Form testForm = OpenTestForm(testObjPath, para1);
            foreach (Control control in testForm.Controls)
            {
                if (control.Name.ToUpper() == para2.ToUpper())
                {
                    Form correctForm = OpenCorrectForm(cretObjPath, para1);
                    foreach (Control control1 in correctForm.Controls)
                    {
                        if (control1.Name.ToLower() == para2.ToLower())
                        {
                            // The SourceObject values of both controls are compared as text, and
                            // an exact match sets the result.
                            if (control.GetType().GetProperty(@"SourceObject").GetValue(control, null).ToString() == control1.GetType().GetProperty(@"SourceObject").GetValue(control1, null).ToString())
                            {
                                result = true;
                                break;
                            }

                        }
                    }
                    if (result == true)
                    {
                        break;
                    }
                }
            }
            CloseTestAccess();
            CloseCorrectAccess();
            return result;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Control_ControlControlSource(string testObjPath, string cretObjPath, string para1, string para2)
        {
            // Compares ControlSource like Control_ControlSource but opens the reference file up
            // front. It is therefore opened even when the test control is absent.
            bool result = false;
            Form testForm = OpenTestForm(testObjPath, para1);
            Form form1 = OpenCorrectForm(cretObjPath, para1);
            foreach (Control control in testForm)
            {
                if (control.Name.ToUpper() == para2.ToUpper())
                {
                    foreach (Control control1 in form1.Controls)
                    {
                        if (control1.Name.ToLower() == para2.ToLower())
                        {
                            if (control.GetType().GetProperty(@"ControlSource").GetValue(control, null).ToString() == control1.GetType().GetProperty(@"ControlSource").GetValue(control1, null).ToString())
                            {
                                result = true;
                                break;
                            }

                        }
                    }
                    if (result == true)
                    {
                        break;
                    }
                }
            }
            CloseTestAccess();
            CloseCorrectAccess();
            return result;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Control_ControlInputMask(string testObjPath, string cretObjPath, string para1, string para2)
        {
            bool result = false;
            Form testForm = OpenTestForm(testObjPath, para1);
            Form correctForm = OpenCorrectForm(cretObjPath, para1);
            foreach (Control control in testForm)
            {
                if (control.Name.ToUpper() == para2.ToUpper())
                {
                    foreach (Control control1 in correctForm.Controls)
                    {
                        if (control1.Name.ToLower() == para2.ToLower())
                        {
                            // InputMask strings must be identical on both sides for a match.
                            if (control.GetType().GetProperty(@"InputMask").GetValue(control, null).ToString() == control1.GetType().GetProperty(@"InputMask").GetValue(control1, null).ToString())
                            {
                                result = true;
                                break;
                            }

                        }
                    }
                    if (result == true)
                    {
                        break;
                    }
                }
            }
            CloseTestAccess();
            CloseCorrectAccess();
            return result;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Control_ControlVisible(string testObjPath, string cretObjPath, string para1, string para2)
        {
            bool result = false;
            Form testForm = OpenTestForm(testObjPath, para1);
            Form form1 = OpenCorrectForm(cretObjPath, para1);
            foreach (Control control in testForm)
            {
                if (control.Name.ToUpper() == para2.ToUpper())
                {
                    foreach (Control control1 in form1.Controls)
                    {
                        if (control1.Name.ToLower() == para2.ToLower())
                        {
                            // The string forms of the two Visible values are compared, so the same
                            // setting on both controls gives a match.
                            if (control.GetType().GetProperty(@"Visible").GetValue(control, null).ToString() == control1.GetType().GetProperty(@"Visible").GetValue(control1, null).ToString())
                            {
                                result = true;
                                break;
                            }

                        }
                    }
                    if (result == true)
                    {
                        break;
                    }

                }
            }
            CloseTestAccess();
            CloseCorrectAccess();
            return result;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Control_ControlBackColor(string testObjPath, string cretObjPath, string para1, string para2)
        {
            bool result = false;
            Form testForm = OpenTestForm(testObjPath, para1);
            Form form1 = OpenCorrectForm(cretObjPath, para1);
            foreach (Control control in testForm)
            {
                if (control.Name.ToUpper() == para2.ToUpper())
                {
                    foreach (Control control1 in form1.Controls)
                    {
                        if (control1.Name.ToLower() == para2.ToLower())
                        {
                            // BackColor is compared through ToString here, whereas the text colour
                            // check compares ForeColor with object.Equals. Equal numbers match
                            // either way.
                            if (control.GetType().GetProperty(@"BackColor").GetValue(control, null).ToString() == control1.GetType().GetProperty(@"BackColor").GetValue(control1, null).ToString())
                            {
                                result = true;
                                break;
                            }

                        }
                    }
                    if (result == true)
                    {
                        break;
                    }

                }
            }
            CloseTestAccess();
            CloseCorrectAccess();
            return result;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Control_ControlFontItalic(string testObjPath, string cretObjPath, string para1, string para2)
        {
            bool result = false;
            Form testForm = OpenTestForm(testObjPath, para1);
            Form form1 = OpenCorrectForm(cretObjPath, para1);
            foreach (Control control in testForm)
            {
                if (control.Name.ToUpper() == para2.ToUpper())
                {
                    foreach (Control control1 in form1.Controls)
                    {
                        if (control1.Name.ToLower() == para2.ToLower())
                        {
                            // The FontItalic values of both controls are compared as text.
                            if (control.GetType().GetProperty(@"FontItalic").GetValue(control, null).ToString() == control1.GetType().GetProperty(@"FontItalic").GetValue(control1, null).ToString())
                            {
                                result = true;
                                break;
                            }

                        }
                    }
                    if (result == true)
                    {
                        break;
                    }

                }
            }

            // Both instances are closed after the search, whether or not a match was found.
            CloseTestAccess();
            CloseCorrectAccess();
            return result;
        }
    }
}
