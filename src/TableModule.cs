/*
 * Checks how tables in an Access database under test are set up, either against fixed expected
 * text or against the same table in a reference database, and returns pass or fail as a bool. Some
 * methods instead read one setting as a string or int, which a paired method then compares across
 * the two files. Files are read two ways. Through DAO, DataBase.OpenDatabase gives a Database
 * whose TableDefs, Fields and Properties are walked and then closed. Through ADOX, GetTables opens
 * the shared connection in acApp and returns the catalog's tables, and the caller closes acApp
 * afterwards.
 */
using Microsoft.Office.Interop.Access.Dao;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using ADOX;
using Index = ADOX.Index;
using Properties = Microsoft.Office.Interop.Access.Dao.Properties;
using Property = Microsoft.Office.Interop.Access.Dao.Property;

namespace AccessHelper
{
    /// <summary>
    /// All ADOX-based methods share the single connection held in acApp. GetTables rebinds that
    /// field, and most callers close it before returning, so calls on one instance rely on running
    /// one after another rather than overlapping.
    /// </summary>
    public sealed class TableModule
    {
        /// <summary>
        /// Only Table_Update uses this. It points DataPath at each file in turn and runs the same
        /// SQL through it.
        /// </summary>
        readonly DataAccess _dataAccess;
        /// <summary>
        /// This is the connection behind every catalog GetTables returns. The Tables collection
        /// reads through it, so it must stay open while a caller enumerates tables, columns or
        /// indexes. The caller closes it when done.
        /// </summary>
        private ADODB.Connection acApp;
        /// <summary>
        /// Holds the last Tables collection GetTables produced. Several methods declare a local
        /// variable with the same name, which hides this field inside those methods.
        /// </summary>
        private Tables targetTables;
        /// <summary>
        /// Runs the SELECT ... WHERE queries for Table_Where, Table_SqlFindExist and
        /// Table_SqlFindEqut and returns their record counts.
        /// </summary>
        private readonly ViewModule _viewModule;

        #region Method:private Tables GetTables ...
        /// <summary>
        /// Opens strPath through OLE DB, using the connection string format in DataBase.StrOleDb
        /// with the path filled in, and returns the ADOX Tables of a Catalog bound to acApp. It
        /// returns null when the file does not exist or when opening or cataloguing fails.
        /// </summary>
        private Tables GetTables(string strPath)
        {
            // A missing file returns before acApp is touched, so acApp keeps whatever state it
            // already had.
            if (File.Exists(strPath) == false)
            {
                return null;
            }

            try
            {
                string strConn = string.Format(DataBase.StrOleDb, strPath);
                // ADO's closed state is 0. A connection that is not closed is never reopened here;
                // a fresh ConnectionClass takes its place in acApp. Callers that have saved the
                // old object in a local variable can then go on reading its tables and close it
                // themselves.
                if (acApp.State != 0)
                {
                    acApp = new ADODB.ConnectionClass();
                }

                acApp.ConnectionString = strConn;
                acApp.Open(@"", @"", "", -1);
                // The Catalog takes acApp as its active connection, so the returned Tables stay
                // readable only while acApp stays open.
                Catalog cataLog = new Catalog {ActiveConnection = acApp};
                targetTables = cataLog.Tables;
                return targetTables;
            }
            catch
            {
                // Any failure, for example a file that is not a database, yields null. In that
                // case targetTables keeps its previous value.
                return null;
            }
        }
        #endregion

        #region Method:private bool GetTable ...
        /// <summary>
        /// Returns true when the ADOX table's Type equals Constant.TableStr and its Name equals
        /// tableName with tableName trimmed. The table's own name is not trimmed, and the
        /// comparison is case-sensitive.
        /// </summary>
        private static bool GetTable(_Table table, string tableName)
        {
            if (table.Type == Constant.TableStr && table.Name == tableName.Trim())
            {
                return true;
            }
            return false;
        }
        #endregion

        #region Method:private bool FindColumnExist ...
        /// <summary>
        /// Collects every DAO field name and tests membership with List.Contains, so the match is
        /// exact and case-sensitive. Callers use it as a guard because indexing Fields by an
        /// unknown name raises a COM error.
        /// </summary>
        private bool FindColumnExist(Fields columns, string fieldName)
        {
            List<string> feildList = new List<string>();
            foreach (Field field in columns)
            {
                feildList.Add(field.Name);
            }

            return feildList.Contains(fieldName);
        }
        #endregion

        #region Method:private bool FindTableExsit ...
        /// <summary>
        /// Collects the name of every TableDef in the database and tests membership exactly and
        /// case-sensitively. Callers run it before indexing TableDefs by name, which raises for an
        /// unknown table.
        /// </summary>
        private bool FindTableExsit(Database target, string tableName)
        {
            List<string> tableList = new List<string>();
            foreach (TableDef tableDef in target.TableDefs)
            {
                tableList.Add(tableDef.Name);
            }

            return tableList.Contains(tableName);
        }
        #endregion

