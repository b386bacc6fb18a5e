/*
 * Compares saved Access queries in the database at testObjPath with those in the database at
 * cretObjPath, and reports the result as a boolean or a count. Most public methods open a file
 * through DataBase.OpenDatabase and scan its QueryDefs for the query with the given name. They
 * then compare the SQL text, the fields, parameters and properties of the two definitions, or the
 * columns and rows that running the SQL returns. SQL runs in one of three ways: through the shared
 * DataBase.Conn ADODB connection in the private helpers, through a new OleDbConnection in
 * ViewQueryRecordCount, or through the DataAccess held in _ace. Name matching differs by method:
 * some compare after Trim only, which keeps case; some after ToLower; and ViewQueryDefsCompare
 * after Trim and ToUpper.
 */
namespace AccessHelper
{
    using ADODB;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Text.RegularExpressions;
    using Microsoft.Office.Interop.Access.Dao;
    using System.Data.OleDb;
    using System.Data;
    using Property = Microsoft.Office.Interop.Access.Dao.Property;
    using Parameter = Microsoft.Office.Interop.Access.Dao.Parameter;

    /// <summary>
    /// Methods that open DAO databases close them again before they return normally. The only state
    /// kept on an instance is _ace, so the methods share nothing else between calls.
    /// </summary>
    public sealed class ViewModule
    {
        /// <summary>
        /// Created once in the constructor and reused. View_ViewQueryRecordcount and
        /// UpdateAfterCheck overwrite its DataPath on each use, so calls that use it on one
        /// instance must not overlap.
        /// </summary>
        private readonly DataAccess _ace;

        /// <summary>
        /// Runs GetViewCmd on each file and compares the two SQL strings as they are stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool View_ViewCmdCompare(string testObjPath, string cretObjPath, string para)
        {
            // GetViewCmd returns "" when the query is absent, so two files that both lack the
            // query compare as equal.
            string viewCmd = this.GetViewCmd(testObjPath, para);
            string cretViewCmd = this.GetViewCmd(cretObjPath, para);
            // The comparison is ordinal and case-sensitive, and whitespace counts. "SELECT A FROM
            // T" and "select A from T" are therefore not equal.
            return viewCmd == cretViewCmd;
        }

        /// <summary>
        /// Runs the named query from each file against that same file, then checks that every
        /// column name in the cretObjPath result also appears in the testObjPath result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool View_ViewInsertQueryDefsCompare(string testObjPath, string cretObjPath, string para)
        {
            Microsoft.Office.Interop.Access.Dao.Database database = DataBase.OpenDatabase(testObjPath, false, true, null);
            Microsoft.Office.Interop.Access.Dao.Database database2 = DataBase.OpenDatabase(cretObjPath, false, true, null);
            bool isMatch = false;
            ADODB.Recordset recordset = null;
            ADODB.Recordset recordset2 = null;
            // Only the first query whose name matches without regard to case is run. If no query
            // matches, recordset stays null and the method returns false.
            foreach (QueryDef def in database.QueryDefs)
            {
                if (def.Name.ToLower() == para.ToLower())
                {
                    recordset = openForRecordset(testObjPath, def.SQL);
                    break;
                }
            }
            foreach (QueryDef def2 in database2.QueryDefs)
            {
                if (def2.Name.ToLower() == para.ToLower())
                {
                    recordset2 = openForRecordset(cretObjPath, def2.SQL);
                    break;
                }
            }
            // openForRecordset has already closed DataBase.Conn, so after this point only the
            // Fields of the returned clones are read.
            database.Close();
            database2.Close();
            if ((recordset != null) && (recordset2 != null))
            {
                int matchedColumns = 0;
                // Counts the cretObjPath columns that also appear, by exact name, in the
                // testObjPath result. Extra columns in the test result do not prevent a match. For
                // example, cret columns A,B and test columns A,B,C give 2 matches out of 2, so the
                // result is true.
                foreach (ADODB.Field field in recordset2.Fields)
                {
                    foreach (ADODB.Field field2 in recordset.Fields)
                    {
                        if (field2.Name == field.Name)
                        {
                            matchedColumns++;
                            break;
                        }
                    }
                }
                if (recordset2.Fields.Count == matchedColumns)
                {
                    isMatch = true;
                }
            }
            return isMatch;
        }

