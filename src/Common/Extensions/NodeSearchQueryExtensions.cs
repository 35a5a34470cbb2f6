/*
 * Builds NEST queries and sorts for searching file-management nodes stored as SearchDocument
 * entries. BuildSimpleNodeBaseQuery ANDs the always-on filters (not deleted, current application)
 * with one clause for each filter set on a NodeBaseQueryModel. BuildSimpleNodeQuery extends that
 * result with node-specific filters. BuildMetadataSearch and BuildParentIdExpression produce
 * standalone clauses and return null when they add nothing. BuildSimpleSorts turns a sort
 * expression into Elasticsearch sorts.
 */
namespace GALREVAN.FileManagementService.Common.Extensions
{
    using Nest;
    using GALREVAN.FileManagementService.Entities.Constants;
	using GALREVAN.FileManagementService.Entities.Enums;
	using GALREVAN.FileManagementService.Models;
	using GALREVAN.Metadata.Models;
	using GALREVAN.SearchService.Common;
	using GALREVAN.SearchService.Common.Extensions;
	using GALREVAN.SearchService.Entities;
	using System;
	using System.Collections.Generic;

    using System.Linq;

    public static class NodeSearchQueryExtensions
    {
        /// <summary>
        /// Each set filter on the model adds one clause, and all clauses are ANDed. The result is
        /// never null, because the deleted and application filters are always added.
        /// </summary>
        public static QueryContainer BuildSimpleNodeBaseQuery(this NodeBaseQueryModel query, Guid applicationId)
        {
			// Starting from null works because NEST's & operator returns the other side when one
			// side is null, so the first clause becomes the whole query.
			QueryContainer queryContainer = null;

			// Xác định dữ liệu chưa bị xóa
			queryContainer &= new TermQuery { Field = Infer.Field<SearchDocument>(x => x.AdditionProperties.Suffix(SearchConstants.Default.PropertyKeys.IsDeleted)), Value = false };

			// Bắt buộc dữ liệu trong ứng dụng
			queryContainer &= new TermQuery { Field = Infer.Field<SearchDocument>(x => x.ApplicationId.Suffix("keyword")), Value = applicationId.ToString() };

			// Xác định bỏ các File để không bị lồng file, trừ khi IncludeFile
			if (!query.IncludeFile)
			{
				queryContainer &= new BoolQuery { MustNot = new List<QueryContainer>()
				{
					new TermQuery { Field = Infer.Field<SearchDocument>(x => x.AdditionProperties.Suffix(SearchConstants.Default.PropertyKeys.NodeTypeObj).Suffix("keyword")), Value = "File"},
				}
				};
			}

			// Cài đặt tỉ lệ khớp truy vẫn, match toàn bộ từ
			MinimumShouldMatch minimumShouldMatch = MinimumShouldMatch.Percentage(100);

			// Mã định danh duy nhất (id)
			if (query.Id != null)
			{
				// With a 100% minimum_should_match, every analyzed token of the Id string must
				// match, not just one of them.
				queryContainer &= new MatchQuery { Field = Infer.Field<SearchDocument>(x => x.Id), Query = query.Id.Value.ToString(), MinimumShouldMatch = minimumShouldMatch };
			}

			// Danh sách bản ghi liên quan (ListId)
			if (query.ListId != null && query.ListId.Any())
			{
				// The Id, Types, Labels and WorkflowState filters all delegate to the shared
				// BuildListSearchQuery, passing only the field selector for the target field.
				queryContainer &= query.ListId.BuildListSearchQuery(x => x.Id);
			}

			// Danh sách từ khóa liên quan (ListTextSearch)
			if (query.ListTextSearch != null && query.ListTextSearch.Any())
			{
				// Xây dụng truy vấn full-text
				queryContainer &= query.ListTextSearch.BuildListTextSearchQuery(query.MinimumShouldMatch);
			}

			// Tìm kiếm toàn văn (FullTextSearch)
			if (!string.IsNullOrWhiteSpace(query.FullTextSearch))
			{
				// Xây dụng truy vấn full-text
				queryContainer &= query.FullTextSearch.BuildFullTextSearchQuery(query.MinimumShouldMatch);
			}

			// Lọc theo một người dùng cụ thể (OwnerId)
			if (query.OwnerId != null)
			{
				// Owner, application and type filters use the ".keyword" subfield, so the stored
				// value must equal the Guid string exactly, including its case and hyphens.
				queryContainer &= new TermQuery { Field = Infer.Field<SearchDocument>(x => x.OwnerId.Suffix("keyword")), Value = query.OwnerId.Value.ToString() };
			}

			// Lọc theo loại đối tượng dữ liệu mục đích (Type)
			if (query.Types != null && query.Types.Any())
			{
				queryContainer &= query.Types.BuildListSearchQuery(x => x.AdditionProperties.Suffix(SearchConstants.Default.PropertyKeys.Type).Suffix("keyword"));
			}

			// Lọc theo danh sách nhãn dữ liệu (Labels)
			if (query.Labels != null && query.Labels.Any())
			{
				queryContainer &= query.Labels.BuildListSearchQuery(x => x.AdditionProperties.Suffix(SearchConstants.Default.PropertyKeys.Labels).Suffix("keyword"));
			}

			// Lọc theo trạng thái xử lý luồng công việc
			if (query.WorkflowState != null && query.WorkflowState.Any())
			{
				queryContainer &= query.WorkflowState.BuildListSearchQuery(x => x.AdditionProperties.Suffix(SearchConstants.Default.PropertyKeys.WorkflowState).Suffix("keyword"));
			}

			// Lọc bỏ kiểu file
			if (!query.IncludeFile)
			{
				queryContainer &= new BoolQuery { MustNot = new List<QueryContainer>()
				{
					new TermQuery { Field = Infer.Field<SearchDocument>(x => x.AdditionProperties.Suffix(SearchConstants.Default.PropertyKeys.NodeTypeObj).Suffix("keyword")), Value = NodeTypeEnum.File},
				}
				};
			}

			// Lọc dữ liệu được Publish (IsPublish)
			if (query.IsPublish != null)
			{
				queryContainer &= new MatchQuery { Field = Infer.Field<SearchDocument>(x => x.AdditionProperties.Suffix(SearchConstants.Default.PropertyKeys.IsPublish)), Query = query.IsPublish.Value.ToString() };
			}

			// Lọc dữ liệu cho phép tìm kiếm (IsSearchable)
			if (query.IsSearchable != null)
			{
				queryContainer &= new MatchQuery { Field = Infer.Field<SearchDocument>(x => x.AdditionProperties.Suffix(SearchConstants.Default.PropertyKeys.IsSearchable).Suffix("keyword")), Query = query.IsSearchable.Value.ToString() };
			}

			// Lọc theo danh sách vai trò liên quan
			if (query.RelatedRoles != null && query.RelatedRoles.Any())
			{
				// Each role joins the should list of a bool clause, so matching any listed role
				// satisfies that clause.
				List<QueryContainer> shouldRelatedRoles = new List<QueryContainer>();
				foreach (string role in query.RelatedRoles)
				{
					shouldRelatedRoles.Add(new MatchQuery { Field = Infer.Field<SearchDocument>(x => x.AdditionProperties.Suffix(SearchConstants.Default.PropertyKeys.RelatedRoleCode)), Query = $"*{role}*", MinimumShouldMatch = minimumShouldMatch });
					queryContainer &= new BoolQuery() { Should = shouldRelatedRoles };
				}
			}

			// Trường hợp người dùng lọc theo Metadata
			if (query.MetaDataQueries != null && query.MetaDataQueries.Any())
			{
				// Runs only when MetaDataQueries has entries, so BuildMetadataSearch never returns
				// null here.
				queryContainer &= query.BuildMetadataSearch(query.MinimumShouldMatch);
			}

			// Bắt buộc lọc theo quyền(ACL)
			if (query.Roles != null || query.Users != null)
			{
				// Runs when either Roles or Users is set, so the other list may reach
				// BuildUserRoleExpression as null. The ACL flags from the model are passed through
				// unchanged.
				queryContainer &= query.Users.BuildUserRoleExpression(query.Roles, query.IncludeEmptyACL, query.IncludeEditableOnly, query.IncludeManageOnly, query.MinimumShouldMatch);
			}

			// Lọc theo LastModifiedDate
			if (query.LastModifiedDateFrom != null)
			{
				// The From and To bounds are separate clauses, so either one alone gives an
				// open-ended range. Setting both gives a closed, inclusive range.
				queryContainer &= new DateRangeQuery { Field = Infer.Field<SearchDocument>(x => x.AdditionProperties.Suffix(SearchConstants.Default.PropertyKeys.LastModifiedOnDate)), GreaterThanOrEqualTo = query.LastModifiedDateFrom.Value };
			}
			if (query.LastModifiedDateTo != null)
			{
				queryContainer &= new DateRangeQuery { Field = Infer.Field<SearchDocument>(x => x.AdditionProperties.Suffix(SearchConstants.Default.PropertyKeys.LastModifiedOnDate)), LessThanOrEqualTo = query.LastModifiedDateTo.Value };
			}

			// Lọc theo CreatedOnDate
			if (query.CreatedOnDateFrom != null)
			{
				queryContainer &= new DateRangeQuery { Field = Infer.Field<SearchDocument>(x => x.AdditionProperties.Suffix(SearchConstants.Default.PropertyKeys.CreatedOnDate)), GreaterThanOrEqualTo = query.CreatedOnDateFrom.Value };
			}
			if (query.CreatedOnDateTo != null)
			{
				queryContainer &= new DateRangeQuery { Field = Infer.Field<SearchDocument>(x => x.AdditionProperties.Suffix(SearchConstants.Default.PropertyKeys.CreatedOnDate)), LessThanOrEqualTo = query.CreatedOnDateTo.Value };
			}

			// Lọc theo PublishDate
			// Trường hợp có PublishDateFrom
			if (query.PublishDateFrom != null)
			{
				// With PublishDateFrom = 10, a node passes if its publish start or its publish end
				// is at least 10. For example, start 3 and end 12 passes through the end date.
				List<QueryContainer> matchPublishDate = new List<QueryContainer>();
				matchPublishDate.Add(new DateRangeQuery { Field = Infer.Field<SearchDocument>(x => x.AdditionProperties.Suffix(SearchConstants.Default.PropertyKeys.PublishStartDate)), GreaterThanOrEqualTo = query.PublishDateFrom.Value });
				matchPublishDate.Add(new DateRangeQuery { Field = Infer.Field<SearchDocument>(x => x.AdditionProperties.Suffix(SearchConstants.Default.PropertyKeys.PublishEndDate)), GreaterThanOrEqualTo = query.PublishDateFrom.Value });
				queryContainer &= new BoolQuery() { Should = matchPublishDate };
			}

			// Trường hợp có PublishDateTo
			if (query.PublishDateTo != null)
			{
				// With PublishDateTo = 20, a node passes if its start or its end is at most 20.
				// Combined with the From clause, a node with start 15 and end 30 passes for the
				// window 10 to 20.
				List<QueryContainer> matchPublishDate = new List<QueryContainer>();
				matchPublishDate.Add(new DateRangeQuery { Field = Infer.Field<SearchDocument>(x => x.AdditionProperties.Suffix(SearchConstants.Default.PropertyKeys.PublishStartDate)), LessThanOrEqualTo = query.PublishDateTo.Value });
				matchPublishDate.Add(new DateRangeQuery { Field = Infer.Field<SearchDocument>(x => x.AdditionProperties.Suffix(SearchConstants.Default.PropertyKeys.PublishEndDate)), LessThanOrEqualTo = query.PublishDateTo.Value });
				queryContainer &= new BoolQuery() { Should = matchPublishDate };
			}

			// Truy vấn trực tiếp bằng ELS
			if (!string.IsNullOrEmpty(query.RawQueryES))
			{
				// The raw Elasticsearch JSON is ANDed as given, so it can only narrow the results
				// that the other filters return.
				queryContainer &= new RawQuery(query.RawQueryES);
			}

			return queryContainer;
		}


