/*
 * Builds an include/exclude generator for precalculated tables, where the filter for one entity
 * type is applied to the table's own id column. After checking the table selector, the search
 * flags and the entity type, it resolves a single entity type and adds at most two include
 * handlers and two exclude handlers: an id filter on that column and a bandwidth condition.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    public class IdsFilterHandlerPrecalculatedFactory : IIdsHandlerFactory
    {
        /// <summary>
        /// Copies the filter's include or exclude ids for the entity type into a new list, so each
        /// handler gets its own list.
        /// </summary>
        public List<long> GetIdsListFromFilter(DataFilter filter, 
            EntityType entityType,
            bool isExclude)
        {
            List<long> result = null;

            if (isExclude)
            {
                result = new List<long>(DataFilterUtils.GetExcludeIdsForEntityType(filter, entityType));
            }
            else
            {
                result = new List<long>(DataFilterUtils.GetIncludeIdsForEntityType(filter, entityType));
            }
            return result;
        }

        /// <summary>
        /// AnonymousUsers, Traffic and Users are refused and throw ArgumentException; every other
        /// entity type passes.
        /// </summary>
        private void ValidatePrecalculated(EntityType entityType)
        {
            if(entityType == EntityType.AnonymousUsers || 
                entityType == EntityType.Traffic ||
                entityType == EntityType.Users )
            {
                throw new ArgumentException("unable to generate include/exclude for precalculated tables using the entity type {0}",
                    Enum.GetName(typeof(EntityType), entityType));
            }
        }

        private void ValidatePrecalculated(ITableSelector tableSelector)
        {
            PrecalculatedTableSelectorValidator validator = new PrecalculatedTableSelectorValidator();
            bool validationResult = validator.ValidateTableSelector(tableSelector);
            if (validationResult == false)
            {
                throw new ArgumentException("unable to create include/exclude generator with tableSelector {0}", tableSelector.GetTableName());
            }
        }

        private void ValidatePrecalculated(EntityTypeWrapperBase entityTypeWrapper, DataFilterWrapperBase filterWrapper)
        {
            // A null entity wrapper is allowed, but a search filter is always refused.
            if ((entityTypeWrapper != null && entityTypeWrapper.IsSearchEntity) || filterWrapper.IsSearchFilter)
            {
                throw new ArgumentException("unable to create include/exclude generator for search entity types or search data filters");
            }
        }


        #region IIdsHandlerFactory Members

        public IIdsListIncludeGenerator GetIncludeGenerator(
            DbProviderBase provider,
            DbCommand command,
            DataFilterWrapperBase filterWrapper,
            EntityTypeWrapperBase entityTypeWrapper, 
            ITableSelector tableSelector)
        {
            // The selector is validated first, so an unsupported table fails before the filter or
            // wrapper is read.
            ValidatePrecalculated(tableSelector);
            ValidatePrecalculated(entityTypeWrapper, filterWrapper);

            DataFilter dataFilter = filterWrapper.GetDataFilter();

            EntityType entityType;
             
            if (entityTypeWrapper != null)
            {
                // With a wrapper, its entity type must be set, since reading Value on an empty
                // nullable throws InvalidOperationException; without one, the type comes from the
                // filter's own entity type filter, which then must be present.
                ValidatePrecalculated(entityTypeWrapper.GetEntityType().Value);
                entityType = entityTypeWrapper.GetEntityType().Value;
            }
            else
            {
                entityType = DataFilterUtils.GetEntityTypeFilter(dataFilter).Value;
            }

            DefaultIdsListIncludeGenerator includeGenerator = new DefaultIdsListIncludeGenerator();

            if (dataFilter.Include != null)
            {
                // Ids are filtered only when the Include part applies to the resolved entity type;
                // for example, if the include ids for Categories are 3 and 7, one handler
                // restricts the table id column to 3 and 7.
                if (DataFilterUtils.AppliesToEntityType(dataFilter.Include, entityType))
                {
                    includeGenerator.AddIncludeHandler(new SimpleIncludeIds<long>(
                        tableSelector.GetTableIdColumnName(), GetIdsListFromFilter(dataFilter, entityType, false)));
                }

                if(dataFilter.Include.BandwidthConstraints != BandwidthConstraints.Both)
                {
                    includeGenerator.AddIncludeHandler(
                        new IncludeBandwidthHandler(dataFilter.Include.BandwidthConstraints, tableSelector));
                }
            }
            if (dataFilter.Exclude != null)
            {
                if (DataFilterUtils.AppliesToEntityType(dataFilter.Exclude, entityType))
                {
                    // Excluded ids are matched without accepting nulls.
                    includeGenerator.AddExcludeHandler(new SimpleExcludeIds<long>(
                        tableSelector.GetTableIdColumnName(), GetIdsListFromFilter(dataFilter, entityType, true), false));
                }

                if (dataFilter.Exclude.BandwidthConstraints != BandwidthConstraints.Both)
                {
                    includeGenerator.AddExcludeHandler(
                        new ExcludeBandwidthHandler(dataFilter.Exclude.BandwidthConstraints, tableSelector));
                }
            }
            return includeGenerator;
        }

        #endregion
    }
}