        /// <summary>
        /// For the first query in testObjPath whose trimmed name equals name (case-sensitive),
        /// counts the properties of the cretObjPath query with the same trimmed name that share a
        /// property's name and type. The result is true when that count equals the test query's
        /// property count. Example: 3 test properties, each found once, give 3 == 3, so true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool View_QueryDefEque_Property(string testObjPath, string cretObjPath, string name)
        {
            // The counter is declared once for the whole scan and is not reset between matching
            // queries.
            int matchedProperties = 0;
            Microsoft.Office.Interop.Access.Dao.Database database = DataBase.OpenDatabase(testObjPath, false, false, null);
            Microsoft.Office.Interop.Access.Dao.Database database2 = DataBase.OpenDatabase(cretObjPath, false, false, null);
            foreach (QueryDef def in database.QueryDefs)
            {
                if (def.Name.Trim() == name.Trim())
                {
                    foreach (Property property in def.Properties)
                    {
                        foreach (QueryDef def2 in database2.QueryDefs)
                        {
                            if (def2.Name.Trim() == name.Trim())
                            {
                                foreach (Property property2 in def2.Properties)
                                {
                                    if ((property2.Name == property.Name) && (property.Type == property2.Type))
                                    {
                                        matchedProperties++;
                                    }
                                }
                            }
                        }
                    }
                    if (def.Properties.Count == matchedProperties)
                    {
                        database2.Close();
                        database.Close();
                        return true;
                    }
                }
            }
            database2.Close();
            database.Close();
            return false;
        }

        /// <summary>
        /// Despite the name, returns the number of columns (Fields.Count) the SQL produces, not
        /// rows. Exceptions from opening or running are not caught here, so callers decide how to
        /// handle them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int QueryRecordcount(string testObjPath, string sql)
        {
            RecordsetClass recordset = new RecordsetClass();
            // DataBase.Conn is one shared connection. Its connection string is rewritten for this
            // file and it is opened here and closed before the return. Any other use of it while
            // this runs would interfere.
            DataBase.Conn.ConnectionString = string.Format(DataBase.StrOleDb, testObjPath);
            DataBase.Conn.Open("", "", "", -1);
            recordset.ActiveConnection = DataBase.Conn;
            // A client-side cursor fetches the result into the recordset, so the field list is
            // available at once.
            recordset.CursorLocation = CursorLocationEnum.adUseClient;
            recordset.Open(sql, Type.Missing, CursorTypeEnum.adOpenUnspecified, LockTypeEnum.adLockUnspecified, -1);
            int count = recordset.Fields.Count;
            recordset.Close();
            DataBase.Conn.Close();
            return count;
        }

        /// <summary>
        /// Loads the SQL through _ace into a DataTable and returns its row count. Returns -1 when
        /// the table is null or a COMException occurs; other exception types propagate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int View_ViewQueryRecordcount(string testObjPath, string sql)
        {
            int count = -1;
            try
            {
                // DataPath is set before the query, so _ace reads from testObjPath.
                this._ace.DataPath = testObjPath;
                DataTable dataTableForAce = this._ace.GetDataTableForAce(sql, "");
                if (dataTableForAce != null)
                {
                    count = dataTableForAce.Rows.Count;
                }
            }
            catch (COMException)
            {
                return -1;
            }
            return count;
        }


        /// <summary>
        /// Runs sql on the file and hands back a copy of the result, so the caller can read it
        /// after the original recordset and the shared connection have been closed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ADODB.Recordset openForRecordset(string testObjPath, string sql)
        {
            RecordsetClass recordset = new RecordsetClass();
            DataBase.Conn.ConnectionString = string.Format(DataBase.StrOleDb, testObjPath);
            DataBase.Conn.Open("", "", "", -1);
            recordset.ActiveConnection = DataBase.Conn;
            // The cursor must be client-side for the Clone below to hold the fetched data
            // independently of the connection.
            recordset.CursorLocation = CursorLocationEnum.adUseClient;
            recordset.Open(sql, Type.Missing, CursorTypeEnum.adOpenUnspecified, LockTypeEnum.adLockUnspecified, -1);
            // The clone is taken before Close; closing the original ADO recordset does not close
            // its clones.
            ADODB.Recordset recordsetToClose = recordset.Clone(LockTypeEnum.adLockUnspecified);
            recordset.Close();
            DataBase.Conn.Close();
            return recordsetToClose;
        }

