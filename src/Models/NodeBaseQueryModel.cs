/*
 * Carries the filters of a node search. The tests show BuildSimpleNodeQuery adding a clause only
 * for what is set: an empty model gives no title, metadata or ownerId field. OwnerId becomes a
 * term on ownerId.keyword, Types a terms query on additionProperties.Type.keyword, and each
 * MetaDataQueries entry a match on metadata.<key>. Leaving IncludeFile false adds a term on
 * NodeTypeObj File, which the test names as keeping folders only; setting it drops that term.
 */
using System;
using System.Collections.Generic;

namespace GALREVAN.FileManagementService.Models
{
    public class NodeBaseQueryModel
    {
        public Guid? Id { get; set; }

        public Guid? OwnerId { get; set; }

        public List<Guid> ListId { get; set; }

        public List<string> ListTextSearch { get; set; }

        public string FullTextSearch { get; set; }

        /// <summary>
        /// A percentage.
        /// </summary>
        public int MinimumShouldMatch { get; set; }

        public List<string> Types { get; set; }

        public List<string> Labels { get; set; }

        public List<string> WorkflowState { get; set; }

        public bool IncludeFile { get; set; }

        public bool? IsPublish { get; set; }

        public bool? IsSearchable { get; set; }

        public List<string> RelatedRoles { get; set; }

        /// <summary>
        /// A metadata key to the text it must match.
        /// </summary>
        public Dictionary<string, string> MetaDataQueries { get; set; }

        public List<string> Roles { get; set; }

        /// <summary>
        /// With neither edit nor manage flag set, users are matched against
        /// additionProperties.ReadUsers.keyword.
        /// </summary>
        public List<string> Users { get; set; }

        public bool IncludeEmptyACL { get; set; }

        public bool IncludeEditableOnly { get; set; }

        public bool IncludeManageOnly { get; set; }

        public DateTime? LastModifiedDateFrom { get; set; }

        public DateTime? LastModifiedDateTo { get; set; }

        public DateTime? CreatedOnDateFrom { get; set; }

        public DateTime? CreatedOnDateTo { get; set; }

        public DateTime? PublishDateFrom { get; set; }

        public DateTime? PublishDateTo { get; set; }

        public string RawQueryES { get; set; }
    }
}
