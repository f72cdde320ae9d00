/*
 * Checks the generated initial EF Core migration for the local file cache. Its Up must create
 * exactly one table, Files, keyed by Fullname with a non-null Hash, whose columns match the
 * properties of the CachedFile entity in the migration's target model. Its Down must undo this
 * with a single drop.
 */
using System.Linq;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using RenleMex.Migrations;
using Xunit;

namespace Manager.Tests.Cloud
{
    public class CacheSchemaTests
    {
        [Fact]
        public void InitialMigrationCreatesTheFilesTableItsModelDescribes()
        {
            var migration = new initial();
            var create = Assert.IsType<CreateTableOperation>(Assert.Single(migration.UpOperations));
            Assert.Equal("Files", create.Name);
            Assert.Equal(new[] { "Fullname" }, create.PrimaryKey.Columns);
            Assert.False(create.Columns.Single(c => c.Name == "Hash").IsNullable);

            var entity = migration.TargetModel.FindEntityType("RenleMex.CachedFile");
            // Both name lists are sorted, so column order does not matter. A property without a
            // column, or a column without a property, makes the sequences differ.
            Assert.Equal(create.Columns.Select(c => c.Name).OrderBy(n => n), entity.GetProperties().Select(p => p.Name).OrderBy(n => n));
            Assert.IsType<DropTableOperation>(Assert.Single(migration.DownOperations));
        }
    }
}
