/*
 * Merges several date-keyed chart series into one row per date that holds a value for each result
 * type, and returns the rows in ascending date order. ValidateResultsDates adds empty rows for
 * missing dates, and ValidateResultsType fills missing types with 0. Calling ValidateResultsType
 * after ValidateResultsDates therefore also fills the rows that were added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal
{
	internal class TrendsBuilder
    {
        private Dictionary<DateTime, WebInsightsTrendData> trends;

        public TrendsBuilder()
        {
            trends = new Dictionary<DateTime, WebInsightsTrendData>();
        }

        public void AddTrend(WebInsightsResultType type, IEnumerable<ChartData> data)
        {
            foreach (var item in data)
            {
                if (!trends.ContainsKey(item.Key))
                {
                    trends[item.Key] = new WebInsightsTrendData
                    {
                        Key = item.Key,
                        Value = new Dictionary<WebInsightsResultType, long>()
                    };
                }

                // A second series of the same type for the same date overwrites the earlier value
                // instead of adding to it.
                trends[item.Key].Value[type] = item.Value;
            }
        }

        public void ValidateResultsDates(List<DateTime> expectedDates)
        {
            foreach (var expectedDate in expectedDates)
            {
                if (!trends.ContainsKey(expectedDate))
                {
                    trends.Add(expectedDate, new WebInsightsTrendData
                    {
                        Key = expectedDate,
                        Value = new Dictionary<WebInsightsResultType, long>(),
                    });
                }
            }
        }

        public void ValidateResultsType(List<WebInsightsResultType> acceptedTypes)
        {
            foreach (var item in trends.Values)
            {
                // Only rows holding fewer types than the accepted list are filled; a row with as
                // many types or more is left unchanged.
                if (item.Value.Count < acceptedTypes.Count)
                {
                    foreach (var acceptedType in acceptedTypes)
                    {
                        if (!item.Value.ContainsKey(acceptedType))
                        {
                            item.Value[acceptedType] = 0;
                        }
                    }
                }
            }
        }

        public IEnumerable<WebInsightsTrendData> GetTrends()
        {
            return trends.Values.OrderBy(data => data.Key);
        } 
    }
}
