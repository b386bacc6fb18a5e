/*
 * Compares properties of Access reports, either between a report in one database and the
 * same-named report in a second database, or against expected values passed as strings, and
 * returns a Boolean for each check. Most checks call OpenTestReport and OpenCretReport, which
 * start an invisible Access automation instance with macros disabled, open the database, open the
 * named report in design view and return it. Each instance is kept in a field, so that
 * CloseOpenTestReport and CloseOpenCretReport can close the database and quit Access before the
 * check returns. Because a new open replaces the field, each open has to be closed before the next
 * one on the same object. Controls are matched by name, and their properties are read by
 * reflection on the runtime COM wrapper type. Some checks catch failures and also end hidden
 * MSAccess processes, two of them start their own local Access instance, and one reads a table
 * field's properties through DAO.
 */
using System;
using Microsoft.Office.Interop.Access;
using Microsoft.Office.Core;
using System.Reflection;
using System.Data;
using System.Data.OleDb;
using ADOX;


namespace AccessHelper
{
    public sealed class ReportModule
    {
        /// <summary>
        /// Access instance behind the report that OpenTestReport returns. It is set on open, and
        /// set back to null by CloseOpenTestReport or by the open's own catch, so null means there
        /// is nothing left to close.
        /// </summary>
        private Microsoft.Office.Interop.Access.Application ApplicationClassOpenTestReport;
        /// <summary>
        /// Access instance for the second database, kept apart from the test one so both reports
        /// can stay open while their controls are compared pair by pair.
        /// </summary>
        private Microsoft.Office.Interop.Access.Application ApplicationClassOpenCretReport;
        //////////////////////////////////////
        /// <summary>
        /// 打开应用程序
        /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Report OpenTestReport(string testPath, string repName, AcView acView = AcView.acViewDesign)
        {
            // Starts a new hidden Access instance, opens the database at testPath and opens report
            // repName hidden in the given view. It then returns the report from the Reports
            // collection, which lists only open reports. On any exception it closes the database,
            // quits, clears the field and returns null, which the pairwise checks test before
            // using the report.
            try
            {
                // Forcing automation security to disabled keeps macros and VBA code in the opened
                // database from running while it is loaded by automation.
                this.ApplicationClassOpenTestReport = new ApplicationClass()
                {
                    Visible = false,
                    AutomationSecurity = MsoAutomationSecurity.msoAutomationSecurityForceDisable
                };
                // False opens the database shared rather than exclusively, and the empty string is
                // passed as the database password argument.
                this.ApplicationClassOpenTestReport.OpenCurrentDatabase(testPath, false, "");

                // The empty filter and null where condition open the report unfiltered, and
                // acHidden keeps its window from being shown.
                this.ApplicationClassOpenTestReport.DoCmd.OpenReport(repName, acView, "", null, AcWindowMode.acHidden, null);
                // The lookup by repName works only after OpenReport succeeded; a report name
                // missing from the database makes OpenReport throw, which leads to the catch
                // below.
                return this.ApplicationClassOpenTestReport.Reports[repName];
            }
            catch (Exception)
            {
                // Quit with acQuitSaveAll saves changed objects on the way out. Clearing the field
                // afterwards makes a later CloseOpenTestReport return at once rather than closing
                // the same instance twice.
                this.ApplicationClassOpenTestReport.CloseCurrentDatabase();
                this.ApplicationClassOpenTestReport.Quit(AcQuitOption.acQuitSaveAll);
                this.ApplicationClassOpenTestReport = null;
                return null;
            }

        }
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Report OpenCretReport(string testPath, string repName, AcView acView = AcView.acViewDesign)
        {
            // Same steps as OpenTestReport, run against the second database and stored in
            // ApplicationClassOpenCretReport, but the report is opened with acWindowNormal. On any
            // exception it quits that instance, clears the field and returns null.
            try
            {
                this.ApplicationClassOpenCretReport = new ApplicationClass()
                {
                    Visible = false,
                    AutomationSecurity = MsoAutomationSecurity.msoAutomationSecurityForceDisable
                };
                this.ApplicationClassOpenCretReport.OpenCurrentDatabase(testPath, false, "");

                // Type.Missing leaves the filter, where condition and open arguments at the
                // defaults Access uses when they are omitted.
                this.ApplicationClassOpenCretReport.DoCmd.OpenReport(repName, acView, Type.Missing, Type.Missing, AcWindowMode.acWindowNormal, Type.Missing);
                return this.ApplicationClassOpenCretReport.Reports[repName];
            }
            catch
            {
                this.ApplicationClassOpenCretReport.CloseCurrentDatabase();
                this.ApplicationClassOpenCretReport.Quit(AcQuitOption.acQuitSaveAll);
                this.ApplicationClassOpenCretReport = null;
                return null;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CloseOpenTestReport()
        {
            // The null check lets every check call this unconditionally, including after a failed
            // open or a second time within one method.
            if (this.ApplicationClassOpenTestReport == null)
            {
                return;
            }
            // The database is closed before Quit, and the field is cleared so the next
            // OpenTestReport starts from a clean state.
            this.ApplicationClassOpenTestReport.CloseCurrentDatabase();
            this.ApplicationClassOpenTestReport.Quit(AcQuitOption.acQuitSaveAll);
            this.ApplicationClassOpenTestReport = null;
        }
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CloseOpenCretReport()
        {
            // Same null guard as CloseOpenTestReport, applied to the instance of the second
            // database.
            if (this.ApplicationClassOpenCretReport == null)
            {
                return;
            }
            this.ApplicationClassOpenCretReport.CloseCurrentDatabase();
            this.ApplicationClassOpenCretReport.Quit(AcQuitOption.acQuitSaveAll);
            this.ApplicationClassOpenCretReport = null;
        }
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void KillAccessProcesses()
        {
            // This ends the hidden processes named MSAccess, as the instances started here are; an
            // Access window the user has open is visible and left running.
            foreach (System.Diagnostics.Process process in System.Diagnostics.Process.GetProcessesByName("MSAccess"))
            {
                // HasExited is tested first because a process returned by the lookup may already
                // have ended by the time it is examined.
                if (!process.HasExited && process.MainWindowHandle == IntPtr.Zero)
                {
                    process.Kill();
                }
            }
        }
        //////////////////////////////////////
        /// <summary>
        /// 报表验证控件背景色
        /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean Report_ControlBackGround(string testObjPath, string cretObjPath, string para1, string para2)
        {
            // Opens report para1 in both databases and returns true when a control named para2 in
            // the test report and a control with that name in the cret report have equal BackColor
            // values.
            Boolean returnresult = false;
            Report report = OpenTestReport(testObjPath, para1, AcView.acViewDesign);
            Report cretReport = OpenCretReport(cretObjPath, para1, AcView.acViewDesign);
            // If either open failed, both close calls still run; the one whose field is already
            // null returns immediately.
            if (report == null || cretReport == null)
            {
                CloseOpenTestReport();
                CloseOpenCretReport();
                return false;
            }
            foreach (Microsoft.Office.Interop.Access.Control ctrl in report.Controls)
            {
                // Names are trimmed and upper-cased on both sides, so " text1" in the report
                // matches a para2 of "Text1 ".
                if (ctrl.Name.Trim().ToUpper() == para2.Trim().ToUpper())
                {
                    foreach (Microsoft.Office.Interop.Access.Control ctrl2 in cretReport.Controls)
                    {

                        if (ctrl2.Name.Trim().ToUpper() == para2.Trim().ToUpper())
                        {
                            // BackColor is read by reflection on each control's runtime type.
                            // object.Equals compares the boxed values, so 16777215 on both sides
                            // gives true.
                            if (object.Equals(ctrl2.GetType().GetProperty("BackColor").GetValue(ctrl2, null), ctrl.GetType().GetProperty("BackColor").GetValue(ctrl, null)))
                            {
                                returnresult = true;
                                // This break leaves only the inner loop. The outer loop keeps
                                // scanning, but nothing sets returnresult back to false.
                                break;
                            }
                        }
                    }
                }
            }
            // Both instances are closed before returning on the normal path, so Access is not left
            // running after the check.
            CloseOpenTestReport();
            CloseOpenCretReport();
            return returnresult;
        }
        //////////////////////////////////////
        /// <summary>
        /// 报表验证控件说明属性
        /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean Report_ControlLabel(string testObjPath, string cretObjPath, string para1, string para2)
        {
            // Opens report para1 in both databases and returns true when the control named para2
            // has the same Caption text in each, with the names matched case-insensitively after
            // trimming.
            Boolean returnresult = false;
            Report report = OpenTestReport(testObjPath, para1, AcView.acViewDesign);
            Report cretReport = OpenCretReport(cretObjPath, para1, AcView.acViewDesign);
            if (report == null || cretReport == null)
            {
                CloseOpenTestReport();
                CloseOpenCretReport();
                return false;
            }
            // The finally block closes both Access instances even when reading Caption throws. For
            // a control type without a Caption property, GetProperty returns null and the call
            // fails; that exception still reaches the caller after cleanup.
            try
            {
                foreach (Microsoft.Office.Interop.Access.Control ctrl in report.Controls)
                {
                    if (ctrl.Name.Trim().ToUpper() == para2.Trim().ToUpper())
                    {
                        foreach (Microsoft.Office.Interop.Access.Control ctrl2 in cretReport.Controls)
                        {

                            if (ctrl2.Name.Trim().ToUpper() == para2.Trim().ToUpper())
                            {
                                // Captions are compared as strings, exactly and case-sensitively,
                                // with no trimming.
                                if (ctrl.GetType().GetProperty("Caption").GetValue(ctrl, null).ToString() == ctrl2.GetType().GetProperty("Caption").GetValue(ctrl2, null).ToString())
                                {
                                    returnresult = true;
                                    break;
                                }
                            }
                        }
                    }
                    // Leaves the outer loop as soon as a matching pair is found, so no further
                    // controls are read.
                    if (returnresult)
                    {
                        break;
                    }
                }
            }
            finally
            {
                // The two instances are independent, so closing the cret one first does not affect
                // the test one.
                CloseOpenCretReport();
                CloseOpenTestReport();
            }
            return returnresult;
        }
        //////////////////////////////////////
        /// <summary>
        /// 报表验证控件高度
        /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean Report_ControlHeight(string testObjPath, string cretObjPath, string para1, string para2)
        {
            // Opens report para1 in both databases and returns true when the control named para2
            // has an equal Height in each report.
            Boolean returnresult = false;
            Report report = OpenTestReport(testObjPath, para1, AcView.acViewDesign);
            Report cretReport = OpenCretReport(cretObjPath, para1, AcView.acViewDesign);
            if (report == null || cretReport == null)
            {
                CloseOpenTestReport();
                CloseOpenCretReport();
                return false;
            }
            foreach (Microsoft.Office.Interop.Access.Control ctrl in report.Controls)
            {
                if (ctrl.Name.Trim().ToUpper() == para2.Trim().ToUpper())
                {
                    foreach (Microsoft.Office.Interop.Access.Control ctrl2 in cretReport.Controls)
                    {

                        if (ctrl2.Name.Trim().ToUpper() == para2.Trim().ToUpper())
                        {
                            // Height is read by reflection and compared with object.Equals. For
                            // example, 1440 on both sides gives true, but 1440 against 1445 does
                            // not.
                            if (object.Equals(ctrl2.GetType().GetProperty("Height").GetValue(ctrl2, null), ctrl.GetType().GetProperty("Height").GetValue(ctrl, null)))
                            {
                                returnresult = true;
                                break;
                            }
                        }
                    }
                }
            }
            CloseOpenTestReport();
            CloseOpenCretReport();
            return returnresult;
        }
        //////////////////////////////////////
        /// <summary>
        /// 报表验证控件的数据来源
        /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean Report_ControlSource(string testObjPath, string para1, string para2, string para3)
        {
            // Checks only the test database. It returns true when the control named para2 in
            // report para1 is a text box or a check box whose ControlSource equals para3 once
            // whitespace has been removed from both sides.
            Boolean returnresult = false;
            Report report = OpenTestReport(testObjPath, para1, AcView.acViewDesign);


            bool contrExist = false;
            // Unlike most checks here, this name match is exact and case-sensitive, with no
            // trimming.
            foreach (Microsoft.Office.Interop.Access.Control ctrl in report.Controls)
            {
                if (ctrl.Name == para2)
                {
                    contrExist = true;
                    break;
                }
            }
            //看测试内容中是否包括此控件，
            if (!contrExist)
            {
                CloseOpenTestReport();
                return false;
            }
            //检查测试报表中控件是否是TextBox
            Microsoft.Office.Interop.Access.TextBoxClass textbox = report.Controls[para2] as Microsoft.Office.Interop.Access.TextBoxClass;

            // The as cast yields null when the control is not a text box, so the check box branch
            // is tried next; any other control type leaves returnresult false.
            if (textbox != null)
            {
                // Tabs, line breaks and spaces are removed from both values, so "=[Qty] * [Price]"
                // and "=[Qty]*[Price]" match. Letter case still has to agree.
                string controlRepValue = textbox.ControlSource.Trim().Replace("\t", "").Replace("\n", "").Replace("\r", "").Replace(" ", "");
                para3 = para3.Trim().Replace("\t", "").Replace("\n", "").Replace("\r", "").Replace(" ", "");
                if (controlRepValue == para3)
                {
                    returnresult = true;
                }
                // The report is closed here, and the call at the end of the method then finds the
                // field null and returns.
                CloseOpenTestReport();


            }
            else
            {
                //检查测试报表中控件是否是CheckBox
                Microsoft.Office.Interop.Access.CheckBoxClass checkbox = report.Controls[para2] as Microsoft.Office.Interop.Access.CheckBoxClass;
                if (checkbox != null)
                {
                    // Uses the same whitespace removal as the text box branch, applied to the
                    // check box's ControlSource.
                    string controlRepValue = checkbox.ControlSource.Replace("\t", "").Replace("\n", "").Trim().Replace("\r", "").Replace(" ", "");
                    para3 = para3.Trim().Replace("\t", "").Replace("\r", "").Replace("\n", "").Replace(" ", "");
                    if (controlRepValue == para3)
                    {
                        returnresult = true;
                    }
                    CloseOpenTestReport();
                }
            }
            // Reached on every path past the existence check, so the test instance is closed even
            // when the control is neither a text box nor a check box.
            CloseOpenTestReport();
            return returnresult;
        }
        //////////////////////////////////////
        /// <summary>
        /// 报表验证记录源
        /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean Report_RecordSource(string testObjPath, string cretObjPath, string para1, string para2)
        {
            // Returns true when the RecordSource of report para1 in the test database, with
            // whitespace removed, equals para2. Only the report side has its inner whitespace
            // removed, so a stored "SELECT * FROM Orders" matches only a para2 of
            // "SELECT*FROMOrders".
            Boolean returnresult = false;
            Report report = OpenTestReport(testObjPath, para1, AcView.acViewDesign);
            if (report.RecordSource.Replace("\t", "").Replace("\n", "").Replace("\r", "").Replace(" ", "").Trim() == para2.Trim())
            {
                returnresult = true;
            }
            CloseOpenTestReport();
            return returnresult;
        }
        //////////////////////////////////////
        /// <summary>
        /// 报表验证控件宽度
        /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean Report_ControlWidth(string testObjPath, string cretObjPath, string para1, string para2)
        {
            // Opens report para1 in both databases and returns true when the control named para2
            // has the same Width in each, with names matched case-insensitively after trimming.
            Boolean returnresult = false;
            Report report = OpenTestReport(testObjPath, para1, AcView.acViewDesign);
            Report cretReport = OpenCretReport(cretObjPath, para1, AcView.acViewDesign);
            if (report == null || cretReport == null)
            {
                CloseOpenTestReport();
                CloseOpenCretReport();
                return false;
            }
            foreach (Microsoft.Office.Interop.Access.Control ctrl in report.Controls)
            {
                if (ctrl.Name.Trim().ToUpper() == para2.Trim().ToUpper())
                {
                    foreach (Microsoft.Office.Interop.Access.Control ctrl2 in cretReport.Controls)
                    {
                        // The name and the width are checked in one condition. Widths are compared
                        // as their ToString text, so a width of 1440 on both sides becomes "1440"
                        // == "1440".
                        if (ctrl2.Name.Trim().ToUpper() == para2.Trim().ToUpper() && ctrl2.GetType().GetProperty("Width").GetValue(ctrl2, null).ToString() == ctrl.GetType().GetProperty("Width").GetValue(ctrl, null).ToString())
                        {
                            returnresult = true;
                            break;
                        }
                    }
                }
                // Stops the outer scan once a match is found; without this it would keep going
                // through the remaining test controls.
                if (returnresult)
                {
                    break;
                }
            }
            CloseOpenTestReport();
            CloseOpenCretReport();
            return returnresult;
        }
        //////////////////////////////////////
        /// <summary>
        /// 报表验证报表页脚高度
        /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean Report_ReportFoot(string testObjPath, string cretObjPath, string para1)
        {
            // Returns true when the report footer sections of report para1 have equal heights in
            // both databases. Any exception, including one from a null report after a failed open,
            // returns false.
            try
            {
                Boolean returnresult = false;
                Report report = OpenTestReport(testObjPath, para1, AcView.acViewDesign);
                Report cretReport = OpenCretReport(cretObjPath, para1, AcView.acViewDesign);
                // AcSection.acFooter selects the report footer section of each report, and its
                // Height is compared numerically.
                if (report.Section[AcSection.acFooter].Height == cretReport.Section[AcSection.acFooter].Height)
                {
                    returnresult = true;
                }
                CloseOpenTestReport();
                CloseOpenCretReport();
                return returnresult;
            }
            catch
            {
                // On failure both instances are closed and then any remaining hidden MSAccess
                // processes are ended, so a failed open does not leave Access running.
                CloseOpenTestReport();
                CloseOpenCretReport();
                KillAccessProcesses();
                return false;
            }
        }
        //////////////////////////////////////
        /// <summary>
        /// 报表验证报表页眉高度
        /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean Report_ReportHead(string testObjPath, string cretObjPath, string para1)
        {
            // Same as Report_ReportFoot, but compares the heights of the report header sections.
            try
            {
                Boolean returnresult = false;
                Report report = OpenTestReport(testObjPath, para1, AcView.acViewDesign);
                Report cretReport = OpenCretReport(cretObjPath, para1, AcView.acViewDesign);
                // AcSection.acHeader selects the report header section of each report.
                if (report.Section[AcSection.acHeader].Height == cretReport.Section[AcSection.acHeader].Height)
                {
                    returnresult = true;
                }
                CloseOpenTestReport();
                CloseOpenCretReport();
                return returnresult;
            }
            catch
            {
                CloseOpenTestReport();
                CloseOpenCretReport();
                KillAccessProcesses();
                return false;
            }
        }
        //////////////////////////////////////
        /// <summary>
        /// 报表验证文本布局
        /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean Report_ReportTextLayout(string testObjPath, string cretObjPath, string para1)
        {
            // Returns true when report para1 has the same PictureType value in both databases; if
            // either report fails to open, it returns false.
            Boolean returnresult = false;
            Report report = OpenTestReport(testObjPath, para1, AcView.acViewDesign);
            Report cretReport = OpenCretReport(cretObjPath, para1, AcView.acViewDesign);
            if (report == null || cretReport == null)
            {
                CloseOpenTestReport();
                CloseOpenCretReport();
                return false;
            }
            if (report.PictureType == cretReport.PictureType)
            {
                returnresult = true;
            }
            CloseOpenTestReport();
            CloseOpenCretReport();
            return returnresult;
        }
        //////////////////////////////////////
        /// <summary>
        /// 报表验证布局
        /// </summary> 
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean Report_ReportLayout(string testObjPath, string cretObjPath, string para1)
        {
            // Returns true when report para1 has the same LayoutForPrint value in both databases;
            // if either report fails to open, it returns false.
            Boolean returnresult = false;
            Report report = OpenTestReport(testObjPath, para1, AcView.acViewDesign);
            Report cretReport = OpenCretReport(cretObjPath, para1, AcView.acViewDesign);
            if (report == null || cretReport == null)
            {
                CloseOpenTestReport();
                CloseOpenCretReport();
                return false;
            }
            if (report.LayoutForPrint == cretReport.LayoutForPrint)
            {
                returnresult = true;
            }
            CloseOpenTestReport();
            CloseOpenCretReport();
            return returnresult;
        }
        //////////////////////////////////////
        /// <summary>
        /// 报表验证分组
        /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean Report_ReportGroup(string testObjPath, string cretObjPath, string para1)
        {
            // Compares the first grouping level of report para1 across both databases. It returns
            // true only when both the ControlSource and the GroupHeader setting of GroupLevel[0]
            // match, and returns false on any exception.
            try
            {
                Boolean returnresult = false;
                Report report = OpenTestReport(testObjPath, para1, AcView.acViewDesign);
                Report cretReport = OpenCretReport(cretObjPath, para1, AcView.acViewDesign);
                if (report.GroupLevel[0].ControlSource == cretReport.GroupLevel[0].ControlSource &&
                    report.GroupLevel[0].GroupHeader == cretReport.GroupLevel[0].GroupHeader)
                {
                    returnresult = true;
                }
                CloseOpenTestReport();
                CloseOpenCretReport();
                return returnresult;
            }
            catch (Exception)
            {
                // Cleanup on failure matches the header and footer checks: both instances are
                // closed and hidden Access processes are ended.
                CloseOpenTestReport();
                CloseOpenCretReport();
                KillAccessProcesses();
                return false;
            }
        }
        //////////////////////////////////////
        /// <summary>
        /// 报表验证是否存在控件
        /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean Report_ControlExist(string testObjPath, string para1, string para2)
        {
            // Returns true when report para1 in the test database has a control whose trimmed name
            // equals para2, ignoring case.
            Boolean returnresult = false;
            Report report = OpenTestReport(testObjPath, para1, AcView.acViewDesign);
            foreach (Microsoft.Office.Interop.Access.Control ctrl in report.Controls)
            {
                if (ctrl.Name.Trim().ToUpper() == para2.Trim().ToUpper())
                {
                    returnresult = true;
                    break;
                }
            }
            CloseOpenTestReport();
            return returnresult;
        }
        //////////////////////////////////////
        /// <summary>
        /// 报表验证报表数量
        /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean Report_ReportCount(string testObjPath, string cretObjPath, string para1)
        {
            // Uses a local Access instance instead of the fields, so it does not depend on the
            // OpenTestReport and CloseOpenTestReport pairing.
            Boolean returnresult = false;
            ApplicationClass app = new ApplicationClass() { Visible = false, AutomationSecurity = MsoAutomationSecurity.msoAutomationSecurityForceDisable };
            app.OpenCurrentDatabase(testObjPath, false, "");
            // para1 is the expected number of reports in the database.
            if (app.CurrentProject.AllReports.Count == int.Parse(para1))
            {
                returnresult = true;
            }
            // The database is closed and Access quit before returning, so the local instance does
            // not outlive the call.
            app.CloseCurrentDatabase();
            app.Quit(AcQuitOption.acQuitSaveAll);
            return returnresult;
        }
        //////////////////////////////////////
        /// <summary>
        /// 报表验证报表是否存在
        /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean Report_ReportExist(string testObjPath, string cretObjPath, string para1)
        {
            // Returns true when the test database contains a report named para1, compared
            // case-insensitively after trimming, by scanning CurrentProject.AllReports in a local
            // Access instance.
            Boolean returnresult = false;
            ApplicationClass app = new ApplicationClass() { Visible = false, AutomationSecurity = MsoAutomationSecurity.msoAutomationSecurityForceDisable };
            app.OpenCurrentDatabase(testObjPath, false, "");
            foreach (AccessObject report in app.CurrentProject.AllReports)
            {
                // AllReports also lists reports that are not open, so no report has to be opened
                // for this check; the Type test requires the object to be a report.
                if (report.Name.Trim().ToUpper() == para1.Trim().ToUpper() && report.Type == AcObjectType.acReport)
                {
                    returnresult = true;
                    break;
                }
            }
            app.CloseCurrentDatabase();
            app.Quit(AcQuitOption.acQuitSaveAll);
            // Ends the hidden Access processes after Quit, including any instance still left open.
            KillAccessProcesses();
            return returnresult;
        }
        //////////////////////////////////////
        /// <summary>
        /// 报表验证控件字体大小
        /// </summary> 
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean Report_ControlFontSize(string testObjPath, string para1, string controlName, string fontSize)
        {
            // Returns true when the control named controlName, matched exactly and
            // case-sensitively, in test report para1 has a FontSize whose text equals fontSize.
            Boolean returnresult = false;
            Report report = OpenTestReport(testObjPath, para1, AcView.acViewDesign);
            foreach (Microsoft.Office.Interop.Access.Control ctrl in report.Controls)
            {
                if (ctrl.Name == controlName)
                {
                    // FontSize is compared as its ToString text, so a size of 11 matches only
                    // fontSize "11".
                    if (ctrl.GetType().GetProperty("FontSize").GetValue(ctrl, null).ToString() == fontSize)
                    {
                        returnresult = true;
                        break;
                    }
                }
            }
            CloseOpenTestReport();
            return returnresult;
        }
        //////////////////////////////////////
        /// <summary>
        /// 报表验证控件字体倾斜
        /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean Report_ControlFontItalic(string testObjPath, string para1, string controlName)
        {
            // Returns true when the control named controlName in test report para1 has FontItalic
            // set.
            Boolean returnresult = false;
            Report report = OpenTestReport(testObjPath, para1, AcView.acViewDesign);
            foreach (Microsoft.Office.Interop.Access.Control ctrl in report.Controls)
            {
                if (ctrl.Name == controlName)
                {
                    // A Boolean value becomes "True" or "False" through ToString, and ToLower
                    // turns that into "true" or "false" for the comparison.
                    if (ctrl.GetType().GetProperty("FontItalic").GetValue(ctrl, null).ToString().ToLower() == "true")
                    {
                        returnresult = true;
                        break;
                    }
                }
            }
            CloseOpenTestReport();
            return returnresult;
        }
        //////////////////////////////////////
        /// <summary>
        /// 报表验证控件字体下划线
        /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean Report_ControlFontUnderline(string testObjPath, string para1, string controlName)
        {
            // Returns true when the control named controlName in test report para1 has
            // FontUnderline set, using the same string test as the italic check.
            Boolean returnresult = false;
            Report report = OpenTestReport(testObjPath, para1, AcView.acViewDesign);
            foreach (Microsoft.Office.Interop.Access.Control ctrl in report.Controls)
            {
                if (ctrl.Name == controlName)
                {
                    if (ctrl.GetType().GetProperty("FontUnderline").GetValue(ctrl, null).ToString().ToLower() == "true")
                    {
                        returnresult = true;
                        break;
                    }
                }
            }
            CloseOpenTestReport();
            return returnresult;
        }
        //////////////////////////////////////
        /// <summary>
        /// 报表验证控件字体粗细
        /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean Report_ControlFontBold(string testObjPath, string para1, string controlName)
        {
            // Returns true when the control named controlName in test report para1 has FontBold
            // set, using the same string test as the italic check.
            Boolean returnresult = false;
            Report report = OpenTestReport(testObjPath, para1, AcView.acViewDesign);
            foreach (Microsoft.Office.Interop.Access.Control ctrl in report.Controls)
            {
                if (ctrl.Name == controlName)
                {
                    if (ctrl.GetType().GetProperty("FontBold").GetValue(ctrl, null).ToString().ToLower() == "true")
                    {
                        returnresult = true;
                        break;
                    }
                }
            }
            CloseOpenTestReport();
            return returnresult;
        }
        //////////////////////////////////////
        /// <summary>
        /// 报表验证控件字体名
        /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean Report_ControlFontName(string testObjPath, string para1, string controlName, string fontName)
        {
            // Returns true when the control named controlName in test report para1 has a FontName
            // exactly equal to fontName, including letter case.
            Boolean returnresult = false;
            Report report = OpenTestReport(testObjPath, para1, AcView.acViewDesign);
            foreach (Microsoft.Office.Interop.Access.Control ctrl in report.Controls)
            {
                if (ctrl.Name == controlName)
                {
                    if (ctrl.GetType().GetProperty("FontName").GetValue(ctrl, null).ToString() == fontName)
                    {
                        returnresult = true;
                        break;
                    }
                }
            }
            CloseOpenTestReport();
            return returnresult;
        }
        //////////////////////////////////////
        /// <summary>
        /// 报表验证标题
        /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean Report_Caption(string testObjPath, string para1, string para2)
        {
            // Returns true when the Caption of test report para1 equals para2 exactly, with no
            // trimming and case-sensitive.
            Boolean returnresult = false;
            Report report = OpenTestReport(testObjPath, para1, AcView.acViewDesign);
            if (report.Caption == para2)
            {
                returnresult = true;
            }
            CloseOpenTestReport();
            return returnresult;
        }
        //////////////////////////////////////
        /// <summary>
        /// 报表验证控件属性
        /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean GetReportContrAr(string testObjPath, string para1, string para2, string para3)
        {
            // Returns true when a control in test report para1 whose trimmed name equals the
            // trimmed para2 has a Tag whose text equals para3. The name match is case-sensitive.
            Boolean returnresult = false;
            Report report = OpenTestReport(testObjPath, para1, AcView.acViewDesign);
            foreach (Microsoft.Office.Interop.Access.Control ctrl in report.Controls)
            {
                if (ctrl.Name.Trim() == para2.Trim() && ctrl.GetType().GetProperty("Tag").GetValue(ctrl, null).ToString() == para3)
                {
                    returnresult = true;
                    break;
                }
            }
            CloseOpenTestReport();
            return returnresult;
        }
        //////////////////////////////////////
        /// <summary>
        /// 报表验证控件特殊效果
        /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean GetReportControlSpecialEffect(string testObjPath, string para1, string para2, string para3)
        {
            // Returns true when the control named para2 in test report para1 has a SpecialEffect
            // value whose text equals para3. The effect is numeric, so para3 must be the number as
            // text, such as "0".
            Boolean returnresult = false;
            Report report = OpenTestReport(testObjPath, para1, AcView.acViewDesign);
            foreach (Microsoft.Office.Interop.Access.Control ctrl in report.Controls)
            {
                if (ctrl.Name.Trim() == para2.Trim() && ctrl.GetType().GetProperty("SpecialEffect").GetValue(ctrl, null).ToString() == para3)
                {
                    returnresult = true;
                    break;
                }
            }
            CloseOpenTestReport();
            return returnresult;
        }
        //////////////////////////////////////
        /// <summary>
        /// 报表验证控件前景色
        /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean GetReportControlForeColor(string testObjPath, string para1, string para2, string para3)
        {
            // Returns true when the control named para2 in test report para1 has a ForeColor whose
            // decimal text equals para3; a colour value of 255, for example, matches only "255".
            Boolean returnresult = false;
            Report report = OpenTestReport(testObjPath, para1, AcView.acViewDesign);
            foreach (Microsoft.Office.Interop.Access.Control ctrl in report.Controls)
            {
                if (ctrl.Name.Trim() == para2.Trim() && ctrl.GetType().GetProperty("ForeColor").GetValue(ctrl, null).ToString() == para3)
                {
                    returnresult = true;
                    break;
                }
            }
            CloseOpenTestReport();
            return returnresult;
        }
        //////////////////////////////////////
        /// <summary>
        /// 报表验证控件文本对齐
        /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean GetReportControlTextAlign(string testObjPath, string para1, string para2, string para3)
        {
            // Returns true when the control named para2 in test report para1 has a TextAlign value
            // whose text equals para3, given as the numeric setting.
            Boolean returnresult = false;
            Report report = OpenTestReport(testObjPath, para1, AcView.acViewDesign);
            foreach (Microsoft.Office.Interop.Access.Control ctrl in report.Controls)
            {
                if (ctrl.Name.Trim() == para2.Trim() && ctrl.GetType().GetProperty("TextAlign").GetValue(ctrl, null).ToString() == para3)
                {
                    returnresult = true;
                    break;
                }
            }
            CloseOpenTestReport();
            return returnresult;
        }
        //////////////////////////////////////
        /// <summary>
        /// 报表验证控件上边距 
        /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean Report_ControlTop(string testObjPath, string cretObjPath, string para1, string para2)
        {
            // Opens report para1 in both databases and returns true when the control named para2
            // has the same Top position in each. Names are trimmed but compared case-sensitively.
            Boolean returnresult = false;
            Report report = OpenTestReport(testObjPath, para1, AcView.acViewDesign);
            Report cretReport = OpenCretReport(cretObjPath, para1, AcView.acViewDesign);
            if (report == null || cretReport == null)
            {
                CloseOpenTestReport();
                CloseOpenCretReport();
                return false;
            }
            foreach (Microsoft.Office.Interop.Access.Control ctrl in report.Controls)
            {
                if (ctrl.Name.Trim() == para2.Trim())
                {
                    foreach (Microsoft.Office.Interop.Access.Control ctrl2 in cretReport.Controls)
                    {
                        if (ctrl2.Name.Trim() == para2.Trim())
                        {
                            // Positions are in twips and compared as text, so a control one inch
                            // from the top gives "1440" on both sides.
                            if (ctrl.GetType().GetProperty("Top").GetValue(ctrl, null).ToString() == ctrl2.GetType().GetProperty("Top").GetValue(ctrl2, null).ToString())
                            {
                                returnresult = true;
                                break;
                            }
                        }
                    }
                }
            }
            CloseOpenTestReport();
            CloseOpenCretReport();
            return returnresult;
        }
        //////////////////////////////////////
        /// <summary>
        /// 报表验证控件左边距 
        /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean Report_ControlLeft(string testObjPath, string cretObjPath, string para1, string para2)
        {
            // Same as Report_ControlTop, but compares the Left position of the control named
            // para2.
            Boolean returnresult = false;
            Report report = OpenTestReport(testObjPath, para1, AcView.acViewDesign);
            Report cretReport = OpenCretReport(cretObjPath, para1, AcView.acViewDesign);
            if (report == null || cretReport == null)
            {
                CloseOpenTestReport();
                CloseOpenCretReport();
                return false;
            }
            foreach (Microsoft.Office.Interop.Access.Control ctrl in report.Controls)
            {
                if (ctrl.Name.Trim() == para2.Trim())
                {
                    foreach (Microsoft.Office.Interop.Access.Control ctrl2 in cretReport.Controls)
                    {
                        if (ctrl2.Name.Trim() == para2.Trim())
                        {
                            if (ctrl.GetType().GetProperty("Left").GetValue(ctrl, null).ToString() == ctrl2.GetType().GetProperty("Left").GetValue(ctrl2, null).ToString())
                            {
                                returnresult = true;
                                break;
                            }
                        }
                    }
                }
            }
            CloseOpenTestReport();
            CloseOpenCretReport();
            return returnresult;
        }
        //////////////////////////////////////
        /// <summary>
        /// 报表验证排序 
        /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean GetReportSorting(string testObjPath, string para1, string para2, string para3, string cretObjPath)
        {
            // Compares the SortOrder of GroupLevel[1], the second grouping or sorting level, of
            // report para1 in both databases, and returns false on any exception.
            try
            {
                Boolean returnresult = false;
                Report report = OpenTestReport(testObjPath, para1, AcView.acViewDesign);
                Report cretReport = OpenCretReport(cretObjPath, para1, AcView.acViewDesign);
                if (report.GroupLevel[1].SortOrder == cretReport.GroupLevel[1].SortOrder)
                {
                    returnresult = true;
                }
                CloseOpenTestReport();
                CloseOpenCretReport();
                // Unlike the other checks, hidden Access processes are ended on the success path
                // as well as on failure.
                KillAccessProcesses();
                return returnresult;
            }
            catch
            {
                CloseOpenTestReport();
                CloseOpenCretReport();
                KillAccessProcesses();
                return false;
            }
        }

        //////////////////////////////////////
        /// <summary>
        /// 报表验证字段控件
        /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean GetFeildContrAr(string testObjPath, string para1, string para2, string para3)
        {
            // Reads field para2 of table para1 in the test database through DAO, without an Access
            // application, and returns true when its Required property's text equals para3.
            Boolean returnresult = false;
            Microsoft.Office.Interop.Access.Dao.Database db = null;
            try
            {
                Microsoft.Office.Interop.Access.Dao.DBEngineClass dbe = new Microsoft.Office.Interop.Access.Dao.DBEngineClass();
                // The first false opens the database non-exclusively, the second opens it
                // read-write, and Type.Missing leaves the connect string at its default.
                db = dbe.OpenDatabase(testObjPath, false, false, Type.Missing);
                Microsoft.Office.Interop.Access.Dao.Fields fields = db.TableDefs[para1].Fields;
                Microsoft.Office.Interop.Access.Dao.Field f1 = fields[para2];
                Microsoft.Office.Interop.Access.Dao.Properties pros = f1.Properties;
                // Scans the field's property collection by name. Because Required holds a Boolean,
                // para3 has to be exactly "True" or "False".
                for (int i = 0; i < pros.Count; i++)
                {
                    if (pros[i].Name == "Required" && pros[i].Value.ToString() == para3) { returnresult = true; break; }
                }
                db.Close();
                return returnresult;
            }
            catch
            {
                // db stays null when OpenDatabase itself failed, and the null-conditional call
                // skips Close in that case.
                db?.Close();
                return returnresult;
            }
        }
    }
}
