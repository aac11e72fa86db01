/*
 * Sorting for the surf-time result, using the outer query's columns instead of the detailed
 * activity columns. Its map holds only domain, start time, download, upload, user and surf time.
 * After the requested column, AddSortToSelect adds user, domain and start time as further keys,
 * skipping whichever one was already used, then every category column. All keys use the requested
 * direction.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    class SurfTimeSortingBehavior : DetailedSortingBehavior
    {   
        SurfTimeActivitySurfTimeFinisher surfTimeFinisher;

        public SurfTimeSortingBehavior(ITableSelector tableSelector, SurfTimeActivitySurfTimeFinisher surfTimeFinisher) 
            : base(tableSelector)
        {
            this.surfTimeFinisher = surfTimeFinisher;
            // Called after surfTimeFinisher is assigned, because the override reads it; the base
            // constructor only creates the empty map.
            CreateSortColumnsDictionary(tableSelector);
        }

        public override void CreateSortColumnsDictionary(ITableSelector tableSelector)
        {
            sortableColumnsDictionary.Add(SortColumns.Domain, surfTimeFinisher.GetDomainColumnSelector());
            sortableColumnsDictionary.Add(SortColumns.StartTime, surfTimeFinisher.GetStartTimeColumnSelector());
            sortableColumnsDictionary.Add(SortColumns.Download, new SelectedColumnHandler(tableSelector.GetDownloadColumnName(), false));
            sortableColumnsDictionary.Add(SortColumns.Upload, new SelectedColumnHandler(tableSelector.GetUploadColumnName(), false));
            sortableColumnsDictionary.Add(SortColumns.SpecificUserName, surfTimeFinisher.GetUserColumnSelector());
            sortableColumnsDictionary.Add(SortColumns.SurfTime, surfTimeFinisher.GetSurfTimeColumnSelector());
        }

        /// <summary>
        /// Example: sorting by SurfTime descending adds surf time, then user, domain, start time
        /// and the category columns, each descending. Sorting by Domain skips the second domain
        /// key.
        /// </summary>
        public override void AddSortToSelect(Select select, SortInfo sortInfo)
        {
            base.AddSortToSelect(select, sortInfo);

            if (sortInfo.SortColumn != SortColumns.SpecificUserName)
            {
                surfTimeFinisher.GetUserColumnSelector().AddSort(select, sortInfo.SortDirection);
            }

            if (sortInfo.SortColumn != SortColumns.Domain)
            {
                surfTimeFinisher.GetDomainColumnSelector().AddSort(select, sortInfo.SortDirection);
            }

            if (sortInfo.SortColumn != SortColumns.StartTime)
            {
                surfTimeFinisher.GetStartTimeColumnSelector().AddSort(select, sortInfo.SortDirection);
            }

            foreach (var categoryColumn in surfTimeFinisher.GetCategoriesColumnSelectors())
            {
                categoryColumn.AddSort(select, sortInfo.SortDirection);
            }
        }
    }
}
