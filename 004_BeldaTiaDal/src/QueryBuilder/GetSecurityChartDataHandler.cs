/*
 * Builds the security chart query on top of GetChartDataHandler, always counting requests. The
 * chart's time scale chooses both the behavior factory and the finisher: detailed ones for
 * Detailed, precalculated or default ones for every other scale. PrepareGetChartData takes the
 * select from the inherited calculator and lets the finisher add its constraints and columns for
 * the stored policy type. It then writes the result into the command.
 */
using System.Data.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    class GetSecurityChartDataHandler : GetChartDataHandler
    {
        private BasicPolicyType basicPolicyType;

        public GetSecurityChartDataHandler(DbProviderBase provider, DataFilter filter, TimeScaleType chartType, BasicPolicyType basicPolicyType)
            : base(provider, filter, Metric.RequestsCount, chartType)
        {
            this.basicPolicyType = basicPolicyType;
        }

        protected override IBehaviorFactory GetBehaviorFactory(TimeScaleType chartType)
        {
            if (chartType == TimeScaleType.Detailed)
            {
                return new DetailedBehaviorFactory();
            }
            else
            {
                return new PrecalculatedBehaviorFactory(false, true);
            }
        }

        public AbstractSecurityChartFinisher GetFinisher(TimeScaleType chartType)
        {
            if (chartType == TimeScaleType.Detailed)
            {
                return new DetailedSecurityChartFinisher(basicPolicyType);
            }
            else
            {
                return new DefaultSecurityChartFinisher(basicPolicyType);
            }
        }

        public override void PrepareGetChartData(DbCommand command)
        {
            var select = this.activitySelectCalculator.ComputeSelect(command);
            var finisher = GetFinisher(this.chartType);
            // Constraints go in before the selected columns, and both use the inherited table
            // selector.
            finisher.AddConstraintsToSelect(select, this.tableSelector);
            finisher.AddSelectedColumnToSelect(select, this.tableSelector);
            select.PrepareCommand(command);
        }
    }
}
