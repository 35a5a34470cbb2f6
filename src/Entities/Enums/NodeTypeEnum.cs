/*
 * Tells folder nodes from file nodes; Folder is first, so it is the default (0).
 */
namespace GALREVAN.FileManagementService.Entities.Enums
{
    public enum NodeTypeEnum
    {
        Folder,

        File
    }
}
