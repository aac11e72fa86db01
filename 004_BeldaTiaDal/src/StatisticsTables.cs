/*
 * Name sets for four per-entity statistics tables: categories, domains, sites and users. Each set
 * gives the statistics table and its id, date, hits, blocks, download and upload columns, paired
 * with the main table and its name and id columns. Each getter builds a new struct from DbNames
 * constants on every call. Both types are structs, so a caller's copy can be changed without
 * affecting any other value.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Dal
{
    internal static class StatisticsTables
    {
        /// <summary>
        /// Categories statistics table and its columns, with the categories table, name column and
        /// id column as Main.
        /// </summary>
        public static StatisticsTableInformation CategoriesStatisticsTableInfo
        {
            get
            {
                var result = 
                    new StatisticsTableInformation
                        {
                            Table = DbNames.TableCategoriesStatistics,
                            IdColumn = DbNames.ColumnCategoryStatisticsCategoryID,
                            DateColumn = DbNames.ColumnCategoriesStatisticsDate,
                            HitsColumn = DbNames.ColumnCategoriesStatisticsHits,
                            BlocksColumn = DbNames.ColumnCategoriesStatisticsBlocks,
                            DownloadColumn = DbNames.ColumnCategoriesStatisticsDownload,
                            UploadColumn = DbNames.ColumnCategoriesStatisticsUpload,
                            Main = new MainTableInformation
                            {
                                Table = DbNames.TableCategories,
                                NameColumn = DbNames.ColumnCategoriesName,
                                IdColumn = DbNames.ColumnCategoriesId
                            }
                        };
                // A new value is built on every read, so no state is shared between callers.
                return result;
            }
        }

        /// <summary>
        /// Domains statistics table and its columns, with the domains table, name column and id
        /// column as Main.
        /// </summary>
        public static StatisticsTableInformation DomainsStatisticsTableInfo
        {
            get
            {
                var result =
                    new StatisticsTableInformation
                        {
                            Table = DbNames.TableDomainsStatistics,
                            IdColumn = DbNames.ColumnDomainsStatisticsDomainId,
                            DateColumn = DbNames.ColumnDomainsStatisticsDate,
                            HitsColumn = DbNames.ColumnDomainsStatisticsHits,
                            BlocksColumn = DbNames.ColumnDomainsStatisticsBlocks,
                            DownloadColumn = DbNames.ColumnDomainsStatisticsDownload,
                            UploadColumn = DbNames.ColumnDomainsStatisticsUpload,
                            Main = new MainTableInformation
                            {
                                Table = DbNames.TableDomains,
                                NameColumn = DbNames.ColumnDomainsName,
                                IdColumn = DbNames.ColumnDomainsId
                            }
                        };
                return result;
            }
        }

        /// <summary>
        /// Sites statistics table and its columns, with the sites table, name column and id column
        /// as Main.
        /// </summary>
        public static StatisticsTableInformation SitesStatisticsTableInfo
        {
            get
            {
                var result =
                    new StatisticsTableInformation
                        {
                            Table = DbNames.TableSitesStatistics,
                            IdColumn = DbNames.ColumnSitesStatisticsSiteId,
                            DateColumn = DbNames.ColumnSitesStatisticsDate,
                            HitsColumn = DbNames.ColumnSitesStatisticsHits,
                            BlocksColumn = DbNames.ColumnSitesStatisticsBlocks,
                            DownloadColumn = DbNames.ColumnSitesStatisticsDownload,
                            UploadColumn = DbNames.ColumnSitesStatisticsUpload,
                            Main = new MainTableInformation
                            {
                                Table = DbNames.TableSites,
                                NameColumn = DbNames.ColumnSitesName,
                                IdColumn = DbNames.ColumnSitesId
                            }
                        };
                return result;
            }
        }

        /// <summary>
        /// Users statistics table and its columns, with the users table, name column and id column
        /// as Main.
        /// </summary>
        public static StatisticsTableInformation UsersStatisticsTableInfo
        {
            get
            {
                var result =
                    new StatisticsTableInformation
                        {
                            Table = DbNames.TableUsersStatistics,
                            IdColumn = DbNames.ColumnUserStatisticsUserId,
                            DateColumn = DbNames.ColumnUserStatisticsDate,
                            HitsColumn = DbNames.ColumnUserStatisticsHits,
                            BlocksColumn = DbNames.ColumnUserStatisticsBlocks,
                            DownloadColumn = DbNames.ColumnUserStatisticsDownload,
                            UploadColumn = DbNames.ColumnUserStatisticsUpload,
                            Main = new MainTableInformation
                            {
                                Table = DbNames.TableUsers,
                                NameColumn = DbNames.ColumnUsersName,
                                IdColumn = DbNames.ColumnUsersId
                            }
                        };
                return result;
            }
        }
    }

    /// <summary>
    /// Names of an entity's main table and its name and id columns, held in public mutable fields
    /// and copied by value on assignment.
    /// </summary>
    internal struct MainTableInformation
    {
        public string Table;
        public string NameColumn;
        public string IdColumn;
    }
    /// <summary>
    /// Names of a statistics table, its id, date and metric columns, and the related main table.
    /// Main is a nested struct, so copying the outer value copies it as well.
    /// </summary>
    internal struct StatisticsTableInformation
    {
        public string Table;
        public string IdColumn;
        public string DateColumn;
        public string HitsColumn;
        public string BlocksColumn;
        public string DownloadColumn;
        public string UploadColumn;
        /// <summary>
        /// Set only through object initializers in StatisticsTables; a default instance has every
        /// name null.
        /// </summary>
        public MainTableInformation Main;
    }
}
