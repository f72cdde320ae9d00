/*
 * Exercises the SQLite wrapper against a fresh database file for each test. The constructor
 * creates the file and a Units table, and Dispose closes the connection and deletes the file.
 * xUnit builds a new instance for every test, so each test starts with an empty Units table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using Ixvo = SqlLiteIxvoTro.SqlLiteIxvoTro;

namespace Manager.Tests.InterLayer
{
    public class SqLiteTests : IDisposable
    {
        private readonly string _file = Path.Combine(Path.GetTempPath(), "InterLayerTests-" + Guid.NewGuid().ToString("N") + ".db");
        private readonly Ixvo _db;

        public SqLiteTests()
        {
            _db = new Ixvo(_file, "", false, true, false);
            Assert.True(_db.CreateTable("Units", new List<string> { "Id INTEGER", "Name TEXT" }));
        }

        public void Dispose()
        {
            _db.Dispose();
            File.Delete(_file);
        }

        [Fact]
        public void RowsAreWrittenUpdatedAndReadBack()
        {
            Assert.True(_db.Insert("Units", new Dictionary<string, string> { { "Id", "1" }, { "Name", "Ohm" } }));
            // The apostrophe in O'hm must survive the update. The check query must write it
            // doubled, as O''hm, because that is SQL literal syntax.
            Assert.True(_db.Update("Units", new Dictionary<string, string> { { "Name", "O'hm" } }, "Id = 1"));

            var row = _db.GetDataTable("SELECT * FROM Units").Rows.Cast<System.Data.DataRow>().Single();
            Assert.Equal("O'hm", row["Name"]);
            // ExecuteScalar returns the count as the string "1", not as a number.
            Assert.Equal("1", _db.ExecuteScalar("SELECT count(*) FROM Units WHERE Name = 'O''hm'"));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("")]
        public void MissingValueIsStoredAsEmptyText(string value)
        {
            // Both null and the empty string are stored as '', so the count is 1 in either case.
            Assert.True(_db.Insert("Units", new Dictionary<string, string> { { "Id", "2" }, { "Name", value } }));

            Assert.Equal("1", _db.ExecuteScalar("SELECT count(*) FROM Units WHERE Name = ''"));
        }

        [Fact]
        public void FailingStatementsAnswerFalse()
        {
            // An update with no columns, and statements on a missing table, return false. An
            // insert with no columns throws ArgumentOutOfRangeException instead.
            Assert.False(_db.Update("Units", new Dictionary<string, string>(), "Id = 1"));
            Assert.False(_db.Delete("NoSuchTable", "Id = 1"));
            Assert.False(_db.Insert("NoSuchTable", new Dictionary<string, string> { { "Id", "1" } }));
            Assert.Throws<ArgumentOutOfRangeException>(() => _db.Insert("Units", new Dictionary<string, string>()));
        }

        [Fact]
        public void DataBaseIsCopiedIntoMemory()
        {
            _db.Insert("Units", new Dictionary<string, string> { { "Id", "3" }, { "Name", "V" } });
            // The in-memory database receives the backup and is disposed at the end of the using
            // block, so the copy lives only inside this test.
            using (var memory = new Ixvo(":memory:", "", false, false, false))
            {
                _db.BackupDataBaseTo(memory);

                Assert.Equal("V", memory.ExecuteScalar("SELECT Name FROM Units WHERE Id = 3"));
            }
        }

        [Fact]
        public void QueryRepeatingAKeyValueIsRead()
        {
            _db.ExecuteNonQuery("CREATE TABLE Keyed (Id INTEGER PRIMARY KEY, Name TEXT)");
            _db.Insert("Keyed", new Dictionary<string, string> { { "Id", "1" }, { "Name", "Ohm" } });
            _db.Insert("Keyed", new Dictionary<string, string> { { "Id", "2" }, { "Name", "V" } });

            // The cross join pairs every Id with every Name, so each key value appears twice.
            // ORDER BY fixes the row order the assertion compares against.
            var table = _db.GetDataTable("SELECT a.Id, b.Name FROM Keyed a, Keyed b ORDER BY a.Id, b.Name");

            Assert.Equal(new[] { "1 Ohm", "1 V", "2 Ohm", "2 V" }, table.Rows.Cast<System.Data.DataRow>().Select(r => r["Id"] + " " + r["Name"]));
        }
    }
}