        /// <summary>
        /// Returns the column names that sql produces, in field order, or null if opening or
        /// running it fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<string> CopyRecordset(string testObjPath, string sql)
        {
            try
            {
                List<string> list = new List<string>();
                RecordsetClass recordset = new RecordsetClass();
                DataBase.Conn.ConnectionString = string.Format(DataBase.StrOleDb, testObjPath);
                DataBase.Conn.Open("", "", "", -1);
                recordset.ActiveConnection = DataBase.Conn;
                recordset.CursorLocation = CursorLocationEnum.adUseClient;
                recordset.Open(sql, Type.Missing, CursorTypeEnum.adOpenUnspecified, LockTypeEnum.adLockUnspecified, -1);
                foreach (ADODB.Field field in recordset.Fields)
                {
                    list.Add(field.Name);
                }
                recordset.Close();
                DataBase.Conn.Close();
                return list;
            }
            catch
            {
                // A state of 1 is adStateOpen. The connection is closed only when the failure
                // happened after Open succeeded, so a failed Open does not trigger a second error
                // here.
                if (DataBase.Conn.State == 1)
                {
                    DataBase.Conn.Close();
                }
                return null;
            }
        }

        /// <summary>
        /// Finds the query named para1 (trimmed, case-sensitive) in cretObjPath and the query of
        /// the same name in testObjPath. Both SQL texts run against testObjPath with every "TOP 10"
        /// removed, and the two lists of column names are compared. The result is true when both
        /// lists are non-null, have equal length, and every cretObjPath column is in the test list.
        /// Example: [A,B] against [B,A] is true; [A,B] against [A,C] is false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool View_ViewQueryDefsCompare32(string testObjPath, string cretObjPath, string para1, string para2)
        {
            bool match = false;
            try
            {
                Microsoft.Office.Interop.Access.Dao.Database database = DataBase.OpenDatabase(cretObjPath, false, true, null);
                foreach (QueryDef def in database.QueryDefs)
                {
                    if (def.Name.Trim() == para1.Trim())
                    {
                        // Replace removes every case-sensitive occurrence of "TOP 10", so a row
                        // limit written that way does not affect the columns returned.
                        List<string> list = CopyRecordset(testObjPath, def.SQL.Replace("TOP 10", ""));
                        Microsoft.Office.Interop.Access.Dao.Database database2 = DataBase.OpenDatabase(testObjPath, false, true, null);
                        foreach (QueryDef def2 in database2.QueryDefs)
                        {
                            if (def2.Name.Trim() == para1.Trim())
                            {
                                List<string> list2 = CopyRecordset(testObjPath, def2.SQL.Replace("TOP 10", ""));
                                if (((list != null) && (list2 != null)) && (list.Count == list2.Count))
                                {
                                    int matchedColumns = 0;
                                    foreach (string str in list)
                                    {
                                        if (list2.Contains(str))
                                        {
                                            matchedColumns++;
                                        }
                                    }
                                    if (matchedColumns == list.Count)
                                    {
                                        match = true;
                                        break;
                                    }
                                }
                            }
                        }
                        database2.Close();
                        if (match)
                        {
                            break;
                        }
                    }
                }
                database.Close();
            }
            catch
            {
                // Any exception ends the comparison and returns the value reached so far.
                return match;
            }
            return match;
        }

        /// <summary>
        /// Returns true when testObjPath has a query whose trimmed name equals the trimmed para1
        /// and whose SQL contains para2 as an exact, case-sensitive substring.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool View_ViewQueryDefsContains(string testObjPath, string cretObjPath, string para1, string para2)
        {
            bool match = false;
            try
            {
                Microsoft.Office.Interop.Access.Dao.Database database = DataBase.OpenDatabase(testObjPath, false, true, null);
                foreach (QueryDef def in database.QueryDefs)
                {
                    // Only the student's database is read. Its query must be named para1 and its
                    // SQL must contain the text of para2.
                    if ((def.Name.Trim() == para1.Trim()) && def.SQL.Contains(para2))
                    {
                        match = true;
                        break;
                    }
                }
                database.Close();
            }
            catch
            {
                // Any failure, such as a null para2 or a file that cannot be opened, returns the
                // value reached so far, which is false unless a match was already found.
                return match;
            }
            return match;
        }

