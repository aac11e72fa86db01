/*
 * Maps the report's sort choices for entity statistics to ORDER BY expressions and applies them to
 * a Select. CreateSortColumnsDictionary fills the inherited SortColumns map, mostly with result
 * column names published by finisher classes and a few columns from the table selector and
 * constructor arguments. AddSort skips a surf-time sort when no surf time is present. Otherwise it
 * orders by the mapped column through the base class, then adds the entity id ascending for most
 * entity and statistic combinations. The constructor here does not fill the map;
 * CreateSortColumnsDictionary must be called first.
 */
using System;
using BeldaTia.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    internal class EntitiesStatisticsSorting : SortingBehavior
    {
        protected ITableSelector tableSelector;
        private string nameColumn;
        /// <summary>
        /// These hold the same strings as the base class's policiescountKey and policytypeKey.
        /// </summary>
        public const string policiesCountKey = "policiescount";
        public const string policyTypeKey = "policytype";
        private string policyTypeColumnName;
        private EntityType entityType;
        /// <summary>
        /// filter and statisticInfo are also read by the precalculated subclass when it builds its
        /// own sort expressions.
        /// </summary>
        protected DataFilter filter;
        protected StatisticInfo statisticInfo;
        protected EntityType EntityType { get { return entityType; } }

        public EntitiesStatisticsSorting(
            ITableSelector tableSelector, 
            string nameColumn, 
            string policyTypeColumnName, 
            EntityType entityType,
            StatisticInfo statisticInfo,
            DataFilter filter) 
            : base(tableSelector)
        {
            this.tableSelector = tableSelector;
            this.nameColumn = nameColumn;
            this.policyTypeColumnName = policyTypeColumnName;
            this.entityType = entityType;
            this.statisticInfo = statisticInfo;
            this.filter = filter;
        }

        private bool ValidateSelector()
        {
            bool validTableSelector = true;

            if (tableSelector.GetColumnForKey(nameKey) == string.Empty)
            {
                validTableSelector = false;
            }

            if (tableSelector.GetColumnForKey(policyTypeKey) == string.Empty)
            {
                validTableSelector = false;
            }

            if (!validTableSelector)
            {
                throw new ArgumentException("invalid table selector, missing columns for name, policies count and policy type");
            }

            return validTableSelector;
        }

        /// <summary>
        /// The id column comes from the tableSelector parameter, not the field of the same name.
        /// Several keys share one column: BlockedHits and SecuritySum both use the blocked-hits
        /// result, and BlockedPolicyType and BlockedFilteringType both use the filter-type result.
        /// </summary>
        public override void CreateSortColumnsDictionary(ITableSelector tableSelector)
        {
            AddSortColumnByKey(SortColumns.Name, nameColumn);
            // TotalBandwidth is an expression rather than a column. The download and upload result
            // columns are joined with " + ", so the rows sort on their sum.
            AddSortColumnByKey(SortColumns.TotalBandwidth, string.Format("{0} + {1}" , BandwidthFinisher.resultDownloadColumnName , BandwidthFinisher.resultUploadColumnName));
            AddSortColumnByKey(SortColumns.BlockedHits, BlockedActionFinisher.resultColumnNameBlockedHits);
            AddSortColumnByKey(SortColumns.Downloaded, BandwidthFinisher.resultDownloadColumnName);
            AddSortColumnByKey(SortColumns.Uploaded, BandwidthFinisher.resultUploadColumnName);
            AddSortColumnByKey(SortColumns.BlockedPolicyType, BlockedPolicyTypeFinisher.resultFilterColumnName);
            AddSortColumnByKey(SortColumns.HitsCount, ActivityFinisher.resultHitsColumn);
            AddSortColumnByKey(SortColumns.ID, tableSelector.GetTableIdColumnName());
            AddSortColumnByKey(SortColumns.NumberPoliciesBlocked, BlockedActionFinisher.resultColumnPoliciesCount);
            AddSortColumnByKey(SortColumns.PolicyName, EntityTableColumnSelector.policyNameColumn);
            AddSortColumnByKey(SortColumns.PolicyAction, PolicyBlockedActionColumnBuilder.resultColumnAction);
            AddSortColumnByKey(SortColumns.PolicyBlockedHits, BlockedActionFinisher.resultColumnNameBlocked);
            AddSortColumnByKey(SortColumns.PolicyLimitedHits, BlockedActionFinisher.resultColumnNameLimited);
            AddSortColumnByKey(SortColumns.PolicyWarnedHits, BlockedActionFinisher.resultColumnNameWarned);
            AddSortColumnByKey(SortColumns.Policy, policyTypeColumnName);
            AddSortColumnByKey(SortColumns.BlockedDownloadType, BlockedPolicyTypeFinisher.resultDownloadColumnName);
            AddSortColumnByKey(SortColumns.BlockedFilteringType, BlockedPolicyTypeFinisher.resultFilterColumnName);
            AddSortColumnByKey(SortColumns.BlockedSecurityType, BlockedPolicyTypeFinisher.resultSecurityColumnName);
            AddSortColumnByKey(SortColumns.BlockedUsersCount, BlockedPolicyTypeFinisher.resultUserCountColumnName);
            AddSortColumnByKey(SortColumns.SurftimeCount, DailySurfTimeCalculatorFinisher.selectedSurfTimeColumnName);
            AddSortColumnByKey(SortColumns.MalwareInfectedHits, SecurityFinisher.resultInfectedColumnName);
            AddSortColumnByKey(SortColumns.MalwareMaliciousHits, SecurityFinisher.resultMaliciousColumnName);
            AddSortColumnByKey(SortColumns.MalwarePhishingHits, SecurityFinisher.resultPhishingColumnName);
            AddSortColumnByKey(SortColumns.SecuritySum, BlockedActionFinisher.resultColumnNameBlockedHits);
        }

        public override void AddSort(Select select, SortInfo sortInfo)
        {
            // A new finisher is built on each call to check whether surf time exists for this
            // entity type and filter. If it does not, a SurftimeCount sort is dropped, and this
            // method adds no ORDER BY at all, not even the id tie-breaker.
            ActivitySurfTimeFinisher surfTimeBehavior =  new ActivitySurfTimeFinisher(filter);
            if (sortInfo.SortColumn == SortColumns.SurftimeCount &&
                !surfTimeBehavior.IsSurfTimePresent(entityType, filter))
            {
                return;
            }
            
            // The base class looks the column up with the dictionary indexer, so a SortColumns
            // value not mapped in CreateSortColumnsDictionary throws KeyNotFoundException.
            base.AddSort(select, sortInfo);

            // A name sort stays the only order. For any other column, ties are further ordered by
            // the entity's id ascending, which gives equal rows a fixed order. Groups are exempt
            // when the statistic is AmountCategoriesAccessedGroup or BandwidthGroup.
            if (sortInfo.SortColumn != SortColumns.Name)
            {
                if ((EntityType != EntityType.Group) ||
                    ((EntityType == EntityType.Group) && ((statisticInfo != StatisticInfo.AmountCategoriesAccessedGroup) && 
                    (statisticInfo != StatisticInfo.BandwidthGroup))))
                {
                string idColumn = EntityTableColumnSelector.GetColumnNameByEntity(entityType);
                select.OrderAsc(idColumn);
                }
            }
        }
    }
}
