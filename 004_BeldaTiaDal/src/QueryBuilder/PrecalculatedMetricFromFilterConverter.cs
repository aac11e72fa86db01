namespace BeldaTia.Dal.QueryBuilder
{
    using Common.Data;
    using System;

    /// <summary>
    /// Represnts a converter class, to convert a <see cref="DataFilter"/> to a <see cref="Metric"/> enum.
    /// </summary>
    internal class PrecalculatedMetricFromFilterConverter : IMetricFromFilterConverter
    {
        #region IMetricFromFilterConverter Members

        public Metric GetMetricFromFilter(DataFilter filter)
        {
            // A null Include, or an action other than Block or ClientReset, also falls back to
            // BlocksCount below.
            if (filter.Include != null && filter.Include.Action == ActionType.Block)
                return Metric.BlocksCount;

            if (filter.Include != null && filter.Include.Action == ActionType.ClientReset)
                return Metric.ClientResetsCount;

            return Metric.BlocksCount;
        }

        #endregion
    }
}
