/*
 * Checks that the interface-based builder and the static NodeCacheHelper give identical keys for
 * all three BuildCacheKey overloads: application only, application with a string, and application
 * with a node id. It also checks that those three keys differ from one another for the same
 * application.
 */
using System;
using System.Linq;
using GALREVAN.FileManagementService.Common;
using Xunit;

namespace GALREVAN.FileManagementService.Tests
{
    public class NodeCacheTests
    {
        [Fact]
        public void CacheKeysAreDistinctAndSharedByBothBuilders()
        {
            var applicationId = Guid.NewGuid();
            var nodeId = Guid.NewGuid();
            INodeCacheKeyBuilder builder = new NodeCacheKeyBuilder();

            var keys = new[] { builder.BuildCacheKey(applicationId), builder.BuildCacheKey(applicationId, "Folder"), builder.BuildCacheKey(applicationId, nodeId) };

            Assert.Equal(new[] { NodeCacheHelper.BuildCacheKey(applicationId), NodeCacheHelper.BuildCacheKey(applicationId, "Folder"), NodeCacheHelper.BuildCacheKey(applicationId, nodeId) }, keys);
            Assert.Equal(3, keys.Distinct().Count());
        }
    }
}
