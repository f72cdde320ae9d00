/*
 * Pins down the behaviour of the shared helper classes by calling each helper with fixed inputs
 * and comparing against literal expected results. Covers dates in the project file format, XML
 * element edits, archive and cloud path handling, string checks and cleanup, file naming,
 * percentages, image scaling and unique keys. Only one test touches the disk, and it works inside
 * a fresh temporary directory that it removes afterwards.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Common;
using Manager.Util;
using Xunit;

namespace Manager.Tests.Utilities
{
    public class HelperTests
    {
        [Fact]
        public void ProjectDatesRoundTripInTheFileFormat()
        {
            var date = new DateTime(2024, 3, 7, 14, 5, 9);
            string text = MDateTime.ToXMLString(date);

            // The file format is day.month.year with a 24-hour time and two-digit padding, and the
            // date-only form drops the time.
            Assert.Equal("07.03.2024 14:05:09", text);
            Assert.True(MDateTime.TryParseSOLRERELDateTime(text, out DateTime parsed));
            Assert.Equal(date, parsed);
            Assert.Equal("07.03.2024", MDateTime.GetSolrerelFormatDate(date));
            Assert.Equal(string.Empty, MDateTime.GetSolrerelFormat(null));
        }

        [Theory]
        [InlineData("07.03.2024", true)]
        [InlineData("2024-03-07T14:05:09", true)]
        [InlineData("31.02.2024 10:00:00", false)]
        [InlineData("", false)]
        [InlineData(null, false)]
        public void OnlyDatesInAKnownFormatParse(string text, bool parses)
        {
            // 31.02.2024 fails even though it matches the pattern, so parsing also checks that the
            // day exists in the calendar.
            Assert.Equal(parses, MDateTime.TryParseSOLRERELDateTime(text).HasValue);
        }

        [Fact]
        public void ShortcutCodesDifferForDifferentMoments()
        {
            var now = new DateTime(2024, 1, 1);
            // Two moments one millisecond apart must give different codes, so the code keeps
            // millisecond resolution.
            Assert.NotEqual(MDateTime.GetHexFromTotalMiliseconds(now), MDateTime.GetHexFromTotalMiliseconds(now.AddMilliseconds(1)));
        }

        [Fact]
        public void CopiedMeasurementLosesResultsAndInstrumentIds()
        {
            var m = XElement.Parse("<M Id=\"k2\"><IGuId>g</IGuId><MPs><MP Id=\"0\">x</MP><MP Id=\"3\">v</MP></MPs><Rs><R Id=\"5\"><V>1.2</V></R></Rs></M>");

            // Removes only the MP whose Id is 0 and leaves Id 3. The next call drops the Rs block
            // together with IGuId, as the asserts below check.
            MXElement.RemoveDescendantByTagAndIdValue(m, MStructure.MeasurementParameter.StringValue, 0);
            MXElement.RemoveTagAndInstrumentId(m, MStructure.Results.StringValue);

            Assert.Equal(new[] { "3" }, m.Descendants("MP").Select(x => (string)x.Attribute("Id")));
            Assert.Empty(m.Descendants("Rs"));
            Assert.Empty(m.Descendants("IGuId"));
        }

        [Fact]
        public void ElementValueIsAddedOnceThenUpdated()
        {
            var parent = new XElement("MPs");
            MXElement.AddElementValue(parent, "MP", "Id", "3", "a");
            // The second call uses the same tag, attribute and key, so it finds the existing MP
            // and overwrites its value instead of adding a sibling.
            XElement child = MXElement.AddElementValue(parent, "MP", "Id", "3", "b");

            Assert.Single(parent.Elements());
            Assert.Equal("b", child.Value);
        }

        [Fact]
        public void LineBreaksConvertBetweenXmlAndTextBoxes()
        {
            // A lone LF gains a CR while an existing CRLF is not doubled. The reverse call strips
            // CR again.
            Assert.Equal("a\r\nb\r\nc", MXElement.AddCarriageReturnNearLF("a\nb\r\nc"));
            Assert.Equal("a\nb", MXElement.RemoveCarriageReturn("a\r\nb"));
        }

        [Theory]
        [InlineData("attach/a.jpg", "attach\\a.jpg")]
        [InlineData(".\\attach\\a.jpg", "attach\\a.jpg")]
        [InlineData("\\attach\\a.jpg", "attach\\a.jpg")]
        [InlineData("", "")]
        public void ArchivePathsNormalize(string path, string expected)
        {
            // Forward slashes become backslashes and a leading .\ or \ is dropped, so the first
            // three spellings give the same relative path.
            Assert.Equal(expected, MPath.NormalizePath(path));
        }

        [Fact]
        public void ArchivePathsCompareWithoutCaseOrSeparator()
        {
            Assert.True(MPath.IsEqualRelativePath("Attach/A.JPG", "attach\\a.jpg"));
            Assert.False(MPath.IsEqualRelativePath("attach/a.jpg", "attach/b.jpg"));
        }

        [Theory]
        [InlineData("key", "/a/b/", "key/a/b")]
        [InlineData("key", "", "key")]
        [InlineData("", "a", "a")]
        [InlineData("key\\", "a\\b", "key/a/b")]
        public void CloudFolderPathsCombine(string directory, string path, string expected)
        {
            // Parts are joined with forward slashes, slashes at the ends of the path are trimmed,
            // and an empty part adds no stray separator.
            Assert.Equal(expected, MPath.CombineDirectoryPath(directory, path));
        }

        [Theory]
        [InlineData("12", true)]
        [InlineData("-1.5", true)]
        [InlineData("2E3", true)]
        [InlineData("1.5 V", false)]
        [InlineData("", false)]
        [InlineData(null, false)]
        public void NumbersAreRecognized(string text, bool isNumber)
        {
            // Exponent notation counts as a number, but a trailing unit makes the text fail.
            Assert.Equal(isNumber, MString.IsNumber(text));
        }

        [Fact]
        public void FileNamesAreMadeSafe()
        {
            // Colons become underscores while dots and spaces stay. RemoveSpecialCharacters
            // instead drops spaces and parentheses but keeps the extension dot.
            Assert.Equal("Project_1.2.2024 10_15_00", MString.PrepareForFileSystemRemoveSpecialCharacters("Project_1.2.2024 10:15:00"));
            Assert.Equal("Myimage1.jpg", MString.RemoveSpecialCharacters("My image (1).jpg"));
            Assert.True(MString.AllCharactersAreLegal("Project 1_a-b.c"));
            Assert.False(MString.AllCharactersAreLegal("Projekt č"));
        }

        [Fact]
        public void TextHelpersWrapStripAndConvert()
        {
            // Wrapping at 7 breaks after "aaa bbb", which is exactly 7 characters long.
            Assert.Equal("aaa bbb" + Environment.NewLine + "ccc", MString.WrapString("aaa bbb ccc", 7));
            Assert.Equal("News & more", MString.StripHTML("<b>News</b> &amp; more"));
            Assert.Equal("Ω", MString.ConvertToSpecialCharacter("&#937;"));
            // Unparsable text gives 0, and surrounding spaces do not prevent parsing.
            Assert.Equal(0, MString.ToInt("x"));
            Assert.Equal(12, MString.ToInt(" 12 "));
        }

        [Fact]
        public void NewFileNameAvoidsExistingFiles()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string file = Path.Combine(dir, "Report.pdf");
                // With no file present, the requested name comes back unchanged. Once Report.pdf
                // and Report (1).pdf exist, the next free counter is 2.
                Assert.Equal(file, MFile.GetNewFileName(file));

                File.WriteAllText(file, "");
                File.WriteAllText(Path.Combine(dir, "Report (1).pdf"), "");
                Assert.Equal(Path.Combine(dir, "Report (2).pdf"), MFile.CreateNewFileName(file));
                Assert.False(MFile.IsFileinUse(new FileInfo(Path.Combine(dir, "missing.pdf"))));
            }
            finally
            {
                // Removes the temporary directory even when an assert above fails.
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ProgressPercentHandlesAnEmptyTotal()
        {
            Assert.Equal(50.0, MMath.CalculatePercentToDouble(512, 1024));
            // 512 of 1024 gives 50 percent, and a zero total yields 0 instead of dividing by zero.
            // The distance check uses a 3-4-5 triangle.
            Assert.Equal(0.0, MMath.CalculatePercentToDouble(5, 0));
            Assert.Equal(5.0, MMath.GetDistance(new Point(0, 0), new Point(3, 4)));
        }

        [Fact]
        public void ImagesScaleInProportionAndSurviveBase64()
        {
            using (var image = new Bitmap(400, 300))
            {
                Image scaled = MImage.ScaleImage(image, 200, 200);
                // 400x300 fitted into 200x200 is limited by width, giving a factor of 0.5 and a
                // size of 200x150, so the 4:3 ratio is kept.
                Assert.Equal(new Size(200, 150), scaled.Size);

                Image back = MImage.Base64ToImage(MImage.ImageToBase64(scaled, ImageFormat.Png));
                Assert.Equal(scaled.Size, back.Size);
            }
        }

        [Fact]
        public void UniqueKeysDifferAndTakeTheAskedLength()
        {
            Assert.NotEqual(DatabaseUtils.GetUniqueKey(), DatabaseUtils.GetUniqueKey());
            // Two calls must differ, and an explicit argument fixes the key length.
            Assert.Equal(4, DatabaseUtils.GetUniqueKey(4).Length);
        }

        private enum ShortcutType
        {
            /// <summary>
            /// Only Predefined carries an attribute. UserDefined has none, so GetStringValue falls
            /// back to the member name, as the test below checks.
            /// </summary>
            [StringPresentation("M")]
            Predefined,
            UserDefined
        }

        [Fact]
        public void ShortcutPrefixComesFromTheEnumAttribute()
        {
            Assert.Equal("M", StringPresentation.GetStringValue(ShortcutType.Predefined));
            Assert.Equal("UserDefined", StringPresentation.GetStringValue(ShortcutType.UserDefined));
        }
    }
}
