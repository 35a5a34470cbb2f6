/*
 * Checks the node helpers. The users root node id depends only on application and actor. The
 * CreateDefaultNode overloads build an undeleted, unpublished, unsearchable folder. An empty node
 * id is replaced by one derived from application and code, and a condition dictionary becomes
 * Npgsql parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALREVAN.FileManagementService.Business;
using GALREVAN.FileManagementService.Entities.Enums;
using Xunit;

namespace GALREVAN.FileManagementService.Tests
{
    public class NodeUtilsTests
    {
        private static readonly Guid ApplicationId = Guid.NewGuid();

        [Fact]
        public void UsersRootNodeIdIsStablePerApplicationAndActor()
        {
            var actorId = Guid.NewGuid();

            var id = NodeUtils.GenerateUsersRootNodeId(ApplicationId, actorId);

            // Two calls with the same pair give the same id, so it is derived, not random;
            // changing either input changes it.
            Assert.Equal(id, NodeUtils.GenerateUsersRootNodeId(ApplicationId, actorId));
            Assert.NotEqual(id, NodeUtils.GenerateUsersRootNodeId(ApplicationId, Guid.NewGuid()));
            Assert.NotEqual(id, NodeUtils.GenerateUsersRootNodeId(Guid.NewGuid(), actorId));
        }

        [Fact]
        public void DefaultNodeOverloadsBuildAnUnpublishedFolder()
        {
            var nodeId = Guid.NewGuid();
            var parentId = Guid.NewGuid();
            var ownerId = Guid.NewGuid();

            // The argument order of this overload is application, node id, parent, code, name,
            // owner.
            var node = NodeUtils.CreateDefaultNode(ApplicationId, nodeId, parentId, "code", "Name", ownerId);

            Assert.Equal((nodeId, ApplicationId, NodeTypeEnum.Folder), (node.Id, node.ApplicationId, node.NodeTypeObj));
            Assert.False(node.IsDeleted || node.IsPublish || node.IsSearchable);
            Assert.Equal(("code", "Name", ownerId, (Guid?)parentId), (node.Code, node.Name, node.OwnerId, node.ParentId));
            // Without a name argument the node's Name falls back to the code.
            Assert.Equal("code", NodeUtils.CreateDefaultNode(ApplicationId, nodeId, "code", ownerId).Name);
            Assert.Equal("Name", NodeUtils.CreateDefaultNode(ApplicationId, nodeId, "code", "Name", ownerId).Name);
            // With only application and node id, Code stays null.
            Assert.Null(NodeUtils.CreateDefaultNode(ApplicationId, nodeId).Code);
        }

        [Fact]
        public void EmptyNodeIdIsDerivedFromApplicationAndCode()
        {
            var node = NodeUtils.CreateDefaultNode(ApplicationId, "code");

            Assert.NotEqual(Guid.Empty, node.Id);
            // Passing Guid.Empty gives the same id as omitting the node id, so the derived id
            // depends only on application and code.
            Assert.Equal(node.Id, NodeUtils.CreateDefaultNode(ApplicationId, Guid.Empty, "code").Id);
            Assert.NotEqual(node.Id, NodeUtils.CreateDefaultNode(ApplicationId, "other").Id);
            Assert.Equal("code", node.Code);
        }

        [Fact]
        public void ConditionsBecomeNamedParameters()
        {
            var conditions = new Dictionary<string, object> { ["applicationId"] = ApplicationId, ["code"] = "code" };

            // Each key becomes a ParameterName with its value unchanged. The list comparison is
            // ordered, so insertion order must be kept, and an empty dictionary gives an empty
            // result.
            var parameters = conditions.ConvertToNpgsqlParameters();

            Assert.Equal(conditions.ToList(), parameters.Select(x => new KeyValuePair<string, object>(x.ParameterName, x.Value)).ToList());
            Assert.Empty(new Dictionary<string, object>().ConvertToNpgsqlParameters());
        }
    }
}
