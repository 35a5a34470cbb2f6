/*
 * Holds the keys under which a node's flags, dates, type, labels, workflow state, name and parent
 * are stored in a search document's AdditionProperties.
 */
namespace GALREVAN.FileManagementService.Entities.Constants
{
    public static class SearchConstants
    {
        public static class Default
        {
            /// <summary>
            /// The keys of a node's AdditionProperties in the search index.
            /// </summary>
            public static class PropertyKeys
            {
                /// <summary>
                /// The query tests expect these same names under additionProperties. IsDeleted is
                /// matched as additionProperties.IsDeleted, while NodeTypeObj, Type and ParentId
                /// take a .keyword suffix.
                /// </summary>
                public const string IsDeleted = "IsDeleted";
                public const string NodeTypeObj = "NodeTypeObj";
                public const string Type = "Type";
                public const string Labels = "Labels";
                public const string WorkflowState = "WorkflowState";
                public const string IsPublish = "IsPublish";
                public const string IsSearchable = "IsSearchable";
                public const string RelatedRoleCode = "RelatedRoleCode";
                public const string LastModifiedOnDate = "LastModifiedOnDate";
                public const string CreatedOnDate = "CreatedOnDate";
                public const string PublishStartDate = "PublishStartDate";
                public const string PublishEndDate = "PublishEndDate";
                /// <summary>
                /// Name and CreatedOnDate also appear as sort fields in the query tests, for
                /// example additionProperties.Name.
                /// </summary>
                public const string Name = "Name";
                public const string ParentId = "ParentId";
            }
        }
    }
}
