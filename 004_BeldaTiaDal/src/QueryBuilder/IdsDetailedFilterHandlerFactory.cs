/*
 * Builds the include and exclude id handlers for a regular, non-search data filter against a
 * detailed table. After validating the inputs, it reads the wrapped DataFilter. For each filter
 * dimension that applies, it adds one handler to a DefaultIdsListIncludeGenerator, taking column
 * names from the ITableSelector. Include and Exclude are handled independently, and a null side
 * adds nothing. The class keeps no state between calls; everything is carried by the returned
 * generator.
 */
using System;
using System.Linq;
using BeldaTia.Common.Data;
using System.Diagnostics.Contracts;
using System.Data.Common;

namespace BeldaTia.Dal.QueryBuilder
{
    internal class IdsDetailedFilterHandlerFactory : IIdsHandlerFactory
    {
        /// <summary>
        /// Throws ArgumentException for a search filter, for a non-null search entity, or for a
        /// table selector that the detailed validator rejects; a null entity wrapper is allowed.
        /// Because this runs first, GetDataFilter below returns the wrapped DataFilter rather than
        /// null.
        /// </summary>
        private void ValidateDefaultFilterHandlerFactory(DataFilterWrapperBase filterWrapper,
            EntityTypeWrapperBase entityWrapper, ITableSelector tableSelector)
        {

            if (filterWrapper.IsSearchFilter)
            {
                throw new ArgumentException("unable to create default ids filter handler for search data filter");
            }

            if (entityWrapper != null && entityWrapper.IsSearchEntity)
            {
                throw new ArgumentException("unable to create default ids filter handler for search entity data");
            }

            DetailedTableSelectorValidator validator = new DetailedTableSelectorValidator();
            if (!validator.ValidateTableSelector(tableSelector))
            {
                throw new ArgumentException("unable to create default ids filter handler for table selector: {0}",
                    tableSelector.GetTableName());
            }
        }

