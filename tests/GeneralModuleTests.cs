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

            var (score, marks) = db.Grade(
                "a.accdb,DB_DBExsit,,,,,2,present",
                "missing.accdb,DB_DBExsit,,,,,3,missing",
                "",
                "# a comment,DB_DBExsit,,,,,7,comment",
                "a.accdb,!DB_DBExsit,,,,,4,bang",
                "a.accdb,No_Such_Action,,,,,5,unknown");

            Assert.Equal(6, score);
            Assert.Equal(new[] { "missing", "unknown" }, marks);
        }

        [Fact]
        public void IsAnsweredWhenAListedAnswerWasSavedToday()
        {
            var db = new Db();
            string topic = Path.Combine(db.Root, "topic");
            string user = Path.Combine(db.Root, "user") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(topic);
            Directory.CreateDirectory(user);
            File.WriteAllLines(Path.Combine(topic, "base01.mdb"), new[] { "# answers", "answer.accdb,DB_DBExsit,,,,,1,m" });
            var module = new GeneralModule();

            Assert.False(module.isAnswered(user, topic, 291));
            File.WriteAllText(user + "answer.accdb", "");
            Assert.True(module.isAnswered(user, topic, 291));
        }
    }
}
