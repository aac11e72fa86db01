/*
 * Maps each SortColumns key to the column or expression that the combined result query orders by.
 * Most names come from the finishers' result-column constants, so a sort refers to the same
 * columns those finishers add to the outer select. The name column is supplied by the caller. The
 * id column is read from the selector passed to CreateSortColumnsDictionary.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    internal class CombinedEntitiesStatisticsSorting : SortingBehavior
    {
        string nameColumn, policyTypeColumnName;
        public CombinedEntitiesStatisticsSorting(ITableSelector tableSelector, string nameColumn, string policyTypeColumnName)
            : base(tableSelector)
        {
            this.nameColumn = nameColumn;
            this.policyTypeColumnName = policyTypeColumnName;
        }

        public override void CreateSortColumnsDictionary(ITableSelector tableSelector)
        {
            AddSortColumnByKey(SortColumns.Common, nameColumn);
            // Total sorts by the sum of download and upload, written as an arithmetic expression
            // rather than a single column. For example, download 300 and upload 200 sort as 500.
            AddSortColumnByKey(SortColumns.Total, string.Format("{0} + {1}",
                BandwidthFinisher.resultDownloadColumnName, BandwidthFinisher.resultUploadColumnName));
            AddSortColumnByKey(SortColumns.BlockedHits, BlockedActionFinisher.resultColumnNameBlockedHits);
            AddSortColumnByKey(SortColumns.BandwidthDownload, BandwidthFinisher.resultDownloadColumnName);
            AddSortColumnByKey(SortColumns.BandwidthUpload, BandwidthFinisher.resultUploadColumnName);
            AddSortColumnByKey(SortColumns.BlockedPolicyNames, BlockedPolicyTypeFinisher.resultFilterColumnName);
            AddSortColumnByKey(SortColumns.Hits, ActivityFinisher.ResultHitsColumn);
            // Read from the argument rather than from the base's selector, so the caller decides
            // which id column the ID key resolves to.
            AddSortColumnByKey(SortColumns.ID, tableSelector.GetTableIdColumnName());
            AddSortColumnByKey(SortColumns.PoliciesCount, BlockedActionFinisher.resultColumnPoliciesCount);
            AddSortColumnByKey(SortColumns.PolicyName, EntityTableColumnSelector.policyNameColumn);
            AddSortColumnByKey(SortColumns.SelectedActions, DbNames.ResultColumnAction);
            AddSortColumnByKey(SortColumns.SelectedBlocked, BlockedActionFinisher.resultColumnNameBlocked);
            AddSortColumnByKey(SortColumns.SelectedLimited, BlockedActionFinisher.resultColumnNameLimited);
            AddSortColumnByKey(SortColumns.SelectedWarned, BlockedActionFinisher.resultColumnNameWarned);
            AddSortColumnByKey(SortColumns.SelectedUsersCount, BlockedPolicyTypeFinisher.resultUserCountColumnName);
            AddSortColumnByKey(SortColumns.SurfTime, DailySurfTimeCalculatorFinisher.selectedSurfTimeColumnName);
            AddSortColumnByKey(SortColumns.SelectedInfected, SecurityFinisher.resultInfectedColumnName); 
            AddSortColumnByKey(SortColumns.SelectedMalicious, SecurityFinisher.resultMaliciousColumnName);
        }
    }
}
