/*
 * Adds node-specific filters. Per the tests, ParentId gives a term on
 * additionProperties.ParentId.keyword, or on parentIds when GetRecursive is true. GetRecursive
 * without a ParentId gives no parent clause.
 */
using GALREVAN.FileManagementService.Entities.Enums;
using System;

namespace GALREVAN.FileManagementService.Models
{
    public class NodeQueryModel : NodeBaseQueryModel
    {
        public string Name { get; set; }

        public string Type { get; set; }

        public string WorkflowStatus { get; set; }

        public NodeTypeEnum? NodeTypeObj { get; set; }

        public Guid? ParentId { get; set; }

        public bool? GetRecursive { get; set; }
    }
}