        /// <summary>
        /// If no dimension check passes on either side, the generator is returned with no handlers
        /// at all.
        /// </summary>
        public IIdsListIncludeGenerator GetIncludeGenerator(DbProviderBase provider, DbCommand command,
            DataFilterWrapperBase filterWrapper, EntityTypeWrapperBase entityTypeWrapper, ITableSelector tableSelector)
        {
            ValidateDefaultFilterHandlerFactory(filterWrapper, entityTypeWrapper, tableSelector);

            DataFilter filter = filterWrapper.GetDataFilter();

            EntityType? entityType = null;
            if (entityTypeWrapper != null)
            {
                entityType = entityTypeWrapper.GetEntityType();
            }

            DefaultIdsListIncludeGenerator filterHandler = new DefaultIdsListIncludeGenerator();

            // Supplies the entity tables used when a dimension has to be matched through a joined
            // table instead of a column of the queried table.
            EntityTypeTableSelectorFactory selectorFactory = new EntityTypeTableSelectorFactory();

            //add include filters
            if (filter.Include != null)
            {
                //Categories
                if (DataFilterUtils.AppliesToCategories(filter.Include))
                {
                    // Categories can sit in several category id columns of the table, so all of
                    // those columns are passed together with the category ids.
                    filterHandler.AddIncludeHandler(
                        new MultipleIncludeIds<long>(
                            tableSelector.GetTableCategoriesIdColumnNames().ToList(), filter.Include.CategoryIds.ToList()));


                }

                //Domains              
                if (DataFilterUtils.AppliesToDomains(filter.Include))
                {
                    // Domain ids are not a column of the queried table. They are matched on
                    // DbNames.ColumnSitesDomainid of the table returned for EntityType.Site, which
                    // the handler inner joins using the selector's site id column and that table's
                    // id column.
                    EntityTypeTableSelector domainSelector = selectorFactory.GetTableSelectorForEntityType(EntityType.Site);

                    filterHandler.AddIncludeHandler(
                        new IncludeIdAddTableInnerJoin<long>(domainSelector.TableName, filter.Include.DomainIds.ToList(),
                            DbNames.ColumnSitesDomainid, tableSelector.GetSiteIdColumnName(), domainSelector.IdColumnName));

                }

                //Sites
                if (DataFilterUtils.AppliesToSites(filter.Include))
                {
                    // Sites, users, policies and viruses are plain id lists, each matched on one
                    // column of the queried table.
                    filterHandler.AddIncludeHandler(
                        new SimpleIncludeIds<long>(tableSelector.GetSiteIdColumnName(), filter.Include.SiteIds.ToList()));
                }

                //Users
                if (DataFilterUtils.AppliesToUsers(filter.Include))
                {
                    filterHandler.AddIncludeHandler(
                        new SimpleIncludeIds<long>(tableSelector.GetUserIdColumnName(), filter.Include.UserIds.ToList()));
                }

                //Policies
                if (DataFilterUtils.AppliesToPolicies(filter.Include))
                {
                    EntityTypeTableSelector policySelector = selectorFactory.GetTableSelectorForEntityType(EntityType.Policy);

                    filterHandler.AddIncludeHandler(
                        new SimpleIncludeIds<long>(tableSelector.GetPolicyIdColumnName(), filter.Include.PolicyIds.ToList()));
                }

                //Viruses
                if (DataFilterUtils.AppliesToViruses(filter.Include))
                {
                    filterHandler.AddIncludeHandler(
                        new SimpleIncludeIds<long>(tableSelector.GetThreatIdColumnName(), filter.Include.VirusIds.ToList()));
                }

                //Policy Types
                if (DataFilterUtils.AppliesToPolicyType(filter.Include)
                    && filter.Include.PolicyType.HasValue)
                {
                    // Added only when a policy type value is set, even if the dimension otherwise
                    // applies; the handler gets the table selector so it can find its own columns.
                    filterHandler.AddIncludeHandler(
                        new IncludePolicyTypeHandler(filter.Include.PolicyType.Value, tableSelector));
                }

                //Bandwidth Types
                if (filter.Include.BandwidthConstraints != BandwidthConstraints.NoConstraints)
                {
                    // Any bandwidth constraint other than NoConstraints adds a handler, with no
                    // DataFilterUtils check.
                    filterHandler.AddIncludeHandler(
                        new IncludeBandwidthHandler(filter.Include.BandwidthConstraints, tableSelector));
                }

                // File types
                if (DataFilterUtils.AppliesToFileTypes(filter.Include))
                {
                    // File types are matched on the column that the selector maps to the key
                    // "real_type".
                    filterHandler.AddIncludeHandler(
                        new SimpleIncludeIds<long>(tableSelector.GetColumnForKey("real_type"), filter.Include.FileTypeIds.ToList()));
                }
            }

            //add exclude filters
            if (filter.Exclude != null)
            {
                //Categories
                if (DataFilterUtils.AppliesToCategories(filter.Exclude))
                {
                    // Excluded categories are checked across all category id columns. The trailing
                    // flag passed to exclude handlers is true here and for policies, viruses and
                    // file types, and false for domains, sites and users, so keep it when changing
                    // a branch.
                    filterHandler.AddExcludeHandler(
                        new MultipleColumnsExclude<long>(
                            tableSelector.GetTableCategoriesIdColumnNames().ToList(), filter.Exclude.CategoryIds.ToList(), true));
                }

                //Domains                
                if (DataFilterUtils.AppliesToDomains(filter.Exclude))
                {
                    EntityTypeTableSelector domainSelector = selectorFactory.GetTableSelectorForEntityType(EntityType.Site);

                    // Mirrors the domain include: the site table is joined and domain ids are
                    // tested on DbNames.ColumnSitesDomainid.
                    filterHandler.AddExcludeHandler(
                        new ExcludeIdAddTableInnerJoin<long>(domainSelector.TableName, filter.Exclude.DomainIds.ToList(),
                            DbNames.ColumnSitesDomainid, tableSelector.GetSiteIdColumnName(), domainSelector.IdColumnName, false));

                }

                //Sites
                if (DataFilterUtils.AppliesToSites(filter.Exclude))
                {
                    filterHandler.AddExcludeHandler(
                        new SimpleExcludeIds<long>(tableSelector.GetSiteIdColumnName(), filter.Exclude.SiteIds.ToList(), false));
                }

                //Users
                if (DataFilterUtils.AppliesToUsers(filter.Exclude))
                {
                    filterHandler.AddExcludeHandler(
                        new SimpleExcludeIds<long>(tableSelector.GetUserIdColumnName(), filter.Exclude.UserIds.ToList(), false));
                }

                //Policies
                if (DataFilterUtils.AppliesToPolicies(filter.Exclude))
                {
                    // Unlike the include side, excluded policies go through a left outer join to
                    // DbNames.TablePolicies, from the selector's policy id column to
                    // DbNames.ColumnPoliciesId.
                    filterHandler.AddExcludeHandler(
                        new ExcludeIdAddTableLeftOuterJoin<long>(DbNames.TablePolicies, filter.Exclude.PolicyIds.ToList(),
                            DbNames.ColumnPoliciesId, tableSelector.GetPolicyIdColumnName(), DbNames.ColumnPoliciesId, true));
                }

                //Viruses
                if (DataFilterUtils.AppliesToViruses(filter.Exclude))
                {
                    // Viruses are excluded the same way, through DbNames.TableThreats and
                    // DbNames.ColumnThreatsId.
                    filterHandler.AddExcludeHandler(
                        new ExcludeIdAddTableLeftOuterJoin<long>(DbNames.TableThreats, filter.Exclude.VirusIds.ToList(),
                            DbNames.ColumnThreatsId, tableSelector.GetThreatIdColumnName(), DbNames.ColumnThreatsId, true));
                }

                //Policy Types
                if (DataFilterUtils.AppliesToPolicyType(filter.Exclude)
                    && filter.Exclude.PolicyType.HasValue)
                {
                    // As on the include side, the policy type handler is added only when a value
                    // is present.
                    filterHandler.AddExcludeHandler(
                        new ExcludePolicyTypeHandler(filter.Exclude.PolicyType.Value, tableSelector));
                }

                //Bandwidth Types
                if (filter.Exclude.BandwidthConstraints != BandwidthConstraints.NoConstraints)
                {
                    filterHandler.AddExcludeHandler(
                        new ExcludeBandwidthHandler(filter.Exclude.BandwidthConstraints, tableSelector));
                }

                // File types
                if (DataFilterUtils.AppliesToFileTypes(filter.Exclude))
                {
                    // File type exclusions use the same "real_type" column as the include side.
                    filterHandler.AddExcludeHandler(
                        new SimpleExcludeIds<long>(tableSelector.GetColumnForKey("real_type"), filter.Exclude.FileTypeIds.ToList(), true));
                }
            }

            return filterHandler;
        }
    }
}
