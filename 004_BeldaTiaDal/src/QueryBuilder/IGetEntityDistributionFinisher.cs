/*
 * Internal contract supplying a name column, plus joins and selected-column handlers built from a
 * table selector.
 */
using System.Collections.Generic;

namespace BeldaTia.Dal.QueryBuilder
{
    internal interface IGetEntityDistributionFinisher
    {
        string GetNameColumn();

        List<Join> GetJoins(ITableSelector tableSelector);

        List<ISelectedColumnHandler> GetColumns(ITableSelector tableSelector);
    }
}
