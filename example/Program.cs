/*
 * Builds a reference database and an answer database in a new temp folder, both from the
 * school.sql beside the program, the answer with one stored property changed, and writes a
 * seven-line key file naming the checks. It sets GeneralModule.TestDir to the answer folder before
 * calling AccessEnter with the reference folder, key and result paths, prints the returned score
 * and every line of the result file, then deletes the folder.
 */
using System;
using System.IO;
using AccessHelper;
using Microsoft.Data.Sqlite;

namespace AccessHelper.Example
{
    /// <summary>
    /// Grades one answer database against its reference, as a grading system would: both are made
    /// from school.sql (the answer with one change), then a key file checks each area.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // The GUID in "N" form is 32 hex digits with no hyphens, so every run gets a folder of
            // its own.
            string root = Path.Combine(Path.GetTempPath(), "accesshelper-example-" + Guid.NewGuid().ToString("N"));
            string answers = Path.Combine(root, "answers");
            string topic = Path.Combine(root, "topic");
            Directory.CreateDirectory(root);
            // school.sql has to sit next to the built program; if it is not there, ReadAllText
            // throws before anything is made.
            string sql = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "school.sql"));

            // The library joins folder and file with "\", so the files are made at those paths.
            Make(topic + "\\books.accdb", sql);
            // The UPDATE runs after the script in the same command, so the answer file differs
            // only in the stored Width of object 5, which becomes 2500.
            Make(answers + "\\books.accdb", sql + "UPDATE MSysProperties SET Value = 2500 WHERE ObjectId = 5 AND Name = 'Width';");

            string key = Path.Combine(root, "key.csv");
            File.WriteAllLines(key, new[]
            {
                "# file,action,arg,arg2,arg3,arg4,points,mark",
                "books.accdb,Table_FieldCompare,Books,,,,10,Books has other fields",
                "books.accdb,Record_RecordCompare,Books,,,,10,Books has other rows",
                "books.accdb,View_QueryDefEque,LongBooks,,,,10,LongBooks differs",
                "books.accdb,Wind_WindLabel,BookForm,,,,10,BookForm has another caption",
                "books.accdb,Control_ControlWidth,BookForm,txtTitle,,,10,txtTitle has another width",
                "books.accdb,Report_Caption,BookList,Book list,,,10,BookList has another caption",
                "books.accdb,Model_ModelExsit,Tools,,,,10,module Tools is missing"
            });
            string result = Path.Combine(root, "result.txt");

            // TestDir is static, so it is set before the module is made and AccessEnter runs.
            GeneralModule.TestDir = answers;
            int score = new GeneralModule().AccessEnter(topic, key, result);

            Console.WriteLine("Score: " + score);
            Console.WriteLine("Marks:");
            foreach (string mark in File.ReadAllLines(result))
            {
                Console.WriteLine("  " + mark);
            }
            // The recursive delete removes both databases, the key and the result; an exception
            // earlier in Main leaves the folder behind.
            Directory.Delete(root, true);
        }

        private static void Make(string path, string sql)
        {
            // Pooling is off so the file is released on dispose; a pooled connection could keep it
            // open and make the final Directory.Delete fail.
            using (var connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString()))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