        #region Method:private bool GetLink ...
        /// <summary>
        /// Returns true when the table is of type Constant.TableStr, its Name equals info trimmed,
        /// and its first column's name equals sInfo trimmed.
        /// </summary>
        private static bool GetLink(_Table table, string info, string sInfo)
        {
            try
            {
                // A table with no columns makes Columns[0] raise, and the catch turns that into
                // false instead of stopping the caller's scan.
                if (table.Type == Constant.TableStr && table.Name == info.Trim() && table.Columns[0].Name == sInfo.Trim())
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
            return false;
        }
        #endregion

        #region 验证表设置
        #region Method:public bool Table_FeildNonExist ...
        /// <summary>
        /// Opens the test file and reads how many properties the named field has; any count other
        /// than zero gives true. An unknown table or field raises inside the try, and the catch
        /// returns false.
        /// </summary>
        public bool Table_FeildNonExist(string testObjPath, string tableName, string feildName)
        {
            try
            {
                Database objTargetDbs = DataBase.OpenDatabase(testObjPath);
                short count = objTargetDbs.TableDefs[tableName].Fields[feildName].Properties.Count;
                objTargetDbs.Close();
                return count != 0;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region Method:public bool Table_FeildDescription ...
        /// <summary>
        /// Compares one field property, the one whose name PropertyNameLookup returns for key 2766,
        /// between the test file and the reference file. The reference file is opened only after
        /// the test field turns out to have that property.
        /// </summary>
        public bool Table_FeildDescription(string testObjPath, string tableName, string feildName, string descriptionTxt, string cretObjPath)
        {
            bool result = false;
            Database objTargetDbs = DataBase.OpenDatabase(testObjPath);
            // Each early exit closes the test database before returning false. Only the test file
            // is guarded here.
            if (FindTableExsit(objTargetDbs, tableName) == false)
            {
                objTargetDbs.Close();
                return false;
            }

            TableDef objTargetTableDef = objTargetDbs.TableDefs[tableName];
            if (FindColumnExist(objTargetTableDef.Fields, feildName) == false)
            {
                objTargetDbs.Close();
                return false;
            }

            // DAO property names are unique within a collection, so the matching branch is reached
            // at most once and the reference file is opened at most once per call.
            foreach (Property property in objTargetTableDef.Fields[feildName].Properties)
            {
                if (property.Name != AppResources.PropertyNameLookup.GetString(2766))
                {
                    continue;
                }

                Database crpDbs = DataBase.OpenDatabase(cretObjPath);
                foreach (Property crpProperty in crpDbs.TableDefs[tableName].Fields[feildName].Properties)
                {
                    if (crpProperty.Name != AppResources.PropertyNameLookup.GetString(2766))
                    {
                        continue;
                    }

                    // Both values become text and lose every "*" and every occurrence of the
                    // key-2704 text before comparing. For example, "abc*" and "abc" both reduce to
                    // "abc" and match, so these characters never decide the result.
                    if ((property.Value).ToString().Replace("*", "").Replace(AppResources.PropertyNameLookup.GetString(2704), "") ==
                        (crpProperty.Value).ToString().Replace("*", "").Replace(AppResources.PropertyNameLookup.GetString(2704), ""))
                    {
                        result = true;
                        break;
                    }
                }
                // The reference database is closed after each scan, whether or not a match was
                // found.
                crpDbs.Close();

                if (result)
                {
                    break;
                }
            }

            // If the test field has no such property, result stays false and only the test
            // database needs closing.
            objTargetDbs.Close();
            return result;
        }
        #endregion

        #region Method:public bool Table_FeildAppendOnly ...
        /// <summary>
        /// Follows the same steps as Table_FeildDescription, but for the property named by key
        /// 2798. The values are compared as plain ToString text with no stripping and no case
        /// folding, so "True" and "true" would not match.
        /// </summary>
        public bool Table_FeildAppendOnly(string testObjPath, string tableName, string feildName, string descriptionTxt, string cretObjPath)
        {
            bool result = false;
            Database objTargetDbs = DataBase.OpenDatabase(testObjPath);
            if (FindTableExsit(objTargetDbs, tableName) == false)
            {
                objTargetDbs.Close();
                return false;
            }

            TableDef objTargetTableDef = objTargetDbs.TableDefs[tableName];
            if (FindColumnExist(objTargetTableDef.Fields, feildName) == false)
            {
                objTargetDbs.Close();
                return false;
            }

            foreach (Property property in objTargetTableDef.Fields[feildName].Properties)
            {
                if (property.Name != AppResources.PropertyNameLookup.GetString(2798))
                {
                    continue;
                }

                Database crpDbs = DataBase.OpenDatabase(cretObjPath);
                foreach (Property crpProperty in crpDbs.TableDefs[tableName].Fields[feildName].Properties)
                {
                    if (crpProperty.Name != AppResources.PropertyNameLookup.GetString(2798))
                    {
                        continue;
                    }

                    // An exact text match between the two values is required.
                    if ((property.Value).ToString() == (crpProperty.Value).ToString())
                    {
                        result = true;
                        break;
                    }
                }
                crpDbs.Close();

                if (result)
                {
                    break;
                }
            }

            objTargetDbs.Close();
            return result;
        }
        #endregion

        #region Method:public bool Table_FeildFormat ...
        /// <summary>
        /// Compares the field property named by key 2728 between the two files. There is no
        /// FindTableExsit call before TableDefs is indexed by tableName.
        /// </summary>
        public bool Table_FeildFormat(string testObjPath, string tableName, string feildName, string descriptionTxt, string crpath)
        {
            bool result = false;
            Database objTargetDbs = DataBase.OpenDatabase(testObjPath);
            TableDef objTargetTableDef = objTargetDbs.TableDefs[tableName];
            if (FindColumnExist(objTargetTableDef.Fields, feildName) == false)
            {
                objTargetDbs.Close();
                return false;
            }

            foreach (Property property in objTargetTableDef.Fields[feildName].Properties)
            {
                if (property.Name != AppResources.PropertyNameLookup.GetString(2728))
                {
                    continue;
                }

                Database objCrpDbs = DataBase.OpenDatabase(crpath);
                foreach (Property crpProperty in objCrpDbs.TableDefs[tableName].Fields[feildName].Properties)
                {
                    if (crpProperty.Name != AppResources.PropertyNameLookup.GetString(2728))
                    {
                        continue;
                    }

                    // Both values are lower-cased first, then stripped of "*" and of the key-2704
                    // text. For example, ">*" and ">" both reduce to ">" and match, and "ABC"
                    // matches "abc". Because lower-casing comes before the Replace calls, the
                    // key-2704 text is removed only where its lower-case form appears.
                    if ((property.Value).ToString().ToLower().Replace("*", "").Replace(AppResources.PropertyNameLookup.GetString(2704), "") ==
                        (crpProperty.Value).ToString().ToLower().Replace("*", "").Replace(AppResources.PropertyNameLookup.GetString(2704), ""))
                    {
                        result = true;
                        break;
                    }
                }

                // The reference file is opened and closed once for each test property whose name
                // matches, which given unique names means at most once.
                objCrpDbs.Close();
                if (result)
                {
                    break;
                }
            }

            objTargetDbs.Close();
            return result;
        }
        #endregion

        #region Method:public bool Table_FeildNullValue ...
        /// <summary>
        /// Checks the field property named by key 2822 in one of two ways. When descriptionTxt is
        /// non-empty, the value is checked against an expected boolean taken from that text; when
        /// it is empty, the value is compared with the same property in the reference file.
        /// </summary>
        public bool Table_FeildNullValue(string testObjPath, string tableName, string fieldName, string descriptionTxt, string crpath)
        {
            bool result = false;
            Database objTargetDbs = DataBase.OpenDatabase(testObjPath);
            if (FindTableExsit(objTargetDbs, tableName) == false)
            {
                objTargetDbs.Close();
                return false;
            }

            TableDef objTargetTableDef = objTargetDbs.TableDefs[tableName];
            if (FindColumnExist(objTargetTableDef.Fields, fieldName) == false)
            {
                objTargetDbs.Close();
                return false;
            }

            Properties properties = objTargetTableDef.Fields[fieldName].Properties;
            if (descriptionTxt != "")
            {
                // expected is true when descriptionTxt equals the key-2722 text exactly, or when
                // its lower-cased form equals the key-2710 text. Any other non-empty text expects
                // false, so a property that converts to false would then pass.
                bool expected = descriptionTxt == AppResources.PropertyNameLookup.GetString(2722) ||
                                descriptionTxt.ToLower() == AppResources.PropertyNameLookup.GetString(2710);
                foreach (Property property in properties)
                {
                    // Convert.ToBoolean turns the stored value into a bool before it is compared
                    // with expected.
                    if (property.Name == AppResources.PropertyNameLookup.GetString(2822) && Convert.ToBoolean(property.Value) == expected)
                    {
                        result = true;
                        break;
                    }
                }
            }
            else
            {
                // Empty descriptionTxt: the values are compared as text between the two files. The
                // reference database is opened only while the matching test property is being
                // handled.
                foreach (Property property in properties)
                {
                    if (property.Name == AppResources.PropertyNameLookup.GetString(2822))
                    {
                        Database objCrpDbs = DataBase.OpenDatabase(crpath);
                        foreach (Property crpProperty in objCrpDbs.TableDefs[tableName].Fields[fieldName].Properties)
                        {
                            if (crpProperty.Name == AppResources.PropertyNameLookup.GetString(2822) && (property.Value).ToString() == (crpProperty.Value).ToString())
                            {
                                result = true;
                                break;
                            }
                        }

                        objCrpDbs.Close();
                    }

                    if (result)
                    {
                        break;
                    }
                }
            }

            objTargetDbs.Close();
            return result;
        }
        #endregion

        #region Method:public bool Table_FeildFontSize ...
        /// <summary>
        /// Compares the "Description" property text against descriptionTxt exactly. It reads the
        /// table's own properties when fieldName is empty, and the named field's properties
        /// otherwise.
        /// </summary>
        public bool Table_FeildFontSize(string testObjPath, string tableName, string fieldName, string descriptionTxt)
        {
            bool result = false;
            Database objTargetDbs = DataBase.OpenDatabase(testObjPath);
            try
            {
                TableDef objTargetTableDef = objTargetDbs.TableDefs[tableName];
                // An empty fieldName selects table-level properties instead of field properties.
                Properties properties = fieldName == "" ? objTargetTableDef.Properties : objTargetTableDef.Fields[fieldName].Properties;
                foreach (Property property in properties)
                {
                    if (property.Name == "Description" && (property.Value).ToString() == descriptionTxt)
                    {
                        result = true;
                        break;
                    }
                }

                objTargetDbs.Close();
                return result;
            }
            catch
            {
                objTargetDbs.Close();
                return result;
            }
        }
        #endregion

        #region Method:public bool TableFeildTitle ...
        /// <summary>
        /// Passes when the named field's property, whose name comes from key 282, has text exactly
        /// equal to descriptionTxt. An unknown field raises inside the try and ends as false.
        /// </summary>
        public bool TableFeildTitle(string testObjPath, string tableName, string fieldName, string descriptionTxt)
        {
            bool result = false;
            // The variable starts null so the catch can tell whether OpenDatabase got as far as
            // returning a database.
            Database objTargetDbs = null;
            try
            {
                objTargetDbs = DataBase.OpenDatabase(testObjPath);
                if (FindTableExsit(objTargetDbs, tableName) == false)
                {
                    objTargetDbs.Close();
                    return false;
                }

                foreach (Property property in objTargetDbs.TableDefs[tableName].Fields[fieldName].Properties)
                {
                    if (property.Name == AppResources.PropertyNameLookup.GetString(282) && (property.Value).ToString() == descriptionTxt)
                    {
                        result = true;
                        break;
                    }
                }

                objTargetDbs.Close();
            }
            catch
            {
                // The null-conditional call covers the case where OpenDatabase itself threw.
                objTargetDbs?.Close();
            }

            return result;
        }
        #endregion

        #region Method:public bool Table_FeildIndex ...
        /// <summary>
        /// Performs the same test as TableFeildTitle: the key-282 property text must equal
        /// descriptionTxt. Every error is swallowed and reported as false.
        /// </summary>
        public bool Table_FeildIndex(string testObjPath, string tableName, string fieldName, string descriptionTxt)
        {
            bool result = false;
            try
            {
                Database objTargetDbs = DataBase.OpenDatabase(testObjPath);
                if (FindTableExsit(objTargetDbs, tableName) == false)
                {
                    return false;
                }

                foreach (Property property in objTargetDbs.TableDefs[tableName].Fields[fieldName].Properties)
                {
                    if (property.Name == AppResources.PropertyNameLookup.GetString(282) && (property.Value).ToString() == descriptionTxt)
                    {
                        result = true;
                        break;
                    }
                }

                objTargetDbs.Close();
            }
            catch
            {
            }

            return result;
        }
        #endregion

        #region Method:public bool Table_Frozen ...
        /// <summary>
        /// Reads the key-2884 table property from both files through Table_GetFrozenValue, passing
        /// fieldName as the table name. It passes only when both reads succeed and give the same
        /// value.
        /// </summary>
        public bool Table_Frozen(string testObjPath, string cretObjPath, string fieldName)
        {
            int targetValue = Table_GetFrozenValue(testObjPath, fieldName);
            int CrpValue = Table_GetFrozenValue(cretObjPath, fieldName);

            // -1 marks a failed read. For example, 3 and 3 pass, 3 and 2 fail, and -1 and -1 fail
            // even though they are equal.
            return targetValue == CrpValue && targetValue != -1 && CrpValue != -1;
        }
        #endregion

        #region Method:public int Table_GetFrozenValue ...
        /// <summary>
        /// Returns the int value of the table-level property named by key 2884. It returns -1 when
        /// the table does not exist or has no such property.
        /// </summary>
        public int Table_GetFrozenValue(string testObjPath, string tableName)
        {
            int result = -1;
            Database db1 = DataBase.OpenDatabase(testObjPath);
            if (FindTableExsit(db1, tableName) == false)
            {
                db1.Close();
                return result;
            }

            foreach (Property p1 in db1.TableDefs[tableName].Properties)
            {
                if (p1.Name != AppResources.PropertyNameLookup.GetString(2884))
                {
                    continue;
                }

                // Convert.ToInt32 converts the raw property value, and only the first match is
                // used.
                result = Convert.ToInt32(p1.Value);
                break;
            }
            db1.Close();
            return result;
        }
        #endregion

        #region Method:public string Table_GetFilter ...
        /// <summary>
        /// Returns the text of the table-level property named by key 2914, or an empty string when
        /// the table has no such property.
        /// </summary>
        public string Table_GetFilter(string testObjPath, string tableName)
        {
            string result = "";
            Database db1 = DataBase.OpenDatabase(testObjPath);
            foreach (Property p1 in db1.TableDefs[tableName].Properties)
            {
                if (p1.Name == AppResources.PropertyNameLookup.GetString(2914))
                {
                    result = (p1.Value).ToString();
                    break;
                }
            }
            db1.Close();
            return result;
        }
        #endregion

        #region Method:public bool Table_Filter ...
        /// <summary>
        /// Passes when both files give equal, non-empty text. If the property is missing from both,
        /// both calls return "" and the check fails.
        /// </summary>
        public bool Table_Filter(string testObjPath, string cretObjPath, string fieldName)
        {
            string targetValue = Table_GetFilter(testObjPath, fieldName);
            string CrpValue = Table_GetFilter(cretObjPath, fieldName);

            return targetValue == CrpValue && CrpValue != "" && targetValue != "";
        }
        #endregion

        #region Method:public bool LinkExsit ...
        /// <summary>
        ///
        /// para1=表名
        /// para2=链接表源
        /// </summary>
        public bool LinkExsit(string testObjPath, string para1, string para2)
        {
            // Scans every ADOX table in the test file for one of type Constant.TableStr whose name
            // is para1 and whose first column is named para2. Unlike GetLink, nothing is trimmed,
            // and the scan continues after a match.
            bool result = false;
            if (File.Exists(testObjPath) == false)
            {
                return false;
            }

            foreach (Table table in GetTables(testObjPath))
            {
                // Columns[0] is read for every table whose type and name match.
                if (table.Type == Constant.TableStr && table.Name == para1 && table.Columns[0].Name == para2)
                {
                    result = true;
                }
            }

            // ADO's open state is 1. The connection GetTables opened is closed here, so the next
            // call finds acApp closed and reuses the same object instead of replacing it.
            if (acApp.State == 1)
            {
                acApp.Close();
            }

            return result;
        }
        #endregion

        #region Method:public bool Table_FontSize ...
        /// <summary>
        /// Compares the Description property of field para2 in table para1 with para3 exactly.
        /// Neither the table nor the field is guarded.
        /// </summary>
        public bool Table_FontSize(string testObjPath, string para1, string para2, string para3)
        {
            Database objTargetDbs = DataBase.OpenDatabase(testObjPath);
            Field field = objTargetDbs.TableDefs[para1].Fields[para2];
            bool result = false;
            foreach (Property item in field.Properties)
            {
                if (item.Name != @"Description")
                {
                    continue;
                }

                if ((item.Value).ToString() == para3)
                {
                    result = true;
                    break;
                }
            }

            objTargetDbs.Close();
            return result;
        }
        #endregion

        #region Method:public bool Table_TableRelation ...
        /// <summary>
        /// para1=表1名
        /// para2=表2名
        /// </summary>
        public bool Table_TableRelation(string testObjPath, string table1, string table2)
        {
            // Passes when the test file holds a DAO Relation whose name is the two table names
            // joined in either order. For example, table1 "Orders" and table2 "Items" match a
            // relation named "OrdersItems" or "ItemsOrders".
            bool result = false;

            Database objTargetDbs = DataBase.OpenDatabase(testObjPath);
            foreach (Relation relation in objTargetDbs.Relations)
            {
                if (relation.Name == table1 + table2 || relation.Name == table2+table1)
                {
                    result = true;
                    break;
                }
            }
            objTargetDbs.Close();
            return result;
        }
        #endregion

        #region Method:public bool Table_ReferentialIntegrity ...
        /// <summary>
        /// para1=表1名
        /// para2=表2名
        /// </summary>
        public bool Table_ReferentialIntegrity(string testObjPath, string table1, string table2)
        {
            // First requires Table_TableRelation to pass. Then it collects the index names of
            // table1 and of table2 through ADOX, matching table names case-insensitively, and
            // passes when any index name appears in both lists.
            bool result = false;
            if (Table_TableRelation(testObjPath, table1, table2))
            {
                List<string> indexList = new List<string>();
                List<string> indList = new List<string>();

                // The same Tables collection is walked twice, so acApp must stay open until both
                // loops finish.
                Tables acTables = GetTables(testObjPath);
                foreach (Table table in acTables)
                {
                    if (table.Name.ToLower() != table1.ToLower())
                    {
                        continue;
                    }

                    foreach (Index index in table.Indexes)
                    {
                        indexList.Add(index.Name);
                    }
                }

                foreach (Table table in acTables)
                {
                    if (table.Name.ToLower() != table2.ToLower())
                    {
                        continue;
                    }

                    foreach (Index index in table.Indexes)
                    {
                        indList.Add(index.Name);
                    }
                }

                // One shared index name is enough; result is only ever set to true, so later names
                // cannot undo it.
                foreach (string s in indexList)
                {
                    if (indList.Contains(s))
                    {
                        result = true;
                    }
                }
            }

            // Runs whether or not the relation check let GetTables run, closing acApp only if it
            // is open.
            if (acApp.State == 1)
            {
                acApp.Close();
            }

            return result;
        }
        #endregion

        #region Method:public bool Table_FeildRelation ...
        /// <summary>
        ///  para1=表1名
        /// para2=字段1名
        /// </summary>
        public bool Table_FeildRelation(string testObjPath, string para1, string para2)
        {
            // Passes when table para1 or table para2 has an ADOX key named para1 followed by
            // para2. For example, para1 "A" and para2 "B" look for a key named "AB" on table A and
            // on table B.
            foreach (Table acTable in GetTables(testObjPath))
            {
                if (acTable.Name == para1)
                {
                    for (int i = 0; i < acTable.Keys.Count; i++)
                    {
                        if (acTable.Keys[i].Name == para1 + para2)
                        {
                            // Returning from inside the loop bypasses the close at the end of the
                            // method, so the connection is closed here first.
                            acApp.Close();
                            return true;
                        }
                    }
                }

                if (acTable.Name == para2)
                {
                    for (int i = 0; i < acTable.Keys.Count; i++)
                    {
                        if (acTable.Keys[i].Name == para1 + para2)
                        {
                            acApp.Close();
                            return true;
                        }
                    }
                }
            }

            if (acApp.State == 1)
            {
                acApp.Close();
            }

            return false;
        }
        #endregion

        #region Method:public bool Table_FeildValidateRule ...
        /// <summary>
        /// para1=表名
        /// para2=字段名
        /// para3=有效性规则
        /// </summary>
        public bool Table_FeildValidateRule(string testObjPath, string para1, string para2, string para3, string cretObjPath)
        {
            try
            {
                bool result = false;
                // Compares the ValidationRule ADOX property of column para2 in table para1 between
                // the test and reference files. Table names match case-insensitively; the column
                // name must be listed exactly.
                foreach (Table acTable in GetTables(testObjPath))
                {
                    if (acTable.Name.ToLower() != para1.ToLower())
                    {
                        continue;
                    }
                    List<string> columns = new List<string>();
                    foreach (Column acColum in acTable.Columns)
                    {
                        columns.Add(acColum.Name);
                    }

                    // A test table without the column ends the check as false after acApp is
                    // closed.
                    if (!columns.Contains(para2))
                    {
                        if (acApp.State == 1)
                        {
                            acApp.Close();
                        }

                        return false;
                    }
                    // The reference catalog is opened only when the test column has a
                    // ValidationRule property.
                    foreach (ADOX.Property property in acTable.Columns[para2].Properties)
                    {
                        if (property.Name != @"ValidationRule")
                        {
                            continue;
                        }

                        // GetTables opens a new connection for the reference, so the student's is
                        // kept and put back once the reference has been read.
                        ADODB.Connection targetConnection = acApp;
                        foreach (Table acCrpTable in GetTables(cretObjPath))
                        {
                            if (acCrpTable.Name.ToLower() != para1.ToLower())
                            {
                                continue;
                            }

                            foreach (ADOX.Property crpProperty in acCrpTable.Columns[para2].Properties)
                            {
                                if (crpProperty.Name != @"ValidationRule")
                                {
                                    continue;
                                }

                                // Both rules are lower-cased and every "<>null" is removed before
                                // comparing. For example, "<>Null" and an empty rule both reduce
                                // to "" and match, and ">5" matches ">5".
                                if ((property.Value).ToString().ToLower().Replace("<>null", "")== (crpProperty.Value).ToString().ToLower().Replace("<>null", ""))
                                {
                                    result = true;
                                    break;
                                }
                            }

                            if (result)
                            {
                                break;
                            }
                        }
                        // The outer loop is still enumerating the test catalog, so acApp must
                        // point at that connection again before the loop continues; closing first
                        // frees the reference file.
                        acApp.Close();
                        acApp = targetConnection;
                        if (result)
                        {
                            break;
                        }
                    }

                    if (result)
                    {
                        break;
                    }
                }

                // Closes the test connection that was restored above.
                if (acApp.State == 1)
                {
                    acApp.Close();
                }
                return result;
            }
            catch 
            {
                // On any error the open connection is closed and DataBase.Kill is called before
                // false is returned.
                if (acApp.State == 1)
                {
                    acApp.Close();
                }

                DataBase.Kill();
                return false;
            }
        }
        #endregion

        #region Method:public bool Table_ColumnShow ...
        /// <summary>
        /// para1=表名
        /// para2=字段名
        /// </summary>
        public bool Table_ColumnShow(string testObjPath, string cretObjPath, string para1, string para2)
        {
            // Only the test file is read; cretObjPath is never opened. The table is guarded, but
            // field para2 is indexed directly.
            Database target = DataBase.OpenDatabase(testObjPath);
            if (FindTableExsit(target, para1)==false)
            {
                target.Close();
                return false;
            }

            Properties acProperties = target.TableDefs[para1].Fields[para2].Properties;
            // The scan stops at the first ColumnHidden property, closing the database before
            // returning.
            foreach (Property acProperty in acProperties)
            {
                if (acProperty.Name != @"ColumnHidden")
                {
                    continue;
                }

                // The column counts as shown when ColumnHidden is false. A missing ColumnHidden
                // property gives false.
                bool acVal = Convert.ToBoolean(acProperty.Value);
                target.Close();
                return !acVal;
            }
            // Reaching this point means the field has no ColumnHidden property.
            target.Close();
            return false;
        }
        #endregion

        #region Method:public bool Table_ColumnDeleted ...
        /// <summary>
        /// para1=表名
        /// para2=字段名
        /// para3=表结构
        /// </summary>
        public bool Table_ColumnDeleted(string testObjPath, string para1, string para2, string para3)
        {
            // result starts true. A missing table gives false, and an existing table passes only
            // when none of its fields is named para2 exactly. For example, fields {ID, Name} with
            // para2 "Age" give true, while para2 "Name" gives false.
            bool result = true;
            Database target = DataBase.OpenDatabase(testObjPath);
            if (FindTableExsit(target, para1) == false)
            {
                target.Close();
                return false;
            }

            foreach (Field acField in target.TableDefs[para1].Fields)
            {
                if (acField.Name != para2)
                {
                    continue;
                }
                result = false;
                break;
            }
            target.Close();
            return result;
        }
        #endregion

        #region Method:public bool Table_TableFontSize  ...
        /// <summary>
        /// Compares the table-level Description text between the two files. The test table must
        /// exist, and the property must be present in both files before the values are read.
        /// </summary>
        public bool Table_TableFontSize(string testObjPath, string cretObjPath, string tablename)
        {
            try
            {
                bool result = false;
                Database objTargetDbs = DataBase.OpenDatabase(testObjPath);
                if (FindTableExsit(objTargetDbs, tablename) == false)
                {
                    objTargetDbs.Close();
                    return false;
                }

                TableDef objTargetTableDef = objTargetDbs.TableDefs[tablename];
                List<string> tableNamelist = new List<string>();
                // Property names are gathered first because reading Properties["Description"] when
                // it is absent raises an error.
                foreach (Property property in objTargetTableDef.Properties)
                {
                    tableNamelist.Add(property.Name);
                }

                if (!tableNamelist.Contains("Description"))
                {
                    objTargetDbs.Close();
                    return false;
                }

                // The reference TableDef is indexed without a guard. An unknown table there
                // raises, and the catch returns false.
                Database objCrpDbs = DataBase.OpenDatabase(cretObjPath);
                TableDef objCrpTableDef = objCrpDbs.TableDefs[tablename];

                tableNamelist.Clear();
                foreach (Property property in objCrpTableDef.Properties)
                {
                    tableNamelist.Add(property.Name);
                }

                if (!tableNamelist.Contains("Description"))
                {
                    objTargetDbs.Close();
                    objCrpDbs.Close();
                    return false;
                }

                // Exact, case-sensitive text comparison of the two descriptions.
                if (objTargetTableDef.Properties["Description"].Value.ToString() ==
                       objCrpTableDef.Properties["Description"].Value.ToString())
                {
                    result = true;
                }

                objTargetDbs.Close();
                objCrpDbs.Close();
                return result;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region Method:public bool Table_FontColor ...
        /// <summary>
        /// Compares the table property at position 42 in each file, using fieldName as the table
        /// name. The two properties must have the same name and the same value text.
        /// </summary>
        public bool Table_FontColor(string testObjPath,string cretObjPath, string fieldName)
        {
            try
            {
                bool result = false;
                Database db1 = DataBase.OpenDatabase(testObjPath);
                if (FindTableExsit(db1, fieldName) == false)
                {
                    db1.Close();
                    return false;
                }

                TableDef t1 = db1.TableDefs[fieldName];
                // The collection is zero-based, so the count must be at least 43 before position
                // 42 exists. Tables with 42 or fewer properties fail.
                if (t1.Properties.Count <= 42)
                {
                    db1.Close();
                    return false;
                }
                Database db2 = DataBase.OpenDatabase(cretObjPath);
                TableDef t2 = db2.TableDefs[fieldName];
                if (t2.Properties.Count <= 42)
                {
                    db1.Close();
                    db2.Close();
                    return false;
                }

                // The names are compared as well as the values, so the check fails when the two
                // files list different properties at that position.
                if (t1.Properties[42].Name == t2.Properties[42].Name && (t1.Properties[42].Value).ToString() == (t2.Properties[42].Value).ToString())
                {
                    result = true;
                }

                db1.Close();
                db2.Close();
                return result;
            }
            catch 
            {
                return false;
            }
        }
        #endregion

        #region Method:public bool Table_DatasheetFontName ...
        /// <summary>
        /// Compares the DatasheetFontName table property between the two files as text. The
        /// property is looked up in both files before either value is read, because
        /// Properties[name] raises for an absent name.
        /// </summary>
        public bool Table_DatasheetFontName(string testObjPath, string cretObjPath, string tableName)
        {
            try
            {
                bool result = false;
                Database db1 = DataBase.OpenDatabase(testObjPath);
                if (FindTableExsit(db1, tableName) == false)
                {
                    db1.Close();
                    return false;
                }

                TableDef t1 = db1.TableDefs[tableName];
                if (FindPropertiesExsit(t1.Properties, "DatasheetFontName") == false)
                {
                    db1.Close();
                    return false;
                }
                Database db2 = DataBase.OpenDatabase(cretObjPath);
                TableDef t2 = db2.TableDefs[tableName];

                if (FindPropertiesExsit(t2.Properties, "DatasheetFontName") == false)
                {
                    db1.Close();
                    db2.Close();
                    return false;
                }
                // Exact comparison. A font name written with different letter case would fail.
                if ((t1.Properties["DatasheetFontName"].Value).ToString() == (t2.Properties["DatasheetFontName"].Value).ToString())
                {
                    result = true;
                }

                db1.Close();
                db2.Close();
                return result;
            }
            catch 
            {
                return false;
            }
        }
        #endregion

        #region Method:public bool Table_GridLineColor ...
        /// <summary>
        /// Compares the GridlineColor table property text of table fieldName in both files. Both
        /// files are opened before the test table's property is looked up.
        /// </summary>
        public bool Table_GridLineColor(string testObjPath, string cretObjPath, string fieldName)
        {
            try
            {
                bool result = false;
                Database db1 = DataBase.OpenDatabase(testObjPath);
                if (FindTableExsit(db1, fieldName) == false)
                {
                    db1.Close();
                    return false;
                }

                TableDef t1 = db1.TableDefs[fieldName];
                Database db2 = DataBase.OpenDatabase(cretObjPath);
                TableDef t2 = db2.TableDefs[fieldName];
                // Only the test table is checked for the property. If the reference table lacks
                // it, the indexer below raises and the catch returns false.
                if (FindPropertiesExsit(t1.Properties, "GridlineColor") == false)
                {
                    db2.Close();
                    db1.Close();
                    return false;
                }

                if ((t1.Properties["GridlineColor"].Value).ToString() == (t2.Properties["GridlineColor"].Value).ToString())
                {
                    result = true;
                }
                db1.Close();
                db2.Close();
                return result;
            }
            catch 
            {
                return false;
            }
        }
        #endregion

        #region Method:public bool Table_BackGroundColor ...
        /// <summary>
        /// Compares the OrientationBiDi table property text of table fieldName between the two
        /// files, after checking that both tables have it.
        /// </summary>
        public bool Table_BackGroundColor(string testObjPath, string cretObjPath, string fieldName)
        {
            try
            {
                bool result = false;
                Database db1 = DataBase.OpenDatabase(testObjPath);
                if (FindTableExsit(db1, fieldName) == false)
                {
                    db1.Close();
                    return false;
                }

                TableDef t1 = db1.TableDefs[fieldName];
                if (FindPropertiesExsit(t1.Properties, "OrientationBiDi") == false)
                {
                    db1.Close();
                    return false;
                }
                Database db2 = DataBase.OpenDatabase(cretObjPath);
                TableDef t2 = db2.TableDefs[fieldName];
                if (FindPropertiesExsit(t2.Properties, "OrientationBiDi") == false)
                {
                    db1.Close();
                    db2.Close();
                    return false;
                }

                if ((t1.Properties["OrientationBiDi"].Value).ToString() == (t2.Properties["OrientationBiDi"].Value).ToString())
                {
                    result = true;
                }
                db1.Close();
                db2.Close();
                return result;
            }
            catch 
            {
                return false;
            }
        }
        #endregion

        #region Method:public bool Table_DisplayViewsOnSharePointSite ...
        /// <summary>
        /// Follows the same steps as Table_BackGroundColor. The table property compared is the one
        /// named in the two guards below, and its text must be equal in both files.
        /// </summary>
        public bool Table_DisplayViewsOnSharePointSite(string testObjPath, string cretObjPath, string fieldName)
        {
            try
            {
                bool result = false;
                Database db1 = DataBase.OpenDatabase(testObjPath);
                if (FindTableExsit(db1, fieldName) == false)
                {
                    db1.Close();
                    return false;
                }

                TableDef t1 = db1.TableDefs[fieldName];
                if (FindPropertiesExsit(t1.Properties, "SharePointViewsEnabled") == false)
                {
                    db1.Close();
                    return false;
                }
                Database db2 = DataBase.OpenDatabase(cretObjPath);
                TableDef t2 = db2.TableDefs[fieldName];
                if (FindPropertiesExsit(t2.Properties, "SharePointViewsEnabled") == false)
                {
                    db1.Close();
                    db2.Close();
                    return false;
                }

                if ((t1.Properties["SharePointViewsEnabled"].Value).ToString() == (t2.Properties["SharePointViewsEnabled"].Value).ToString())
                {
                    result = true;
                }

                db1.Close();
                db2.Close();
                return result;
            }
            catch 
            {
                return false;
            }
        }
        #endregion

        #region Method:public string Table_GetTableColumnDefaultValue ...
        /// <summary>
        /// Returns the field's DefaultValue property as text. It returns an empty string when the
        /// table, the field or the property is missing, so an empty result cannot be told apart
        /// from a default stored as empty text.
        /// </summary>
        public string Table_GetTableColumnDefaultValue(string testObjPath, string tableName, string fieldName)
        {
            Database objTargetDbs = DataBase.OpenDatabase(testObjPath);
            if (FindTableExsit(objTargetDbs, tableName) == false)
            {
                objTargetDbs.Close();
                return "";
            }

            TableDef objTargetTableDef = objTargetDbs.TableDefs[tableName];
            if (FindColumnExist(objTargetTableDef.Fields, fieldName) == false)
            {
                objTargetDbs.Close();
                return "";
            }

            Field acFeild = objTargetTableDef.Fields[fieldName];
            string strDescription = "";

            // Only the first DefaultValue property is read.
            foreach (Property acProperty in acFeild.Properties)
            {

                if (acProperty.Name != @"DefaultValue")
                {
                    continue;
                }
                strDescription = (acProperty.Value).ToString();
                break;
            }
            objTargetDbs.Close();
            return strDescription;
        }
        #endregion

        #region Method:public int Table_GetTableRowHeigth ...
        /// <summary>
        /// Returns the table's RowHeight property as an int, or -1 when the table or the property
        /// is missing.
        /// </summary>
        public int Table_GetTableRowHeigth(string testObjPath, string tableName)
        {
            int result = -1;
            Database db1 = DataBase.OpenDatabase(testObjPath);
            if (FindTableExsit(db1, tableName) == false)
            {
                db1.Close();
                return -1;
            }

            TableDef t1 = db1.TableDefs[tableName];
            foreach (Property p1 in t1.Properties)
            {
                if (p1.Name != @"RowHeight")
                {
                    continue;
                }

                result = Convert.ToInt32(p1.Value);
                break;
            }
            db1.Close();
            return result;
        }
        #endregion

        #region Method:public bool Table_FieldDefaultValue ...
        /// <summary>
        /// Passes when both defaults are equal and non-empty. For example, "0" and "0" pass, while
        /// "" and "" fail because empty also means the default was not found.
        /// </summary>
        public bool Table_FieldDefaultValue(string testObjPath, string cretObjPath, string para1, string para2) //字段默认值
        {

            string targetValue = Table_GetTableColumnDefaultValue(testObjPath, para1, para2);
            string CrpValue = Table_GetTableColumnDefaultValue(cretObjPath, para1, para2);

            if (targetValue != CrpValue || targetValue == "" || CrpValue == "")
            {
                return false;
            }
            return true;
        }
        #endregion

        #region Method:public bool Table_RowHeigth ...
        /// <summary>
        /// fieldName is used as the table name here. Equal heights pass unless either is -1; for
        /// example, 300 and 300 pass, and -1 and -1 fail.
        /// </summary>
        public bool Table_RowHeigth(string testObjPath, string cretObjPath, string fieldName)//行高
        {
            int targetValue = Table_GetTableRowHeigth(testObjPath, fieldName);
            int CrpValue = Table_GetTableRowHeigth(cretObjPath, fieldName);
            if (targetValue != CrpValue || CrpValue == -1 || targetValue == -1)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Method:public bool Table_ColumnHide ...
        /// <summary>
        /// para1=表名
        /// para2=字段名
        /// </summary>
        public bool Table_ColumnHide(string testObjPath, string cretObjPath, string para1, string para2)
        {
            // Only the test file is read, and both the table and the field are guarded before the
            // properties are read.
            bool result = false;
            Database target = DataBase.OpenDatabase(testObjPath);
            if (FindTableExsit(target, para1) == false)
            {
                target.Close();
                return false;
            }
            TableDef tableDefine = target.TableDefs[para1];
            if (FindColumnExist(tableDefine.Fields, para2) == false)
            {
                target.Close();
                return false;
            }
            Properties properties = tableDefine.Fields[para2].Properties;
            foreach (Property property in properties)
            {
                if (property.Name != @"ColumnHidden")
                {
                    continue;
                }

                // The column counts as hidden when ColumnHidden is true. A missing table,
                // field or property gives false.
                bool val = Convert.ToBoolean(property.Value);
                if (val)
                {
                    result = true;
                    break;
                }
            }
            target.Close();
            return result;
        }
        #endregion

        #region Method:public int Table_GetTableColumnWidth ...
        /// <summary>
        /// Returns the field's ColumnWidth property as an int, or -1 when the table or the property
        /// is missing. The field itself is indexed without a guard.
        /// </summary>
        public int Table_GetTableColumnWidth(string testObjPath, string tableName, string fieldName)
        {
            int result = -1;
            Database db1 = DataBase.OpenDatabase(testObjPath);
            if (FindTableExsit(db1, tableName) == false)
            {
                db1.Close();
                return -1;
            }

            TableDef t1 = db1.TableDefs[tableName];
            foreach (Property p2 in t1.Fields[fieldName].Properties)
            {
                if (p2.Name != "ColumnWidth")
                {
                    continue;
                }

                result = Convert.ToInt32(p2.Value);
                break;
            }
            db1.Close();
            return result;
        }
        #endregion

        #region Method:public bool Table_ColumnWidth ...
        public bool Table_ColumnWidth(string testObjPath, string cretObjPath, string para1, string para2)
        {
            // The try turns an error from either read, such as an unknown field name, into false.
            try
            {
                int target = Table_GetTableColumnWidth(testObjPath, para1, para2);
                int crp = Table_GetTableColumnWidth(cretObjPath, para1, para2);
                // For example, 1500 and 1500 pass, 1500 and 1800 fail, and -1 and -1 fail because
                // -1 means the width could not be read.
                if (target != crp || target == -1 || crp == -1)
                {
                    return false;
                }
                return true;
            }
            catch 
            {
                return false;
            }
        }
        #endregion

        #region Method:public bool Table_ImportFile ...
        /// <summary>
        /// Requires the table to exist in the test file, using the case-insensitive
        /// Table_TableExsit. It then hands the record comparison of that table in both files to
        /// RecordModule.RecordCompare.
        /// </summary>
        public bool Table_ImportFile(string testObjPath, string cretObjPath, string tableName)
        {
            if (Table_TableExsit(testObjPath, tableName) == false)
            {
                return false;
            }
            RecordModule recordModule = new RecordModule();
            return recordModule.RecordCompare(testObjPath, cretObjPath, tableName);
        }
        #endregion

        #region Method:public bool Table_ExportFile ...
        /// <summary>
        /// para1=文件所在的位置（相对于测试用例的目录）
        /// </summary>
        public bool Table_ExportFile(string testObjPath, string cretObjPath, string para1, string para2)
        {
            // Builds a path under GeneralModule.TestDir from para1 and passes when a file exists
            // at that path.
            string testDir = GeneralModule.TestDir;
            // A leading backslash is kept as the separator; otherwise one is inserted. For
            // example, with TestDir "D:\cases", both "out.xls" and "\out.xls" give
            // "D:\cases\out.xls".
            if (@para1.Substring(0, 1) != @"\")
            {
                para1 = testDir + @"\" + @para1;
            }
            else
            {
                para1 = testDir + para1;
            }
            if (File.Exists(@para1))
            {
                return true;
            }

            return false;
        }
        #endregion

        #region Method:public bool Table_RelationCompare ...
        /// <summary>
        /// Delegates to Table_FieldCompare for table1 alone.
        /// </summary>
        public bool Table_RelationCompare(string testObjPath, string cretObjPath, string table1, string table2)
        {
            return Table_FieldCompare(testObjPath, cretObjPath, table1);
        }
        #endregion

        #region Method:public bool Table_Where ...
        public bool Table_Where(string testObjPath, string table1, string para1, string para2)
        {
            // The WHERE keyword and a space come before para1, e.g. "Age > 60". The check passes
            // when no rows match.
            return _viewModule.View_ViewQueryRecordcount(testObjPath, @"SELECT * FROM " + table1 + @" WHERE " + para1) == 0;
        }
        #endregion

        #region Method:public bool Table_SqlFindExist ...
        public bool Table_SqlFindExist(string testObjPath, string table1, string para1, string para2)
        {
            // Same query shape as Table_Where. The check passes when at least one row matches.
            return _viewModule.View_ViewQueryRecordcount(testObjPath, @"SELECT * FROM " + table1 + @" WHERE " + para1) > 0;
        }
        #endregion

        #region Method:public bool Table_SqlFindEqut ...
        /// <summary>
        /// Runs the same SELECT, with para1 as the WHERE condition, on both files. It passes when
        /// the record counts are equal, including when both are zero.
        /// </summary>
        public bool Table_SqlFindEqut(string testObjPath, string cretObjPath, string table1, string para1)
        {
            int targetNum = _viewModule.View_ViewQueryRecordcount(testObjPath, @"SELECT * FROM " + table1 + @" WHERE " + para1);

            int crpNum = _viewModule.View_ViewQueryRecordcount(cretObjPath, @"SELECT * FROM " + table1 + @" WHERE " + para1);
            return targetNum == crpNum;
        }
        #endregion

        #region Method:public bool Table_SplitTable ...
        /// <summary>
        /// Checks table1 and table2 separately, and both must pass. Each passes when every
        /// reference column name appears in the test table and the first primary-key column names
        /// are equal; extra test columns are allowed.
        /// </summary>
        public bool Table_SplitTable(string testObjPath, string cretObjPath, string table1, string table2)
        {
            Tables targetTables = GetTables(testObjPath);
            // Later GetTables calls open new connections, so these two are kept to be closed.
            ADODB.Connection targetConnection = acApp;
            Tables crpTables = GetTables(cretObjPath);
            ADODB.Connection crpConnection = acApp;
            bool result = false;
            List<string> pList = new List<string>();
            List<string> cList = new List<string>();

            // Table_GetTableKey calls GetTables itself. Because acApp is open at this point, it is
            // replaced by a new connection, which Table_GetTableKey closes. Later
            // Table_GetTableKey calls find acApp closed and reopen that same object, while the two
            // kept connections stay open for the loops below.
            string targetKey = Table_GetTableKey(testObjPath, table1);
            string CrpKey = Table_GetTableKey(cretObjPath, table1);
            // These loops read through the two kept connections, which is why they are closed only
            // at the end.
            foreach (Table crpTable in crpTables)
            {
                if (crpTable.Name != table1)
                {
                    continue;
                }

                foreach (Column crpColumn in crpTable.Columns)
                {
                    cList.Add(crpColumn.Name);
                }
            }

            foreach (Table targetTable in targetTables)
            {
                if (targetTable.Name != table1)
                {
                    continue;
                }


                foreach (Column targetColumn in targetTable.Columns)
                {
                    pList.Add(targetColumn.Name);
                }
            }

            int acNum = 0;
            foreach (string s in cList)
            {
                if (pList.Contains(s))
                {
                    acNum += 1;
                }
            }

            // For example, reference columns {ID, Name} and test columns {ID, Name, Age} with both
            // keys "ID" give acNum 2 and a count of 2, so the result is true. A table missing from
            // the reference leaves cList empty, so only the key comparison decides.
            result = acNum == cList.Count && targetKey == CrpKey;

            bool result2 = false;
            // The same steps are repeated for table2, reusing the lists after clearing them.
            targetKey = Table_GetTableKey(testObjPath, table2);
            CrpKey = Table_GetTableKey(cretObjPath, table2);


            cList.Clear();
            foreach (Table crpTable in crpTables)
            {
                if (crpTable.Name != table2)
                {
                    continue;
                }

                foreach (Column crpColumn in crpTable.Columns)
                {
                    cList.Add(crpColumn.Name);
                }
            }

            pList.Clear();
            foreach (Table targetTable in targetTables)
            {
                if (targetTable.Name != table2)
                {
                    continue;
                }


                foreach (Column targetColumn in targetTable.Columns)
                {
                    pList.Add(targetColumn.Name);
                }
            }

            acNum = 0;
            foreach (string s in cList)
            {
                if (pList.Contains(s))
                {
                    acNum += 1;
                }
            }

            result2 = acNum == cList.Count && targetKey == CrpKey;
            // Table_GetTableKey has already closed acApp, so this check normally finds it closed;
            // the two kept connections are closed next.
            if (acApp.State == 1)
            {
                acApp.Close();
            }
            targetConnection.Close();
            crpConnection.Close();

            // The non-short-circuit & needs no side effects here, because both results are already
            // computed.
            return result & result2;
        }
        #endregion

        #region Method:public bool Table_KeyCompare ...
        /// <summary>
        /// Equal first primary-key column names pass. This includes two empty strings, which is the
        /// result when neither table has a primary key or the table is missing from both files.
        /// </summary>
        public bool Table_KeyCompare(string testObjPath, string cretObjPath, string tableName)//主键
        {
            string targetKey = Table_GetTableKey(testObjPath, tableName);
            string CrpKey = Table_GetTableKey(cretObjPath, tableName);

            return targetKey == CrpKey;
        }
        #endregion

        #region Method:public string Table_GetFirstField ...
        /// <summary>
        /// Returns the name of the first column in ADOX Columns order for the named table, or an
        /// empty string.
        /// </summary>
        public string Table_GetFirstField(string testObjPath, string tableName)
        {
            string result = "";
            foreach (Table table in GetTables(testObjPath))
            {
                if (table.Name != tableName)
                {
                    continue;
                }
                foreach (Column column in table.Columns)
                {
                    result = column.Name;
                    break;
                }
            }
            // Closed without first checking State.
            acApp.Close();
            return result;
        }
        #endregion

        #region Method:public string Table_GetTableKey ...
        /// <summary>
        /// Returns the name of the first column of the first primary-key index of the named table,
        /// or an empty string. For a key made of several columns, only Columns[0] is reported.
        /// </summary>
        public string Table_GetTableKey(string testObjPath, string tableName)
        {
            string result = "";
            foreach (Table table in GetTables(testObjPath))
            {
                if (table.Name != tableName)
                {
                    continue;
                }
                foreach (Index index in table.Indexes)
                {
                    if (index.PrimaryKey==false)
                    {
                        continue;
                    }

                    result = index.Columns[0].Name;
                    break;
                }
            }

            if (acApp.State == 1)
            {
                acApp.Close();
            }
            return result;
        }
        #endregion

        #region Method:public int Table_GetTableFieldDefSize ...
        /// <summary>
        /// Returns the column's defined size, or -1 when the table or column is not found. The table
        /// name match is exact, and the field name is trimmed.
        /// </summary>
        public int Table_GetTableFieldDefSize(string testObjPath, string tableName, string fieldName)
        {
            int result = -1;
            foreach (Table table in GetTables(testObjPath))
            {
                if (tableName != table.Name)
                {
                    continue;
                }

                foreach (Column column in table.Columns)
                {
                    if (column.Name != fieldName.Trim())
                    {
                        continue;
                    }

                    // DefinedSize is the ADOX column's declared size. For example, a text column
                    // declared with 50 characters reports 50.
                    result = column.DefinedSize;
                    break;
                }
            }

            // Any state other than closed leads to a close.
            if (acApp.State != 0)
            {
                acApp.Close();
            }
            return result;
        }
        #endregion

        #region Method:public bool Table_FieldDefSizeCompare ...
        /// <summary>
        /// Equal sizes pass unless either is -1, which means the table or the column was not found.
        /// </summary>
        public bool Table_FieldDefSizeCompare(string testObjPath, string cretObjPath, string tableName, string fieldName)
        {
            int targetSize = Table_GetTableFieldDefSize(testObjPath, tableName, fieldName);
            int crpSize = Table_GetTableFieldDefSize(cretObjPath, tableName, fieldName);

            return targetSize == crpSize && targetSize != -1 && crpSize != -1;
        }
        #endregion

        #region Method:public bool Table_FieldInputMaskCompare ...
        /// <summary>
        /// Passes when the EditMask texts are equal and non-empty, so a field without a mask in
        /// both files fails.
        /// </summary>
        public bool Table_FieldInputMaskCompare(string testObjPath, string cretObjPath, string tableName, string fieldName)
        {
            string targetTableMask = Table_GetTableFieldInputMask(testObjPath, tableName, fieldName);
            string crpTableMask = Table_GetTableFieldInputMask(cretObjPath, tableName, fieldName);


            return targetTableMask == crpTableMask && targetTableMask != "" && crpTableMask != "";
        }
        #endregion

        #region Method:public bool Table_FieldTypeCompare ...
        /// <summary>
        /// Compares the ADOX DataTypeEnum names returned by Table_GetTableFieldType, such as
        /// "adInteger" against "adVarWChar". An empty string means not found, and the check fails.
        /// </summary>
        public bool Table_FieldTypeCompare(string testObjPath, string cretObjPath, string tableName, string fieldName)
        {
            string targetTableMask = Table_GetTableFieldType(testObjPath, tableName, fieldName);
            string crpTableMask = Table_GetTableFieldType(cretObjPath, tableName, fieldName);


            return targetTableMask == crpTableMask && targetTableMask != "" && crpTableMask != "";
        }
        #endregion

        #region Method:public bool Table_FindTableField ...
        /// <summary>
        /// Uses GetTable, so only tables of type Constant.TableStr whose name equals tableName
        /// trimmed are searched. The column name must match exactly.
        /// </summary>
        public bool Table_FindTableField(string testObjPath, string tableName, string fieldName)
        {
            bool result = false;
            foreach (Table acTable in GetTables(testObjPath))
            {
                if (GetTable(acTable, tableName))
                {
                    foreach (Column acColum in acTable.Columns)
                    {
                        if (acColum.Name != fieldName)
                        {
                            continue;
                        }

                        result = true;
                        break;
                    }
                }
            }

            if (acApp.State != 0)
            {
                acApp.Close();
            }
            return result;
        }
        #endregion

        #region Method:public bool Table_FieldCompare ...
        /// <summary>
        /// Passes when the table exists in both files, the two tables have the same number of
        /// fields, and every reference field name is present in the test table, in any order. For
        /// example, {ID, Name} against {Name, ID} passes.
        /// </summary>
        public bool Table_FieldCompare(string testObjPath, string cretObjPath, string tableName)
        {
            Database targetDb = DataBase.OpenDatabase(testObjPath);
            if (FindTableExsit(targetDb, tableName) == false)
            {
                targetDb.Close();
                return false;
            }

            Database CrpDb = DataBase.OpenDatabase(cretObjPath);
            if (FindTableExsit(CrpDb, tableName) == false)
            {
                targetDb.Close();
                CrpDb.Close();
                return false;
            }

            TableDef targetTableDef = targetDb.TableDefs[tableName];
            TableDef crpTableDef = CrpDb.TableDefs[tableName];

            // The count check comes first, so the containment test below also rules out extra
            // fields in the test table.
            if (targetTableDef.Fields.Count != crpTableDef.Fields.Count)
            {
                targetDb.Close();
                CrpDb.Close();
                return false;
            }

            List<string> targetFList = new List<string>();
            List<string> crpFList = new List<string>();

            foreach (Field acField in crpTableDef.Fields)
            {
                crpFList.Add(acField.Name);
            }

            foreach (Field acField in targetTableDef.Fields)
            {
                targetFList.Add(acField.Name);
            }

            // Each reference name is compared with every test name. The first name not found
            // closes both databases and fails the check.
            foreach (string s1 in crpFList)
            {
                bool result = false;
                foreach (string s2 in targetFList)
                {
                    if (s1.Equals(s2))
                    {
                        result = true;
                    }
                }

                if (result == false)
                {
                    targetDb.Close();
                    CrpDb.Close();
                    return false;
                }
            }

            targetDb.Close();
            CrpDb.Close();
            return true;
        }
        #endregion

        #region Method:public bool Table_FieldCompareOrder ...
        /// <summary>
        /// Works like Table_FieldCompare but compares names position by position, in DAO Fields
        /// order. For example, {ID, Name} against {Name, ID} fails at the first position.
        /// </summary>
        public bool Table_FieldCompareOrder(string testObjPath, string cretObjPath, string tableName)
        {
            Database targetDb = DataBase.OpenDatabase(testObjPath);
            if (FindTableExsit(targetDb, tableName) == false)
            {
                targetDb.Close();
                return false;
            }
            Database CrpDb = DataBase.OpenDatabase(cretObjPath);
            if (FindTableExsit(CrpDb, tableName) == false)
            {
                targetDb.Close();
                CrpDb.Close();
                return false;
            }

            TableDef targetTableDef = targetDb.TableDefs[tableName];
            TableDef crpTableDef = CrpDb.TableDefs[tableName];

            // Equal counts are required because the loop below indexes crpFList with positions
            // taken from targetFList.
            if (targetTableDef.Fields.Count != crpTableDef.Fields.Count)
            {
                targetDb.Close();
                CrpDb.Close();
                return false;
            }

            List<string> targetFList = new List<string>();
            List<string> crpFList = new List<string>();

            foreach (Field acField in crpTableDef.Fields)
            {
                crpFList.Add(acField.Name);
            }

            foreach (Field acField in targetTableDef.Fields)
            {
                targetFList.Add(acField.Name);
            }

            for (int i = 0; i < targetFList.Count; i++)
            {
                if (targetFList[i] != crpFList[i])
                {
                    targetDb.Close();
                    CrpDb.Close();
                    return false;
                }
            }
            targetDb.Close();
            CrpDb.Close();
            return true;
        }
        #endregion

        #region Method:public string Table_GetTableFieldInputMask ...
        /// <summary>
        /// Returns the field's EditMask property text, or an empty string when the table, the field
        /// or the property is missing.
        /// </summary>
        public string Table_GetTableFieldInputMask(string testObjPath, string strTableName, string strFieldName)
        {
            string strMask = "";
            Database objTargetDbs = DataBase.OpenDatabase(testObjPath);
            if (FindTableExsit(objTargetDbs, strTableName) == false)
            {
                objTargetDbs.Close();
                return "";
            }
            TableDef objTargetTableDef = objTargetDbs.TableDefs[strTableName];
            if (FindColumnExist(objTargetTableDef.Fields, strFieldName) == false)
            {
                objTargetDbs.Close();
                return "";
            }
            foreach (Property acProperty in objTargetTableDef.Fields[strFieldName].Properties)
            {
                if (acProperty.Name != @"EditMask")
                {
                    continue;
                }

                strMask = (acProperty.Value).ToString();
                break;
            }
            objTargetDbs.Close();
            return strMask;
        }
        #endregion

        #region Method:public bool Table_LinkExsit ...
        /// <summary>
        /// Performs the same test as LinkExsit, but through GetLink. Names are trimmed, the scan
        /// stops at the first match, and a table with no columns counts as no match instead of
        /// raising.
        /// </summary>
        public bool Table_LinkExsit(string testObjPath, string para1, string para2)
        {
            bool result = false;
            foreach (_Table acTable in GetTables(testObjPath))
            {
                if (GetLink(acTable, para1, para2))
                {
                    result = true;
                    break;
                }
            }

            if (acApp.State == 1)
            {
                acApp.Close();
            }
            return result;
        }
        #endregion

        #region Method:public int Table_GetTableFieldConut ...
        /// <summary>
        /// Returns the column count of the first table with exactly this name, or 0 when there is
        /// none.
        /// </summary>
        public int Table_GetTableFieldConut(string testObjPath, string tableName)
        {
            int result = 0;
            foreach (Table table in GetTables(testObjPath))
            {
                if (table.Name != tableName)
                {
                    continue;
                }

                result = table.Columns.Count;
                break;
            }
            if (acApp.State != 0)
            {
                acApp.Close();
            }
            return result;
        }
        #endregion

        #region Method:public bool Table_TableExsit ...
        /// <summary>
        /// Matches the table name case-insensitively, with tableName trimmed. Tables of every ADOX
        /// type count, not only those of type Constant.TableStr.
        /// </summary>
        public bool Table_TableExsit(string testObjPath, string tableName)
        {
            bool result = false;
            Tables tables = GetTables(testObjPath);
            // A file that is missing or does not open has no tables.
            if (tables == null)
            {
                return false;
            }
            foreach (_Table acTable in tables)
            {
                if (acTable.Name.ToLower() != tableName.Trim().ToLower())
                {
                    continue;
                }

                result = true;
                break;
            }

            if (acApp.State != 0)
            {
                acApp.Close();
            }
            return result;
        }
        #endregion

        #region Method:public bool Table_TableExsit2 ...
        /// <summary>
        /// Looks in another file in the same folder: the file-name part of testObjPath is replaced
        /// by dbname. For example, "D:\w\test.accdb" with dbname "other.accdb" reads
        /// "D:\w\other.accdb". Replace acts on every occurrence of that file name within the path.
        /// </summary>
        public bool Table_TableExsit2(string testObjPath, string dbname, string tableName)
        {
            bool result = false;
            string filename = Path.GetFileName(testObjPath);
            if (filename != null)
            {
                string newpathStr = testObjPath.Replace(filename, dbname);

                foreach (_Table acTable in GetTables(newpathStr))
                {
                    if (acTable.Name.ToLower() != tableName.Trim().ToLower())
                    {
                        continue;
                    }

                    result = true;
                    break;
                }
            }

            if (acApp.State != 0)
            {
                acApp.Close();
            }
            return result;
        }
        #endregion

        #region Method:public string Table_GetTableFieldType ...
        /// <summary>
        /// Returns the ADOX type name of the column. The table name is matched trimmed and
        /// case-insensitively, the column name trimmed but case-sensitively, and an empty string is
        /// returned when nothing matches.
        /// </summary>
        public string Table_GetTableFieldType(string testObjPath, string tableName, string strFieldName)
        {
            foreach (Table acTable in GetTables(testObjPath))
            {
                if (acTable.Name.Trim().ToLower() != tableName.Trim().ToLower())
                {
                    continue;
                }

                foreach (Column acColum in acTable.Columns)
                {
                    if (acColum.Name.Trim() != strFieldName.Trim())
                    {
                        continue;
                    }

                    // Returning from inside the loop skips the final close, so the connection is
                    // closed here first.
                    acApp.Close();
                    return acColum.Type.ToString();
                }
            }

            if (acApp.State != 0)
            {
                acApp.Close();
            }
            return "";

        }
        #endregion
        #endregion
        #region 表格
        #region Method:public bool Table_ColumnCompare ... 判断表格对象的列（字段）名同英文自动化源代码是否一致
        /// <summary>
        /// Passes when every column name of the reference table appears in the test table,
        /// considering only tables of type Constant.TableStr; extra test columns are allowed. A
        /// table absent from the reference leaves its list empty, and the check passes.
        /// </summary>
        public bool Table_ColumnCompare(string testObjPath, string cretObjPath, string tableName)
        {
            // The test catalog is fetched first, and its enumeration below depends on the
            // connection being kept open.
            Tables target = GetTables(testObjPath);
            // The next GetTables opens a new connection, so the student's is kept to be closed.
            ADODB.Connection targetConnection = acApp;
            List<string> targetList = new List<string>();
            Tables CrpTables = GetTables(cretObjPath);
            List<string> CrpList = new List<string>();
            foreach (Table pTable in target)
            {
                if (pTable.Type != Constant.TableStr)
                {
                    continue;
                }

                if (pTable.Name != tableName)
                {
                    continue;
                }

                foreach (Column acCol in pTable.Columns)
                {
                    targetList.Add(acCol.Name);
                }
            }


            foreach (Table cTable in CrpTables)
            {
                if (cTable.Type != Constant.TableStr)
                {
                    continue;
                }

                if (cTable.Name != tableName)
                {
                    continue;
                }

                foreach (Column acCol in cTable.Columns)
                {
                    CrpList.Add(acCol.Name);
                }
            }

            bool result = false;
            int i = 0;
            foreach (string s1 in CrpList)
            {
                if (targetList.Contains(s1))
                {
                    i++;
                }
            }

            // i counts the reference names found in the test list. For example, 2 of 2 found
            // passes, and 1 of 2 found fails.
            if (i == CrpList.Count)
            {
                result = true;
            }

            // acApp now holds the reference connection; the kept test connection is closed
            // separately.
            if (acApp.State == 1)
            {
                acApp.Close();
            }
            targetConnection.Close();


            return result;


        }
        #endregion

        #region Method:public bool Table_PointColumnSort ...
        /// <summary>
        /// para1=表名
        /// para2=字段名
        /// para3=排序，可设置成升序或者降序
        /// </summary>
        public bool Table_PointColumnSort(string testObjPath, string tableName,string column,string sort)
        {

            // Passes when the named column of a table of type Constant.TableStr has the ADOX
            // SortOrder chosen from sort.
            bool result = false;
 
          foreach (Table pTable in GetTables(testObjPath))
            {
                if (pTable.Type != Constant.TableStr)
                {
                    continue;
                }

                if (pTable.Name != tableName)
                {
                    continue;
                }

                foreach (Column acCol in pTable.Columns)
                {
                    if (acCol.Name != column)
                    {
                        continue;
                    }

                    // Ascending is the default, and it stays ascending for any sort text other
                    // than the two literals below.
                    SortOrderEnum alSortOrderEnum = SortOrderEnum.adSortAscending;

                    // The literal in the first case maps to ascending and the one in the second
                    // case to descending; ToLower leaves them unchanged.
                    switch (sort.ToLower())
                    {
                        case "升序":
                            alSortOrderEnum = SortOrderEnum.adSortAscending;
                            break;
                        case "降序":
                            alSortOrderEnum = SortOrderEnum.adSortDescending;
                            break;
                    }
                    if (acCol.SortOrder == alSortOrderEnum)
                    {
                        result = true;
                        break;
                    }
                }

                if (result)
                {
                    break;
                }
            }

            if (acApp.State == 1)
            {
                acApp.Close();
            }

            return result;

        }
        #endregion

        #region Method:public bool Table_ColumnReName ...
        /// <summary>
        /// Passes when the table's column list lacks oldColumn and contains newColumn, both matched
        /// exactly. For example, columns {ID, FullName} with oldColumn "Name" and newColumn
        /// "FullName" pass.
        /// </summary>
        public bool Table_ColumnReName(string testObjPath, string tableName,string oldColumn,string newColumn)
        {

            Tables targetTables = GetTables(testObjPath);
            List<string> columnList = new List<string>();
 
          foreach (Table pTable in targetTables)
            {
                if (pTable.Type != Constant.TableStr)
                {
                    continue;
                }

                if (pTable.Name != tableName)
                {
                    continue;
                }

                foreach (Column column in pTable.Columns)
                {
                 columnList.Add(column.Name);
                }
                // Only the first table of type Constant.TableStr with this name is read.
                break;
            }

          bool result1 = columnList.Contains(oldColumn);
          bool result2 = columnList.Contains(newColumn);
            if (acApp.State == 1)
            {
                acApp.Close();
            }

            return result1==false&&result2;

        }
        #endregion

        #region Method:public bool Table_Update ...
        public bool Table_Update(string testObjPath, string cretObjPath, string para1, string para2)
        {
            try
            {
                // Every "!" in para2 becomes "*" before para2 goes into the SQL.
                para2 = para2.Replace("!", "*");
                string targetSql = "update [" + para2 + "] set " + para1;
                // For any name other than Sheet1, a FROM clause naming the worksheet in the ACE
                // form [name$] is appended. For example, para2 "Data" and para1 "X=1" give: update
                // [Data] set X=1 from [Data$].
                if (para2 != "Sheet1")
                {
                    targetSql = targetSql + " from [" + para2 + "$]";
                }




                // DataPath is switched before each query, so the same SQL text runs first on the
                // test file and then on the reference file.
                _dataAccess.DataPath = testObjPath;
                DataTable targetDt = _dataAccess.GetDataTableForAce(targetSql, "");


                _dataAccess.DataPath = cretObjPath;
                DataTable crpDt = _dataAccess.GetDataTableForAce(targetSql, "");

                if (targetDt == null || crpDt == null)
                {
                    return false;
                }
                // The row counts must match before rows are compared by index.
                if (crpDt.Rows.Count != targetDt.Rows.Count)
                {
                    return false;
                }

                // Only the first column of each row is compared, in the order the rows come back.
                for (int i = 0; i < crpDt.Rows.Count; i++)
                {

                    if (targetDt.Rows[i][0].ToString() != crpDt.Rows[i][0].ToString())
                    {
                        return false;
                    }
                }

                // acApp is not used above; it is closed only if an earlier call left it open.
                if (acApp.State == 1)
                {
                    acApp.Close();
                }

                return true;
            }
            catch (Exception)
            {
                if (acApp.State == 1)
                {
                    acApp.Close();
                }

                return false;
            }
        }
        #endregion

        #region Method:public bool GetColumnNote ...
        /// <summary>
        /// Compares, as text, the ADOX column property at position 2 of column para1 in table
        /// tableName between the test file and cbPath. Column names are compared trimmed and
        /// case-insensitively; table names are compared exactly.
        /// </summary>
        public bool GetColumnNote(string testObjPath, string tableName, string para1, string description, string cbPath)
        {
            bool result = false;
            Tables targetTables = GetTables(testObjPath);


            foreach (Table pTable in targetTables)
            {
                if (pTable.Type != Constant.TableStr)
                {
                    continue;
                }

                if (pTable.Name != tableName)
                {
                    continue;
                }
                foreach (Column pColumn in pTable.Columns)
                {
                    if (pColumn.Name.ToLower().Trim() != para1.ToLower().Trim())
                    {
                        continue;
                    }

                    // The reference catalog is opened only once the student column has been found,
                    // and it is searched for the same table name and the same trimmed,
                    // case-insensitive column name.
                    // GetTables opens a new connection for the reference, so the student's is kept
                    // and put back once the reference has been read.
                    ADODB.Connection targetConnection = acApp;
                    Tables cbTable = GetTables(cbPath);
                    foreach (Table cTable in cbTable)
                    {
                        if (cTable.Type != Constant.TableStr)
                        {
                            continue;
                        }

                        if (cTable.Name != tableName)
                        {
                            continue;
                        }

                        foreach (Column cColumn in cTable.Columns)
                        {
                            if (cColumn.Name.ToLower().Trim() != para1.ToLower().Trim())
                            {
                                continue;
                            }

                            // The properties are compared by position, not by name, so both
                            // columns must list their properties in the same order for this to
                            // compare like with like.
                            if ((pColumn.Properties[2].Value).ToString() == (cColumn.Properties[2].Value).ToString())
                            {
                                result = true;
                                break;
                            }

                        }

                    }
                    // Frees the reference file before the outer column loop resumes on the test
                    // catalog.
                    acApp.Close();
                    acApp = targetConnection;
                    if (result)
                    {
                        break;
                    }
                }
                if (result)
                {
                    break;
                }

            }

            if (acApp.State == 1)
            {
                acApp.Close();
            }
            return result;
        }
        #endregion

        #region Method:public bool Table_TableOrderBy ...
        /// <summary>
        /// Compares the OrderBy table property of table fieldName between the two files. If either
        /// table lacks the property or is unknown, the indexer raises and the catch returns false.
        /// </summary>
        public bool Table_TableOrderBy(string testObjPath, string cretObjPath, string fieldName)
        {
            try
            {
                bool result = false;
                Database db1 = DataBase.OpenDatabase(testObjPath);
 
                TableDef t1 = db1.TableDefs[fieldName];
                Database db2 = DataBase.OpenDatabase(cretObjPath);
                TableDef t2 = db2.TableDefs[fieldName];
                // Both the property names and the value text must match exactly.
                if (t1.Properties["OrderBy"].Name == t2.Properties["OrderBy"].Name &&
                    (t1.Properties["OrderBy"].Value).ToString() == (t2.Properties["OrderBy"].Value).ToString())
                {
                    result = true;
                }

                db1.Close();
                db2.Close();
                return result;
            }
            catch 
            {
                return false;
            }



        }
        #endregion

        #region Method:public bool Table_TableLinkSource ...
        /// <summary>
        /// Passes when a TableDef with exactly this name has a Connect string containing
        /// "DATABASE=" or the fixed DSN text.
        /// </summary>
        public bool Table_TableLinkSource(string testObjPath, string tableName)
        {
            try
            {
                bool result = false;
                Database db1 = DataBase.OpenDatabase(testObjPath);


                foreach (TableDef t1 in db1.TableDefs)
                {
                    if (t1.Name == tableName)
                    {
                        // Connect is the DAO link string; a local table has an empty one, which
                        // contains neither text.
                        if (t1.Connect.Contains("DATABASE=") || t1.Connect.Contains("DSN=archival"))
                        {
                            result = true;
                            break;
                        }
                    }
                }
                db1.Close();
                return result;
            }
            catch
            {
                return false;
            }



        }
        #endregion

        #region Method:public bool Table_ValidationRule ...
        /// <summary>
        /// Compares the table-level DAO ValidationRule of the named table in both files. The
        /// reference file is opened only after the test table is found. Two tables without a rule
        /// both give empty text and pass.
        /// </summary>
        public bool Table_ValidationRule(string testObjPath, string tableName, string para1, string description, string cretObjPath)
        {
            try
            {
                bool result = false;
                Database db1 = DataBase.OpenDatabase(testObjPath);
                foreach (TableDef t1 in db1.TableDefs)
                {
                    if (t1.Name == tableName)
                    {
                        Database db2 = DataBase.OpenDatabase(cretObjPath);
                        foreach (TableDef t2 in db2.TableDefs)
                        {
                            if (t2.Name == tableName)
                            {
                                // Exact, case-sensitive text comparison of the two rules.
                                if (t1.ValidationRule == t2.ValidationRule)
                                {
                                    result = true;
                                    break;
                                }

                            }
                        }

                        db2.Close();

                    }
                }

                db1.Close();
                return result;
            }
            catch
            {
                return false;
            }


        }
        #endregion

        #region Method:public bool Table_ValidationText ...
        /// <summary>
        /// Follows the same steps as Table_ValidationRule, but compares the table-level
        /// ValidationText.
        /// </summary>
        public bool Table_ValidationText(string testObjPath, string tableName, string para1, string description, string cretObjPath)
        {
            try
            {
                bool result = false;
                Database db1 = DataBase.OpenDatabase(testObjPath);
                foreach (TableDef t1 in db1.TableDefs)
                {
                    if (t1.Name == tableName)
                    {
                        Database db2 = DataBase.OpenDatabase(cretObjPath);
                        foreach (TableDef t2 in db2.TableDefs)
                        {
                            if (t2.Name == tableName)
                            {
                                if (t1.ValidationText == t2.ValidationText)
                                {
                                    result = true;
                                    break;
                                }

                            }
                        }

                        db2.Close();

                    }
                }

                db1.Close();
                return result;
            }
            catch
            {
                return false;
            }


        }
        #endregion

        #region Method:public bool Table_DataInput ...
        /// <summary>
        /// Opens a second file in the same folder as testObjPath, named by inputObjPath. It passes
        /// when table para1 there has the same RecordCount as in the test file, or the same number
        /// of fields.
        /// </summary>
        public bool Table_DataInput(string testObjPath, string inputObjPath, string para1)
        {
            try
            {
                bool result = false;
                Database db1 = DataBase.OpenDatabase(testObjPath);
                if (FindTableExsit(db1, para1) == false)
                {
                    db1.Close();
                    return false;
                }
                TableDef t1 = db1.TableDefs[para1];

                string full = Path.GetFullPath(testObjPath);
                string name = Path.GetFileName(testObjPath);


                // Replacing the file name inside the full path keeps the folder. For example,
                // "D:\w\test.accdb" with "input.accdb" gives "D:\w\input.accdb".
                Database db2 = DataBase.OpenDatabase(full.Replace(name, inputObjPath));
                TableDef t2 = db2.TableDefs[para1];

                // Either equality is enough.
                if (t1.RecordCount == t2.RecordCount || t1.Fields.Count == t2.Fields.Count)
                {
                    result = true;
                }

                db1.Close();
                db2.Close();
                return result;
            }
            catch 
            {
                return false;
            }


        }
        #endregion

        #region Method:public bool Table_TableLinkSourceText(string testObjPath, string tableName, string para1)
        /// <summary>
        /// Passes when the named table's SourceTableName equals para1, ignoring case, or its
        /// Connect string contains the fixed DSN text.
        /// </summary>
        public bool Table_TableLinkSourceText(string testObjPath, string tableName, string para1)
        {
            try
            {
                bool result = false;
                Database db1 = DataBase.OpenDatabase(testObjPath);


                foreach (TableDef t1 in db1.TableDefs)
                {
                    if (t1.Name == tableName)
                    {
                        if ((t1.SourceTableName).ToLower() == para1.ToLower() || t1.Connect.Contains("DSN=手机号码静态库"))
                        {
                            result = true;
                            break;
                        }
                    }
                }
                db1.Close();
                return result;
            }
            catch
            {
                return false;
            }



        }
        #endregion

        #region Method:public bool Table_ColunmDataList(string testObjPath, string tableName, string column, string list)
        /// <summary>
        /// Compares a field's RowSource with list after bringing their separators to commas.
        /// </summary>
        public bool Table_ColunmDataList(string testObjPath, string tableName, string column, string list)
        {
            try
            {
                bool result = false;
                Database db1 = DataBase.OpenDatabase(testObjPath);
                foreach (TableDef t1 in db1.TableDefs)
                {
                    if (t1.Name != tableName)
                    {
                        continue;
                    }

                    foreach (Field field in t1.Fields)
                    {
                        if (field.Name != column)
                        {
                            continue;
                        }

                        // Fields without a RowSource are skipped, since indexing an absent
                        // property raises.
                        if (FindPropertiesExsit(field.Properties, "RowSource") == false)
                        {
                            continue;
                        }

                        // In RowSource both ';' and '|' become ',', but in list only '|' does. For
                        // example, RowSource "A;B" and list "A|B" both become "A,B" and pass,
                        // while list "A;B" stays as it is and fails.
                        if ((field.Properties["RowSource"].Value).ToString().Replace(';', ',').Replace('|',',') == list.Replace('|',','))
                        {
                            result = true;
                            break;
                        }
                    }

                    if (result)
                    {
                        break;
                    }
                }

                db1.Close();
                return result;
            }
            catch
            {
                return false;
            }

        }
        #endregion

        #region Method:private static bool FindPropertiesExsit(Properties p1, string proName)
        /// <summary>
        /// Exact, case-sensitive membership test on DAO property names. Callers run it before
        /// Properties[name], which raises for a name that is not present.
        /// </summary>
        private static bool FindPropertiesExsit(Properties p1, string proName)
        {
            List<string> pList = new List<string>();

            foreach (Property p in p1)
            {
                pList.Add(p.Name);
            }

            return pList.Contains(proName);
        }
        #endregion

        #region Method:public bool Table_TableSourcePic(string testObjPath, string tableName, string para1, string para2)
        /// <summary>
        /// Passes when field para1 of table tableName has a Value whose text equals para2 exactly.
        /// Any error, including one from reading Value, returns false.
        /// </summary>
        public bool Table_TableSourcePic(string testObjPath, string tableName, string para1, string para2)
        {
            try
            {
                bool result = false;
                Database db1 = DataBase.OpenDatabase(testObjPath);
                foreach (TableDef t1 in db1.TableDefs)
                {
                    if (t1.Name == tableName)
                    {
                        foreach (Field field in t1.Fields)
                        {
                            if (field.Name == para1)
                            {
                                if ((field.Value).ToString() == para2)
                                {
                                    result = true;
                                    break;
                                }
                            }
                        }
                    }
                    // Stops scanning tables once a match is found.
                    if (result)
                    {
                        break;
                    }
                }

                db1.Close();
                return result;
            }
            catch
            {
                return false;
            }



        }


        #endregion
        #endregion

        #region Constructor
        /// <summary>
        /// Creates the DataAccess helper, a new ADODB connection and the ViewModule. The new
        /// connection starts closed, so the first GetTables call reuses it instead of replacing it.
        /// </summary>
        public TableModule()
        {
            _dataAccess = new DataAccess();
            acApp = new ADODB.ConnectionClass();
            _viewModule = new ViewModule();
        }
        #endregion
    }
}
