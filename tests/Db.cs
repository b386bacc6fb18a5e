using System;
using System.IO;
using System.Runtime;
using AccessHelper;
using Microsoft.Data.Sqlite;
using Xunit;

// GeneralModule.TestDir and DataBase.Conn are static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AccessHelper.Tests
{
    /// <summary>
    /// Makes the databases of a test from SQL and grades key lines against them, at the paths the
    /// library builds: folder + "\\" + file name.
    /// </summary>
    internal sealed class Db
    {
        internal readonly string Root = Path.Combine(Path.GetTempPath(), "accesshelper-" + Guid.NewGuid().ToString("N"));

        internal Db()
        {
            Directory.CreateDirectory(Root);
        }

        internal string TestDir => Path.Combine(Root, "student");

        internal string TopicDir => Path.Combine(Root, "topic");

        internal string Student(string file) => TestDir + "\\" + file;

        internal string Reference(string file) => TopicDir + "\\" + file;

        /// <summary>Writes a database at path: each part is a file under Data/ (*.sql) or SQL text.</summary>
        internal static string Make(string path, params string[] parts)
        {
            var builder = new SqliteConnectionStringBuilder { DataSource = path, Pooling = false };
            using (var connection = new SqliteConnection(builder.ToString()))
            {
                connection.Open();
                foreach (string part in parts)
                {
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = part.EndsWith(".sql") ? File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", part)) : part;
                        command.ExecuteNonQuery();
                    }
                }
            }
            return path;
        }

        /// <summary>Makes the reference a.accdb from reference.sql, and the student's from it plus the changes.</summary>
        internal static Db WithStudent(params string[] changes)
        {
            var db = new Db();
            Make(db.Reference("a.accdb"), "reference.sql");
            var parts = new string[changes.Length + 1];
            parts[0] = "reference.sql";
            changes.CopyTo(parts, 1);
            Make(db.Student("a.accdb"), parts);
            return db;
        }

        /// <summary>How many files under Root this process holds open: a database left open counts.</summary>
        internal int OpenFiles()
        {
            int open = 0;
            foreach (string fd in Directory.GetFiles("/proc/self/fd"))
            {
                string target = new FileInfo(fd).LinkTarget;
                if (target != null && target.StartsWith(Root))
                {
                    open++;
                }
            }
            return open;
        }

        /// <summary>Runs AccessEnter on the key lines; returns the score and the marks written.</summary>
        internal (int Score, string[] Marks) Grade(params string[] keyLines)
        {
            string key = Path.Combine(Root, "key.csv");
            string result = Path.Combine(Root, "result.txt");
            File.WriteAllLines(key, keyLines);
            File.Delete(result);
            GeneralModule.TestDir = TestDir;
            // No collection while grading, so a database left open is still open when counted.
            GC.TryStartNoGCRegion(200000000);
            int score = new GeneralModule().AccessEnter(TopicDir, key, result);
            if (GCSettings.LatencyMode == GCLatencyMode.NoGCRegion)
            {
                GC.EndNoGCRegion();
            }
            return (score, File.Exists(result) ? File.ReadAllLines(result) : new string[0]);
        }
    }
}