        /// <summary>
        /// Works like View_ViewQueryDefsCompare32, but instead of removing "TOP 10" it replaces the
        /// text " WHERE " + para2 + " LIKE " with para3 in both SQL strings before running them on
        /// testObjPath. Only the resulting column names are compared, not the rows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool View_ViewQueryDefsCompareByWhere(string testObjPath, string cretObjPath, string para1, string para2, string para3)
        {
            bool match = false;
            try
            {
                Microsoft.Office.Interop.Access.Dao.Database database = DataBase.OpenDatabase(cretObjPath, false, true, null);
                foreach (QueryDef def in database.QueryDefs)
                {
                    if (def.Name.Trim() == para1.Trim())
                    {
                        // Example: with para2 "City" and para3 " WHERE City = ", the SQL "SELECT *
                        // FROM T WHERE City LIKE 'A*'" becomes "SELECT * FROM T WHERE City =
                        // 'A*'". SQL without that exact text runs unchanged.
                        List<string> list = CopyRecordset(testObjPath, def.SQL.Replace(" WHERE " + para2 + " LIKE ", para3));
                        Microsoft.Office.Interop.Access.Dao.Database database2 = DataBase.OpenDatabase(testObjPath, false, true, null);
                        foreach (QueryDef def2 in database2.QueryDefs)
                        {
                            if (def2.Name.Trim() == para1.Trim())
                            {
                                List<string> list2 = CopyRecordset(testObjPath, def2.SQL.Replace(" WHERE " + para2 + " LIKE ", para3));
                                if (((list != null) && (list2 != null)) && (list.Count == list2.Count))
                                {
                                    int matchedColumns = 0;
                                    foreach (string str in list)
                                    {
                                        if (list2.Contains(str))
                                        {
                                            matchedColumns++;
                                        }
                                    }
                                    if (matchedColumns == list.Count)
                                    {
                                        match = true;
                                        break;
                                    }
                                }
                            }
                        }
                        database2.Close();
                        if (match)
                        {
                            break;
                        }
                    }
                }
                database.Close();
            }
            catch
            {
                return match;
            }
            return match;
        }

        /// <summary>
        /// Finds the query named para1 (case-insensitive) in testObjPath and in cretObjPath. Both
        /// SQL texts have para2 replaced by para3 and run on testObjPath. The result is true when
        /// the two column counts are equal and the test SQL, before replacement, contains " inner
        /// join " in any case with a space on each side.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool View_ViewQueryDefsCompareByInner(string testObjPath, string cretObjPath, string para1, string para2, string para3)
        {
            bool match = false;
            try
            {
                Microsoft.Office.Interop.Access.Dao.Database database = DataBase.OpenDatabase(testObjPath, false, true, null);
                // String.Replace throws on an empty search string, so blank arguments default to
                // "INNER JOIN". Replacing that text with itself leaves the SQL unchanged.
                if (para2 == "")
                {
                    para2 = "INNER JOIN";
                }
                if (para3 == "")
                {
                    para3 = "INNER JOIN";
                }
                foreach (QueryDef def in database.QueryDefs)
                {
                    if (def.Name.ToLower() == para1.ToLower())
                    {
                        int targetColumnCount = QueryRecordcount(testObjPath, def.SQL.Replace(para2, para3));
                        Microsoft.Office.Interop.Access.Dao.Database database2 = DataBase.OpenDatabase(cretObjPath, false, true, null);
                        foreach (QueryDef def2 in database2.QueryDefs)
                        {
                            if (def2.Name.ToLower() == para1.ToLower())
                            {
                                int crpColumnCount = QueryRecordcount(testObjPath, def2.SQL.Replace(para2, para3));
                                // The join check reads def.SQL, not the replaced text. "FROM A
                                // INNER JOIN B" passes; a join written at the start of a line with
                                // no space before it does not.
                                if ((targetColumnCount == crpColumnCount) && def.SQL.ToLower().Contains(" inner join "))
                                {
                                    match = true;
                                    break;
                                }
                            }
                        }
                        database2.Close();
                        if (match)
                        {
                            break;
                        }
                    }
                }
                database.Close();
            }
            catch
            {
                return match;
            }
            return match;
        }

