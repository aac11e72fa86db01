/*
 * Turns a data filter into an include/exclude generator for queries over the regular,
 * non-precalculated tables. After validation it reads the filter's Include and Exclude parts and,
 * for each kind of id a part applies to, adds one matching handler. Column names come from the
 * table selector and table names from DbNames, so the same factory serves any table the default
 * selector validator accepts. The returned generator only holds the handlers; conditions reach a
 * query when the caller later runs it.
 */
using System;
using System.Data.Common;
using System.Linq;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    class IdsFilterHandlerFactory : IIdsHandlerFactory
    {
        #region Constructors
        public IdsFilterHandlerFactory()
        {
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Rejects search filters, search entity types and any table selector the default validator
        /// refuses; each case throws ArgumentException.
        /// </summary>
        private void ValidateDefaultFilterHandlerFactory(DataFilterWrapperBase filterWrapper, EntityTypeWrapperBase entityWrapper, ITableSelector tableSelector)
        {
            if(filterWrapper.IsSearchFilter)
            {
                throw new ArgumentException ("unable to create default ids filter handler for search data filter");
            }

            // A null entity wrapper passes this check.
            if(entityWrapper != null && entityWrapper.IsSearchEntity)
            {
                throw new ArgumentException("unable to create default ids filter handler for search entity data");
            }

            DefaultTableSelectorValidator validator = new DefaultTableSelectorValidator();
            if(!validator.ValidateTableSelector(tableSelector))
            {
                throw new ArgumentException("unable to create default ids filter handler for table selector: {0}", tableSelector.GetTableName());
            }
        }
        #endregion

        #region IIdsHandlerFactory
        /// <summary>
        /// Declared virtual, so a derived factory can replace how the handler set is built.
        /// </summary>
        public virtual IIdsListIncludeGenerator GetIncludeGenerator(
            DbProviderBase provider,
            DbCommand command,
            DataFilterWrapperBase filterWrapper,
            EntityTypeWrapperBase entityTypeWrapper, 
            ITableSelector tableSelector)
        {
            // Validation runs before anything is read from the filter, so an unsupported filter or
            // table fails without building handlers.
            ValidateDefaultFilterHandlerFactory(filterWrapper, entityTypeWrapper, tableSelector);

            DataFilter dataFilter = filterWrapper.GetDataFilter();

            // Stays null when no wrapper is given; the category handlers then always take their
            // subquery path.
            EntityType? entityType = null;
            if (entityTypeWrapper != null)
            {
                entityType = entityTypeWrapper.GetEntityType();
            }

            // Starts empty; handlers are added in the order below and run in that order, includes
            // before excludes.
            DefaultIdsListIncludeGenerator includeGenerator = new DefaultIdsListIncludeGenerator();
            
            if (dataFilter.Include != null)
            {
                // Categories are matched through the activity categories link table, keyed by its
                // statistics id column, and get the entity type so category queries can skip the
                // subquery.
                if (DataFilterUtils.AppliesToCategories(dataFilter.Include))
                {
                    includeGenerator.AddIncludeHandler(
                        new IncludeCategoriesForEntityType(
                            provider,
                            tableSelector,
                            entityType,
                            DbNames.TableActivityCategories,
                            DbNames.ColumnActivityCategoriesActivityStatisticsID,
                            DbNames.ColumnActivityCategoriesCategoriesId,
                            dataFilter.Include.CategoryIds.ToList()));
                }

                // Domains are not on the main table: the sites table is inner joined on its id and
                // the filter is applied to its domain id column.
                if (DataFilterUtils.AppliesToDomains(dataFilter.Include))
                {
                    includeGenerator.AddIncludeHandler(new IncludeIdAddTableInnerJoin<long>(
                        DbNames.TableSites, dataFilter.Include.DomainIds.ToList(), DbNames.ColumnSitesDomainid, tableSelector.GetSiteIdColumnName(),
                        DbNames.ColumnSitesId));
                }

                // Sites, users and policies are plain filters on the main table's own id columns.
                if (DataFilterUtils.AppliesToSites(dataFilter.Include))
                {
                    includeGenerator.AddIncludeHandler(
                        new SimpleIncludeIds<long>(tableSelector.GetSiteIdColumnName(), dataFilter.Include.SiteIds.ToList()));
                }

                if (DataFilterUtils.AppliesToUsers(dataFilter.Include))
                {
                    includeGenerator.AddIncludeHandler(new SimpleIncludeIds<long>(tableSelector.GetUserIdColumnName(), dataFilter.Include.UserIds.ToList()));
                }

                if (DataFilterUtils.AppliesToPolicies(dataFilter.Include))
                {
                    includeGenerator.AddIncludeHandler(new SimpleIncludeIds<long>(tableSelector.GetPolicyIdColumnName(), dataFilter.Include.PolicyIds.ToList()));
                }

                // Threats are left outer joined, so rows without a threat are not removed by the
                // join itself.
                if (DataFilterUtils.AppliesToViruses(dataFilter.Include))
                {
                    includeGenerator.AddIncludeHandler(new IncludeIdAddTableLeftOuterJoin<long>(
                        DbNames.TableThreats, dataFilter.Include.VirusIds.ToList(), DbNames.ColumnThreatsId,
                        tableSelector.GetThreatIdColumnName(), DbNames.ColumnThreatsId));
                }

                // Policy type is skipped when the filter applies to it but gives no value.
                if (DataFilterUtils.AppliesToPolicyType(dataFilter.Include) && dataFilter.Include.PolicyType != null)
                {
                    includeGenerator.AddIncludeHandler(new IncludePolicyTypeHandler(dataFilter.Include.PolicyType.Value, tableSelector));
                }

                // Bandwidth needs no AppliesTo check: any value other than Both adds a handler.
                if(dataFilter.Include.BandwidthConstraints != BandwidthConstraints.Both)
                {
                    includeGenerator.AddIncludeHandler(
                        new IncludeBandwidthHandler(dataFilter.Include.BandwidthConstraints, tableSelector));
                }
            }

            // Exclusions mirror the includes; the last argument of the domain, site, user, policy
            // and virus handlers is acceptNulls, true only for policies and viruses, and the
            // category handler sets it to false itself.
            if (dataFilter.Exclude != null)
            {
                if (DataFilterUtils.AppliesToCategories(dataFilter.Exclude))
                {
                    includeGenerator.AddExcludeHandler(
                       new ExcludeCategoriesForEntityType(
                           provider,
                           tableSelector,
                           entityType,
                           DbNames.TableActivityCategories,
                           DbNames.ColumnActivityCategoriesActivityStatisticsID,
                           DbNames.ColumnActivityCategoriesCategoriesId,
                           dataFilter.Exclude.CategoryIds.ToList()));
                }
                
                if (DataFilterUtils.AppliesToDomains(dataFilter.Exclude))
                {
                    includeGenerator.AddExcludeHandler(new ExcludeIdAddTableInnerJoin<long>(
                        DbNames.TableSites, dataFilter.Exclude.DomainIds.ToList(), DbNames.ColumnSitesDomainid, tableSelector.GetSiteIdColumnName(),
                        DbNames.ColumnSitesId, false));
                }

                if (DataFilterUtils.AppliesToSites(dataFilter.Exclude))
                {
                    includeGenerator.AddExcludeHandler(
                        new SimpleExcludeIds<long>(tableSelector.GetSiteIdColumnName(), dataFilter.Exclude.SiteIds.ToList(), false));
                }

                if (DataFilterUtils.AppliesToUsers(dataFilter.Exclude))
                {
                    includeGenerator.AddExcludeHandler(new SimpleExcludeIds<long>(tableSelector.GetUserIdColumnName(), dataFilter.Exclude.UserIds.ToList(), false));
                }

                if (DataFilterUtils.AppliesToPolicies(dataFilter.Exclude))
                {
                    includeGenerator.AddExcludeHandler(new SimpleExcludeIds<long>(tableSelector.GetPolicyIdColumnName(), dataFilter.Exclude.PolicyIds.ToList(), true));
                }

                if (DataFilterUtils.AppliesToViruses(dataFilter.Exclude))
                {
                    includeGenerator.AddExcludeHandler(new ExcludeIdAddTableLeftOuterJoin<long>(
                        DbNames.TableThreats, dataFilter.Exclude.VirusIds.ToList(), DbNames.ColumnThreatsId,
                        tableSelector.GetThreatIdColumnName(), DbNames.ColumnThreatsId, true));
                }

                if (DataFilterUtils.AppliesToPolicyType(dataFilter.Exclude) && dataFilter.Exclude.PolicyType != null)
                {
                    includeGenerator.AddExcludeHandler(new ExcludePolicyTypeHandler(dataFilter.Exclude.PolicyType.Value, tableSelector));
                }

                if (dataFilter.Exclude.BandwidthConstraints != BandwidthConstraints.Both)
                {
                    includeGenerator.AddExcludeHandler(
                        new ExcludeBandwidthHandler(dataFilter.Exclude.BandwidthConstraints, tableSelector));
                }
            }
            // A filter with neither part set yields a generator with no handlers, which leaves the
            // query unchanged.
            return includeGenerator;
        }
        #endregion
    }
}