		/// <summary>
		/// Reuses every base filter first, then ANDs the node-specific fields. Folder scoping is
		/// not included here; callers combine BuildParentIdExpression with this result themselves.
		/// </summary>
		public static QueryContainer BuildSimpleNodeQuery(this NodeQueryModel query, Guid applicationId)
		{
			QueryContainer queryContainer = query.BuildSimpleNodeBaseQuery(applicationId);

			// Name
			if (!string.IsNullOrEmpty(query.Name))
			{
				// A bool_prefix query treats every word but the last as a whole term and the last
				// as a prefix. With Name "annual rep", "annual" must match fully and "rep" can
				// match "report" in Title.
				queryContainer &= new MultiMatchQuery
				{
					Type = TextQueryType.BoolPrefix,
					Fields = Infer.Field<SearchDocument>(x => x.Title),
					Query = query.Name,
					MinimumShouldMatch = MinimumShouldMatch.Percentage(query.MinimumShouldMatch)
				};
			}

			// Trường hợp lọc theo loại
			if (!string.IsNullOrWhiteSpace(query.Type))
			{
				queryContainer &= new TermQuery { Field = Infer.Field<SearchDocument>(x => x.AdditionProperties.Suffix(SearchConstants.Default.PropertyKeys.Type).Suffix("keyword")), Value = query.Type };
			}

			// Lọc theo trạng thái xử lý luồng công việc
			if (query.WorkflowStatus != null && query.WorkflowStatus.Any())
			{
				queryContainer &= new TermQuery { Field = Infer.Field<SearchDocument>(x => x.Metadata.Suffix(MetadataConstants.Default.PropertyKeys.CommonProperties.WorkflowStatus).Suffix("keyword")), Value = query.WorkflowStatus };
			}

			// Thỏa mãn NodeTypeObj 
			if (query.NodeTypeObj != null)
			{
				// The enum's name string is compared with the keyword subfield, so the indexed
				// value must be stored as that name.
				queryContainer &= new TermQuery { Field = Infer.Field<SearchDocument>(x => x.AdditionProperties.Suffix(SearchConstants.Default.PropertyKeys.NodeTypeObj).Suffix("keyword")), Value = query.NodeTypeObj.Value.ToString() };
			}

			return queryContainer;
		}

