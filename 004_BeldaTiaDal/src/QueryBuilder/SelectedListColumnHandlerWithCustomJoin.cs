/*
 * Column handler that adds several columns, optionally aliased, then applies a pluggable joining
 * behavior, and sorts on one designated column. The join comes from an IJoiningBehavior supplied
 * by the caller rather than from fixed table and column names. GetName returns the sorting column,
 * while grouping, alias and sort priority are not supported and throw.
 */
using BeldaTia.Common.Data;
using BeldaTia.Dal;
using System.Collections.Generic;

namespace BeldaTia.Dal.QueryBuilder {
	internal class SelectedListColumnHandlerWithCustomJoin : ISelectedColumnHandler, ISortableColumn {
        List<string> columnNameList;
        List<string> aliasList;
        IJoiningBehavior joiningBehavior;
        /// <summary>
        /// This name is used both for ORDER BY and as the handler's name returned by GetName.
        /// </summary>
        string mainSortingColumn;

        public SelectedListColumnHandlerWithCustomJoin(List<string> columnNameList, IJoiningBehavior joiningBehavior, string mainSortingColumn) {
            this.columnNameList = new List<string>(columnNameList);
            this.aliasList = new List<string>();
            this.joiningBehavior = joiningBehavior;
            this.mainSortingColumn = mainSortingColumn;
        }

        /// <summary>
        /// There is no size check here, so a mismatch between the lists is only detected when
        /// ComputeSelectForColumn runs.
        /// </summary>
        public SelectedListColumnHandlerWithCustomJoin(List<string> columnNameList, List<string> aliasList, IJoiningBehavior joiningBehavior, string mainSortingColumn) {
            this.columnNameList = new List<string>(columnNameList);
            this.aliasList = new List<string>(aliasList);
            this.joiningBehavior = joiningBehavior;
            this.mainSortingColumn = mainSortingColumn;
        }

        private void ValidateLists(List<string> nameList, List<string> aliasList) {
            if (aliasList.Count != 0 && aliasList.Count != nameList.Count) {
                throw new System.ArgumentException("unable to create a list column handler if the name list has a different size than the alias list");
            }
        }

        public void ComputeSelectForColumn(Select select) {
            // Validation happens each time the select is built, and throws ArgumentException if
            // aliases exist but their count differs from the column count.
            ValidateLists(columnNameList, aliasList);
            bool hasAlias = aliasList.Count != 0;
            for (int i = 0; i < columnNameList.Count; ++i) {
                if (hasAlias) {
                    select.AddColumn(columnNameList[i], aliasList[i]);
                } else {
                    select.AddColumn(columnNameList[i]);
                }
            }
            // A null behavior adds the columns with no join.
            if (joiningBehavior != null) {
                joiningBehavior.AddJoin(select);
            }
        }

        #region ISelectedColumnHandler implementation
        public void GroupBy(Select select) {
            throw new System.NotSupportedException();
        }

        public string GetName() {
            return mainSortingColumn;
        }

        public string GetAlias() {
            throw new System.NotSupportedException();
        }
        #endregion

        #region ISortableColumn
        public int GetSortPriority() {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Only Desc sorts descending; Asc and None both sort ascending. The joining behavior is
        /// applied here as well, as in ComputeSelectForColumn.
        /// </summary>
        public void AddSort(Select select, SortOrder order) {
            if (order == SortOrder.Desc) {
                select.OrderDesc(mainSortingColumn);
            } else {
                select.OrderAsc(mainSortingColumn);
            }
            if (joiningBehavior != null) {
                joiningBehavior.AddJoin(select);
            }
        }

        /// <summary>
        /// Defaults to SortOrder.None, which ends up ascending.
        /// </summary>
        public void AddSort(Select select) {
            AddSort(select, SortOrder.None);
        }
        #endregion
	}
}
