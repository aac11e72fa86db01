/*
 * Renames web-grade category names to NetStar names, then merges categories that end up sharing a
 * name. Execute runs the rename and groups category IDs by name. If any name has several IDs, it
 * repoints the category columns of every activity log table to the first ID and nulls columns that
 * then repeat. It passes activity-category, category-statistics and user surf-time rows to a
 * sorter that splits them into rows to delete and rows to update against that ID, and finally
 * deletes the other category rows. All SQL runs through databaseAccess, which is given this
 * class's SqlStatements instance.
 */
using System; 
using System.Collections.Generic; 
using System.Linq; 
using System.Text; 
using BeldaTia.Common.Interfaces; 
using BeldaTia.Common.Data; 

namespace BeldaTia.DataImporter.DataImporterJobs.CategoriesUpgrade
{
	public abstract class CategoriesUpgrader
	{
		protected ICategoriesUpgraderDatabaseAccess databaseAccess;
		protected ISiteCategoryMapping CategoriesMapping
		{
			get;
			set;
		}
		protected ICategoryClassifier CategoryClassifier
		{
			get;
			set;
		}
		protected CategoryUpgraderSqlStatements SqlStatements = new CategoryUpgraderSqlStatements();
		protected readonly DataToDeleteAndUpdateSorter dataToDeleteAndUpdateSorter = new DataToDeleteAndUpdateSorter();


		protected CategoriesUpgrader(
			ICategoriesUpgraderDatabaseAccess databaseAccess, 
			ISiteCategoryMapping categoryMapping,
			ICategoryClassifier categoryClassifier)
		{
			this.databaseAccess = databaseAccess;
			// The instance is handed over before its format strings are filled in below.
			this.databaseAccess.SqlStatements = SqlStatements;
			CategoriesMapping = categoryMapping;
			CategoryClassifier = categoryClassifier;
			SqlStatements.FormatForSelectCategoryNameInCategoriesTable = "SELECT Name FROM {0}";
			SqlStatements.FormatForReplaceWebGradeWithNetstarCategoryName = "UPDATE {0} SET Name = '{1}' WHERE Name = '{2}'";
			SqlStatements.FormatForSelectAllFromActivityCategoriesTable = "SELECT * FROM {0} WHERE ";
			SqlStatements.FormatForDeleteFromCategoriesStatistics = "DELETE FROM {0} WHERE {1}";
			SqlStatements.FormatForDeleteFromActivityCategories = "DELETE FROM {0} WHERE {1}";
			SqlStatements.FormatForSelectAllFromCategoriesStatisticsTableWithWhere = "SELECT * FROM {0} WHERE {1}";
			SqlStatements.SelectIdAndNameFromCategoriesTableOrderedById = "Select ID, Name FROM Categories ORDER BY ID";
			SqlStatements.FormatForDeleteFromUserCategorySurfTime = "DELETE FROM {0} WHERE {1}";
			SqlStatements.FormatForSelectAllFromUserCategorySurfTimeTableWithWhere = "SELECT * FROM {0} WHERE {1}";
		}


		/// <summary>
		/// The rename runs first, so names it changes can group with existing ones. Logs and
		/// statistics are moved to the kept ID before DeleteDuplicatedCategories removes the other
		/// IDs.
		/// </summary>
		public void Execute()
		{
			UpgradeCategoriesToBeldaTia11();
			var duplicatedCategories = CollectDuplicatedCategories();

			// With no name holding two IDs, no category is deleted, so nothing needs repointing.
			if (duplicatedCategories.Count == 0)
			{
				return;
			}

			UpgradeActivityLogsToBeldaTia11(duplicatedCategories);
			UpdateStatistics<int, ActivityCategoriesData>(
				duplicatedCategories, 
				databaseAccess.GetActivityCategoriesData,
				databaseAccess.DeleteFromActivityCategories,
				databaseAccess.UpdateActivityCategories);
			UpdateStatistics<DateTime, CategoriesStatisticsData>(
				duplicatedCategories,
				databaseAccess.GetCategoriesStatisticsData,
				databaseAccess.DeleteFromCategoriesStatistics,
				databaseAccess.UpdateCategoriesStatistics);
			UpdateStatistics<DateTime, UserCategorySurfTimeData>(
				duplicatedCategories,
				databaseAccess.GetUserCategorySurfTimeData,
				databaseAccess.DeleteFromUserCategorySurfTime,
				databaseAccess.UpdateUserCategorySurfTime);
			DeleteDuplicatedCategories(duplicatedCategories);
		}


