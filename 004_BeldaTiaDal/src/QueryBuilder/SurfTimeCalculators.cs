/*
 * Builds the surf-time part of a query. Each calculator adds a summed surf-time column and a left
 * outer join to one surf-time table onto a Select. The sum is aliased to the result column name
 * that DailySurfTimeCalculatorFinisher exposes. InnerSurfTimeColumnSelector turns a DataFilter
 * into one calculator per entity type (category, domain, site and user), passing along the
 * filter's include and exclude id lists, and GetSurfTimeColumnSelector hands out the matching one.
 * The caller then runs ComputeSelectForSurfTime with the Select and an ITableSelector, whose date
 * and user id column names form the other side of each join.
 */
using System;
using System.Collections.Generic;
using BeldaTia.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Sums surf time from a per-user table for a category, domain or site, joined on date. It
    /// changes the Select only when exactly one entity id is included. With a null list, or with
    /// two or more ids, it adds neither the sum nor the join.
    /// </summary>
    internal class LeftOuterJoinUserAndOtherEntitySurfTimeCalculator : ISurfTimeCalculator
    {
        /// <summary>
        /// The same alias is used by every calculator in this file, so each one's sum comes out
        /// under one column name.
        /// </summary>
        private static string ResultSurfTimeColumnName { get { return DailySurfTimeCalculatorFinisher.selectedSurfTimeColumnName; } }

        private string tableName;
        private string userIdColumnName;
        private string entityIdColumnName;
        private string surfTimeColumnName;
        private string dateColumnName;
        /// <summary>
        /// Null means there is no include filter. Only a list holding a single id has any effect in
        /// ComputeSelectForSurfTime.
        /// </summary>
        private IList<Int64> entityIncludedIdList;
        private IList<Int64> userIncludeIdList;

        public LeftOuterJoinUserAndOtherEntitySurfTimeCalculator(string tableName , string userIdColumnName , string entityIdColumnName , string surfTimeColumnName , string dateColumnName , IList<Int64> entityIncludeList , IList<Int64> userIncludeList)
        {
            this.tableName = tableName;
            this.userIdColumnName = userIdColumnName;
            this.entityIdColumnName = entityIdColumnName;
            this.surfTimeColumnName = surfTimeColumnName;
            entityIncludedIdList = entityIncludeList;
            userIncludeIdList = userIncludeList;
            this.dateColumnName = dateColumnName;
        }

        public void ComputeSelectForSurfTime(Select select , ITableSelector tableSelector)
        {
            if (entityIncludedIdList != null && entityIncludedIdList.Count == 1)
            {
                select.AddAggregator(surfTimeColumnName, ResultSurfTimeColumnName).Sum();
                // With exactly one user id, both constraints are fixed values: for category id 7
                // and user id 3, the join keeps rows whose entity column equals "7" and whose user
                // column equals "3". With a null user list or any other count, the user constraint
                // compares against the selector's user id column name instead of a fixed id.
                if (userIncludeIdList != null && userIncludeIdList.Count == 1)
                {
                    select.LeftOuterJoinWithConstraints(tableName, tableSelector.GetDateColumnName(), dateColumnName).
                        AddConstraint(ConstraintType.And, entityIdColumnName, Comparison.Equals, entityIncludedIdList[0].ToString()).
                        AddConstraint(ConstraintType.And, userIdColumnName, Comparison.Equals, userIncludeIdList[0].ToString());
                }
                else
                {
                    select.LeftOuterJoinWithConstraints(tableName, tableSelector.GetDateColumnName(), dateColumnName).
                        AddConstraint(ConstraintType.And, entityIdColumnName, Comparison.Equals, entityIncludedIdList[0].ToString()).
                        AddConstraint(ConstraintType.And, userIdColumnName, Comparison.Equals, tableSelector.GetUserIdColumnName());
                }
            }
        }
    }

    /// <summary>
    /// Sums per-user surf time through a left outer join matched on the selector's user id column
    /// and on date, then narrows the result by the user id include and exclude lists.
    /// </summary>
    internal class InnerUserSurfTimeCalculator : ISurfTimeCalculator
    {
        private static string ResultSurfTimeColumnName { get { return DailySurfTimeCalculatorFinisher.selectedSurfTimeColumnName; } }

        private string tableName;
        private string userIdColumnName;
        private string surfTimeColumnName;
        private string dateColumnName;
        private IList<Int64> userIncludeIdList;
        private IList<Int64> userExcludeIdList;

        public InnerUserSurfTimeCalculator(string tableName , string userIdColumnName , string surfTimeColumnName, string dateColumnName , IList<Int64> userIncludeList , IList<Int64> userExcludeList)
        {
            this.tableName = tableName;
            this.userIdColumnName = userIdColumnName;
            this.surfTimeColumnName = surfTimeColumnName;
            this.dateColumnName = dateColumnName;
            userIncludeIdList = userIncludeList;
            userExcludeIdList = userExcludeList;
        }

        public void ComputeSelectForSurfTime(Select select , ITableSelector tableSelector)
        {
            select.AddAggregator(surfTimeColumnName, ResultSurfTimeColumnName).Sum();
            // The join is keyed on the user id. The date equality is added as a second constraint
            // on the same join, not as a separate one.
            select.LeftOuterJoinWithConstraints(tableName , tableSelector.GetUserIdColumnName() , userIdColumnName).
                    AddConstraint(ConstraintType.And, tableSelector.GetDateColumnName() , Comparison.Equals , dateColumnName);
            // Each filter is added only for a non-null list, and both can apply together. The last
            // argument to AddIdsFilterToSelect is true for the include list and false for the
            // exclude list.
            if (userIncludeIdList != null)
            {
                    QueryHelper.AddIdsFilterToSelect(userIdColumnName, userIncludeIdList, select, true, true);
            }
            if (userExcludeIdList != null)
            {
                QueryHelper.AddIdsFilterToSelect(userIdColumnName, userExcludeIdList, select, true, false);
            }
        }
        
    }

    /// <summary>
    /// Maps each entity type to the calculator that adds its surf-time column. The map is built
    /// once from a filter and only read afterwards.
    /// </summary>
    internal class InnerSurfTimeColumnSelector
    {
        public static string ResultSurfTimeColumn { get { return DailySurfTimeCalculatorFinisher.selectedSurfTimeColumnName; } }

        private Dictionary<EntityType, ISurfTimeCalculator> dictionary;

        /// <summary>
        /// The filter must not be null, because its Include property is read first. Every path adds
        /// the four keys Category, Domain, Site and User exactly once each, so Add never meets a
        /// duplicate. With Include set, the entity calculators get its category, domain and site
        /// lists together with Include.UserIds. Without Include they get nulls and so add nothing
        /// to a Select.
        /// </summary>
        public InnerSurfTimeColumnSelector(DataFilter filter)
        {
            dictionary = new Dictionary<EntityType,ISurfTimeCalculator>();

            if (filter.Include != null)
            {
                dictionary.Add(EntityType.Category , 
                    new LeftOuterJoinUserAndOtherEntitySurfTimeCalculator(DbNames.TableUserCategorySurfTime , DbNames.ColumnUserCategorySurfTimeUserId ,
                    DbNames.ColumnUserCategorySurfTimeCategoryId , DbNames.ColumnUserCategorySurfTimeSurfTime , DbNames.ColumnUserCategorySurfTimeDate ,
                    filter.Include.CategoryIds , filter.Include.UserIds));
                dictionary.Add(EntityType.Domain ,
                    new LeftOuterJoinUserAndOtherEntitySurfTimeCalculator(DbNames.TableUserDomainSurfTime , DbNames.ColumnUserDomainSurfTimeUserId ,
                    DbNames.ColumnUserDomainSurfTimeDomainId , DbNames.ColumnUserDomainSurfTimeSurfTime , DbNames.ColumnUserDomainSurfTimeDate ,
                    filter.Include.DomainIds , filter.Include.UserIds));
                dictionary.Add(EntityType.Site ,
                    new LeftOuterJoinUserAndOtherEntitySurfTimeCalculator(DbNames.TableUserSiteSurfTime , DbNames.ColumnUserSiteSurfTimeUserId ,
                    DbNames.ColumnUserSiteSurfTimeSiteId , DbNames.ColumnUserSiteSurfTimeSurfTime , DbNames.ColumnUserSiteSurfTimeDate ,
                    filter.Include.SiteIds, filter.Include.UserIds));

                // The user calculator takes Include.UserIds, plus Exclude.UserIds when Exclude is
                // present. Otherwise it passes null, which skips the exclude filter.
                if (filter.Exclude != null)
                {
                    dictionary.Add(EntityType.User ,
                        new InnerUserSurfTimeCalculator(
                        DbNames.TableUserSurfTime , DbNames.ColumnUserSurfTimeUserId , DbNames.ColumnUserSurfTimeSurfTime, DbNames.ColumnUserSurfTimeDate, filter.Include.UserIds, filter.Exclude.UserIds));
                }
                else
                {
                    dictionary.Add(EntityType.User ,
                        new InnerUserSurfTimeCalculator(
                        DbNames.TableUserSurfTime, DbNames.ColumnUserSurfTimeUserId, DbNames.ColumnUserSurfTimeSurfTime, DbNames.ColumnUserSurfTimeDate, filter.Include.UserIds, null));
                }
            }
            else
            {
                dictionary.Add(EntityType.Category ,
                    new LeftOuterJoinUserAndOtherEntitySurfTimeCalculator(DbNames.TableUserCategorySurfTime , DbNames.ColumnUserCategorySurfTimeUserId ,
                    DbNames.ColumnUserCategorySurfTimeCategoryId , DbNames.ColumnUserCategorySurfTimeSurfTime , DbNames.ColumnUserCategorySurfTimeDate , null , null));
                dictionary.Add(EntityType.Domain ,
                    new LeftOuterJoinUserAndOtherEntitySurfTimeCalculator(DbNames.TableUserDomainSurfTime , DbNames.ColumnUserDomainSurfTimeUserId ,
                    DbNames.ColumnUserDomainSurfTimeDomainId , DbNames.ColumnUserDomainSurfTimeSurfTime , DbNames.ColumnUserDomainSurfTimeDate , null , null));
                dictionary.Add(EntityType.Site ,
                    new LeftOuterJoinUserAndOtherEntitySurfTimeCalculator(DbNames.TableUserSiteSurfTime , DbNames.ColumnUserSiteSurfTimeUserId ,
                    DbNames.ColumnUserSiteSurfTimeSiteId , DbNames.ColumnUserSiteSurfTimeSurfTime , DbNames.ColumnUserSiteSurfTimeDate , null , null));

                // Without Include, user surf time can still be narrowed by Exclude.UserIds alone.
                if (filter.Exclude != null)
                {
                        dictionary.Add(EntityType.User,
                            new InnerUserSurfTimeCalculator(
                            DbNames.TableUserSurfTime, DbNames.ColumnUserSurfTimeUserId, DbNames.ColumnUserSurfTimeSurfTime, DbNames.ColumnUserSurfTimeDate, null, filter.Exclude.UserIds));
                }
                else
                {
                    dictionary.Add(EntityType.User,
                            new InnerUserSurfTimeCalculator(
                            DbNames.TableUserSurfTime, DbNames.ColumnUserSurfTimeUserId, DbNames.ColumnUserSurfTimeSurfTime, DbNames.ColumnUserSurfTimeDate, null, null));
                }

            }
        }

        /// <summary>
        /// Returns null for any entity type outside the four keys, so callers must check the result
        /// before calling ComputeSelectForSurfTime.
        /// </summary>
        public ISurfTimeCalculator GetSurfTimeColumnSelector(EntityType entityType)
        {
            if (dictionary.ContainsKey(entityType))
            {
                return dictionary[entityType];
            }
            else
            {
                return null;
            }
        }
    }
}
