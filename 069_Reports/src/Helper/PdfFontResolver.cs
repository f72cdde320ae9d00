using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Fonts;

namespace Reports.Helper
{
    /// <summary>
    /// Font resolver for PDFsharp, which finds no fonts by itself outside Windows: it looks the
    /// family up among the TrueType files of the system font folders (Windows' Fonts folder,
    /// /usr/share/fonts and the user's fonts), by file name, and falls back to a sans-serif font
    /// that is there (Arial, Liberation Sans, DejaVu Sans). Bold and italic without a file of their
    /// own are simulated.
    /// </summary>
    public class PdfFontResolver : IFontResolver
    {
        private static readonly object registerLock = new object();
        private readonly Dictionary<string, string> files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public PdfFontResolver()
        {
            var folders = new[]
            {
                Environment.GetFolderPath(Environment.SpecialFolder.Fonts),
                "/usr/share/fonts",
                "/usr/local/share/fonts",
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".fonts")
            };
            foreach (var folder in folders.Where(f => !string.IsNullOrEmpty(f) && Directory.Exists(f)))
            {
                foreach (var file in Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories)
                    .Where(f => f.EndsWith(".ttf", StringComparison.OrdinalIgnoreCase)))
                {
                    var key = Normalize(Path.GetFileNameWithoutExtension(file));
                    if (!files.ContainsKey(key))
                    {
                        files[key] = file;
                    }
                }
            }
        }

        /// <summary>
        /// Sets this resolver as PDFsharp's, unless one is set already.
        /// </summary>
        public static bool Register()
        {
            lock (registerLock)
            {
                if (GlobalFontSettings.FontResolver == null)
                {
                    GlobalFontSettings.FontResolver = new PdfFontResolver();
                }
            }
            return true;
        }

        private static string Normalize(string name)
        {
            return new string(name.Where(char.IsLetterOrDigit).ToArray()).ToLowerInvariant();
        }

        private string Find(string family, string[] suffixes)
        {
            foreach (var suffix in suffixes)
            {
                if (files.ContainsKey(family + suffix))
                {
                    return family + suffix;
                }
            }
            return null;
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            var family = Normalize(familyName ?? string.Empty);
            var regular = new[] { "", "regular", "book", "r" };
            var fallbacks = new[] { family, "arial", "liberationsans", "dejavusans" };
            foreach (var name in fallbacks)
            {
                if (bold && italic && Find(name, new[] { "bolditalic", "boldoblique", "bi", "z" }) is string bi)
                {
                    return new FontResolverInfo(bi);
                }
                if (bold && Find(name, new[] { "bold", "bd", "b" }) is string b)
                {
                    return new FontResolverInfo(b, false, italic);
                }
                if (italic && Find(name, new[] { "italic", "oblique", "i" }) is string i)
                {
                    return new FontResolverInfo(i, bold, false);
                }
                if (Find(name, regular) is string r)
                {
                    return new FontResolverInfo(r, bold, italic);
                }
            }
            var any = files.Keys.OrderBy(k => k).FirstOrDefault();
            return any == null ? null : new FontResolverInfo(any, bold, italic);
        }

        public byte[] GetFont(string faceName)
        {
            return files.TryGetValue(faceName, out var file) ? File.ReadAllBytes(file) : null;
        }
    }
}
