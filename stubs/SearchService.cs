// Stand-in for the maker's GALREVAN.SearchService library, which no registry serves: the search
// document and the NEST query and sort builders that this back end calls, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using GALREVAN.SearchService.Entities;
using Nest;

namespace GALREVAN.SearchService.Entities
{
    public class SearchDocument
    {
        public string Id { get; set; }

        public string ApplicationId { get; set; }

        public string OwnerId { get; set; }

        public string Title { get; set; }

        public Dictionary<string, object> AdditionProperties { get; set; }

        public Dictionary<string, object> Metadata { get; set; }

        public List<string> ParentIds { get; set; }
    }
}

namespace GALREVAN.SearchService.Common.Extensions
{
    public static class SearchQueryExtensions
    {
        public static QueryContainer BuildListSearchQuery<T>(this IEnumerable<T> values, Expression<Func<SearchDocument, object>> field)
        {
            return new TermsQuery { Field = Infer.Field(field), Terms = values.Select(x => (object)x.ToString()).ToList() };
        }

        public static QueryContainer BuildFullTextSearchQuery(this string text, int minimumShouldMatch)
        {
            return new MultiMatchQuery { Query = text, MinimumShouldMatch = MinimumShouldMatch.Percentage(minimumShouldMatch) };
        }

        public static QueryContainer BuildListTextSearchQuery(this List<string> texts, int minimumShouldMatch)
        {
            return new BoolQuery { Should = texts.Select(x => x.BuildFullTextSearchQuery(minimumShouldMatch)).ToList() };
        }

        /// <summary>
        /// The access list is kept in AdditionProperties as {Right}Users and {Right}Roles, Right being
        /// Read, Edit or Manage; a document without ReadUsers and ReadRoles has no access list.
        /// </summary>
        public static QueryContainer BuildUserRoleExpression(this List<string> users, List<string> roles, bool includeEmptyACL, bool includeEditableOnly, bool includeManageOnly, int minimumShouldMatch)
        {
            var right = includeManageOnly ? "Manage" : includeEditableOnly ? "Edit" : "Read";
            var should = new List<QueryContainer>();
            if (users != null && users.Any())
            {
                should.Add(users.BuildListSearchQuery(x => x.AdditionProperties.Suffix(right + "Users").Suffix("keyword")));
            }
            if (roles != null && roles.Any())
            {
                should.Add(roles.BuildListSearchQuery(x => x.AdditionProperties.Suffix(right + "Roles").Suffix("keyword")));
            }
            if (includeEmptyACL)
            {
                should.Add(new BoolQuery
                {
                    MustNot = new List<QueryContainer>
                    {
                        new ExistsQuery { Field = Infer.Field<SearchDocument>(x => x.AdditionProperties.Suffix("ReadUsers")) },
                        new ExistsQuery { Field = Infer.Field<SearchDocument>(x => x.AdditionProperties.Suffix("ReadRoles")) },
                    }
                });
            }
            return new BoolQuery { Should = should, MinimumShouldMatch = 1 };
        }

        public static List<ISort> BuildSimpleBaseSorts(this string sortExpression)
        {
            return sortExpression.BuildSimpleBaseSorts(name => Infer.Field<SearchDocument>(x => x.AdditionProperties.Suffix(name)));
        }

        /// <summary>
        /// One sort per comma-separated field name, descending where the name starts with '-'; a
        /// name that fieldOf maps to null is skipped.
        /// </summary>
        public static List<ISort> BuildSimpleBaseSorts(this string sortExpression, Func<string, Field> fieldOf)
        {
            var sorts = new List<ISort>();
            foreach (var item in sortExpression.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                var field = fieldOf(item.TrimStart('-'));
                if (field != null)
                {
                    sorts.Add(new FieldSort { Field = field, Order = item.StartsWith('-') ? SortOrder.Descending : SortOrder.Ascending });
                }
            }
            return sorts;
        }
    }
}
