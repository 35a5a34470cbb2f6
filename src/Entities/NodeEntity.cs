/*
 * Describes one folder or file node of an application, with its owner, an optional parent, delete,
 * publish and search flags, a code and a display name. Per the tests, NodeUtils.CreateDefaultNode
 * fills it as an undeleted, unpublished, unsearchable folder.
 */
using GALREVAN.FileManagementService.Entities.Enums;
using System;

namespace GALREVAN.FileManagementService.Entities
{
    public class NodeEntity
    {
        public Guid Id { get; set; }

        public Guid ApplicationId { get; set; }

        public Guid OwnerId { get; set; }

        public Guid? ParentId { get; set; }

        public NodeTypeEnum NodeTypeObj { get; set; }

        public bool IsDeleted { get; set; }

        public bool IsPublish { get; set; }

        public bool IsSearchable { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }
    }
}
