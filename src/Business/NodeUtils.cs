/*
 * Builds node entities that start as folders which are not deleted, published or searchable,
 * through a chain of CreateDefaultNode overloads. Each overload calls the one with fewer arguments
 * and then sets one or two more fields, so all of them keep the base defaults. The class also
 * derives a users-root node id from an application and actor, and turns a dictionary of condition
 * values into Npgsql parameters.
 */
using Npgsql;
using GALREVAN.FileManagementService.Entities;
using GALREVAN.FileManagementService.Entities.Enums;
using GALREVAN.Framework.Common;
using System;
using System.Collections.Generic;

namespace GALREVAN.FileManagementService.Business
{
    public static class NodeUtils
    {
        /// <summary>
        /// The id comes from GuidUtils applied to the string "USERS-{applicationId}-{actorId}".
        /// </summary>
        public static Guid GenerateUsersRootNodeId(Guid applicationId, Guid actorId)
        {
            return GuidUtils.GenerateGuidFromString($"USERS-{applicationId}-{actorId}");
        }

        /// <summary>
        /// Base overload. Code, Name, OwnerId and ParentId are not set here.
        /// </summary>
        public static NodeEntity CreateDefaultNode(Guid applicationId, Guid nodeId)
        {
            var node = new NodeEntity();

            node.Id = nodeId;           
            node.ApplicationId = applicationId;
            node.NodeTypeObj = NodeTypeEnum.Folder;
            node.IsDeleted = false;
            node.IsPublish = false;
            node.IsSearchable = false;

            return node;
        }

        /// <summary>
        /// Passes Guid.Empty so that the next overload derives the id from the code.
        /// </summary>
        public static NodeEntity CreateDefaultNode(Guid applicationId, string code)
        {
            return CreateDefaultNode(applicationId, Guid.Empty, code);
        }

        public static NodeEntity CreateDefaultNode(Guid applicationId, Guid nodeId, string code)
        {
            // Only an empty id is replaced. The new id comes from the string
            // "Default-{applicationId}-{code}", so a caller-supplied id is kept.
            if (nodeId == Guid.Empty)
            {
                nodeId = GuidUtils.GenerateGuidFromString($"Default-{applicationId}-{code}");
            }

            var node = CreateDefaultNode(applicationId, nodeId);

            node.Code = code;

            return node;
        }

        public static NodeEntity CreateDefaultNode(Guid applicationId, Guid nodeId, string code, Guid ownerId)
        {
            var node = CreateDefaultNode(applicationId, nodeId, code);

            // Name starts as the code. The overload that takes a name overwrites it.
            node.Name = code;
            node.OwnerId = ownerId;

            return node;
        }

        public static NodeEntity CreateDefaultNode(Guid applicationId, Guid nodeId, string code, string name, Guid ownerId)
        {
            var node = CreateDefaultNode(applicationId, nodeId, code, ownerId);

            node.Name = name;

            return node;
        }

        public static NodeEntity CreateDefaultNode(Guid applicationId, Guid nodeId, Guid parentId, string code, string name, Guid ownerId)
        {
            var node = CreateDefaultNode(applicationId, nodeId, code, name, ownerId);

            node.ParentId = parentId;

            return node;
        }        

        /// <summary>
        /// Extension method that adds one parameter per dictionary entry, using the key as the
        /// parameter name, in the dictionary's enumeration order. An empty dictionary gives an
        /// empty array.
        /// </summary>
        public static NpgsqlParameter[] ConvertToNpgsqlParameters(this Dictionary<string, object> conditionParameters)
        {
            var parameters = new List<NpgsqlParameter>();

            foreach (var condition in conditionParameters)
            {
                parameters.Add(new NpgsqlParameter(condition.Key, condition.Value));
            }

            return parameters.ToArray();
        }       
    }
}
