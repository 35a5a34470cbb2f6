/*
 * Integer-backed enums: file categories with fixed numeric codes, where Undefined is zero, and
 * four action codes numbered zero through three.
 */
namespace GALREVAN.FileManagementService.Common
{
    public enum FileTypeEnum : int
    {
        // Undefined
        Undefined = 0,

        // Document
        Text = 7,

        Image = 13,

        Doc = 17,

        Sheet = 21,

        Slide = 27,

        Pdf = 33,

        Audio = 45,

        Video = 49,

        ArchivingCompression = 57,

        Glb = 60,
    }

    public enum CapActionEnum : int
    {
        READ = 0,
        CREATED = 1,
        UPDATED = 2,
        DELETED = 3
    }
}