		/// <summary>
		/// Xây dựng các Soft
		/// </summary>
		public static List<ISort> BuildSimpleSorts(this string sortExpression)
		{
			// The first pass builds sorts from the expression without a field mapper. The second
			// pass adds sorts resolved through keywordFields and appends them after the first, so
			// they rank below the first sorts in priority.
			List<ISort> sorts = sortExpression.BuildSimpleBaseSorts();

			// Only "Name" is mapped, and it goes to the keyword subfield of the Name property so
			// sorting uses the whole value rather than analyzed tokens. Every other name yields
			// null.
			Func<string, Field> keywordFields = x =>
			{
				if (x == "Name")
				{
					return Infer.Field<SearchDocument>(x => x.AdditionProperties.Suffix(SearchConstants.Default.PropertyKeys.Name).Suffix("keyword"));
				}
				return null;
			};

			List<ISort> sortKeywords = sortExpression.BuildSimpleBaseSorts(keywordFields);
			sorts.AddRange(sortKeywords);

			return sorts;
		}

		/// <summary>
		/// Returns null when ParentId is missing or Guid.Empty, so the caller must handle a null
		/// clause before or while combining it.
		/// </summary>
		public static QueryContainer BuildParentIdExpression(this NodeQueryModel query)
		{
			QueryContainer queryContainer = null;
			if (query.ParentId != null && query.ParentId != Guid.Empty)
			{
				// A non-recursive search matches nodes whose single ParentId property equals the
				// id. A recursive search matches nodes whose ParentIds field contains the id
				// anywhere.
				if (query.GetRecursive == null || !query.GetRecursive.Value)
				{
					queryContainer &= new TermQuery { Field = Infer.Field<SearchDocument>(x => x.AdditionProperties.Suffix(SearchConstants.Default.PropertyKeys.ParentId).Suffix("keyword")), Value = query.ParentId.Value.ToString() };
				}
				else
				{
					queryContainer &= new TermQuery { Field = Infer.Field<SearchDocument>(x => x.ParentIds), Value = query.ParentId.Value.ToString() };
				}
			}
			return queryContainer;
		}

		/// <summary>
		/// Mỗi cặp trong MetaDataQueries phải khớp trên trường Metadata của khóa đó
		/// </summary>
		public static QueryContainer BuildMetadataSearch(this NodeBaseQueryModel query, int minimumShouldMatch)
		{
			// Returns null if MetaDataQueries is empty. Throws if it is null, because the loop
			// reads it without a check.
			QueryContainer queryContainer = null;
			foreach (var metadata in query.MetaDataQueries)
			{
				// Each key selects its own field under Metadata, and the shared percentage applies
				// to every pair. For example, with 50%, a two-word value needs one of its words to
				// match.
				queryContainer &= new MatchQuery { Field = Infer.Field<SearchDocument>(x => x.Metadata.Suffix(metadata.Key)), Query = metadata.Value, MinimumShouldMatch = MinimumShouldMatch.Percentage(minimumShouldMatch) };
			}
			return queryContainer;
		}
	}
}
