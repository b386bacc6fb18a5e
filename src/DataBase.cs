using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using ADODB;
using ADOX;
using Microsoft.Office.Interop.Access.Dao;
using AccessHelper;

namespace AccessHelper
{
    /// <summary>
    /// 与Access数据库交互的类
    /// </summary>
    public class DataBase
    {

        /// <summary>
        /// The database file path fills the {0} after "Data Source=" through string.Format.
        /// </summary>
        public static string StrOleDb = "Provider=Microsoft.ACE.OLEDB.16.0;Data Source={0}";   // Office2016

        public static readonly ADODB.Connection Conn = new ADODB.Connection();                          //数据库连接
        public static PrivDBEngineClass DbEngine = new PrivDBEngineClass();                              //DAO

        #region 数据库操作

        /// <summary>
        /// 判断数据库物理文件是否存在
        /// </summary>
        /// <param name="testObjPath"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool DB_DBExsit(string testObjPath)
        {
            // Returns false for a null, empty or inaccessible path rather than throwing.
            return File.Exists(testObjPath);
        }

        /// <summary>
        /// 打开数据库
        /// </summary>
        /// <param name="testObjPath">路径</param>
        /// <param name="options"></param>
        /// <param name="readOnly"></param>
        /// <param name="connect"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Database OpenDatabase(string testObjPath, bool options = false, bool readOnly = true, string connect = null)
        {
            try
            {
                // DbEngine is public and writable, so it may have been set to null elsewhere; it
                // is recreated here.
                if (DbEngine == null)
                {
                    DbEngine = new PrivDBEngineClass();
                }
                // Opens shared (options false) and read-only by default. Any failure, including a
                // missing file, returns null, so callers must check the result.
                return DbEngine.OpenDatabase(testObjPath, options, readOnly, connect);
            }
            catch (Exception)
            {
                return null;
            }
        }

        
        /// <summary>
        /// 因为dao创建的Access数据库实例，一旦关闭Connection连接时，Access会重新拉起一个进程。故调用此方法关闭dao实例，否则dao打开的数据库，连接关闭后无法保存数据库
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Kill() // 杀掉Access进程的实际方法
        {
            // Matches by name, but only hidden processes are ended, as the instances started here
            // are; an Access window the user has open is visible and left running.
            Process[] myproc = Process.GetProcessesByName("msaccess");
            //得到所有打开的进程
            foreach (Process item in myproc)
            {

                //如果有能关闭进程，就把进程关闭
                if (!item.HasExited && item.MainWindowHandle == IntPtr.Zero)
                {
                    item.Kill();
                }
            }
        }

        #endregion
    };
}
