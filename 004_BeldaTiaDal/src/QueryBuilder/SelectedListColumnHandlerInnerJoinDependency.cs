/*
 * Column handler for several columns at once, each optionally aliased and grouped, plus one inner
 * join shared by all of them. Aliases are used either for every column or for none, which
 * ValidateLists checks. The handler offers no single name or alias and no priority sort, and those
 * calls throw.
 */
using BeldaTia.Common.Data;
using BeldaTia.Dal;
using System.Collections.Generic;

namespace BeldaTia.Dal.QueryBuilder {
	internal class SelectedListColumnHandlerInnerJoinDependency : ISelectedColumnHandler, ISortableColumn {
		List<string> selectedColumnList;
		List<string> aliasColumnList;
        string joiningTableName;
        string joiningColumnId;
        string joinedColumnId;
        bool shouldGroupBy;

        public SelectedListColumnHandlerInnerJoinDependency(List<string> selectedColumnList, string joiningTableName, string joiningColumnId, string joinedColumnId, bool shouldGroupBy = false) {
            // The list constructor copies the list, so later changes to the caller's lists do not
            // reach the handler.
            this.selectedColumnList = new List<string>(selectedColumnList);
            this.aliasColumnList = new List<string>();
            this.joiningTableName = joiningTableName;
            this.joiningColumnId = joiningColumnId;
            this.joinedColumnId = joinedColumnId;
            this.shouldGroupBy = shouldGroupBy;
        }

        public SelectedListColumnHandlerInnerJoinDependency(List<string> selectedColumnList, List<string> aliasColumnList, string joiningTableName, string joiningColumnId, string joinedColumnId, bool shouldGroupBy = false) {
            // Validation runs before copying, so a mismatched pair never produces an instance; the
            // first constructor has no check because its alias list starts empty.
            ValidateLists(selectedColumnList, aliasColumnList);
            this.selectedColumnList = new List<string>(selectedColumnList);
            this.aliasColumnList = new List<string>(aliasColumnList);
            this.joiningTableName = joiningTableName;
            this.joinedColumnId = joinedColumnId;
            this.joiningColumnId = joiningColumnId;
            this.shouldGroupBy = shouldGroupBy;
        }

        private void ValidateLists(List<string> nameList, List<string> aliasList) {
            // An empty alias list means no aliases; otherwise the sizes must match. Example: three
            // names with two aliases throws, while three names with zero aliases passes.
            if (aliasList.Count != 0 && aliasList.Count != nameList.Count) {
                throw new System.ArgumentException("unable to create a list column handler if the name list has a different size than the alias list");
            }
        }

        public void ComputeSelectForColumn(Select select) {
            bool hasAlias = aliasColumnList.Count != 0;
            for (int i = 0; i < selectedColumnList.Count; ++i) {
                string columnName = string.Empty;
                // Without aliases the raw name is grouped on; with aliases the alias is used, so
                // GROUP BY refers to the name the column was selected under.
                if (!hasAlias) {
                    select.AddColumn(selectedColumnList[i]);
                    columnName = selectedColumnList[i];
                } else {
                    select.AddColumn(selectedColumnList[i], aliasColumnList[i]);
                    columnName = aliasColumnList[i];
                }
                if (shouldGroupBy) {
                    select.GroupBy(columnName);
                }
            }
            // The join is added once, after all the columns, however many columns the list holds.
            select.InnerJoin(joiningTableName, joiningColumnId, joinedColumnId);
        }

        #region ISelectedColumnHandler implementation
        public string GetName() {
            throw new System.NotSupportedException();
        }

        public string GetAlias() {
            throw new System.NotSupportedException();
        }

        public void GroupBy(Select select) {
            foreach (string s in selectedColumnList) {
                select.GroupBy(s);
            }
        }
        #endregion

        #region ISortableColumn
        /// <summary>
        /// Neither priority nor sorting is available for a list handler: both methods throw
        /// ArgumentException, and the one-argument AddSort throws too because it delegates here.
        /// </summary>
        public int GetSortPriority() {
            throw new System.ArgumentException("unable to use priority sort for multiple columns at once");
        }

        public void AddSort(Select select, SortOrder order) {
            throw new System.ArgumentException("unable to use priority sort for multiple columns at once");
        }

        public void AddSort(Select select) {
            AddSort(select, SortOrder.None);
        }
        #endregion
	}
}
