/*
 * Scores a student's Access work against a key file. AccessEnter reads the key one line at a time.
 * For each line it builds the student file path from the static TestDir and the template path from
 * topicDir, ends leftover hidden Access processes, and sends the line's action to one of the
 * helper objects. It adds the line's points when the check returns true, and appends the line's
 * mark to the result file when it does not. The helpers are created once in the constructor and
 * shared by every line. isAnswered and CheckUserAnswerTime form a separate path: they pick a
 * template .mdb by name prefix and problem type id, then report whether a same-named user file was
 * written today.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Text;
using System.IO;
using Microsoft.Office.Interop.Access.Dao;
using Microsoft.Office.Interop.Access;
using ADOX;
namespace AccessHelper
{
    /// <summary>
    /// Holds one instance of each checking helper and runs a key file through them line by line;
    /// the helpers are kept for the object's whole lifetime and reused on every call.
    /// </summary>
    public class GeneralModule : IDisposable
    {
        /// <summary>
        /// Serves the Table_ actions plus LinkExsit, TableFeildTitle and GetColumnNote; its
        /// Table_TableExsit also gates the first two Record_ actions before recordModule is called.
        /// </summary>
        private readonly TableModule tableModule;
        /// <summary>
        /// Used only by the three Record_ actions, two of which are reached only after tableModule
        /// confirms the table exists.
        /// </summary>
        private readonly RecordModule recordModule;
        /// <summary>
        /// Serves the View_ actions and UpdateAfterCheck, including
        /// View_ViewQueryDefsCompareByWhere, which sits among the table cases in the switch.
        /// </summary>
        private readonly ViewModule viewModule;
        /// <summary>
        /// Serves the Wind_ actions, ControlSource and the Control region cases from ControlEnable
        /// through TableControlBox; its Wind_WindExsit also gates Wind_ControlExsit, Wind_WindLabel
        /// and Control_ControlLabelFontName.
        /// </summary>
        private readonly WindModule windModule;
        /// <summary>
        /// Used by the Control_ actions and ControlCode; other control-related actions such as
        /// ControlEnable and ControlSource go to windModule instead.
        /// </summary>
        private readonly ControlModule controlModule;
        /// <summary>
        /// Serves every action in the Report region, including the ones whose names start with Get.
        /// </summary>
        private readonly ReportModule reportModule;
        /// <summary>
        /// Used only by the DB_DBExsit action, which passes it the student file and nothing else.
        /// </summary>
        private readonly DataBase dataBase;
        /// <summary>
        /// Used only by the Marco_MarcoExsit and Marco_MarcoRun actions.
        /// </summary>
        private readonly MarcoModule marcoModule;
        /// <summary>
        /// Used only by the four actions in the Ver2 region.
        /// </summary>
        private readonly ModelModule modelModule;

        /// <summary>
        /// Static, so one value is shared by every GeneralModule in the process. AccessEnter joins
        /// it with a backslash and the key line's file name to find the student's file, so a value
        /// D and a name N give D\N. A null value leaves only a leading backslash before the name.
        /// </summary>
        public static string TestDir { get; set; }

        /// <summary>
        /// Creates all nine helpers up front; the same instances then serve every key line of every
        /// AccessEnter call on this object, so no helper is rebuilt per check.
        /// </summary>
        public GeneralModule()
        {
            tableModule = new TableModule();
            recordModule = new RecordModule();
            viewModule = new ViewModule();
            windModule = new WindModule();
            controlModule = new ControlModule();
            reportModule = new ReportModule();
            dataBase = new DataBase();
            marcoModule = new MarcoModule();
            modelModule = new ModelModule();
        }

        /// <summary>
        /// Returns the total points of the key lines whose check passed. resultPath gets one
        /// appended line per failed check and is not cleared first, so marks from earlier runs stay
        /// in it. For example, three lines worth 5, 3 and 2 where only the third fails return 8,
        /// and only the third line's mark is appended.
        /// </summary>
        public int AccessEnter(string topicDir, string keyCsvPath, string resultPath)
        {
            // Only topicDir and keyCsvPath are checked here. A null resultPath makes each append
            // throw inside WriterOrAppendFile, where the exception is caught and only reported as
            // false.
            if (topicDir == null)
            {
                // Thrown before the key file is opened, so nothing is scored and resultPath is not
                // touched.
                throw new ArgumentNullException("topicDir");
            }
            if (keyCsvPath == null)
            {
                throw new ArgumentNullException("keyCsvPath");
            }

            // Running total for this call; only positive per-line points are ever added, so it
            // never goes down.
            int score = 0;
            // Outcome of the current line's check. It is set back to false before each dispatch,
            // so an action with no matching case counts as failed.
            bool _reslut = false;
            // Holds the current line's action name after trimming and the ';' to ',' replacement,
            // with any leading '!' removed below.
            string strAction = "";
            // TestDir is read once per call, so changing it while a call is running has no effect
            // on the lines that remain.
            string access = TestDir;

            // The key file is read with Encoding.Default, the same encoding WriterOrAppendFile
            // uses for marks. The reader is closed when the loop ends or when an exception escapes
            // the loop.
            using (StreamReader keyCsvReader = new StreamReader(keyCsvPath, System.Text.Encoding.Default))
            {
                string keyCsvLine = "";
                while ((keyCsvLine = keyCsvReader.ReadLine()) != null)
                {
                    // Blank lines and lines starting with '#' are skipped; they neither add points
                    // nor write a mark.
                    if (string.IsNullOrEmpty(keyCsvLine)) continue;
                    if (keyCsvLine.StartsWith("#")) continue;

                    // Fields are split on every comma with no quoting, so a field cannot hold a
                    // comma; arguments that need one use ';' and are converted back below. Layout:
                    // 0 file name, 1 action, 2 to 5 arguments, 6 points, 7 mark written on
                    // failure.
                    string[] arr = keyCsvLine.Split(',');
                    string sfilename = "";
                    if (arr.Length > 0)
                    {
                        // The file name is used untrimmed, so any spaces around it become part of
                        // both the student path and the template path.
                        sfilename = arr[0];
                        // Both paths use the same file name, so the student's database and the
                        // template must carry the same name in their own directories.
                        string accessFile = access + "\\" + sfilename; //学生用户答案文件位置
                        string topicFile = topicDir + "\\" + sfilename; //模板答案文件位置
                        if (arr.Length > 1)
                        {
                            // For example, " Table_FontSize " becomes "Table_FontSize". The ';'
                            // replacement matters only for arguments, since no action name in the
                            // switch contains a comma.
                            strAction = arr[1].Trim().Replace(';', ',');
                        }
                                                
                        // The reads of fields 2 to 7 assume at least eight fields. A shorter line
                        // throws IndexOutOfRangeException here, outside the try below, which ends
                        // the whole AccessEnter call rather than failing just that line. An
                        // argument such as "A;B" reaches the helper as "A,B".
                        string strArgu = arr[2].Trim().Replace(';', ',');
                        string strArgu2 = arr[3].Trim().Replace(';', ',');
                        string strArgu3 = arr[4].Trim().Replace(';', ',');
                        string strArgu4 = arr[5].Trim().Replace(';', ',');

                        int intscore = 0;
                        // A non-numeric or empty points field leaves intscore at 0, so the line
                        // can pass without adding anything; a negative value is skipped later by
                        // the intscore > 0 check.
                        int.TryParse(arr[6].Trim(), out intscore);

                        // The mark is taken untrimmed, and this exact text is appended to
                        // resultPath when the line fails.
                        string ExcutionMark = arr[7];

                        // A leading '!' is removed and has no other effect: "!Table_TableExsit"
                        // dispatches exactly like "Table_TableExsit", and its result is not
                        // inverted. An empty action field makes Substring throw here, outside the
                        // try, which ends the run.
                        if (strAction.Substring(0, 1) == "!")
                        {
                            strAction = strAction.Substring(1);
                        }

                        // Process cleanup and the dispatched check both run inside this try, so
                        // any exception from a helper becomes a failed line and the loop goes on
                        // to the next one.
                        try
                        {
                            //关闭所有access进程，准备再次启动
                            _reslut = false;
                            // This inner try stops a failure while listing or killing processes,
                            // such as a denied request or a process that exits in between, from
                            // failing the line; the check below runs either way.
                            try
                            {
                                // Every hidden MSACCESS process, as the instances started here are,
                                // is waited on for up to 200 ms and then killed; an Access window
                                // the user has open is visible and left running. This runs before
                                // each key line, so each check starts with no Access instance left
                                // over from the previous one.
                                foreach (Process oProcess in Process.GetProcessesByName("MSACCESS"))
                                {
                                    if (!oProcess.HasExited && oProcess.MainWindowHandle == IntPtr.Zero)
                                    {
                                        if (!oProcess.WaitForExit(200))
                                        {
                                            oProcess.Kill();
                                        }
                                    }
                                    // Each Process object is disposed whether or not it was
                                    // killed, since GetProcessesByName returns a new object for
                                    // every running instance.
                                    oProcess.Dispose();
                                }
                            }
                            catch
                            {
                                //can't stop
                            }


                            // Matching is exact and case-sensitive. An action not listed falls to
                            // default, leaves _reslut false, and so writes the line's mark.
                            switch (strAction)
                            {
                                #region Database (共通)


                                // Checks the student file alone; no template path or argument is
                                // passed.
                                case "DB_DBExsit":
                                    _reslut = dataBase.DB_DBExsit(accessFile);
                                    break;

                                #endregion

                                #region Table


                                #region データシート
                                // The data sheet cases that take strArgu to strArgu3 work on the
                                // student file only, while those that take topicFile get both
                                // databases and one argument.
                                case "Table_ColumnReName": //データシート列名称
                                    _reslut = tableModule.Table_ColumnReName(accessFile, strArgu, strArgu2, strArgu3);
                                    break;
                                case "Table_PointColumnSort": //任意フィールドの表示順(左から)
                                    _reslut = tableModule.Table_PointColumnSort(accessFile, strArgu, strArgu2, strArgu3);
                                    break;
                                case "Table_ColumnCompare": //フィールドの表示順を比較
                                    // Cases like this pass topicFile second, giving the helper
                                    // both the student database and the template; cases without it
                                    // work on the student file alone.
                                    _reslut = tableModule.Table_ColumnCompare(accessFile, topicFile, strArgu);
                                    break;
                                // Has no Table_ prefix, but the key file must use this exact name;
                                // it goes to tableModule with two arguments.
                                case "LinkExsit": //receivedFile.accdbにAllCodes.accdbへのリンクが見つかりません。
                                    _reslut = tableModule.LinkExsit(accessFile, strArgu, strArgu2);
                                    break;

                                // Table_FontSize works on the student file with three arguments,
                                // while Table_TableFontSize below takes the template and one
                                // argument; the two are separate methods.
                                case "Table_FontSize": //テーブルフォントサイズ
                                    _reslut = tableModule.Table_FontSize(accessFile, strArgu, strArgu2, strArgu3);
                                    break;
                                case "Table_FontColor": //テーブル文字色        //フォントの色
                                    _reslut = tableModule.Table_FontColor(accessFile, topicFile, strArgu);
                                    break;
                                case "Table_TableFontSize": //TableFontSize
                                    _reslut = tableModule.Table_TableFontSize(accessFile, topicFile, strArgu);
                                    break;
                                case "Table_DatasheetFontName": //テーブルフォント名 受付名簿 MSP 明朝
                                    _reslut = tableModule.Table_DatasheetFontName(accessFile, topicFile, strArgu);
                                    break;
                                #endregion

                                // Table_TableExsit2 takes a second argument that Table_TableExsit
                                // does not. The latter is also reused by the Record region as a
                                // gate before record checks.
                                case "Table_TableExsit2": //時間割表 非表示 データシートビューのみ
                                    _reslut = tableModule.Table_TableExsit2(accessFile, strArgu, strArgu2);
                                    break;
                                case "Table_TableExsit": //時間割表 テーブル
                                    _reslut = tableModule.Table_TableExsit(accessFile, strArgu);
                                    break;
                                // Table_FieldCompare and Table_FieldCompareOrder share the same
                                // argument shape and differ only in the method called.
                                case "Table_FieldCompare": //TableField
                                    _reslut = tableModule.Table_FieldCompare(accessFile, topicFile, strArgu);
                                    break;
                                case "Table_FieldCompareOrder": //TableField
                                    _reslut = tableModule.Table_FieldCompareOrder(accessFile, topicFile, strArgu);
                                    break;
                                // Takes two arguments after the template, unlike the two field
                                // comparisons above, which take one.
                                case "Table_FieldTypeCompare": //Access テーブル設計 午前_時間 データ型比較
                                    _reslut = tableModule.Table_FieldTypeCompare(accessFile, topicFile, strArgu, strArgu2);
                                    break;

                                // topicFile is passed last here, after three arguments, instead of
                                // second as in most cases; argument order must match each helper's
                                // signature.
                                case "Table_FeildAppendOnly": //Appendonly
                                    _reslut = tableModule.Table_FeildAppendOnly(accessFile, strArgu, strArgu2, strArgu3, topicFile);
                                    break;

                                // Here topicFile is second again, followed by two arguments.
                                case "Table_FeildIndex": //Index
                                    _reslut = tableModule.Table_FeildIndex(accessFile, topicFile, strArgu, strArgu2);
                                    break;

                                case "Table_FieldDefSizeCompare": //TableField
                                    _reslut = tableModule.Table_FieldDefSizeCompare(accessFile, topicFile, strArgu, strArgu2);
                                    break;

                                // One argument with the template; the key line's other argument
                                // fields are ignored.
                                case "Table_KeyCompare": //主キー設定 rmPresence TableKeyCompare
                                    _reslut = tableModule.Table_KeyCompare(accessFile, topicFile, strArgu);
                                    break;
                                // Table_ImportFile and Table_ExportFile both receive the template;
                                // export takes one more argument than import.
                                case "Table_ImportFile":
                                    _reslut = tableModule.Table_ImportFile(accessFile, topicFile, strArgu);
                                    break;
                                case "Table_ExportFile":
                                    _reslut = tableModule.Table_ExportFile(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                // Works on the student file with three arguments and no template.
                                case "Table_Where": //テーブルSQLBase01賃借料'賃借料'レコードの単価を２３４５に変更、　曜日      水曜日を金曜日に変更　　
                                    _reslut = tableModule.Table_Where(accessFile, strArgu, strArgu2, strArgu3);
                                    break;

                                // Takes the template and two arguments, unlike Table_Where above.
                                case "Table_Update":
                                    _reslut = tableModule.Table_Update(accessFile, topicFile, strArgu, strArgu2);
                                    break;


                                case "Table_RelationCompare": //TableTableRelation
                                    _reslut = tableModule.Table_RelationCompare(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                // Table_SqlFindExist passes three arguments and no template, while
                                // Table_SqlFindEqut passes the template and two arguments.
                                case "Table_SqlFindExist": //SQL:SELECT Exist 質問:音楽科
                                    _reslut = tableModule.Table_SqlFindExist(accessFile, strArgu, strArgu2, strArgu3);
                                    break;
                                case "Table_SqlFindEqut": //SQL:SELECT Exist 質問:音楽科
                                    _reslut = tableModule.Table_SqlFindEqut(accessFile, topicFile, strArgu, strArgu2);
                                    break;

                                // Takes the template and two arguments; the same call is reached
                                // through the Table_ColumnShow22 alias further down.
                                case "Table_ColumnShow": //DB_医療 (既存テーブル)　[受付名簿]テーブル表示
                                    _reslut = tableModule.Table_ColumnShow(accessFile, topicFile, strArgu, strArgu2);
                                    break;

                                // Table_ColumnWidth and Table_ColumnHide share the
                                // template-plus-two-arguments shape.
                                case "Table_ColumnWidth": //表示ST 受付名簿～問診票を連携 多項目入力 Ra0004_44
                                    _reslut = tableModule.Table_ColumnWidth(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                case "Table_ColumnHide":
                                    _reslut = tableModule.Table_ColumnHide(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                // The single-argument template cases from here to Table_Frozen
                                // each pass only strArgu.
                                case "Table_RowHeigth": //テーブル　行間隔
                                    _reslut = tableModule.Table_RowHeigth(accessFile, topicFile, strArgu);
                                    break;
                                case "Table_Filter": //Filter
                                    _reslut = tableModule.Table_Filter(accessFile, topicFile, strArgu);
                                    break;
                                case "Table_Frozen": //テーブル 先頭　ST
                                    _reslut = tableModule.Table_Frozen(accessFile, topicFile, strArgu);
                                    break;

                                // Table_FieldDefaultValue and Table_FieldInputMaskCompare take the
                                // template and two arguments.
                                case "Table_FieldDefaultValue": //既定値、　06
                                    _reslut = tableModule.Table_FieldDefaultValue(accessFile, topicFile, strArgu, strArgu2);
                                    break;

                                case "Table_FieldInputMaskCompare": //Access テーブル設計 入力規則
                                    _reslut = tableModule.Table_FieldInputMaskCompare(accessFile, topicFile, strArgu, strArgu2);
                                    break;

                                // These single-argument cases with the template run through
                                // Table_GridLineColor.
                                case "Table_BackGroundColor":
                                    _reslut = tableModule.Table_BackGroundColor(accessFile, topicFile, strArgu);
                                    break;
                                case "Table_DisplayViewsOnSharePointSite": //Table_DisplayViewsOnSharePointSite
                                    _reslut = tableModule.Table_DisplayViewsOnSharePointSite(accessFile, topicFile, strArgu);
                                    break;
                                case "Table_GridLineColor": //テーブル グリッド線色
                                    _reslut = tableModule.Table_GridLineColor(accessFile, topicFile, strArgu);
                                    break;
                                // Goes to tableModule despite the missing prefix, with three
                                // arguments and no template.
                                case "TableFeildTitle": //Feild Display Label 
                                    _reslut = tableModule.TableFeildTitle(accessFile, strArgu, strArgu2, strArgu3);
                                    break;

                                // An alias: it calls the same Table_ColumnShow with the same
                                // arguments as the Table_ColumnShow case, so either name in the
                                // key file gives the same result.
                                case "Table_ColumnShow22": //時間割表[受賃名簿]テーブル　水曜日　非表示&lt;/br&gt; Ra0001-023
                                    _reslut = tableModule.Table_ColumnShow(accessFile, topicFile, strArgu, strArgu2);
                                    break;

                                // Takes two arguments and no template.
                                case "Table_TableRelation": //[時間表]テーブルに[受賃名簿]、[国語])テーブルの追加連携 Ra0001-025
                                    _reslut = tableModule.Table_TableRelation(accessFile, strArgu, strArgu2);
                                    break;
                                case "Table_FeildFontSize": //(既存テーブル)　[時間割表]テーブルフィールド間隔 Ra0001-026
                                    _reslut = tableModule.Table_FeildFontSize(accessFile, strArgu, strArgu2, strArgu3);
                                    break;
                                // Table_FeildNullValue, Table_FeildDescription and
                                // Table_FeildValidateRule share one shape: three arguments
                                // followed by topicFile.
                                case "Table_FeildNullValue": //Cssn001 {Info}	プロパティ:【02】No Zero Length Stringの設定ができません
                                    _reslut = tableModule.Table_FeildNullValue(accessFile, strArgu, strArgu2, strArgu3, topicFile);
                                    break;
                                case "Table_FeildDescription":
                                    _reslut = tableModule.Table_FeildDescription(accessFile, strArgu, strArgu2, strArgu3, topicFile);
                                    break;
                                case "Table_FeildValidateRule": //テーブル設計 入力規則
                                    _reslut = tableModule.Table_FeildValidateRule(accessFile, strArgu, strArgu2, strArgu3, topicFile);
                                    break;
                                // Works on the student file with two arguments and no template.
                                case "Table_FeildNonExist": //国語テーブル変更（ID）
                                    _reslut = tableModule.Table_FeildNonExist(accessFile, strArgu, strArgu2);
                                    break;
                                // Takes the template second, followed by two arguments.
                                case "Table_SplitTable":
                                    _reslut = tableModule.Table_SplitTable(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                // Also goes to tableModule, with topicFile last like the
                                // Table_Feild cases above.
                                case "GetColumnNote": //注記・説明
                                    _reslut = tableModule.GetColumnNote(accessFile, strArgu, strArgu2, strArgu3, topicFile);
                                    break;
                                case "Table_TableOrderBy":
                                    _reslut = tableModule.Table_TableOrderBy(accessFile, topicFile, strArgu);
                                    break;
                                // Table_TableLinkSource takes one argument, while
                                // Table_TableLinkSourceText further down takes two; neither gets
                                // the template.
                                case "Table_TableLinkSource":
                                    _reslut = tableModule.Table_TableLinkSource(accessFile, strArgu);
                                    break;
                                case "Table_ValidationRule":
                                    _reslut = tableModule.Table_ValidationRule(accessFile, strArgu, strArgu2, strArgu3, topicFile);
                                    break;
                                case "Table_DataInput":
                                    _reslut = tableModule.Table_DataInput(accessFile, strArgu, strArgu2);
                                    break;

                                case "Table_TableLinkSourceText":
                                    _reslut = tableModule.Table_TableLinkSourceText(accessFile, strArgu, strArgu2);
                                    break;
                                // The cases from here to Table_TableSourcePic pass three arguments
                                // without the template.
                                case "Table_ColumnDeleted":
                                    _reslut = tableModule.Table_ColumnDeleted(accessFile, strArgu, strArgu2, strArgu3);
                                    break;
                                case "Table_ColunmDataList":
                                    _reslut = tableModule.Table_ColunmDataList(accessFile, strArgu, strArgu2, strArgu3);
                                    break;
                                case "Table_TableSourcePic":
                                    _reslut = tableModule.Table_TableSourcePic(accessFile, strArgu, strArgu2, strArgu3);
                                    break;
                                // Table_FeildFormat and Table_ValidationText put topicFile last.
                                case "Table_FeildFormat":
                                    _reslut = tableModule.Table_FeildFormat(accessFile, strArgu, strArgu2, strArgu3, topicFile);
                                    break;
                                case "Table_ValidationText": //テーブル設計 入力規則
                                    _reslut = tableModule.Table_ValidationText(accessFile, strArgu, strArgu2, strArgu3, topicFile);
                                    break;
                                // A View_ action placed among the table cases; it dispatches to
                                // viewModule, and its place in the switch has no effect on
                                // matching.
                                case "View_ViewQueryDefsCompareByWhere":
                                    _reslut = viewModule.View_ViewQueryDefsCompareByWhere(accessFile, topicFile, strArgu, strArgu2, strArgu3);
                                    break;

                                // Passes only two arguments; strArgu3 and strArgu4 are not used by
                                // this case.
                                case "Table_ReferentialIntegrity":
                                    _reslut = tableModule.Table_ReferentialIntegrity(accessFile, strArgu, strArgu2);
                                    break;
                                #endregion

                                #region Record

                                #region データ
                                // The table named by strArgu must exist in the student file before
                                // the record comparison runs. If it is missing, recordModule is
                                // not called and the line fails.
                                case "Record_RecordCompare": //すべて表示 'レコード件数
                                    if (tableModule.Table_TableExsit(accessFile, strArgu))
                                    {
                                        _reslut = recordModule.Record_RecordCompare(accessFile, topicFile, strArgu);
                                    }
                                    else
                                    {
                                        _reslut = false;
                                    }
                                    break;
                                // Uses the same existence gate as above, and it is the only
                                // Record_ case that passes all four arguments.
                                case "Record_FieldValueCompare": //データ比較（正解／誤り値判定含）
                                    if (tableModule.Table_TableExsit(accessFile, strArgu))
                                    {
                                        _reslut = recordModule.Record_FieldValueCompare(accessFile, topicFile, strArgu, strArgu2, strArgu3, strArgu4);
                                    }
                                    else
                                    {
                                        _reslut = false;
                                    }
                                    break;
                                // No existence gate here, so a missing table reaches recordModule
                                // directly; any exception it throws is caught as a failed line.
                                case "Record_FieldValueNonExist": //図書館（すべて表示）「イタリア語」を「１」に変更
                                    _reslut = recordModule.Record_FieldValueNonExist(accessFile, topicFile, strArgu);
                                    break;
                                #endregion

                                #region データシートビュー

                                // Calls the same Record_RecordCompare as the Record_RecordCompare
                                // case, but without the table-existence gate.
                                case "Record_RecordCompare222": //Rf2_043" すべて表示 'レコード件数
                                    _reslut = recordModule.Record_RecordCompare(accessFile, topicFile, strArgu);
                                    break;
                                #endregion

                                #endregion

                                #region View

                                #region データシート (DataSheet)

                                // Has no View_ prefix, but is handled by viewModule with the
                                // template and three arguments.
                                case "UpdateAfterCheck": //クエリ設定
                                    _reslut = viewModule.UpdateAfterCheck(accessFile, topicFile, strArgu, strArgu2, strArgu3);
                                    break;
                                // The View_ cases here differ in argument count: from one argument
                                // for View_ViewExsit to three for
                                // View_ViewQueryDefsCompareByInner.
                                case "View_QueryDefEque": //クエリ SQL比較
                                    _reslut = viewModule.View_QueryDefEque(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                case "View_ViewExsit":
                                    _reslut = viewModule.View_ViewExsit(accessFile, topicFile, strArgu);
                                    break;
                                case "View_ViewQueryDefsCompare32": //クエリ 抽出条件
                                    _reslut = viewModule.View_ViewQueryDefsCompare32(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                case "View_ViewQueryDefsContains": //クエリ作成：名前（氏）のレコード(QueryDefs.sql contains 'xx')
                                    _reslut = viewModule.View_ViewQueryDefsContains(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                case "View_ViewInsertQueryDefsCompare":
                                    _reslut = viewModule.View_ViewInsertQueryDefsCompare(accessFile, topicFile, strArgu);
                                    break;
                                case "View_ViewQueryDefsCompareByInner":
                                    _reslut = viewModule.View_ViewQueryDefsCompareByInner(accessFile, topicFile, strArgu, strArgu2, strArgu3);
                                    break;
                                case "View_ViewCmdCompare":
                                    _reslut = viewModule.View_ViewCmdCompare(accessFile, topicFile, strArgu);
                                    break;


                                // An alias that calls View_ViewCmdCompare exactly like the case
                                // above.
                                case "View_ViewCmdCompare2":
                                    _reslut = viewModule.View_ViewCmdCompare(accessFile, topicFile, strArgu);
                                    break;
                                #endregion

                                #endregion

                                #region Wind

                                #region ControlSource
                                // ControlSource without a prefix goes to windModule with three
                                // arguments; Control_ControlSource further down is a separate
                                // controlModule call.
                                case "ControlSource":
                                    _reslut = windModule.ControlSource(accessFile, strArgu, strArgu2, strArgu3);
                                    break;
                                #endregion

                                case "Wind_WindExsit":
                                    _reslut = windModule.Wind_WindExsit(accessFile, topicFile, strArgu);
                                    break;
                                case "Wind_ControlCount":
                                    // strArgu2 goes through Int32.Parse, so "12" passes 12, while
                                    // a non-numeric or empty value throws FormatException, which
                                    // the outer try turns into a failed line.
                                    _reslut = windModule.Wind_ControlCount(accessFile, topicFile, strArgu, Int32.Parse(strArgu2));
                                    break;

                                // The form is first checked with Wind_WindExsit using the
                                // template. Only if that returns true is the control check run,
                                // and Wind_ControlExsit itself gets no template.
                                case "Wind_ControlExsit": //Ra0009_097 フォームの表示名が成績入力でない、ボタンを表示しない データシートビュー
                                    if (windModule.Wind_WindExsit(accessFile, topicFile, strArgu))
                                    {
                                        _reslut = windModule.Wind_ControlExsit(accessFile, strArgu, strArgu2);

                                    }
                                    else
                                    {
                                        _reslut = false;
                                    }

                                    break;
                                case "Wind_WindWidth": //ウィンドウ幅は960
                                    _reslut = windModule.Wind_WindWidth(accessFile, topicFile, strArgu);
                                    break;
                                case "Wind_WindHeigth": //ウィンドウ高さ 536
                                    _reslut = windModule.Wind_WindHeigth(accessFile, topicFile, strArgu);
                                    break;
                                case "Wind_WindFrame": //サイズ変更可能だ [Q17]MSP受信医療成績()フォームのサイズ変更は不可能　スタイル=ポップアップ
                                    _reslut = windModule.Wind_WindFrame(accessFile, topicFile, strArgu);
                                    break;

                                // Uses the same form-existence gate, but here both calls receive
                                // the template file.
                                case "Wind_WindLabel": //RDD_nl050　新規Form4フォーム設計「成績一覧」
                                    if (windModule.Wind_WindExsit(accessFile, topicFile, strArgu))
                                    {
                                        _reslut = windModule.Wind_WindLabel(accessFile, topicFile, strArgu);

                                    }
                                    else
                                    {
                                        _reslut = false;
                                    }

                                    break;
                                // Wind_WindHead and Wind_WindFoot take the template and one
                                // argument.
                                case "Wind_WindHead": //Ra0005-010
                                    _reslut = windModule.Wind_WindHead(accessFile, topicFile, strArgu);
                                    break;
                                case "Wind_WindFoot": //Ra0005-011
                                    _reslut = windModule.Wind_WindFoot(accessFile, topicFile, strArgu);
                                    break;
                                // Takes the template and two arguments, unlike the single-argument
                                // window cases around it.
                                case "Wind_WindChild":
                                    _reslut = windModule.Wind_WindChild(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                case "Wind_WindBackColor": //連携ST
                                    _reslut = windModule.Wind_WindBackColor(accessFile, topicFile, strArgu);
                                    break;

                                case "Wind_WindBackImage": //連携ST
                                    _reslut = windModule.Wind_WindBackImage(accessFile, topicFile, strArgu);
                                    break;

                                // Takes two arguments, while the neighboring background and
                                // picture cases take one.
                                case "Wind_ControlStyleImage":
                                    _reslut = windModule.Wind_ControlStyleImage(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                case "Wind_WindPicturePalette": //4"フォーム読み込み
                                    _reslut = windModule.Wind_WindPicturePalette(accessFile, topicFile, strArgu);
                                    break;
                                case "Wind_WindPictureAlignment":
                                    _reslut = windModule.Wind_WindPictureAlignment(accessFile, topicFile, strArgu);
                                    break;
                                case "Wind_ScrollBars": //フォームテスト
                                    // topicFile is passed both as the second argument and again as
                                    // the last one.
                                    _reslut = windModule.Wind_ScrollBars(accessFile, topicFile, strArgu, strArgu2, topicFile);
                                    break;
                                case "Wind_MinMaxButtons": //ボタン表示
                                    // Int32.Parse again: a non-numeric strArgu2 throws, and the
                                    // line is counted as failed.
                                    _reslut = windModule.Wind_MinMaxButtons(accessFile, topicFile, strArgu, Int32.Parse(strArgu2));
                                    break;
                                #endregion

                                #region Control
                                // Control region cases up to TableControlBox dispatch to
                                // windModule; controlModule takes over from
                                // Control_ControlSpecialEffect.
                                case "ControlEnable":
                                    _reslut = windModule.ControlEnable(accessFile, strArgu, strArgu2, strArgu3, topicFile);
                                    break;
                                case "ControlTabIndex":
                                    _reslut = windModule.ControlTabIndex(accessFile, strArgu, strArgu2);
                                    break;
                                case "ControlSourceTable": //Ra0002-1009
                                    // The only case that passes all four arguments and then
                                    // topicFile.
                                    _reslut = windModule.ControlSourceTable(accessFile, strArgu, strArgu2, strArgu3, strArgu4, topicFile);
                                    break;
                                case "ControlNavigator": //問診票＿問診票ボタンの表示設定##
                                    _reslut = windModule.ControlNavigator(accessFile, strArgu, strArgu2);
                                    break;
                                // Actions named Table... in this region are handled by windModule,
                                // not tableModule, despite the prefix.
                                case "TableAllowAdditions": //Ra0010_116　フォームプロパティ　レコードの編集
                                    _reslut = windModule.TableAllowAdditions(accessFile, strArgu, strArgu2);
                                    break;
                                case "TableFilterOn": //RWC_G_
                                    _reslut = windModule.TableFilterOn(accessFile, strArgu, strArgu2);
                                    break;
                                case "TableRecordSelectors": //RWC_G_061　新規Formフォーム設計「氏名」(主役1)

                                    _reslut = windModule.TableRecordSelectors(accessFile, strArgu, strArgu2, topicFile);
                                    break;

                                case "TableAllowFormView": //Ra0004_075 フォームの表示形式はフォームのみか
                                    _reslut = windModule.TableAllowFormView(accessFile, strArgu, strArgu2, topicFile);
                                    break;
                                case "TableSplitFormSplitterBar": //T05_A029 フォーム設計、データシート
                                    _reslut = windModule.TableSplitFormSplitterBar(accessFile, strArgu, strArgu2, topicFile);
                                    break;
                                case "TableRecordSource": //受付データ選択　欄の追加
                                    _reslut = windModule.TableRecordSource(accessFile, strArgu, strArgu2);
                                    break;
                                case "TableCloseButton": //Ra0010_069　フォームプロパティ　閉じるボタ　
                                    _reslut = windModule.TableCloseButton(accessFile, strArgu, strArgu2);
                                    break;
                                case "TableControlBox": //Ra0011_009
                                    _reslut = windModule.TableControlBox(accessFile, strArgu, strArgu2);
                                    break;

                                // Control_ControlSpecialEffect and Control_ControlFontBold put
                                // topicFile last, while Control_ControlFontUnderline passes no
                                // template.
                                case "Control_ControlSpecialEffect":
                                    _reslut = controlModule.Control_ControlSpecialEffect(accessFile, strArgu, strArgu2, strArgu3, topicFile);
                                    break;
                                case "Control_ControlFontBold": //問診回答一覧の文字フォントの変更
                                    _reslut = controlModule.Control_ControlFontBold(accessFile, strArgu, strArgu2, strArgu3, topicFile);
                                    break;
                                case "Control_ControlFontUnderline":
                                    _reslut = controlModule.Control_ControlFontUnderline(accessFile, strArgu, strArgu2, strArgu3);
                                    break;

                                // Takes two arguments and no template.
                                case "ControlCode": //Ra0004_043
                                    _reslut = controlModule.ControlCode(accessFile, strArgu, strArgu2);
                                    break;

                                // Most controlModule cases from here on pass topicFile second,
                                // followed by two arguments.
                                case "Control_ControlWidth": //医療問診回答すること formContr32
                                    _reslut = controlModule.Control_ControlWidth(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                case "Control_ControlHeight":
                                    _reslut = controlModule.Control_ControlHeight(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                case "Control_ControlLabel":
                                    _reslut = controlModule.Control_ControlLabel(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                case "Control_ControlFrame": //Left,Top,Width,Height, //UnderLine1_kp
                                    _reslut = controlModule.Control_ControlFrame(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                case "Control_ControlEdit":
                                    _reslut = controlModule.Control_ControlEdit(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                case "Control_ControlLeft":
                                    _reslut = controlModule.Control_ControlLeft(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                case "Control_ControlTop":
                                    _reslut = controlModule.Control_ControlTop(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                case "Control_ControlTextColor":
                                    _reslut = controlModule.Control_ControlTextColor(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                case "Control_ControlType":
                                    _reslut = controlModule.Control_ControlType(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                case "Control_ControlTipText": //Ra0002-1009
                                    _reslut = controlModule.Control_ControlTipText(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                // The only controlModule case with the template plus three
                                // arguments.
                                case "Control_OnClick": //RWC_G_071　新規Formフォーム設計「受付データ入力」ボタン登録
                                    _reslut = controlModule.Control_OnClick(accessFile, topicFile, strArgu, strArgu2, strArgu3);
                                    break;
                                case "Control_ControlLabelFontSize":
                                    _reslut = controlModule.Control_ControlLabelFontSize(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                case "Control_ControlLabelFontName":
                                    // Gated by windModule's form-existence check with the
                                    // template, in the same way as Wind_WindLabel.
                                    if (windModule.Wind_WindExsit(accessFile, topicFile, strArgu))
                                    {
                                        _reslut = controlModule.Control_ControlLabelFontName(accessFile, topicFile, strArgu, strArgu2);

                                    }
                                    else
                                    {
                                        _reslut = false;
                                    }

                                    break;
                                case "Control_ControlSource":
                                    _reslut = controlModule.Control_ControlSource(accessFile, topicFile, strArgu, strArgu2);
                                    break;


                                case "Control_SourceObject":
                                    _reslut = controlModule.Control_SourceObject(accessFile, topicFile, strArgu, strArgu2);
                                    break;

                                case "Control_RowSource":
                                    _reslut = controlModule.Control_RowSource(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                case "Control_ControlControlSource":
                                    _reslut = controlModule.Control_ControlControlSource(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                case "Control_ControlInputMask": //Ra0008-099
                                    _reslut = controlModule.Control_ControlInputMask(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                case "Control_ControlVisible":
                                    _reslut = controlModule.Control_ControlVisible(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                case "Control_ControlBackColor":
                                    _reslut = controlModule.Control_ControlBackColor(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                case "Control_ControlFontItalic": //問診回答一覧の文字フォントの変更
                                    _reslut = controlModule.Control_ControlFontItalic(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                #endregion

                                #region Report
                                #region レポート(Report)

                                // Report_ControlFontSize takes three arguments with no template,
                                // while the font italic, bold and underline cases take two.
                                case "Report_ControlFontSize": //1年　検査成績一覧
                                    _reslut = reportModule.Report_ControlFontSize(accessFile, strArgu, strArgu2, strArgu3);
                                    break;
                                case "Report_ControlFontItalic": //1年　検査成績一覧
                                    _reslut = reportModule.Report_ControlFontItalic(accessFile, strArgu, strArgu2);
                                    break;

                                // The report cases whose names start with Get take three arguments
                                // and no template, except GetReportSorting, which adds topicFile
                                // last.
                                case "GetFeildContrAr": //Ra0004_098 　新規Report
                                    _reslut = reportModule.GetFeildContrAr(accessFile, strArgu, strArgu2, strArgu3);
                                    break;
                                case "GetReportSorting": //並べ替え 受付名簿
                                    _reslut = reportModule.GetReportSorting(accessFile, strArgu, strArgu2, strArgu3, topicFile);
                                    break;
                                case "Report_ControlFontBold":
                                    _reslut = reportModule.Report_ControlFontBold(accessFile, strArgu, strArgu2);
                                    break;

                                case "Report_ControlFontUnderline": //DBreport032 管理&lt;/br&gt;(レポート設定&lt;/br&gt;→管理一覧(レポート)作成ST)
                                    _reslut = reportModule.Report_ControlFontUnderline(accessFile, strArgu, strArgu2);
                                    break;

                                // Report_ControlLeft and Report_ControlTop take the template and
                                // two arguments.
                                case "Report_ControlLeft":
                                    _reslut = reportModule.Report_ControlLeft(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                case "Report_ControlTop":
                                    _reslut = reportModule.Report_ControlTop(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                case "GetReportContrAr": //DB_レポート作成
                                    _reslut = reportModule.GetReportContrAr(accessFile, strArgu, strArgu2, strArgu3);
                                    break;
                                case "Report_Caption":
                                    _reslut = reportModule.Report_Caption(accessFile, strArgu, strArgu2);
                                    break;
                                case "Report_ControlFontName":
                                    _reslut = reportModule.Report_ControlFontName(accessFile, strArgu, strArgu2, strArgu3);
                                    break;
                                case "GetReportControlSpecialEffect":
                                    _reslut = reportModule.GetReportControlSpecialEffect(accessFile, strArgu, strArgu2, strArgu3);
                                    break;
                                // Report_ReportExist receives the template, while
                                // Report_ControlExist below does not.
                                case "Report_ReportExist":
                                    _reslut = reportModule.Report_ReportExist(accessFile, topicFile, strArgu);
                                    break;
                                case "Report_ReportCount":
                                    _reslut = reportModule.Report_ReportCount(accessFile, topicFile, strArgu);
                                    break;
                                case "Report_ControlExist":
                                    _reslut = reportModule.Report_ControlExist(accessFile, strArgu, strArgu2);
                                    break;
                                // The group, layout, head and foot report cases each take the
                                // template and one argument.
                                case "Report_ReportGroup":
                                    _reslut = reportModule.Report_ReportGroup(accessFile, topicFile, strArgu);
                                    break;
                                case "Report_ReportLayout":
                                    _reslut = reportModule.Report_ReportLayout(accessFile, topicFile, strArgu);
                                    break;
                                case "Report_ReportTextLayout":
                                    _reslut = reportModule.Report_ReportTextLayout(accessFile, topicFile, strArgu);
                                    break;
                                case "Report_ReportHead": //DBreport034	all codes 健診レポート
                                    _reslut = reportModule.Report_ReportHead(accessFile, topicFile, strArgu);
                                    break;
                                case "Report_ReportFoot": //DBreport035 all codes 健診レポート
                                    _reslut = reportModule.Report_ReportFoot(accessFile, topicFile, strArgu);
                                    break;
                                // The width, height, label, background and record source report
                                // cases take the template and two arguments.
                                case "Report_ControlWidth":
                                    _reslut = reportModule.Report_ControlWidth(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                case "Report_ControlHeight":
                                    _reslut = reportModule.Report_ControlHeight(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                case "Report_ControlLabel":
                                    _reslut = reportModule.Report_ControlLabel(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                case "Report_ControlBackGround":
                                    _reslut = reportModule.Report_ControlBackGround(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                case "Report_RecordSource": //[DBreport031 all codes 健診レポート
                                    _reslut = reportModule.Report_RecordSource(accessFile, topicFile, strArgu, strArgu2);
                                    break;
                                // Takes three arguments and no template, unlike
                                // Report_RecordSource just above.
                                case "Report_ControlSource":
                                    _reslut = reportModule.Report_ControlSource(accessFile, strArgu, strArgu2, strArgu3);
                                    break;
                                case "GetReportControlForeColor": //文字列を色変更 RRa063
                                    _reslut = reportModule.GetReportControlForeColor(accessFile, strArgu, strArgu2, strArgu3);
                                    break;
                                case "GetReportControlTextAlign":
                                    _reslut = reportModule.GetReportControlTextAlign(accessFile, strArgu, strArgu2, strArgu3);
                                    break;
                                    #endregion
                                #endregion

                                #region Marco (Module)

                                #region Module

                                // Passes one argument and the student file only.
                                case "Marco_MarcoExsit":
                                    _reslut = marcoModule.Marco_MarcoExsit(accessFile, strArgu);
                                    break;

                                #endregion

                                // Has the same argument shape as Marco_MarcoExsit; only the method
                                // called differs.
                                case "Marco_MarcoRun":
                                    _reslut = marcoModule.Marco_MarcoRun(accessFile, strArgu);
                                    break;

                                #endregion

                                #region Ver2
                                // Only Model_ModelType in this region also receives the template;
                                // the others take just the student file and one argument.
                                case "DataAcessPage_Exist":
                                    _reslut = modelModule.DataAcessPage_Exist(accessFile, strArgu);
                                    break;
                                case "Model_ModelExsit":
                                    _reslut = modelModule.Model_ModelExsit(accessFile, strArgu);
                                    break;
                                case "Model_ModelType":
                                    _reslut = modelModule.Model_ModelType(accessFile, topicFile, strArgu);
                                    break;
                                case "DataAccess_SystemInfo":
                                    _reslut = modelModule.DataAccess_SystemInfo(accessFile, strArgu);
                                    break;


                                #endregion

                                // Unknown actions land here and leave _reslut false, so they are
                                // reported through their mark like a failed check.
                                default:
                                    break;
                            }
                        }

                        catch (Exception)
                        {
                            // An exception from any dispatched helper, including the Int32.Parse
                            // calls, lands here and counts as a fail, so the mark is written
                            // below.
                            _reslut = false;
                        }

                        // A passing line with zero or negative points adds nothing and writes no
                        // mark; a failing line always writes its mark, whatever its points.
                        if (_reslut)
                        {
                            if (intscore > 0)
                            {
                                score += intscore;
                            }
                        }
                        else
                        {
                            // The append's return value is ignored, so if the result file cannot
                            // be written the mark is lost while scoring continues.
                            WriterOrAppendFile(resultPath, ExcutionMark);
                        }
                    }
                }
            }

            // Failed lines never lower the score. For example, lines worth 4, 0 and -2 that all
            // pass give 4.
            return score;
        }

        /// <summary>
        /// Requests only a generation-0 collection; none of the helper fields are disposed or
        /// released here.
        /// </summary>
        public void Dispose()
        {
            GC.Collect(0);
        }


        /// <summary>
        /// Appends the content followed by Environment.NewLine and creates the file if it does not
        /// exist. Any exception, including one from a null or invalid path, is caught and reported
        /// only as false. For example, content "M1" adds the line "M1".
        /// </summary>
        public static bool WriterOrAppendFile(string fileName, string content)
        {
            try
            {
                // Encoding.Default matches the encoding AccessEnter uses to read the key file.
                System.IO.File.AppendAllText(fileName, string.Format("{0}{1}",content,Environment.NewLine), System.Text.Encoding.Default);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 是否可执行模板答案
        /// </summary>
        /// <param name="UserDir">学生用户答案目录</param>
        /// <param name="TopicDir">正解答案目录</param>
        /// <param name="ProblemTypeid">题型id（转译）</param>
        /// <returns></returns>
        public bool isAnswered(string UserDir, string TopicDir, int ProblemTypeid)
        {
            // Only files directly in TopicDir are listed. GetFiles does not promise an order, so
            // if several files fit the same rule, which one decides is not fixed.
            DirectoryInfo TopicDirInfo = new DirectoryInfo(TopicDir);
            foreach (FileInfo NextFile in TopicDirInfo.GetFiles())
            {
                string FileExtension = NextFile.Extension;
                // Substring(0, 4) needs every file name in the directory to have at least four
                // characters; a shorter one throws ArgumentOutOfRangeException out of this method.
                // The prefix is lower-cased but the extension is not, so "BASE01.mdb" matches
                // while "base01.MDB" does not.
                string FilePrefix = NextFile.Name.Substring(0, 4).ToLower();
                // The first file whose prefix fits ProblemTypeid returns at once. For example, id
                // 292 with base01.mdb and sql01.mdb skips base01.mdb and returns the check for
                // sql01.mdb.
                if (FileExtension == ".mdb" && FilePrefix == "base" && ProblemTypeid == 291)
                {
                    return CheckUserAnswerTime(NextFile.FullName, UserDir);
                }
                else if (FileExtension == ".mdb" && FilePrefix == "sql0" && ProblemTypeid == 292)
                {
                    return CheckUserAnswerTime(NextFile.FullName, UserDir);
                }
                else if (FileExtension == ".mdb" && FilePrefix == "mro0" && ProblemTypeid == 293)
                {
                    return CheckUserAnswerTime(NextFile.FullName, UserDir);
                }
            }
            // With no matching file, including any ProblemTypeid other than 291, 292 or 293, or an
            // empty directory, true is returned without checking the user directory.
            return true;
        }

        /// <summary>
        /// Returns true if the file of acFile's name exists under sUserDir and was last written
        /// today.
        /// </summary>
        private bool CheckUserAnswerTime(string acFile, string sUserDir)
        {
            // The matched file is the template database, and the student's answer carries its file
            // name, so that name is the one line of the list. Field 0 of each line that is not
            // blank and not a '#' comment is taken as a file name under sUserDir.
            using (TextReader keyCsvReader = new StringReader(Path.GetFileName(acFile)))
            {
                string sfilename = "";
                string keyCsvLine = "";
                while ((keyCsvLine = keyCsvReader.ReadLine()) != null)
                {
                    if (string.IsNullOrEmpty(keyCsvLine)) continue;
                    if (keyCsvLine.StartsWith("#")) continue;

                    // A name containing a comma is cut at the first comma, and only the part
                    // before it is looked up.
                    string[] arr = keyCsvLine.Split(',');
                    if (arr.Length > 0)
                    {
                        sfilename = arr[0];

                        // sUserDir is joined to the name with no separator, so it must end with
                        // one. A directory value ending in a backslash plus "sql01.mdb" gives a
                        // path inside that directory, while a value without the backslash points
                        // to a sibling file name.
                        if (File.Exists(sUserDir + sfilename))
                        {
                            // Only calendar dates are compared, so any write time today passes,
                            // and a timestamp dated after today also passes; a file last written
                            // yesterday fails.
                            if (File.GetLastWriteTime(sUserDir + sfilename).Date >= DateTime.Now.Date)
                            {
                                return true;
                            }
                        }
                    }
                }

                // Reached when the user's file is missing or was last written before today.
                return false;
            }
        }
    }
}
