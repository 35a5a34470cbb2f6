/*
 * Contract for string cache keys built from an application id, optionally combined with a type or
 * node id.
 */
using System;

namespace GALREVAN.FileManagementService.Common;

public interface INodeCacheKeyBuilder
{
    public string BuildCacheKey(Guid applicationId);

    public string BuildCacheKey(Guid applicationId, string type);

    public string BuildCacheKey(Guid applicationId, Guid nodeId);
}