		public virtual void UpgradeCategoriesToBeldaTia11()
		{
			var webGradeCategoryNames = databaseAccess.GetWebGradeCategoryNames();
			ReplaceWebGradeWithNetstarCategoryName(webGradeCategoryNames);
		}


		/// <summary>
		/// Maps each name to its distinct IDs in the order the rows arrive and keeps only names
		/// with two or more IDs. Rows lacking ID or Name are skipped. E.g. (3,'News'), (8,'News'),
		/// (5,'Games') gives {'News': [3, 8]}; the first ID in each list is the one later steps
		/// keep.
		/// </summary>
		public virtual Dictionary<string, List<int>> CollectDuplicatedCategories()
		{
			var duplicatedCategoryNames = new Dictionary<string, List<int>>();
			var categoriesIdAndName = databaseAccess.GetCategoriesIdAndName();

			foreach (var categoryIdAndName in categoriesIdAndName)
			{
				var id = categoryIdAndName.ContainsKey("ID") ? categoryIdAndName["ID"] : null;
				var name = categoryIdAndName.ContainsKey("Name") ? categoryIdAndName["Name"] : null;

				if (id == null || name == null)
				{
					continue;
				}

				List<int> ids;

				if (!duplicatedCategoryNames.TryGetValue((string)name, out ids))
				{
					ids = new List<int>();
					duplicatedCategoryNames.Add((string)name, ids);
				}

				// A repeated row with the same ID adds nothing, so a name seen twice with one ID
				// is not counted as duplicated.
				if (!ids.Contains((int) id))
				{
					ids.Add((int) id);
				}
			}

			duplicatedCategoryNames = duplicatedCategoryNames.Where(x => x.Value.Count > 1)
				.ToDictionary(x => x.Key, x => x.Value);
			return duplicatedCategoryNames;
		}


		public virtual void UpgradeActivityLogsToBeldaTia11(Dictionary<string, List<int>> duplicates)
		{
			var activityLogTableNames = databaseAccess.GetActivityLogsTableNames();

			foreach (var activityLogTableName in activityLogTableNames)
			{
				UpgradeActivityLogsTableToBeldaTia11(activityLogTableName, duplicates);
				// Must follow the repointing, which can leave one record holding the same ID in
				// two columns. E.g. Category1 = 3 and Category2 = 8 become 3 and 3.
				CleanUpDuplicatedCategoryFieldsValues(activityLogTableName);
			}
		}

		/// <summary>
		/// For each name group, loads rows for all its IDs keyed by T and lets the sorter split
		/// them against the kept ID ids[0]. The delete callback then gets dataToDelete, and after
		/// it the update callback gets dataToUpdate together with ids[0].
		/// </summary>
		public virtual void UpdateStatistics<T, U>(
			Dictionary<string, List<int>> duplicatedCategories,
			Func<List<int>, Dictionary<T, List<U>>> getDataFunc,
			Action<List<U>> deleteDataFunc,
			Action<List<U>, int> updateDataFunc)
				where U: ICategoryRelatedData<U>
		{
			foreach (var duplicatedCategory in duplicatedCategories)
			{
				var ids = duplicatedCategory.Value;

				// Groups with one ID have nothing to merge.
				if (ids.Count <= 1)
				{
					continue;
				}

				var activityCategoriesData = getDataFunc.Invoke(ids);
				var dataToUpdate = new List<U>();
				var dataToDelete = new List<U>();

				dataToDeleteAndUpdateSorter.Sort(activityCategoriesData, ids[0], dataToDelete, dataToUpdate);

				deleteDataFunc.Invoke(dataToDelete);
				updateDataFunc.Invoke(dataToUpdate, ids[0]);
			}
		}

