/*
 * Declares the database operations a category upgrade job needs. It reads category ids and names,
 * web-grade category names, activity-log table names and their category id columns, and runs
 * batches of raw statements. Three data sets (activity categories, categories statistics and user
 * category surf time) each get a fetch by id list, a delete and an update.
 */
using System;
using System.Collections.Generic;

namespace BeldaTia.DataImporter.DataImporterJobs.CategoriesUpgrade
{
    public interface ICategoriesUpgraderDatabaseAccess
    {
        /// <summary>
        /// Has a setter, so the SQL text an implementation uses can be swapped after it is built.
        /// </summary>
        CategoryUpgraderSqlStatements SqlStatements { get; set; }
        List<Dictionary<string, object>> GetCategoriesIdAndName();
        IEnumerable<string> GetWebGradeCategoryNames();
        void ExecuteStatements(IEnumerable<string> statements);
        IEnumerable<string> GetActivityLogsTableNames();
        List<Dictionary<string, object>> GetCategoryIdColumnsFromActivityLogsTable(string activityLogsTableName);
        /// <summary>
        /// The three data fetches take an id list: this one groups its results by an int key, and
        /// the other two group theirs by DateTime.
        /// </summary>
        Dictionary<int, List<ActivityCategoriesData>> GetActivityCategoriesData(List<int> ids);
        void DeleteFromActivityCategories(List<ActivityCategoriesData> dataToDelete);
        void UpdateActivityCategories(List<ActivityCategoriesData> dataToUpdate, int id);
        Dictionary<DateTime, List<CategoriesStatisticsData>> GetCategoriesStatisticsData(List<int> ids);
        void DeleteFromCategoriesStatistics(List<CategoriesStatisticsData> dataToDelete);
        void UpdateCategoriesStatistics(List<CategoriesStatisticsData> dataToUpdate, int id);
        Dictionary<DateTime, List<UserCategorySurfTimeData>> GetUserCategorySurfTimeData(List<int> ids);
        void DeleteFromUserCategorySurfTime(List<UserCategorySurfTimeData> dataToDelete);
        void UpdateUserCategorySurfTime(List<UserCategorySurfTimeData> dataToUpdate, int i);
    }
}
