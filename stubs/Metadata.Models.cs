// Stand-in for the maker's GALREVAN.Metadata.Models library, which no registry serves:
// only the constant that this back end reads.
namespace GALREVAN.Metadata.Models
{
    public static class MetadataConstants
    {
        public static class Default
        {
            public static class PropertyKeys
            {
                public static class CommonProperties
                {
                    public const string WorkflowStatus = "WorkflowStatus";
                }
            }
        }
    }
}
