/*
 * Checks the file helpers against fixed inputs. A path splits into name and directory, and empty
 * or null input throws ArgumentException. A Vietnamese name becomes a lower-case hyphenated ASCII
 * name. Extensions map to content and file types, with a fallback for unknown ones, and byte
 * counts are formatted as size text.
 */
using System;
using System.Globalization;
using GALREVAN.FileManagementService.Common;
using Xunit;

namespace GALREVAN.FileManagementService.Tests
{
    public class FileUtilsTests
    {
        [Fact]
        public void PathSplitsIntoNameAndDirectory()
        {
            Assert.Equal("c.txt", FileUtils.GetFileName("a/b/c.txt"));
            // The directory keeps its trailing slash, so "a/b/" + "c.txt" rebuilds the path.
            Assert.Equal("a/b/", FileUtils.GetDirectoryPath("a/b/c.txt"));
            Assert.Throws<ArgumentException>(() => FileUtils.GetFileName(""));
            Assert.Throws<ArgumentException>(() => FileUtils.GetDirectoryPath(null));
        }

        [Fact]
        public void FileNameBecomesWebSafe()
        {
            // Diacritics go, spaces become hyphens and all is lower-cased, extension included.
            Assert.Equal("bao-cao-quy-1.pdf", FileUtils.BeautifyFileName("Báo cáo Quý 1.PDF"));
            // 'Đ' becomes 'd', the slash ends up as a hyphen like a space, and the '!' before the
            // extension is dropped.
            Assert.Equal("don-xin-nghi-phep.docx", FileUtils.BeautifyFileName("Đơn xin/nghỉ phép!.docx"));
        }

        /// <summary>
        /// Matching ignores case (notes.TXT is Text), and the old and Open XML Office extensions
        /// give the same type.
        /// </summary>
        [Theory]
        [InlineData("notes.TXT", FileTypeEnum.Text)]
        [InlineData("photo.png", FileTypeEnum.Image)]
        [InlineData("letter.doc", FileTypeEnum.Doc)]
        [InlineData("letter.docx", FileTypeEnum.Doc)]
        [InlineData("budget.xls", FileTypeEnum.Sheet)]
        [InlineData("budget.xlsx", FileTypeEnum.Sheet)]
        [InlineData("deck.ppt", FileTypeEnum.Slide)]
        [InlineData("deck.pptx", FileTypeEnum.Slide)]
        [InlineData("report.pdf", FileTypeEnum.Pdf)]
        [InlineData("song.mp3", FileTypeEnum.Audio)]
        [InlineData("clip.mp4", FileTypeEnum.Video)]
        [InlineData("backup.zip", FileTypeEnum.ArchivingCompression)]
        [InlineData("model.glb", FileTypeEnum.Glb)]
        public void ContentTypeGivesFileType(string fileName, FileTypeEnum fileType)
        {
            // A known content type is required, so none of these cases reaches the Image fallback.
            Assert.NotNull(FileUtils.GetContentType(fileName));
            Assert.Equal(fileType, FileUtils.GetFileType(fileName));
        }

        [Fact]
        public void ExtensionIsLowerCasedAndUnknownOneFallsBackToImage()
        {
            // The extension comes back lower-cased and without its dot.
            Assert.Equal("txt", FileUtils.GetFileExtension("notes.TXT"));
            Assert.Equal("image/png", FileUtils.GetContentType("photo.png"));
            // An unknown extension has no content type, yet its file type still falls back to
            // Image.
            Assert.Null(FileUtils.GetContentType("data.unknownext"));
            Assert.Equal(FileTypeEnum.Image, FileUtils.GetFileType("data.unknownext"));
        }

        [Fact]
        public void SizeTextUsesTheLargestUnitReached()
        {
            // Pins the culture so the decimal separator is '.'; under a culture using ',' the "1.5
            // KB" check would fail.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

            Assert.Equal("", FileUtils.GetFileSizeString(null));
            Assert.Equal("512 B", FileUtils.GetFileSizeString(512));
            // Units step by 1024: 1536 = 1.5 × 1024.
            Assert.Equal("1.5 KB", FileUtils.GetFileSizeString(1536));
            // 1048576 = 1024² prints as "1 MB", with no trailing ".0".
            Assert.Equal("1 MB", FileUtils.GetFileSizeString(1048576));
            // 2748779069440 = 2.5 × 1024⁴.
            Assert.Equal("2.5 TB", FileUtils.GetFileSizeString(2748779069440));
        }
    }
}
