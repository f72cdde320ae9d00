/*
 * Runs SchedulerEngine.exe under mono as a child process over a folder of zipped projects, then
 * reads the SQLite database it leaves in Data\Scheduler.db next to the copied exe. Each test class
 * instance gets its own temporary root, which the constructor fills with a projects folder, a sub
 * folder and the exe, and which Dispose deletes. WriteProject writes a zip with one project.padf
 * entry per file. RunScheduler waits for one full run, and Rows joins the first two columns of
 * each row of a query with a bar. The tests cover a first fill, changed, deleted, duplicated and
 * moved files, the write-time check and date parsing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using SchedulerDataLayer;
using Xunit;

namespace Manager.Tests.Scheduler
{
    /// <summary>
    /// Runs the scheduler program as the README starts it, from a copy in a temporary folder so its
    /// Data\Scheduler.db is the test's own.
    /// </summary>
    public class SchedulerEngineTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets a root with its own GUID
        /// and its own database.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "sched-" + Guid.NewGuid().ToString("N"));
        private string Folder => Path.Combine(root, "projects");

        public SchedulerEngineTests()
        {
            Directory.CreateDirectory(Path.Combine(Folder, "sub"));
            // The exe is run from a copy under the root so that the Data folder it creates, which
            // Open reads, belongs to this test.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SchedulerEngine.exe"), Path.Combine(root, "SchedulerEngine.exe"));
        }

        public void Dispose() => Directory.Delete(root, true);

        private void WriteProject(string name, params (string id, string caption, string retest)[] objects)
        {
            // Each object's caption goes into parameter 195 and its retest text, unchanged, into
            // 257; 261 always gets the same text.
            var so = string.Concat(objects.Select(o =>
                $"<SO Id=\"{o.id}\"><S>1</S><Ps><P Id=\"195\">{o.caption}</P><P Id=\"257\">{o.retest}</P><P Id=\"261\">01.01.2026</P></Ps></SO>"));
            var path = Path.Combine(Folder, name);
            // ZipArchiveMode.Create will not open an existing file, so a project that is rewritten
            // is deleted first.
            if (File.Exists(path)) File.Delete(path);
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
            using (var writer = new StreamWriter(zip.CreateEntry("project.padf").Open()))
                writer.Write($"<Project><Header><RegionId>3</RegionId><ChildRegionId>12</ChildRegionId></Header><SO Id=\"root\">{so}</SO></Project>");
        }

        private void RunScheduler()
        {
            // mono runs the copied exe with the projects folder, quoted, as its only argument.
            var info = new ProcessStartInfo("mono", $"\"{Path.Combine(root, "SchedulerEngine.exe")}\" \"{Folder}\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            // MONO_PATH lets the copy find its assemblies in the test output folder, and
            // MONO_IOMAP=all lets mono resolve backslash and case-mismatched paths.
            info.EnvironmentVariables["MONO_PATH"] = AppDomain.CurrentDomain.BaseDirectory;
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var process = Process.Start(info))
            {
                // Output is read to the end before waiting, so a full pipe cannot stall the child;
                // the run must end within 60000 ms or the test fails.
                process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000));
            }
        }

        private SqliteConnector Open()
        {
            var connector = new SqliteConnector($"Data Source={Path.Combine(root, "Data", "Scheduler.db")};Version=3;");
            connector.SqliteConnection.Open();
            return connector;
        }

        private List<string> Rows(string query)
        {
            using (var connector = Open())
            {
                var rows = new List<string>();
                // Convert.ToString turns a DBNull into an empty string, so each row reads as
                // "first|second".
                using (var reader = connector.ExecuteWhereQuery(query))
                    while (reader.Read()) rows.Add(Convert.ToString(reader[0]) + "|" + Convert.ToString(reader[1]));
                return rows;
            }
        }

        [Fact]
        public void FillsTheDatabaseAndPicksUpAChangedFile()
        {
            // One caption holds an apostrophe, and the retest texts mix a date alone with a date
            // and a time.
            WriteProject("a.solrerel", ("A-1", "Drill's", "01.03.2027"), ("A-2", "Saw", "15.04.2027 10:00:00"));
            WriteProject(Path.Combine("sub", "b.solrerel"), ("B-1", "Kettle", "01.02.2027"));
            RunScheduler();

            // Both files are listed, including the one in the sub folder, each with region id 15.
            Assert.Equal(new[] { Path.Combine(Folder, "a.solrerel") + "|15", Path.Combine(Folder, "sub", "b.solrerel") + "|15" },
                Rows("SELECT FullPath, RegionId FROM Files ORDER BY FullPath"));
            // The apostrophe goes through the quoting of the given SQL and comes back intact.
            Assert.Equal(new[] { "A-1|Drill's", "A-2|Saw", "B-1|Kettle" }, Rows("SELECT SOUniqueId, Caption FROM RetestDates ORDER BY SOUniqueId"));

            // A newer write time marks the file as changed: A-1 gets the new date, A-2 is gone, A-3 is new.
            WriteProject("a.solrerel", ("A-1", "Drill", "01.09.2027"), ("A-3", "New one", "01.10.2027"));
            // The write time is moved a minute ahead so it is later than the time stored by the
            // first run.
            File.SetLastWriteTime(Path.Combine(Folder, "a.solrerel"), DateTime.Now.AddMinutes(1));
            RunScheduler();

            // DateTimeRow rewrites each stored date in one fixed format, so the compare does not
            // hinge on how the column value is rendered.
            Assert.Equal(new[] { "A-1|2027-09-01 00:00:00", "A-3|2027-10-01 00:00:00", "B-1|2027-02-01 00:00:00" },
                Rows("SELECT SOUniqueId, RetestDate FROM RetestDates ORDER BY SOUniqueId").Select(r => DateTimeRow(r)));
        }

        private static string DateTimeRow(string row)
        {
            var parts = row.Split('|');
            // DateTime.Parse uses the current culture to read the text the database returns.
            return parts[0] + "|" + DateTime.Parse(parts[1]).ToString("yyyy-MM-dd HH:mm:ss");
        }

        [Fact]
        public void AFileGoneFromDiskLosesItsRows()
        {
            WriteProject("a.solrerel", ("A-1", "Drill", "01.03.2027"));
            WriteProject("b.solrerel", ("B-1", "Kettle", "01.02.2027"));
            RunScheduler();
            // After b.solrerel is deleted, the next run removes its Files row and its retest rows;
            // a.solrerel keeps its own.
            File.Delete(Path.Combine(Folder, "b.solrerel"));
            RunScheduler();

            Assert.Equal(new[] { Path.Combine(Folder, "a.solrerel") + "|15" }, Rows("SELECT FullPath, RegionId FROM Files"));
            Assert.Equal(new[] { "A-1|Drill" }, Rows("SELECT SOUniqueId, Caption FROM RetestDates"));
        }

        [Fact]
        public void OnlyTheLatestRetestOfAnObjectInTwoFilesStaysVisible()
        {
            WriteProject("a.solrerel", ("X-1", "Old copy", "01.03.2027"));
            RunScheduler();
            // The same object id in a second file with a later retest date leaves only that copy
            // visible, while the older copy stays with Visible 0.
            WriteProject("b.solrerel", ("X-1", "New copy", "01.03.2028"));
            RunScheduler();

            Assert.Equal(new[] { "New copy|1", "Old copy|0" }, Rows("SELECT Caption, Visible FROM RetestDates ORDER BY Caption"));
        }

        [Fact]
        public void AnObjectStaysVisibleWhenItsFileMovesToAnotherFolder()
        {
            WriteProject("a.solrerel", ("X-1", "Drill", "01.03.2027"));
            RunScheduler();
            // The move gives a new path with the same content; the object must still appear once
            // and stay visible.
            File.Move(Path.Combine(Folder, "a.solrerel"), Path.Combine(Folder, "sub", "a.solrerel"));
            RunScheduler();

            Assert.Equal(new[] { "X-1|1" }, Rows("SELECT SOUniqueId, Visible FROM RetestDates"));
        }

        [Fact]
        public void AFileIsReadAgainOnlyWhenItsWriteTimeChangesBySeconds()
        {
            WriteProject("a.solrerel", ("A-1", "Drill", "01.03.2027"));
            var file = Path.Combine(Folder, "a.solrerel");
            // The write time carries 700 ms, so the next steps show what a run does with an
            // unchanged time and with one a second later.
            var written = new DateTime(2026, 5, 4, 10, 15, 30, 700);
            File.SetLastWriteTime(file, written);
            RunScheduler();
            // Hiding the row shows whether the next run updates it: an update makes it visible.
            using (var connector = Open()) connector.ExecuteNonQuery("UPDATE RetestDates SET Visible='0'");

            // The write time is unchanged, so the row stays hidden: the file was not read again.
            RunScheduler();
            Assert.Equal(new[] { "A-1|0" }, Rows("SELECT SOUniqueId, Visible FROM RetestDates"));

            // One second later counts as a change, so the row is updated and visible again.
            File.SetLastWriteTime(file, written.AddSeconds(1));
            RunScheduler();
            Assert.Equal(new[] { "A-1|1" }, Rows("SELECT SOUniqueId, Visible FROM RetestDates"));
        }

        /// <summary>
        /// Dotted texts are read day first, with or without a time; ISO text is read too; empty or
        /// null text gives false and default(DateTime).
        /// </summary>
        [Theory]
        [InlineData("15.04.2027 10:30:00", true, "2027-04-15 10:30:00")]
        [InlineData("01.03.2027", true, "2027-03-01 00:00:00")]
        [InlineData("2027-05-02", true, "2027-05-02 00:00:00")]
        [InlineData("", false, "0001-01-01 00:00:00")]
        [InlineData(null, false, "0001-01-01 00:00:00")]
        public void RetestDatesAreReadDayFirst(string text, bool parsed, string expected)
        {
            Assert.Equal(parsed, RetestData.TryParseSOLRERELDateTime(text, out var date));
            Assert.Equal(expected, date.ToString("yyyy-MM-dd HH:mm:ss"));
        }
    }
}
