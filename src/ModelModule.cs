/*
 * Uses hidden Access automation to inspect a database's modules and data access pages: it compares
 * a module's type between two databases, tests whether a module or page of a given name exists,
 * and reads an application option. Each method creates its own Access instance and opens a
 * database with low macro security. The methods that return normally close the database and quit
 * Access before they return, so nothing is kept between calls.
 */
using Microsoft.Office.Interop.Access;
using Microsoft.Office.Core;
using System.Runtime.CompilerServices;
using AppResources;

namespace AccessHelper
{
    public sealed class ModelModule
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Model_ModelType(string testObjPath, string cretObjPath, string para1)
        {
            bool exist = false;
            ApplicationClass testObj = new ApplicationClass();
            testObj.Visible = false;
            testObj.AutomationSecurity = MsoAutomationSecurity.msoAutomationSecurityLow;
            testObj.OpenCurrentDatabase(testObjPath, false, "");
            // The module is opened before Modules is indexed, because that collection holds only
            // open modules.
            testObj.DoCmd.OpenModule(para1);
            // The type is read while the student's database is still open.
            AcModuleType moduleTestType = testObj.Modules[para1].Type;
            testObj.CloseCurrentDatabase();

            // The same instance is reused; the close above is needed because Access holds one
            // current database at a time.
            testObj.OpenCurrentDatabase(cretObjPath, false, "");
            testObj.DoCmd.OpenModule(para1);
            Module moduleCreateObj = testObj.Modules[para1];
            // True only when both modules report the same kind, for example both standard modules
            // or both class modules.
            if (moduleTestType == moduleCreateObj.Type)
            {
                exist = true;
            }
            testObj.CloseCurrentDatabase();
            testObj.Quit(AcQuitOption.acQuitSaveAll);
            return exist;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Model_ModelExsit(string testObjPath, string para1)
        {
            bool exist = false;
            ApplicationClass testObj = new ApplicationClass();
            testObj.Visible = false;
            testObj.AutomationSecurity = MsoAutomationSecurity.msoAutomationSecurityLow;
            try
            {
                testObj.OpenCurrentDatabase(testObjPath, false, "");
            }
            catch
            {
                // If the file cannot be opened, Access is quit so that no hidden instance is left
                // behind, and the original exception is rethrown to the caller.
                testObj.Quit(AcQuitOption.acQuitSaveAll);
                throw;
            }

            foreach (AccessObject module in testObj.CurrentProject.AllModules)
            {
                // Unlike the page lookup below, this name match is exact: there is no trimming,
                // and C# string equality is case-sensitive.
                if (module.Name == para1
                && module.Type == AcObjectType.acModule)
                {
                    exist = true;
                    break;
                }
            }
            testObj.CloseCurrentDatabase();
            testObj.Quit(AcQuitOption.acQuitSaveAll);
            return exist;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool DataAcessPage_Exist(string testObjPath, string para1)
        {
            bool exist = false;
            ApplicationClass testObj = new ApplicationClass();
            testObj.Visible = false;
            testObj.AutomationSecurity = MsoAutomationSecurity.msoAutomationSecurityLow;
            testObj.OpenCurrentDatabase(testObjPath, false, "");
            foreach (AccessObject page in testObj.CurrentProject.AllDataAccessPages)
            {
                // Names are trimmed on both sides before they are compared.
                if (page.Name.Trim() == para1.Trim())
                {
                    exist = true;
                    break;
                }
            }
            testObj.CloseCurrentDatabase();
            testObj.Quit(AcQuitOption.acQuitSaveAll);
            return exist;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool DataAccess_SystemInfo(string testObjPath, string para1)
        {
            bool exist = false;
            ApplicationClass testObj = new ApplicationClass();
            testObj.Visible = false;
            testObj.AutomationSecurity = MsoAutomationSecurity.msoAutomationSecurityLow;
            testObj.OpenCurrentDatabase(testObjPath, false, "");
            testObj.GetOption(PropertyNameLookup.GetString(2534));
            testObj.CloseCurrentDatabase();
            testObj.Quit(AcQuitOption.acQuitSaveAll);
            return exist;
        }
    }
}
