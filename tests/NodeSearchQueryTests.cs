/*
 * Builds node search queries from NodeQueryModel and checks them as JSON text, with no server
 * involved. The tests cover the base filters of an empty model, the clauses added by set filters,
 * the direct and recursive parent filter, and sort building.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elasticsearch.Net;
using GALREVAN.FileManagementService.Common.Extensions;
using GALREVAN.FileManagementService.Models;
using Nest;
using Xunit;

namespace GALREVAN.FileManagementService.Tests
{
    public class NodeSearchQueryTests
    {
        private static readonly Guid ApplicationId = Guid.NewGuid();

        /// <summary>
        /// InMemoryConnection sends no requests; the client serves only for serializing and for
        /// inferring sort field names.
        /// </summary>
        private static readonly IElasticClient Client = new ElasticClient(new ConnectionSettings(new InMemoryConnection()));

        /// <summary>
        /// The assertions match raw JSON, so they rely on NEST's camel-cased member names
        /// (applicationId, additionProperties) while dictionary keys such as IsDeleted keep their
        /// case.
        /// </summary>
        private static string Json(object value)
        {
            return Client.RequestResponseSerializer.SerializeToString(value);
        }

        [Fact]
        public void BaseQueryKeepsUndeletedFoldersOfTheApplication()
        {
            var json = Json(new NodeQueryModel().BuildSimpleNodeQuery(ApplicationId));

            // An empty model still filters on IsDeleted false, the application id and a
            // NodeTypeObj File term.
            Assert.Contains("\"additionProperties.IsDeleted\":{\"value\":false}", json);
            Assert.Contains($"\"applicationId.keyword\":{{\"value\":\"{ApplicationId}\"}}", json);
            Assert.Contains("\"additionProperties.NodeTypeObj.keyword\":{\"value\":\"File\"}", json);
            Assert.DoesNotContain("title", json);
            Assert.DoesNotContain("metadata", json);
            Assert.DoesNotContain("ownerId", json);
            // IncludeFile true removes the NodeTypeObj clause entirely.
            Assert.DoesNotContain("NodeTypeObj", Json(new NodeQueryModel { IncludeFile = true }.BuildSimpleNodeQuery(ApplicationId)));
        }

        [Fact]
        public void EachSetFilterAddsItsClause()
        {
            var ownerId = Guid.NewGuid();
            // MinimumShouldMatch 80 reappears as "80%" in each metadata clause.
            var query = new NodeQueryModel
            {
                Name = "report",
                OwnerId = ownerId,
                Types = new List<string> { "Contract" },
                MetaDataQueries = new Dictionary<string, string> { ["Author"] = "Lan", ["Year"] = "2024" },
                Users = new List<string> { "user-1" },
                MinimumShouldMatch = 80,
            };

            var json = Json(query.BuildSimpleNodeQuery(ApplicationId));

            Assert.Contains("\"title\"", json);
            Assert.Contains($"\"ownerId.keyword\":{{\"value\":\"{ownerId}\"}}", json);
            // A list filter becomes a terms query, so its values appear as a JSON array.
            Assert.Contains("\"additionProperties.Type.keyword\":[\"Contract\"]", json);
            // Each metadata key gets its own field under metadata; the fragment also depends on
            // minimum_should_match being serialized before query.
            Assert.Contains("\"metadata.Author\":{\"minimum_should_match\":\"80%\",\"query\":\"Lan\"}", json);
            Assert.Contains("\"metadata.Year\":{\"minimum_should_match\":\"80%\",\"query\":\"2024\"}", json);
            Assert.Contains("\"additionProperties.ReadUsers.keyword\":[\"user-1\"]", json);
        }

        [Fact]
        public void ParentFilterIsDirectOrRecursive()
        {
            var parentId = Guid.NewGuid();
            var query = new NodeQueryModel { ParentId = parentId };

            // Without GetRecursive only direct children match, through the ParentId keyword.
            Assert.Equal($"{{\"term\":{{\"additionProperties.ParentId.keyword\":{{\"value\":\"{parentId}\"}}}}}}", Json(query.BuildParentIdExpression()));
            query.GetRecursive = true;
            // With GetRecursive the term moves to parentIds, which has no .keyword suffix.
            Assert.Equal($"{{\"term\":{{\"parentIds\":{{\"value\":\"{parentId}\"}}}}}}", Json(query.BuildParentIdExpression()));
            // With no ParentId there is no clause at all, even when recursive.
            Assert.Null(new NodeQueryModel { GetRecursive = true }.BuildParentIdExpression());
        }

        [Fact]
        public void SortsFollowTheExpressionThenNameKeyword()
        {
            // Each name maps to additionProperties.<name>, and a leading '-' makes it descending.
            var sorts = "Name,-CreatedOnDate".BuildSimpleSorts();

            // An ascending sort on additionProperties.Name.keyword is appended after the fields of
            // the expression.
            Assert.Equal(
                new[] { "additionProperties.Name asc", "additionProperties.CreatedOnDate desc", "additionProperties.Name.keyword asc" },
                sorts.Select(x => $"{Client.Infer.Field(x.SortKey)} {(x.Order == SortOrder.Ascending ? "asc" : "desc")}"));
        }
    }
}
