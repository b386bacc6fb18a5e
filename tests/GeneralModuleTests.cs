/*
 * Exercises GeneralModule and the shared grading helper on small Access files made during each
 * test. Each check line names a file, an action, argument fields, points and a mark. The tests pin
 * how those lines add up to a score and a list of failure marks, and when a topic's answer counts
 * as saved.
 */
using System;
using System.IO;
using Xunit;

namespace AccessHelper.Tests
{
    public class GeneralModuleTests
    {
        [Fact]
        public void AccessEnterSumsPassingPointsAndWritesFailingMarks()
        {
            var db = new Db();
            Db.Make(db.Student("a.accdb"), "CREATE TABLE T (Id LONG)");

            // The expected score of 6 is 2 + 4: the existing file and the "!" line earn their
            // points. The blank and "#" lines add neither points nor marks. The missing file and
            // the unknown action each add only their mark.
            var (score, marks) = db.Grade(
                "a.accdb,DB_DBExsit,,,,,2,present",
                "missing.accdb,DB_DBExsit,,,,,3,missing",
                "",
                "# a comment,DB_DBExsit,,,,,7,comment",
                "a.accdb,!DB_DBExsit,,,,,4,bang",
                "a.accdb,No_Such_Action,,,,,5,unknown");

            Assert.Equal(6, score);
            Assert.Equal(0, db.OpenFiles());
            Assert.Equal(new[] { "missing", "unknown" }, marks);
        }

        [Fact]
        public void IsAnsweredWhenTheTemplatesAnswerWasSavedToday()
        {
            var db = new Db();
            string user = Path.Combine(db.Root, "user") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(db.TopicDir);
            Directory.CreateDirectory(user);
            Db.Make(Path.Combine(db.TopicDir, "base01.mdb"), "reference.sql");
            var module = new GeneralModule();

            // The empty base01.mdb written next lets both 291 and 292 count as answered, even
            // though only one file is created.
            Assert.False(module.isAnswered(user, db.TopicDir, 291));
            File.WriteAllText(user + "base01.mdb", "");
            Assert.True(module.isAnswered(user, db.TopicDir, 291));
            Assert.True(module.isAnswered(user, db.TopicDir, 292));
        }
    }
}
