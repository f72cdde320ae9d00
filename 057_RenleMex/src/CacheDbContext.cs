using Microsoft.EntityFrameworkCore;

namespace RenleMex
{
    /// <summary>
    /// The cache database: one row per cached file in the table "Files", keyed by its full name.
    /// </summary>
    internal sealed class CacheDbContext : DbContext
    {
        public CacheDbContext(DbContextOptions<CacheDbContext> options) : base(options)
        {
        }

        public DbSet<CachedFile> Files { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<CachedFile>(b =>
            {
                b.HasKey(f => f.Fullname);
                b.Property(f => f.Filename).IsRequired();
                b.Property(f => f.FolderHash).IsRequired();
                b.Property(f => f.Hash).IsRequired();
                b.ToTable("Files");
            });
        }
    }
}
