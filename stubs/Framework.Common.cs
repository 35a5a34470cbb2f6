// Stand-in for the maker's GALREVAN.Framework.Common library, which no registry serves:
// only the members that this back end calls, written from its callers.
using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace GALREVAN.Framework.Common
{
    public static class GuidUtils
    {
        public static Guid GenerateGuidFromString(string value)
        {
            return new Guid(MD5.HashData(Encoding.UTF8.GetBytes(value)));
        }
    }

    public static class Utils
    {
        public static string RemoveSpecialCharacters(string value)
        {
            return new string(value.Where(c => char.IsLetterOrDigit(c) || c == '-' || c == '.').ToArray());
        }

        public static string RemoveVietnameseSign(string value)
        {
            var letters = value.Normalize(NormalizationForm.FormD).Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark);
            return new string(letters.ToArray()).Normalize(NormalizationForm.FormC).Replace('đ', 'd').Replace('Đ', 'D');
        }
    }

    public static class MimeTypes
    {
        public static string GetContentType(string fileName)
        {
            return GALREVAN.Stubs.MimeTypes.TryGetMimeType(fileName, out var mimeType) ? mimeType : null;
        }
    }
}
