/*
 * Configures the categories upgrade for SQL Server. After the base constructor runs, it assigns
 * the SQL Server forms of the dialect-specific statements to SqlStatements. Table names use
 * square-bracket quoting, the Date column is unquoted, and days are written as 'yyyy-MM-dd'
 * literals.
 */
using BeldaTia.Common.Interfaces;

namespace BeldaTia.DataImporter.DataImporterJobs.CategoriesUpgrade
{
    public class SqlCategoriesUpgrader : CategoriesUpgrader
    {
        public SqlCategoriesUpgrader(ICategoriesUpgraderDatabaseAccess databaseAccess, ISiteCategoryMapping categoryMapping, 
                                                                                            ICategoryClassifier categoryClassifier)
            : base( databaseAccess, categoryMapping, categoryClassifier)
        {
            // Lists only base tables, so views are excluded, whose name matches 'ActivityLogs_%'.
            // The line breaks and spaces inside the literal are just whitespace in the SQL text.
            SqlStatements.SelectActivityLogsTableNamesQuery = "SELECT TABLE_NAME \r\n" +
                                                              "                                                                  FROM INFORMATION_SCHEMA.TABLES \r\n" +
                                                              "                                                                  WHERE TABLE_TYPE = 'BASE TABLE' and \r\n" +
                                                              "                                                                  TABLE_NAME like 'ActivityLogs_%'";
            
            // {0} is the bracketed table name and {1} to {3} are the three category id columns.
            // The condition keeps rows where at least two of them are equal.
            SqlStatements.FormatForSelectCategoryIdFields = "SELECT ID, {1}, {2}, {3} FROM [{0}] WHERE {1} = {2} OR {1} = {3} OR {2} = {3} OR ({1} = {2} AND {1} = {3})";
            SqlStatements.FormatForUpdateCategoryIdInActivityLogsTable = "UPDATE [{0}] SET {1} = {2} WHERE {1} = {3}";
            SqlStatements.FormatForNullifyDuplicatedCategoryIdFieldsInActivityLogsTable = "UPDATE [{0}] SET {1} WHERE ID = {2}";
            
            SqlStatements.FormatForWhereForCategoriesStatistics  = "(Date = '{0:yyyy-MM-dd}' AND CategoryID = {1}) OR ";
            SqlStatements.FormatForUpdateCategoryStatistics = "UPDATE {0} SET {1} WHERE Date = '{2:yyyy-MM-dd}' AND CategoryID = {3}";

            SqlStatements.FormatForWhereForUserCategorySurfTime = "(Date = '{0:yyyy-MM-dd}' AND UserID = {1} AND CategoryID = {2}) OR ";
            SqlStatements.FormatForUpdateUserCategorySurfTime = "UPDATE {0} SET {1} WHERE Date = '{2:yyyy-MM-dd}' AND UserID = {3} AND CategoryID = {4}";
        }
    }
}
