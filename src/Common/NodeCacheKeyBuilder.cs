/*
 * Builds cache key strings for node data. The overload is chosen by the second argument: none, a
 * type string, or a node id.
 */
using System;

namespace GALREVAN.FileManagementService.Common
{
    public class NodeCacheKeyBuilder : INodeCacheKeyBuilder
    {
        private const string CachePrefix = "Sfolder-";
        private const string CacheItemPrefix = "Snode-";        

        public virtual string BuildCacheKey(Guid applicationId)
        {
            return $"{ CachePrefix }All-{ applicationId }";
        }

        public virtual string BuildCacheKey(Guid applicationId, string type)
        {
            // Unlike the other two keys, this one uses neither prefix constant.
            return $"node-categories:{applicationId}:{type}";
        }

        public virtual string BuildCacheKey(Guid applicationId, Guid nodeId)
        {
            return $"{ CacheItemPrefix }-{ applicationId }-{ nodeId }";
        }        
    }
}
