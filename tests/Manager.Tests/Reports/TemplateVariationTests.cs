/*
 * Builds report variation files in memory and reads them with CMlRepProjectExtractor and
 * CValidator. Variation nests two password-protected zips: the inner one holds the metadata, the
 * template name and two page files. The outer one holds the inner zip as its single entry, under
 * the root password or a wrong one. The tests check the fields read from a good file, how pages
 * are found by number and type, and that a broken file is refused.
 */
using System.IO;
using System.Text;
using Ionic.Zip;
using Ml2Rep;
using Xunit;

namespace Manager.Tests.Reports
{
    /// <summary>
    /// Report variation files as MlReports.CreateList reads them from ReportVariations: a zip whose
    /// one entry is the template zip (MetaData.xml, TemplateNameData.xml, page images and PDFs).
    /// </summary>
    public class TemplateVariationTests
    {
        private const string Meta = "<MetaData><TemplateEnumId>7</TemplateEnumId><Language>de-DE</Language></MetaData>";
        private const string Name = "<TemplateNameData><TemplateName>EETR PRO</TemplateName></TemplateNameData>";

        /// <summary>
        /// The page entries are named prefix_number.extension. Page 1 exists only as a 3-byte image
        /// and page 2 only as a 2-byte PDF, so the lengths tell which entry a lookup returned.
        /// </summary>
        private static MemoryStream Variation(string metaData, string rootPassword = null)
        {
            var inner = new MemoryStream();
            using (var zip = new ZipFile())
            {
                zip.Password = CConst.ZipPass;
                zip.AddEntry("MetaData.xml", metaData, Encoding.UTF8);
                zip.AddEntry("TemplateNameData.xml", Name, Encoding.UTF8);
                zip.AddEntry("EETR_PRO_DEU_1.jpg", new byte[] { 1, 2, 3 });
                zip.AddEntry("EETR_PRO_DEU_2.pdf", new byte[] { 4, 5 });
                zip.Save(inner);
            }
            var outer = new MemoryStream();
            using (var zip = new ZipFile())
            {
                zip.Password = rootPassword ?? CConst.ZipPassRoot;
                zip.AddEntry("EETR_PRO_DEU", inner.ToArray());
                zip.Save(outer);
            }
            // Rewound so the readers start at the outer zip's first byte.
            outer.Position = 0;
            return outer;
        }

        [Fact]
        public void VariationGivesTemplateAndPages()
        {
            using (var file = Variation(Meta))
            using (var result = new CMlRepProjectExtractor().GetResult(file))
            {
                Assert.True(result.IsValid);
                Assert.False(result.IsOfficial);
                Assert.Equal("EETR PRO", result.TemplateName);
                Assert.Equal("7", result.TemplateEnumId);
                Assert.Equal("de-DE", result.TemplateLanguage);
                // All four inner entries are counted: the two XML files and both pages.
                Assert.Equal(4, result.ProjectFiles.Count);
                Assert.Equal(2, result.GetProjectFile("2", FileType.Pdf).Content.Length);
                // Page 2 has only a PDF, so asking for its image gives null.
                Assert.Null(result.GetProjectFile("2", FileType.Image));

                // The same stream is read a second time, for a single page.
                using (var page = new CMlRepProjectExtractor().GetPage(file, "1", FileType.Image))
                {
                    Assert.True(page.FileExists);
                    Assert.Equal(3, page.Content.Length);
                }
            }
        }

        /// <summary>
        /// The first case leaves out Language, so the metadata is refused; the second uses a wrong
        /// root password, so the whole file is refused.
        /// </summary>
        [Theory]
        [InlineData("<MetaData><TemplateEnumId>7</TemplateEnumId></MetaData>", null, "MetaData file is not a valid")]
        [InlineData(Meta, "wrong", "is not a valid project")]
        public void BrokenVariationIsRefused(string metaData, string rootPassword, string message)
        {
            using (var file = Variation(metaData, rootPassword))
            {
                var check = new CValidator().ValidateRepExport(file);

                Assert.False(check.Result);
                Assert.Contains(message, check.Msg);
            }
        }

        [Fact]
        public void BrokenVariationGivesResultMarkedNotValid()
        {
            // A wrong root password yields a result marked not valid, with no template fields
            // read.
            using (var file = Variation(Meta, "wrong"))
            using (var result = new CMlRepProjectExtractor().GetResult(file))
            {
                Assert.False(result.IsValid);
                Assert.Null(result.TemplateEnumId);
            }
        }
    }
}
