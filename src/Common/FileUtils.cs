/*
 * Stateless static helpers for file names: pulling the name and directory out of a path, turning a
 * name into a lowercase slug, reading its extension, and formatting byte counts for display.
 * GetFileType calls GetContentType, which passes the name to MimeTypes, and then sorts the
 * resulting MIME string into a FileTypeEnum category. Every other method works on its own input
 * only.
 */
namespace GALREVAN.FileManagementService.Common
{
    using System;
    using GALREVAN.Framework.Common;

    public class FileUtils
    {
        public static string GetFileName(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentException("File path cannot be null or empty", nameof(filePath));
            }

            return System.IO.Path.GetFileName(filePath);
        }

        public static string GetDirectoryPath(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentException("The file path cannot be null or empty", nameof(filePath));
            }

            // A null or empty directory is returned unchanged. Otherwise one separator is added,
            // so with '/' as the separator "docs/a.txt" gives "docs/".
            string? directory = System.IO.Path.GetDirectoryName(filePath);

            // Ensure directory string is not null or empty
            // And ensure it ends with a directory separator.
            if (!string.IsNullOrEmpty(directory) && !directory.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                directory += System.IO.Path.DirectorySeparatorChar;
            }

            return directory;
        }

        public static string BeautifyFileName(string fileName)
        {
            // Spaces and slashes become hyphens before the Utils helpers run, and the result is
            // then lowercased.
            return Utils.RemoveVietnameseSign(Utils.RemoveSpecialCharacters(fileName.Replace(" ", "-").Replace("/", "-"))).ToLower();
        }

        public static string GetFileExtension(string fileName)
        {
            // Returns the text after the last dot, lowercased. "a.tar.GZ" gives "gz". With no dot,
            // LastIndexOf returns -1, so the whole name comes back, as in "README" giving
            // "readme".
            return fileName.Substring(fileName.LastIndexOf(".") + 1).ToLower();
        }

        public static string? GetContentType(string fileName)
        {
            return MimeTypes.GetContentType(fileName);
        }

        public static FileTypeEnum GetFileType(string fileName)
        {
            var fileContentType = GetContentType(fileName);
            // When no content type resolves, the method logs and falls back to Image, which is
            // also the fallback for unmatched types at the end.
            if (fileContentType == null)
            {
                Console.WriteLine("File type not supported" + fileName);
                return FileTypeEnum.Image;
            }

            // Each branch is a case-insensitive substring test and the first match wins.
            // "text/csv" therefore maps to Text before the sheet checks run, and
            // "application/vnd.ms-excel" maps to Sheet through "excel".
            if (fileContentType.Contains("image", StringComparison.OrdinalIgnoreCase))
            {
                return FileTypeEnum.Image;
            }
            else if (fileContentType.Contains("text", StringComparison.OrdinalIgnoreCase))
            {
                return FileTypeEnum.Text;
            }
            else if (fileContentType.Contains("pdf", StringComparison.OrdinalIgnoreCase))
            {
                return FileTypeEnum.Pdf;
            }
            else if (fileContentType.Contains("msword", StringComparison.OrdinalIgnoreCase) || fileContentType.Contains("wordprocessingml", StringComparison.OrdinalIgnoreCase))
            {
                return FileTypeEnum.Doc;
            }
            else if (fileContentType.Contains("excel", StringComparison.OrdinalIgnoreCase) || fileContentType.Contains("spreadsheetml", StringComparison.OrdinalIgnoreCase))
            {
                return FileTypeEnum.Sheet;
            }
            else if (fileContentType.Contains("mspowerpoint", StringComparison.OrdinalIgnoreCase) || fileContentType.Contains("ms-powerpoint", StringComparison.OrdinalIgnoreCase) || fileContentType.Contains("presentationml", StringComparison.OrdinalIgnoreCase))
            {
                return FileTypeEnum.Slide;
            }
            else if (fileContentType.Contains("audio", StringComparison.OrdinalIgnoreCase))
            {
                return FileTypeEnum.Audio;
            }
            else if (fileContentType.Contains("video", StringComparison.OrdinalIgnoreCase))
            {
                return FileTypeEnum.Video;
            }
            else if (fileContentType.Contains("gltf-binary", StringComparison.OrdinalIgnoreCase))
            {
                return FileTypeEnum.Glb;
            }
            else if (fileContentType.Contains("compressed", StringComparison.OrdinalIgnoreCase) || fileContentType.Contains("zip", StringComparison.OrdinalIgnoreCase))
            {
                return FileTypeEnum.ArchivingCompression;
            }
            else
            {
                Console.WriteLine("File type not identification: " + fileContentType + " .FileName  " + fileName);
                return FileTypeEnum.Image;
            }
        }

        public static string GetFileSizeString(long? length)
        {
            // A null length gives an empty string rather than "0 B".
            if (!length.HasValue)
            {
                return string.Empty;
            }

            // Units step by 1024. They are tested from largest to smallest, so each length uses
            // the largest unit it reaches.
            long kb = 1024;
            long mb = kb * 1024;
            long gb = mb * 1024;
            long tb = gb * 1024;

            var fileSize = (double)length;
            var fileSizeUnit = "B";

            if (length >= tb)
            {
                fileSize = Math.Round(fileSize / tb, 2);
                fileSizeUnit = "TB";
            }
            else if (length >= gb)
            {
                fileSize = Math.Round(fileSize / gb, 2);
                fileSizeUnit = "GB";
            }
            else if (length >= mb)
            {
                fileSize = Math.Round(fileSize / mb, 2);
                fileSizeUnit = "MB";
            }
            else if (length >= kb)
            {
                fileSize = Math.Round(fileSize / kb, 2);
                fileSizeUnit = "KB";
            }

            // Values are rounded to two decimals. 1536 gives "1.5 KB", 1048576 gives "1 MB", and
            // 500 stays "500 B".
            return $"{fileSize} {fileSizeUnit}";
        }
    }
}
