/*
 * Builds string cache keys for node data, with one overload per key shape: whole application,
 * application plus a type, and application plus a node id.
 */
using System;

namespace GALREVAN.FileManagementService.Common
{
    public static class NodeCacheHelper
    {
        private const string CachePrefix = "Sfolder-";
        private const string CacheItemPrefix = "Snode-";

        public static string BuildCacheKey(Guid applicationId)
        {
            return $"{CachePrefix}All-{applicationId}";
            
        }

        public static string BuildCacheKey(Guid applicationId, string type)
        {
            // Unlike the other overloads, this key uses neither prefix constant.
            return $"node-categories:{applicationId}:{type}";
        }

        public static string BuildCacheKey(Guid applicationId, Guid nodeId)
        {
            // The prefix already ends in a hyphen, so keys come out as
            // "Snode--{applicationId}-{nodeId}".
            return $"{CacheItemPrefix}-{applicationId}-{nodeId}";
        }
    }
}