		/// <summary>
		/// Builds a single DELETE covering every ID except the first of each group. E.g. {'News':
		/// [3, 8, 12]} gives DELETE FROM Categories WHERE ID = 8 OR ID = 12.
		/// </summary>
		public virtual void DeleteDuplicatedCategories(Dictionary<string, List<int>> duplicates)
		{
			var stringBuilder = new StringBuilder();

			foreach (var categoryIdsForEachName in duplicates)
			{
				var duplicatedIds = categoryIdsForEachName.Value.Skip(1).ToList();

				foreach (var id in duplicatedIds)
				{
					stringBuilder.AppendFormat("ID = {0} OR ", id);
				}
			}
			var baseWhereClause = stringBuilder.ToString();

			// Strips the trailing four-character " OR " left by the last appended ID.
			if (baseWhereClause.EndsWith(" OR "))
			{
				baseWhereClause = baseWhereClause.Substring(0, baseWhereClause.Length - 4);
			}

			// Emits no statement at all when no group has a second ID.
			if (string.IsNullOrEmpty(baseWhereClause))
			{
				return;
			}

			databaseAccess.ExecuteStatements(new[] {string.Format("DELETE FROM {0} WHERE {1}", CategoriesUpgraderConstants.CategoriesTableName, baseWhereClause)});
		}

		private void CleanUpDuplicatedCategoryFieldsValues(string activityLogsTableName)
		{
			var data = databaseAccess.GetCategoryIdColumnsFromActivityLogsTable(activityLogsTableName);
			var queries = new List<string>();

			foreach (var record in data)
			{
				var id = record.ContainsKey("ID") ? record["ID"] : null;
				// A missing column becomes -1, which
				// CreateCategoryFieldsNullificationStatementPart never counts as a match.
				var category1 = record.ContainsKey(CategoriesUpgraderConstants.CategoryIdColumnsNames[0]) ? (int) record[CategoriesUpgraderConstants.CategoryIdColumnsNames[0]] : -1;
				var category2 = record.ContainsKey(CategoriesUpgraderConstants.CategoryIdColumnsNames[1]) ? (int)record[CategoriesUpgraderConstants.CategoryIdColumnsNames[1]] : -1;
				var category3 = record.ContainsKey(CategoriesUpgraderConstants.CategoryIdColumnsNames[2]) ? (int)record[CategoriesUpgraderConstants.CategoryIdColumnsNames[2]] : -1;

				if (id == null)
				{
					continue;
				}

				var nullificationStatementPart = CreateCategoryFieldsNullificationStatementPart(category1, category2, category3);

				// Empty means no category value repeats in this record, so no UPDATE is queued.
				if (string.IsNullOrEmpty(nullificationStatementPart))
				{
					continue;
				}

				// The format receives the table, the SET part and the record ID in that order.
				queries.Add(
					string.Format(
						SqlStatements.FormatForNullifyDuplicatedCategoryIdFieldsInActivityLogsTable, 
						activityLogsTableName, 
						nullificationStatementPart,
						id));
			}

			databaseAccess.ExecuteStatements(queries);
		}

		/// <summary>
		/// Keeps Category1 and nulls later columns that repeat an earlier one. All three equal
		/// nulls Category2 and Category3; Category1 equal to Category2 nulls Category2; Category3
		/// equal to either earlier column nulls Category3. E.g. (4, 4, 7) gives "Category2 = NULL
		/// ", and (4, 7, 9) gives an empty string.
		/// </summary>
		private static string CreateCategoryFieldsNullificationStatementPart(
			int category1,
			int category2,
			int category3)
		{
			var setStatementBuilder = new StringBuilder();

			if (category1 != -1 && 
				category2 != -1 && 
				category3 != -1 && 
				category1 == category2 && 
				category2 == category3)
			{
				setStatementBuilder.AppendFormat("{0} = NULL, {1} = NULL ", CategoriesUpgraderConstants.CategoryIdColumnsNames[1], CategoriesUpgraderConstants.CategoryIdColumnsNames[2]);
			}
			else if (category1 != -1 && 
				     category2 != -1 && 
				     category1 == category2)
			{
				setStatementBuilder.AppendFormat("{0} = NULL ", CategoriesUpgraderConstants.CategoryIdColumnsNames[1]);
			}
			else if ((category1 != -1 && 
					  category3 != -1 && 
					  category1 == category3) ||
			         (category2 != -1 && 
					  category3 != -1 && 
					  category2 == category3))
			{
				setStatementBuilder.AppendFormat("{0} = NULL ", CategoriesUpgraderConstants.CategoryIdColumnsNames[2]);
			}

			return setStatementBuilder.ToString();
		}

