/*
 * Creates and removes the single Files table that holds one row per cached file, keyed by its full
 * name. Up builds the table, Down drops it, and BuildTargetModel describes the CachedFile entity
 * as the model stands once this migration has been applied, with the same columns and nullability
 * as the table Up creates.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using RenleMex;
using System;

namespace RenleMex.Migrations
{
    /// <summary>
    /// DbContext binds this migration to CacheDbContext, and the Migration attribute gives the id
    /// EF Core records once the migration has run, so changing that id makes an already-migrated
    /// database treat this migration as new.
    /// </summary>
    [DbContext(typeof(CacheDbContext))]
    [Migration("20220201081608_initial")]
    public class initial : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullability here has to agree with the entity description in BuildTargetModel:
            // Filename, FolderHash and Hash are required strings, ProjectKey and both timestamps
            // may be null, and the version counters and FileSize are non-nullable value columns.
            migrationBuilder.CreateTable(
                name: "Files",
                columns: table => new
                {
                    Fullname = table.Column<string>(nullable: false),
                    Filename = table.Column<string>(nullable: false),
                    FolderHash = table.Column<string>(nullable: false),
                    ProjectKey = table.Column<string>(nullable: true),
                    Version = table.Column<int>(nullable: false),
                    CloudVersion = table.Column<int>(nullable: false),
                    LastModifiedAt = table.Column<DateTime>(nullable: true),
                    LastSyncStartAt = table.Column<DateTime>(nullable: true),
                    FileSize = table.Column<long>(nullable: false),
                    Hash = table.Column<string>(nullable: false)
                },
                constraints: table =>
                {
                    // Fullname is the only key, so a second row with the same full name is
                    // rejected; Filename, FolderHash and Hash carry no uniqueness rule.
                    table.PrimaryKey("PK_Files", x => x.Fullname);
                });
        }

        /// <summary>
        /// Reverting removes the whole table together with every cached row, not just the schema
        /// change.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "Files");
        }

        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.16");

            // The entity is named by its type-name string, and the column types map both int and
            // long to INTEGER and nullable DateTime to TEXT.
            modelBuilder.Entity("RenleMex.CachedFile", b =>
                {
                    b.Property<string>("Fullname")
                        .HasColumnType("TEXT");

                    b.Property<int>("CloudVersion")
                        .HasColumnType("INTEGER");

                    b.Property<long>("FileSize")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Filename")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("FolderHash")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("Hash")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("LastModifiedAt")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("LastSyncStartAt")
                        .HasColumnType("TEXT");

                    b.Property<string>("ProjectKey")
                        .HasColumnType("TEXT");

                    b.Property<int>("Version")
                        .HasColumnType("INTEGER");

                    // The key must stay on Fullname to match PK_Files in Up.
                    b.HasKey("Fullname");

                    b.ToTable("Files");
                });
#pragma warning restore 612, 618
        }
    }
}
