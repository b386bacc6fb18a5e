/*
 * Starts a hidden Access instance for each call, opens the database at testObjPath with low macro
 * security, and then either checks whether a named macro exists or runs one. Each method owns its
 * own instance and closes the database and quits Access before it returns, so no state is shared
 * between calls.
 */
using Microsoft.Office.Interop.Access;
using Microsoft.Office.Core;
using System.Runtime.CompilerServices;

namespace AccessHelper
{
    public class MarcoModule
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Marco_MarcoExsit(string testObjPath, string para)
        {
            ApplicationClass testObj = null;
            try
            {
                testObj = new ApplicationClass();
                testObj.Visible = false;
                // Low automation security lets macros in the opened file run without being blocked
                // or prompting.
                testObj.AutomationSecurity = MsoAutomationSecurity.msoAutomationSecurityLow;
                testObj.OpenCurrentDatabase(testObjPath, false, "");

                AllObjects myObject = testObj.CurrentProject.AllMacros;

                bool exsit = false;
                foreach (AccessObject oMarco in myObject)
                {
                    // Both names are trimmed, so "Macro1 " matches "Macro1"; the type test keeps
                    // only entries of the macro kind.
                    if (oMarco.Name.Trim() == para.Trim()
                    && oMarco.Type == AcObjectType.acMacro)
                    {
                        exsit = true;
                        break;
                    }
                }
                testObj.CloseCurrentDatabase();
                testObj.Quit(AcQuitOption.acQuitSaveAll);
                return exsit;
            }
            catch
            {
                // testObj is still null if the ApplicationClass constructor failed; any failure
                // reports the macro as absent.
                testObj?.Quit(AcQuitOption.acQuitSaveAll);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Marco_MarcoRun(string testObjPath, string para)
        {
            ApplicationClass testObj = new ApplicationClass();
            testObj.Visible = false;
            testObj.AutomationSecurity = MsoAutomationSecurity.msoAutomationSecurityLow;
            testObj.OpenCurrentDatabase(testObjPath, false, "");

            try
            {
                // If RunMacro throws, the finally block still closes the database and quits Access
                // before the exception reaches the caller, so a return of true means the macro ran
                // without error.
                testObj.DoCmd.RunMacro(para);
            }
            finally
            {
                testObj.CloseCurrentDatabase();
                testObj.Quit(AcQuitOption.acQuitSaveAll);
            }
            return true;
        }
    }
}
