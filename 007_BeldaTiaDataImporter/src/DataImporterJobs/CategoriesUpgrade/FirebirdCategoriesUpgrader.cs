/*
 * Configures the categories upgrade for Firebird. After the base constructor runs, it writes the
 * Firebird forms of the dialect-specific statements into SqlStatements. Table names are wrapped in
 * double quotes, and days are written as 'yyyy-MM-dd' literals.
 */
using BeldaTia.Common.Interfaces;

namespace BeldaTia.DataImporter.DataImporterJobs.CategoriesUpgrade
{
    public class FirebirdCategoriesUpgrader : CategoriesUpgrader
    {
        public FirebirdCategoriesUpgrader(ICategoriesUpgraderDatabaseAccess databaseAccess, ISiteCategoryMapping categoryMapping, 
                                                                                            ICategoryClassifier categoryClassifier)
            : base( databaseAccess, categoryMapping, categoryClassifier)
        {
            // Lowercases both sides so the pattern matches whatever case the names are stored in.
            // TRIM strips the padding of the fixed-width name column.
            SqlStatements.SelectActivityLogsTableNamesQuery = "SELECT TRIM(RDB$RELATION_NAME) FROM RDB$RELATIONS "
                                                              + "WHERE LOWER(RDB$RELATION_NAME) LIKE LOWER('ACTIVITYLOGS_%')";
            
            SqlStatements.FormatForSelectCategoryIdFields = "SELECT ID, {1}, {2}, {3} FROM \"{0}\" WHERE {1} = {2} OR {1} = {3} OR {2} = {3} OR ({1} = {2} AND {1} = {3})";
            SqlStatements.FormatForUpdateCategoryIdInActivityLogsTable = "UPDATE \"{0}\" SET {1} = {2} WHERE {1} = {3}";
            SqlStatements.FormatForNullifyDuplicatedCategoryIdFieldsInActivityLogsTable = "UPDATE \"{0}\" SET {1} WHERE ID = {2}";

            // DATE is quoted because it is a reserved word in Firebird. {0} is the day and {1} the
            // category id. The term ends with " OR " so the builder can strip the last one.
            SqlStatements.FormatForWhereForCategoriesStatistics = "(\"DATE\" = '{0:yyyy-MM-dd}' AND CategoryID = {1}) OR ";
            SqlStatements.FormatForUpdateCategoryStatistics = "UPDATE {0} SET {1} WHERE \"DATE\" = '{2:yyyy-MM-dd}' AND CategoryID = {3}";

            SqlStatements.FormatForWhereForUserCategorySurfTime = "(\"DATE\" = '{0:yyyy-MM-dd}' AND UserID = {1} AND CategoryID = {2}) OR ";
            SqlStatements.FormatForUpdateUserCategorySurfTime = "UPDATE {0} SET {1} WHERE \"DATE\" = '{2:yyyy-MM-dd}' AND UserID = {3} AND CategoryID = {4}";
        }
    }
}
