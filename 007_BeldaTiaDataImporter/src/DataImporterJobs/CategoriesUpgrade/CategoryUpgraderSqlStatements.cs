/*
 * Holds the SQL used by the categories-upgrade database access: plain queries plus
 * composite-format strings whose numbered placeholders are filled by string.Format, with {0}
 * usually the table name. Every property starts null. The dialect upgraders assign the strings
 * that differ between Firebird and SQL Server.
 */
namespace BeldaTia.DataImporter.DataImporterJobs.CategoriesUpgrade
{
    public class CategoryUpgraderSqlStatements
    {
        public string SelectActivityLogsTableNamesQuery  {get; set;}
        
        public string FormatForSelectCategoryNameInCategoriesTable { get; set; }
        public string FormatForReplaceWebGradeWithNetstarCategoryName { get; set; }
        
        public string FormatForSelectCategoryIdFields { get; set; }
        public string FormatForUpdateCategoryIdInActivityLogsTable { get; set; }
        public string FormatForNullifyDuplicatedCategoryIdFieldsInActivityLogsTable { get; set; }

        public string FormatForSelectAllFromActivityCategoriesTable { get; set; }
        public string FormatForUpdateCategoryIdInActivityStatisticsTable { get; set; }
        
        public string SelectIdAndNameFromCategoriesTableOrderedById { get; set; }
        
        public string FormatForDeleteFromActivityStatisticsTable { get; set; }
        public string FormatForDeleteFromCategoriesStatistics { get; set; }
        public string FormatForDeleteFromActivityCategories { get; set; }
        
        public string FormatForSelectAllFromCategoriesStatisticsTableWithWhere { get; set; }
        /// <summary>
        /// Per-row delete term with {0} as the day and {1} as the category id. It must end with "
        /// OR ", because the terms are concatenated and only that suffix is stripped from the last
        /// one.
        /// </summary>
        public string FormatForWhereForCategoriesStatistics { get; set; }
        public string FormatForUpdateCategoryStatistics { get; set; }
        
        public string FormatForSelectAllFromUserCategorySurfTimeTableWithWhere { get; set; }
        public string FormatForDeleteFromUserCategorySurfTime { get; set; }
        /// <summary>
        /// Same rule: it must end with " OR ". {0} is the day, {1} the user id and {2} the category
        /// id.
        /// </summary>
        public string FormatForWhereForUserCategorySurfTime { get; set; }
        public string FormatForUpdateUserCategorySurfTime { get; set; }
    }
}