		/// <summary>
		/// Queues one statement for each duplicate ID and each of the three category columns,
		/// passing table, column, kept ID and duplicate ID. E.g. group [3, 8, 12] yields six
		/// statements, all of them moving to ID 3.
		/// </summary>
		private void UpgradeActivityLogsTableToBeldaTia11(string activityLogsTableName, Dictionary<string, List<int>> duplicatedCategories)
		{
			var queries = new List<string>();

			foreach (var duplicatedCategory in duplicatedCategories)
			{
				var ids = duplicatedCategory.Value;
				var duplicates = ids.Skip(1).ToList();
				var original = ids.First();

				foreach (var duplicate in duplicates)
				{
					foreach (var categoryIdColumnName in CategoriesUpgraderConstants.CategoryIdColumnsNames)
					{
						queries.Add(
							string.Format(
								SqlStatements.FormatForUpdateCategoryIdInActivityLogsTable,
								activityLogsTableName,
								categoryIdColumnName,
								original,
								duplicate));
					}
				}
			}
			databaseAccess.ExecuteStatements(queries);
		}


		/// <summary>
		/// For each name with a mapping entry, takes the first NetStar ID and asks the classifier
		/// for its name. Names with no entry, no NetStar IDs or an empty result are skipped; the
		/// rest queue UPDATE Categories SET Name = new WHERE Name = old.
		/// </summary>
		private void ReplaceWebGradeWithNetstarCategoryName(IEnumerable<string> webGradeCategoryNames)
		{
			var queries = new List<string>();

			foreach (var webGradeCategoryName in webGradeCategoryNames)
			{
				var category = CategoriesMapping[webGradeCategoryName];

				if (category == null || 
					(category.NetStarIds == null ||
					!category.NetStarIds.Any()))
				{
					continue;
				}

				var netStarCategoryName = CategoryClassifier.GetCategoryNameById(category.NetStarIds.First());

				if (string.IsNullOrEmpty(netStarCategoryName))
				{
					continue;
				}

				queries.Add(
					string.Format(
						SqlStatements.FormatForReplaceWebGradeWithNetstarCategoryName, 
						CategoriesUpgraderConstants.CategoriesTableName, 
						EscapeSqlLiteral(netStarCategoryName), 
						EscapeSqlLiteral(webGradeCategoryName)));
			}

			// Skips the database call when no name qualified.
			if (queries.Count == 0)
			{
				return;
			}

			databaseAccess.ExecuteStatements(queries);
		}

		/// <summary>
		/// Doubles single quotes so a name like Kids' Sites sits inside the quoted literal as
		/// Kids'' Sites.
		/// </summary>
		private static string EscapeSqlLiteral(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}
	}

	public class CategoriesUpgraderConstants
	{
		public const string CategoriesTableName = "Categories";
		public const string CategoriesStatisticsTableName = "CategoriesStatistics";
		public const string ActivityCategoriesTableName = "ActivityCategories";
		public const string UserCategorySurfTimeTableName = "UserCategorySurfTime";

		/// <summary>
		/// Order matters: the cleanup and nullification code read these by index and keep whatever
		/// is in index 0.
		/// </summary>
		public static readonly String[] CategoryIdColumnsNames = {"Category1", "Category2", "Category3"};
	}
}
