/*
 * Checks a database's table data, in some methods against a second database, through ADO: it runs
 * SQL and compares row counts, single field values or a whole table's contents rendered as text.
 * All queries go through the shared DataBase.Conn. Each helper sets the connection string to the
 * target file, opens the connection, reads through a client-side recordset and closes it again
 * before returning. Calls therefore must run one at a time, and each must leave the connection
 * closed for the next. The comparison methods call a helper once for each path and compare the two
 * results, where -1, "" or null stand for a failure.
 */
using System;
using System.Runtime.CompilerServices;
using ADODB;
using System.Collections.Generic;

namespace AccessHelper
{
    public sealed class RecordModule
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Record_FieldValueNonExist(string testObjPath, string cretObjPath, string sql)
        {
            try
            {
                var rs = new ADODB.RecordsetClass();
                DataBase.Conn.ConnectionString = string.Format(DataBase.StrOleDb, testObjPath);
                DataBase.Conn.Open("", "", "", -1);
                rs.ActiveConnection = DataBase.Conn;
                // A client-side cursor makes RecordCount the real number of rows rather than -1.
                rs.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
                rs.Open(sql, Type.Missing, ADODB.CursorTypeEnum.adOpenUnspecified, ADODB.LockTypeEnum.adLockUnspecified, -1);
                int result = rs.RecordCount;
                rs.Close();
                DataBase.Conn.Close();

                // True only when the query returns no rows; an error while opening or querying
                // returns false instead.
                return result == 0;
            }
            catch
            {
                // State 1 is the ADO open state; closing here keeps the shared connection usable
                // for the next call.
                if (DataBase.Conn.State == 1)
                {
                    DataBase.Conn.Close();
                }
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Record_FieldValueCompare(string testObjPath, string cretObjPath, string tableName, string fieldName, string fieldName2, string fieldValue2)
        {
            // The two lookups use the shared connection one after the other; if the filter matches
            // no row in either file, both values are "" and the result is true.
            var valueTestObj = GetPublicFieldValue(testObjPath, tableName, fieldName, fieldName2, fieldValue2);
            var valueCreateObj = GetPublicFieldValue(cretObjPath, tableName, fieldName, fieldName2, fieldValue2);
            // null marks a field that is not there or a lookup that failed; it matches nothing.
            return valueTestObj != null && valueCreateObj != null && valueTestObj.ToString() == valueCreateObj.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Record_RecordCompare(string testObjPath, string cretObjPath, string tableName)
        {
            var countTestObj = GetTableRecordCount(testObjPath, tableName);
            var countCreateObj = GetTableRecordCount(cretObjPath, tableName);
            // A failed count returns -1, so if both counts fail they still count as equal and the
            // check goes on to the contents.
            if (countTestObj != countCreateObj)
            {
                return false;
            }

            TableModule table = new TableModule();
            var keyName = table.Table_GetTableKey(testObjPath, tableName);
            // An empty key name means no key was found, so rows are ordered by the first field of
            // the tested file's table instead.
            if (keyName.Length == 0)
            {
                keyName = table.Table_GetFirstField(testObjPath, tableName);
            }
            var valueTestObj = GetTableRecordString(testObjPath, tableName, keyName);
            var valueCreateObj = GetTableRecordString(cretObjPath, tableName, keyName);
            // Both renders order their rows by the same field, so equal text means the same values
            // in the same order; if both renders fail, both are "" and the tables count as equal.
            return valueTestObj.ToString().Trim() == valueCreateObj.ToString().Trim();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private object GetPublicFieldValue(string cretObjPath, string tableName, string fieldName, string fieldName2, string fieldValue2)
        {
            // Single quotes are doubled so that the value stays one SQL string literal, for
            // example O'Neil becomes 'O''Neil'; a null value becomes ''.
            var safeValue = (fieldValue2 ?? "").Replace("'", "''");
            var sqlStr = "SELECT * FROM " + tableName + " WHERE " + fieldName2 + " = '" + safeValue + "'";
            try
            {
                var rs = new ADODB.Recordset();
                DataBase.Conn.ConnectionString = string.Format(DataBase.StrOleDb, cretObjPath);
                DataBase.Conn.Open("", "", "", -1);
                rs.ActiveConnection = DataBase.Conn;
                rs.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
                rs.Open(sqlStr, Type.Missing, ADODB.CursorTypeEnum.adOpenUnspecified, ADODB.LockTypeEnum.adLockUnspecified, -1);
                // A missing column returns null, which Record_FieldValueCompare treats as no
                // match, while a filter with no rows returns "" further down.
                if (!IsFieldNameExists(rs, fieldName))
                {
                    rs.Close();
                    DataBase.Conn.Close();
                    return null;
                }
                if (rs.RecordCount <= 0)
                {
                    rs.Close();
                    DataBase.Conn.Close();
                    return "";
                }
                // After Open, the recordset sits on the first matching row, so only that row's
                // value is read when several rows match.
                var result = rs.Fields[fieldName].Value;
                rs.Close();
                DataBase.Conn.Close();
                return result;
            }

            catch
            {
                if (DataBase.Conn.State == 1)
                {
                    DataBase.Conn.Close();
                }
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsFieldNameExists(Recordset rs, string name)
        {
            List<string> fieldNames = new List<string>();
            foreach (ADODB.Field field in rs.Fields)
            {
                fieldNames.Add(field.Name);
            }
            // Contains uses the default string comparison, so the name must match a column name
            // exactly, including case.
            return fieldNames.Contains(name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object GetTableRecordString(string testObjPath, string tableName, string fieldName)
        {
            // Ordering by one field gives both files the same row order, so their text renders can
            // be compared directly.
            var sqlStr = "SELECT * FROM " + tableName + " ORDER BY " + fieldName;
            try
            {
                var rs = new ADODB.RecordsetClass();
                DataBase.Conn.ConnectionString = string.Format(DataBase.StrOleDb, testObjPath);
                DataBase.Conn.Open("", "", "", -1);
                rs.ActiveConnection = DataBase.Conn;
                rs.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
                rs.Open(sqlStr, Type.Missing, ADODB.CursorTypeEnum.adOpenUnspecified, ADODB.LockTypeEnum.adLockUnspecified, -1);
                // GetString renders every row from the current position to the end into one
                // string, using the empty delimiters and null text given here.
                var result = rs.GetString(StringFormatEnum.adClipString, -1, "", "", "");
                rs.Close();
                DataBase.Conn.Close();
                return result;
            }

            catch
            {
                if (DataBase.Conn.State == 1)
                {
                    DataBase.Conn.Close();
                }
                // An empty string on failure lets callers call ToString without a null check.
                return "";
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool RecordCompare(string testObjPath, string cretObjPath, string tableName)
        {
            // Works like Record_RecordCompare, but any exception, including one from the key
            // lookup, returns false. The fallback first field here comes from cretObjPath, and the
            // renders are compared without trimming.
            try
            {
                var countTestObj = GetTableRecordCount(testObjPath, tableName);
                var countCreateObj = GetTableRecordCount(cretObjPath, tableName);
                if (countTestObj != countCreateObj)
                {
                    return false;
                }

                TableModule table = new TableModule();
                var keyName = table.Table_GetTableKey(testObjPath, tableName);
                if (keyName.Length == 0)
                {
                    keyName = table.Table_GetFirstField(cretObjPath, tableName);
                }
                var valueTestObj = GetTableRecordString(testObjPath, tableName, keyName);
                var valueCreateObj = GetTableRecordString(cretObjPath, tableName, keyName);
                return valueTestObj.ToString() == valueCreateObj.ToString();
            }
            catch
            {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetTableRecordCount(string testObjPath, string tableName)
        {
            var sqlStr = "SELECT * FROM " + tableName;
            try
            {
                var rs = new ADODB.RecordsetClass();
                DataBase.Conn.ConnectionString = string.Format(DataBase.StrOleDb, testObjPath);
                DataBase.Conn.Open("", "", "", -1);
                rs.ActiveConnection = DataBase.Conn;
                rs.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
                rs.Open(sqlStr, Type.Missing, ADODB.CursorTypeEnum.adOpenUnspecified, ADODB.LockTypeEnum.adLockUnspecified, -1);
                var result = rs.RecordCount;
                rs.Close();
                DataBase.Conn.Close();
                return result;
            }

            catch
            {
                if (DataBase.Conn.State == 1)
                {
                    DataBase.Conn.Close();
                }
                // -1 marks a failed query, since a real table never has fewer than zero rows.
                return -1;
            }
        }
    }
}
