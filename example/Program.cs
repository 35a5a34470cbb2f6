// The example: what the library says of a file path and a size in bytes given as arguments.
using Elasticsearch.Net;
using GALREVAN.FileManagementService.Business;
using GALREVAN.FileManagementService.Common;
using GALREVAN.FileManagementService.Common.Extensions;
using GALREVAN.FileManagementService.Models;
using Nest;

// The path comes from the first argument and the size from the second. Running with no arguments
// throws IndexOutOfRangeException here, before anything is printed.
var path = args[0];
var name = FileUtils.GetFileName(path);
Console.WriteLine($"Name: {name}");
Console.WriteLine($"Directory: {FileUtils.GetDirectoryPath(path)}");
Console.WriteLine($"Web-safe name: {FileUtils.BeautifyFileName(name)}");
Console.WriteLine($"Extension: {FileUtils.GetFileExtension(name)}");
Console.WriteLine($"Content type: {FileUtils.GetContentType(name)}");
Console.WriteLine($"File type: {FileUtils.GetFileType(name)}");
// long.Parse throws if the second argument is missing or not a whole number, and by then the
// earlier lines are already printed.
Console.WriteLine($"Size: {FileUtils.GetFileSizeString(long.Parse(args[1]))}");

var applicationId = new Guid("00000000-0000-0000-0000-000000000001");
var ownerId = new Guid("00000000-0000-0000-0000-000000000002");
// Guid.Empty is passed as the node id, the web-safe name as the code and the raw name as the
// node's name.
var node = NodeUtils.CreateDefaultNode(applicationId, Guid.Empty, FileUtils.BeautifyFileName(name), name, ownerId);
INodeCacheKeyBuilder cacheKeyBuilder = new NodeCacheKeyBuilder();
Console.WriteLine($"Folder node: {node.Id} {node.Code} \"{node.Name}\" {node.NodeTypeObj}");
Console.WriteLine($"Cache key: {cacheKeyBuilder.BuildCacheKey(applicationId, node.Id)}");

// MinimumShouldMatch is a percentage, so 100 asks for the whole name to match.
var query = new NodeQueryModel { Name = name, MinimumShouldMatch = 100 }.BuildSimpleNodeQuery(applicationId);
// InMemoryConnection sends nothing to a server; the client is only used to serialize the query to
// JSON.
var client = new ElasticClient(new ConnectionSettings(new InMemoryConnection()));
Console.WriteLine($"Search query: {client.RequestResponseSerializer.SerializeToString(query)}");
