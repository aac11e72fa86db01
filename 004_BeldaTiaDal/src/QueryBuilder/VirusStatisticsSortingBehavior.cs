/*
 * Sorting for the threat statistics query, which can sort by virus name, hits or user count. A
 * secondary ascending sort by virus name is added unless the sort is already by name or by domain.
 */
using System;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    class VirusStatisticsSortingBehavior : SortingBehavior
    {
        EntityTypeTableSelector virusTableSelector;

        public VirusStatisticsSortingBehavior(ITableSelector tableSelector)
            : base(tableSelector)
        {
            CreateSortColumnsDictionary(tableSelector);
        }

        public override void CreateSortColumnsDictionary(ITableSelector tableSelector)
        {
            var entityTableFactory = new EntityTypeTableSelectorFactory();
            // Set here rather than in the constructor, so AddSort depends on this method having
            // run; the constructor calls it.
            virusTableSelector = entityTableFactory.GetTableSelectorForEntityType(EntityType.ThreatName);
            AddSortColumnByKey(SortColumns.VirusName, virusTableSelector.NameColumnName);
            AddSortColumnByKey(SortColumns.Hits, VirusStatisticsFinisher.ResultColumnHits);
            AddSortColumnByKey(SortColumns.UserCount, VirusStatisticsFinisher.ResultColumnUserCount);
        }

        public override void AddSort(Select select, SortInfo sortInfo)
        {
            base.AddSort(select, sortInfo);
            if (sortInfo.SortColumn != SortColumns.Domain && sortInfo.SortColumn != SortColumns.VirusName)
            {
                // Always ascending, whatever direction the main sort uses.
                select.OrderAsc(new String[] { virusTableSelector.NameColumnName });
            }
        }
    }
}
