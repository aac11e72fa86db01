/*
 * Decides how surf time is computed for a DataFilter and writes the resulting SQL into a
 * DbCommand. PrepareGetSurfTimeCommandHandler first asks ShouldUsePrecalculatedSurfTime whether
 * precalculated surf time tables can be read. If not, it uses DailySurfTimeCalculator over
 * detailed logs; otherwise GetPrecalculatedSurfTimeQueryBuilder picks the user, user-category,
 * user-domain or user-site surf time table, or falls back to DefaultSurfTimeCalculator. The chosen
 * calculator builds a Select, which is then rendered into the command.
 */
using System;
using System.Collections.Generic;
using BeldaTia.Common.Data;
using System.Data.Common;
using System.Collections;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// compute surf time based on filter
    /// </summary>
    class GetSurfTimeCommandHandler
    {
        DbProviderBase provider;
        /// <summary>
        /// When true and the filter covers one day, detailed calculation is used instead of the
        /// precalculated tables.
        /// </summary>
        bool shouldForceComputeSurfTime;
        /// <summary>
        /// Replaced on each call to PrepareGetSurfTimeCommandHandler.
        /// </summary>
        ISurfTimeSelectCalculator surfTimeCalculator;
        DataFilter filter;
        

        public GetSurfTimeCommandHandler(DbProviderBase provider, bool shouldForceComputeSurfTime, DataFilter filter)
        {
            this.provider = provider;
            this.shouldForceComputeSurfTime = shouldForceComputeSurfTime;
            this.filter = filter;
        }
        
        /// <summary>
        /// The checks run in the same order as in ShouldUsePrecalculatedSurfTime: users only, then
        /// categories, domains and sites. For example, a filter that qualifies for both categories
        /// and domains gets the user-category table because that branch is tested first.
        /// </summary>
        private ISurfTimeSelectCalculator GetPrecalculatedSurfTimeQueryBuilder(DataFilter filter)
        {
            string tableName;
            string userIdColumnName;
            string dateColumnName;
            string surfTimeColumnName;
            string otherEntityIdColumnName;
            // Stays User for the users-only branch, which leaves both id lists null.
            EntityType entityType = EntityType.User;

            //for user and corner cases all users use the usersurftime table
            if (filter == null || DataFilterUtils.AppliesOnlyToUsers(filter))
            {
                tableName = DbNames.TableUserSurfTime;
                userIdColumnName = DbNames.ColumnUserSurfTimeUserId;
                dateColumnName = DbNames.ColumnUserSurfTimeDate;
                surfTimeColumnName = DbNames.ColumnUserSurfTimeSurfTime;
                otherEntityIdColumnName = String.Empty;
            }                
            else if (QueryHelper.ShouldUseUserCategoriesSurfTime(filter))
            {
                tableName = DbNames.TableUserCategorySurfTime;
                userIdColumnName = DbNames.ColumnUserCategorySurfTimeUserId;
                dateColumnName = DbNames.ColumnUserCategorySurfTimeDate;
                surfTimeColumnName = DbNames.ColumnUserCategorySurfTimeSurfTime;
                otherEntityIdColumnName = DbNames.ColumnUserCategorySurfTimeCategoryId;
                entityType = EntityType.Category;
            }
            else if (QueryHelper.ShouldUseUserDomainsSurfTime(filter))
            {
                tableName = DbNames.TableUserDomainSurfTime;
                userIdColumnName = DbNames.ColumnUserDomainSurfTimeUserId;
                dateColumnName = DbNames.ColumnUserDomainSurfTimeDate;
                surfTimeColumnName = DbNames.ColumnUserDomainSurfTimeSurfTime;
                otherEntityIdColumnName = DbNames.ColumnUserDomainSurfTimeDomainId;
                entityType = EntityType.Domain;
            }
            else if (QueryHelper.ShouldUseUserSitesSurfTime(filter))
            {
                tableName = DbNames.TableUserSiteSurfTime;
                userIdColumnName = DbNames.ColumnUserSiteSurfTimeUserId;
                dateColumnName = DbNames.ColumnUserSiteSurfTimeDate;
                surfTimeColumnName = DbNames.ColumnUserSiteSurfTimeSurfTime;
                otherEntityIdColumnName = DbNames.ColumnUserSiteSurfTimeSiteId;
                entityType = EntityType.Site;
            }
            else
            {
                // No precalculated table fits, so a calculator that yields zero surf time is
                // returned.
                return new DefaultSurfTimeCalculator(this.provider);
            }

            IList<long> includedIdsList = null;
            IList<long> excludedIdsList = null;
            // For a category, domain or site table, the filter's include and exclude ids for that
            // entity type are passed on to restrict the entity id column.
            if (entityType != EntityType.User)
            {
                
                includedIdsList = DataFilterUtils.GetIncludeIdsForEntityType(filter, entityType);
                excludedIdsList = DataFilterUtils.GetExcludeIdsForEntityType(filter, entityType);
            }
                
            return new UserAndOtherEntitySurfTimeCalculator(provider, tableName, userIdColumnName, surfTimeColumnName, dateColumnName, otherEntityIdColumnName, includedIdsList, excludedIdsList, filter);
        }
                    
        /// <summary>
        /// Returns false only when detailed calculation is required. A non-null one-day filter with
        /// the force flag set gives false at the first branch, and a null filter gives true. A
        /// one-day filter that takes none of the precalculated branches but satisfies
        /// ShouldUseDailyLogsForSurfTime also gives false. Every false path needs a non-null
        /// filter, so DailySurfTimeCalculator is never built with a null filter.
        /// </summary>
        private bool ShouldUsePrecalculatedSurfTime(DataFilter filter, bool shouldForceDetailCalculation)
        {
            bool usePrecalculated = false;

            // The filter may be null here, so it is checked before DateRange is read.
            if (filter != null && DataFilterUtils.IsMeasuringOneDay(filter.DateRange) && shouldForceDetailCalculation != false)
            {
                usePrecalculated = false;
            }
            else if (filter == null || DataFilterUtils.AppliesOnlyToUsers(filter))
            {
                usePrecalculated = true;
            }
            else if (QueryHelper.ShouldUseUserCategoriesSurfTime(filter) || QueryHelper.ShouldUseUserDomainsSurfTime(filter) || QueryHelper.ShouldUseUserSitesSurfTime(filter))
            {
                usePrecalculated = true;
            }
            else if (QueryHelper.ShouldUseDailyLogsForSurfTime(filter) && DataFilterUtils.IsMeasuringOneDay(filter.DateRange))
            {
                usePrecalculated = false;
            }
            else
			{
                // Any other filter counts as precalculated, and
                // GetPrecalculatedSurfTimeQueryBuilder then returns DefaultSurfTimeCalculator for
                // it, since none of its table branches match either.
                usePrecalculated = true;
			}
 
            return usePrecalculated;
        }

        /// <summary>
        /// Call this before the command is executed. For detailed calculation, the calculator first
        /// renders its intermediate queries into the same command.
        /// </summary>
        public void PrepareGetSurfTimeCommandHandler(DbCommand command)
        {
            //find builder for surf time selection
            if (!ShouldUsePrecalculatedSurfTime(this.filter, shouldForceComputeSurfTime))
            {
                this.surfTimeCalculator = new DailySurfTimeCalculator(this.provider, this.filter);
            }
            else
            {
                this.surfTimeCalculator = GetPrecalculatedSurfTimeQueryBuilder(this.filter);
            }
            
            //compute sql query
            Select select = this.surfTimeCalculator.ComputeSelectForSurfTime(command);
            // This last render writes the complete query into the command, after any intermediate
            // text.
            select.PrepareCommand(command);
        }
    }
}