        /// <summary>
        /// For the query named para1 in cretObjPath, checks the test query of the same name on six
        /// conditions that must all hold: every cret field has a counterpart, the parameter names
        /// match, View_QueryDefEque_Property holds, the column counts when run on testObjPath are
        /// equal, the field counts are equal, and the para2 pattern matches the test SQL.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool View_ViewQueryDefsCompare(string testObjPath, string cretObjPath, string para1, string para2)
        {
            Microsoft.Office.Interop.Access.Dao.Database database = DataBase.OpenDatabase(cretObjPath, false, true, null);
            // An empty para2 is a pattern that matches any text, so the check is skipped.
            bool isMatch = para2 == "";
            int matchedParameters = 0;
            int matchedFields = 0;
            bool parametersMatch = true;
            int crpFieldCount = 0;
            int targetFieldCount = 0;
            int targetColumnCount = 0;
            foreach (QueryDef def in database.QueryDefs)
            {
                if (def.Name.Trim() == para1.Trim())
                {
                    // The reference SQL runs on the test file, minus " TOP 10 ". It gives the
                    // column count compared with targetColumnCount.
                    int crpColumnCount = QueryRecordcount(testObjPath, def.SQL.Replace(" TOP 10 ", ""));
                    // testObjPath is reopened once for each cret field, and crpFieldCount,
                    // targetFieldCount and targetColumnCount are recomputed each time with the
                    // same values. If the cret query has no fields, this loop never runs: those
                    // counts stay 0 and isMatch keeps its initial value.
                    foreach (Microsoft.Office.Interop.Access.Dao.Field field in def.Fields)
                    {
                        Microsoft.Office.Interop.Access.Dao.Database database2 = DataBase.OpenDatabase(testObjPath, false, true, null);
                        foreach (QueryDef def2 in database2.QueryDefs)
                        {
                            // Any exception for one test query, including an invalid para2 pattern
                            // or SQL that fails to run, is swallowed. The counts assigned before
                            // the failure keep their values.
                            try
                            {
                                if (def2.Name.Trim() == para1.Trim())
                                {
                                    Regex regex = new Regex(para2, RegexOptions.IgnoreCase);
                                    isMatch = regex.IsMatch(def2.SQL);
                                    //需要的_QueryDef字段数
                                    crpFieldCount = def.Fields.Count;
                                    //lst_QueryDef字段数
                                    targetFieldCount = def2.Fields.Count;
                                    targetColumnCount = QueryRecordcount(testObjPath, def2.SQL.Replace(" TOP 10 ", ""));
                                    foreach (Microsoft.Office.Interop.Access.Dao.Field field2 in def2.Fields)
                                    {
                                        // A test field is counted when its Name and SourceField
                                        // equal the cret field's and its property count is within
                                        // one of the cret field's.
                                        if ((field.Name == field2.Name) && (field.SourceField == field2.SourceField))
                                        {
                                            // Example: a cret field with 5 properties matches a
                                            // test field with 4, 5 or 6 properties, but not one
                                            // with 3 or 7.
                                            if (((field.Properties.Count == field2.Properties.Count) || (field.Properties.Count == (field2.Properties.Count + 1))) || (field.Properties.Count == (field2.Properties.Count - 1)))
                                            {
                                                matchedFields++;
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                        database2.Close();
                    }
                    foreach (Parameter parameter in def.Parameters)
                    {
                        Microsoft.Office.Interop.Access.Dao.Database database3 = DataBase.OpenDatabase(testObjPath, false, true, null);
                        foreach (QueryDef def3 in database3.QueryDefs)
                        {
                            if (def3.Name.Trim() == para1.Trim())
                            {
                                foreach (Parameter parameter2 in def3.Parameters)
                                {
                                    // Parameters are paired by name only; type is not compared
                                    // here.
                                    if (parameter2.Name == parameter.Name)
                                    {
                                        matchedParameters++;
                                    }
                                }
                            }
                        }
                        database3.Close();
                    }
                    // Each cret parameter adds one for every same-named parameter in the test
                    // query, so equality here means each one was found once on balance.
                    if (def.Parameters.Count != matchedParameters)
                    {
                        parametersMatch = false;
                    }
                    // && evaluates left to right and stops at the first false, so
                    // View_QueryDefEque_Property, which opens both files again, runs only when the
                    // field and parameter checks already pass.
                    if (((((def.Fields.Count == matchedFields) && parametersMatch) && (View_QueryDefEque_Property(testObjPath, cretObjPath, para1) && (crpColumnCount == targetColumnCount))) && (crpFieldCount == targetFieldCount)) && isMatch)
                    {
                        database.Close();
                        return true;
                    }
                }
            }
            database.Close();
            return false;
        }

        /// <summary>
        /// Returns true when testObjPath contains a query whose name equals para without regard to
        /// case.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool View_ViewExsit(string testObjPath, string cretObjPath, string para)
        {
            Microsoft.Office.Interop.Access.Dao.Database database = DataBase.OpenDatabase(testObjPath, false, false, null);
            foreach (QueryDef def in database.QueryDefs)
            {
                if (def.Name.ToLower() == para.ToLower())
                {
                    database.Close();
                    return true;
                }
            }
            database.Close();
            return false;
        }

        /// <summary>
        /// Returns true when testObjPath and cretObjPath both hold a query named name
        /// (case-insensitive) whose SQL texts are equal after trimming the ends. Returns false at
        /// once if testObjPath cannot be opened.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool View_QueryDefEque(string testObjPath, string cretObjPath, string name, string tq)
        {
            bool isMatch = false;
            // DataBase.Kill is called before the test file is opened.
            DataBase.Kill();
            Microsoft.Office.Interop.Access.Dao.Database database = DataBase.OpenDatabase(testObjPath, false, true, null);
            if (database == null)
            {
                return false;
            }
            foreach (QueryDef def in database.QueryDefs)
            {
                if (def.Name.ToLower() == name.ToLower())
                {
                    Microsoft.Office.Interop.Access.Dao.Database database2 = DataBase.OpenDatabase(cretObjPath, false, true, null);
                    foreach (QueryDef def2 in database2.QueryDefs)
                    {
                        if (def2.Name.ToLower() == name.ToLower())
                        {
                            // Only leading and trailing characters are removed. "  SELECT A FROM
                            // T;\r\n" equals "SELECT A FROM T;", but "SELECT  A" does not equal
                            // "SELECT A", and case differences count.
                            if (def.SQL.Trim().Trim(new char[] { '\r', '\t' }) == def2.SQL.Trim().Trim(new char[] { '\r', '\t' }))
                            {
                                isMatch = true;
                                break;
                            }
                        }
                    }
                    database2.Close();
                    if (isMatch)
                    {
                        break;
                    }
                }
            }
            database.Close();
            return isMatch;
        }

        /// <summary>
        /// Returns the SQL of the first query whose trimmed name equals the trimmed para exactly,
        /// with case counted, or "" if there is none. View_ViewCmdCompare and ViewCmdCompare
        /// compare two of these results.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetViewCmd(string testObjPath, string para)
        {
            string sql = "";
            Microsoft.Office.Interop.Access.Dao.Database database = DataBase.OpenDatabase(testObjPath, false, true, null);
            foreach (QueryDef def in database.QueryDefs)
            {
                if (def.Name.Trim() == para.Trim())
                {
                    sql = def.SQL;
                    break;
                }
            }
            database.Close();
            return sql;
        }

        /// <summary>
        /// Gives the same result as View_ViewCmdCompare: true only when the two SQL strings are
        /// identical, including when both queries are missing and both strings are "".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ViewCmdCompare(string testObjPath, string cretObjPath, string para)
        {
            bool isMatch = true;
            string viewCmd = this.GetViewCmd(testObjPath, para);
            string cretViewCmd = this.GetViewCmd(cretObjPath, para);
            if (viewCmd != cretViewCmd)
            {
                isMatch = false;
            }
            return isMatch;
        }

        /// <summary>
        /// For the query named para in testObjPath (trimmed, case-sensitive), looks up each of its
        /// properties in the cretObjPath query of the same name and counts name-and-type matches.
        /// The result is true when the count equals the test query's property count. cretObjPath is
        /// reopened once for each test property.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ViewQueryDefsCompareProperty(string testObjPath, string cretObjPath, string para)
        {
            bool isMatch = false;
            int matchedProperties = 0;
            Microsoft.Office.Interop.Access.Dao.Database database = DataBase.OpenDatabase(testObjPath, false, true, null);
            foreach (QueryDef def in database.QueryDefs)
            {
                if (def.Name.Trim() == para.Trim())
                {
                    foreach (Property property in def.Properties)
                    {
                        Microsoft.Office.Interop.Access.Dao.Database database2 = DataBase.OpenDatabase(cretObjPath, false, true, null);
                        foreach (QueryDef def2 in database2.QueryDefs)
                        {
                            if (def2.Name.Trim() == para.Trim())
                            {
                                foreach (Property property2 in def2.Properties)
                                {
                                    if ((property.Name == property2.Name) && (property.Type == property2.Type))
                                    {
                                        matchedProperties++;
                                    }
                                }
                            }
                        }
                        database2.Close();
                    }
                    // Once set, isMatch is not cleared, so any matching query that passes makes
                    // the result true.
                    if (def.Properties.Count == matchedProperties)
                    {
                        isMatch = true;
                    }
                }
            }
            database.Close();
            return isMatch;
        }

        /// <summary>
        /// Checks the same conditions as View_ViewQueryDefsCompare, except that
        /// View_QueryDefEque_Property is not applied, names are compared after Trim and ToUpper,
        /// and rows rather than columns are counted through ViewQueryRecordCount. No try block is
        /// present, so a query that fails to run throws to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ViewQueryDefsCompare(string testObjPath, string cretObjPath, string para1, string para2)
        {
            bool isMatch = false;
            Microsoft.Office.Interop.Access.Dao.Database database = DataBase.OpenDatabase(cretObjPath, false, false, null);
            bool sqlMatch = para2 == "";
            int crpFieldCount = 0;
            int targetFieldCount = 0;
            int matchedParameters = 0;
            int matchedFields = 0;
            bool parametersMatch = true;
            int crpRowCount = 0;
            int targetRowCount = 0;
            foreach (QueryDef def in database.QueryDefs)
            {
                if (def.Name.Trim().ToUpper().Equals(para1.Trim().ToUpper()))
                {
                    // The cret SQL runs against testObjPath, so the two row counts measure the
                    // same data filtered by two different query texts.
                    crpRowCount = this.ViewQueryRecordCount(testObjPath, def.SQL);
                    foreach (Microsoft.Office.Interop.Access.Dao.Field field in def.Fields)
                    {
                        Microsoft.Office.Interop.Access.Dao.Database database2 = DataBase.OpenDatabase(testObjPath, false, false, null);
                        foreach (QueryDef def2 in database2.QueryDefs)
                        {
                            if (def2.Name.Trim().ToUpper().Equals(para1.Trim().ToUpper()))
                            {
                                Regex regex = new Regex(para2, RegexOptions.IgnoreCase);
                                // Match(...).Success gives the same answer as IsMatch. The last
                                // matching test query decides sqlMatch.
                                sqlMatch = regex.Match(def2.SQL).Success;
                                //需要的_QueryDef字段数
                                crpFieldCount = def.Fields.Count;
                                //lst_QueryDef字段数
                                targetFieldCount = def2.Fields.Count;
                                targetRowCount = this.ViewQueryRecordCount(testObjPath, def2.SQL);
                                foreach (Microsoft.Office.Interop.Access.Dao.Field field2 in def2.Fields)
                                {
                                    if ((field2.Name == field.Name) && (field2.SourceField == field.SourceField))
                                    {
                                        // The tolerance is the same as in
                                        // View_ViewQueryDefsCompare: property counts may differ by
                                        // at most one in either direction.
                                        if (((field2.Properties.Count == field.Properties.Count) || (field2.Properties.Count == (field.Properties.Count + 1))) || (field2.Properties.Count == (field.Properties.Count - 1)))
                                        {
                                            matchedFields++;
                                        }
                                    }
                                }
                            }
                        }
                        database2.Close();
                    }
                    foreach (Parameter parameter in def.Parameters)
                    {
                        Microsoft.Office.Interop.Access.Dao.Database database3 = DataBase.OpenDatabase(testObjPath, false, false, null);
                        foreach (QueryDef def3 in database3.QueryDefs)
                        {
                            if (def3.Name.Trim().ToUpper() == para1.Trim().ToUpper())
                            {
                                foreach (Parameter parameter2 in def3.Parameters)
                                {
                                    if (parameter.Name == parameter2.Name)
                                    {
                                        matchedParameters++;
                                    }
                                }
                            }
                        }
                        database3.Close();
                    }
                    if (def.Parameters.Count != matchedParameters)
                    {
                        parametersMatch = false;
                    }
                    if (((((def.Fields.Count == matchedFields) && parametersMatch) && (crpRowCount == targetRowCount)) && (crpFieldCount == targetFieldCount)) && sqlMatch)
                    {
                        isMatch = true;
                    }
                }
            }
            database.Close();
            return isMatch;
        }

        /// <summary>
        /// Runs para as a command against testObjPath and returns the count from Fill.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ViewQueryRecordCount(string testObjPath, string para)
        {
            // Uses its own OleDbConnection built from the DataBase.StrOleDb format, not the shared
            // DataBase.Conn, so it does not disturb the ADODB helpers.
            OleDbConnection connection = new OleDbConnection(string.Format(DataBase.StrOleDb, testObjPath));
            connection.Open();
            // The statement runs in a transaction that is rolled back, so an action query leaves the
            // file at testObjPath as it was. The result is the number of rows the statement returns.
            OleDbTransaction transaction = connection.BeginTransaction();
            int count = new OleDbDataAdapter(new OleDbCommand(para, connection, transaction)).Fill(new DataTable());
            transaction.Rollback();
            connection.Close();
            return count;
        }

        /// <summary>
        /// Returns true when both files hold a query named para (trimmed, case-sensitive) and the
        /// test query has as many properties as the cretObjPath one, or exactly one more. Example:
        /// test 12 and cret 11 is true; test 11 and cret 12 is false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ViewInsertQueryDefsCompare(string testObjPath, string cretObjPath, string para)
        {
            bool isMatch = false;
            Microsoft.Office.Interop.Access.Dao.Database database = DataBase.OpenDatabase(testObjPath, false, false, null);
            foreach (QueryDef def in database.QueryDefs)
            {
                if (def.Name.Trim() == para.Trim())
                {
                    Microsoft.Office.Interop.Access.Dao.Database database2 = DataBase.OpenDatabase(cretObjPath, false, false, null);
                    foreach (QueryDef def2 in database2.QueryDefs)
                    {
                        if (def2.Name.Trim() == para.Trim())
                        {
                            if ((def.Properties.Count == def2.Properties.Count) || (def.Properties.Count == (def2.Properties.Count + 1)))
                            {
                                // The break only ends the cretObjPath scan. Later matching test
                                // queries can still set isMatch, but never clear it.
                                isMatch = true;
                                break;
                            }
                        }
                    }
                    database2.Close();
                }
            }
            database.Close();
            return isMatch;
        }

        /// <summary>
        /// Runs the query named para1 (case-insensitive) in each file, then reads para2 back from
        /// the same file and compares the two results row by row. Returns false when either read
        /// gives no table or the row counts differ.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool UpdateAfterCheck(string testObjPath, string crPath, string para1, string para2, string para3)
        {
            bool isMatch = true;
            Microsoft.Office.Interop.Access.Dao.Database database = DataBase.OpenDatabase(testObjPath, false, true, null);
            DataTable table = null;
            foreach (QueryDef def in database.QueryDefs)
            {
                if (def.Name.ToLower() == para1.ToLower())
                {
                    // DataPath is the file path; DataAccess builds the connection string.
                    this._ace.DataPath = testObjPath;
                    try
                    {
                        // A failure while running the query is ignored, so the read-back below
                        // still happens and shows whatever state the file is in.
                        this._ace.ExecuteCommand(def.SQL);
                    }
                    catch
                    {
                    }
                    // Every ';' in para2 becomes ','. For example, "SELECT A;B FROM T" is run as
                    // "SELECT A,B FROM T".
                    table = this._ace.GetDataTableForAce(para2.Replace(';', ','), "");
                    this._ace.Connection.Close();
                }
            }
            database.Close();
            Microsoft.Office.Interop.Access.Dao.Database database2 = DataBase.OpenDatabase(crPath, false, true, null);
            DataTable table2 = null;
            foreach (QueryDef def2 in database2.QueryDefs)
            {
                if (def2.Name.ToLower() == para1.ToLower())
                {
                    this._ace.DataPath = crPath;
                    try
                    {
                        this._ace.ExecuteCommand(def2.SQL);
                    }
                    catch
                    {
                    }
                    table2 = this._ace.GetDataTableForAce(para2.Replace(';', ','), "");
                    this._ace.Connection.Close();
                }
            }
            database2.Close();
            if ((table2 == null) || (table == null))
            {
                return false;
            }
            if (table.Rows.Count != table2.Rows.Count)
            {
                return false;
            }
            // Cells are compared by position through ToString, and the row width comes from
            // table2. Rows must appear in the same order: the same rows in a different order give
            // false.
            for (int i = 0; i < table2.Rows.Count; i++)
            {
                for (int j = 0; j < table2.Rows[i].ItemArray.Length; j++)
                {
                    if (table.Rows[i][j].ToString() != table2.Rows[i][j].ToString())
                    {
                        isMatch = false;
                        break;
                    }
                }
                if (!isMatch)
                {
                    break;
                }
            }
            return isMatch;
        }

        /// <summary>
        /// Each instance creates its own DataAccess, which later calls point at a file through
        /// DataPath.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ViewModule()
        {
            this._ace = new DataAccess();
        }
    }
}
