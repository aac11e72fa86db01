/*
 * Computes web-activity dashboard figures from the data layer: single values for the open period,
 * averages over completed periods, trend series, top users by bandwidth or security, and top users
 * in unproductive categories. Each public method picks a date range from the injected time
 * provider and the view type, builds DataFilter objects (mostly blocked actions limited to the
 * given user ids) and calls data-layer sums, counts, chart queries or entity statistics. Results
 * are split into a total plus two sub-values or series, such as applications/infected and
 * websites/malicious. The unproductive category names are read once in the constructor and
 * resolved to category entities on each query.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Dal
{
    /// <summary>
    /// MEF exports this class as IWebInsights with a shared creation policy, so a container hands
    /// the same instance to every importer. The fields are written only in the constructor.
    /// </summary>
    [Export(typeof(IWebInsights))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class WebInsightsEngine : IWebInsights
    {
        private IDataLayer dataLayer;
        /// <summary>
        /// Names of the categories under the classifier's category type with ID 4.
        /// GetUnproductiveCategories turns these names into category entities.
        /// </summary>
        private List<string> productivityLossCategories;
        private ITime timeProvider;

        /// <summary>
        /// MEF supplies all three dependencies. The classifier is used only during construction and
        /// is not kept.
        /// </summary>
        [ImportingConstructor]
        public WebInsightsEngine(IDataLayer dataLayer, ICategoryClassifier categoryClassifier,ITime timeProvider)
        {
            this.dataLayer = dataLayer;
            this.timeProvider = timeProvider;
            // If no category type has ID 4, First throws InvalidOperationException and the part
            // cannot be created.
            InitializeUnproductiveCategories(categoryClassifier);
        }

        /// <summary>
        /// Returns the value for the period still in progress, from GetCurrentDateRange. Year view
        /// counts from the start of this month, month view from the start of this week, and week
        /// and day views cover today. CalculateValue then picks the computation by metric.
        /// </summary>
        public WebInsigthsResult CalculateValueNugget(WebInsightsType type, WebInsightsMetric metric, IList<long> userIds)
        {
            DateRange range = GetCurrentDateRange(type);
            return CalculateValue(type, metric, range, userIds);
        }

        /// <summary>
        /// Averages the metric over completed periods only. The total over the range is divided by
        /// the period count from GetItemsCount, and the division is integer, so 1000 over 3 periods
        /// gives 333. A count of 0 returns 0 before any data is read, which avoids division by
        /// zero.
        /// </summary>
        public long CalculateAverage(WebInsightsType type, WebInsightsMetric metric, IList<long> userIds)
        {
            int count = GetItemsCount(type);
            if (count == 0)
            {
               return 0;
            }
            // accountCurrent false moves the reference back to the start of the current month,
            // week or day, so the open period is not part of the total.
            DateRange range=GetTypeDateRange(type, false);
            long value = 0;
            if (type == WebInsightsType.DayView)
            {
                // For day view, CalculateValue would give only the current hour, so the total of
                // the earlier hours is taken instead and divided by the hours elapsed today.
                value = GetHourAverage(metric, range, userIds);
            }
            else
            {
                value = CalculateValue(type, metric, range, userIds).Total;
            }
            return value/count;
        }

        public IEnumerable<WebInsightsTrendData> GetTrends(WebInsightsType type, WebInsightsMetric metric, IList<long> userIds)
        {
            // Throws ArgumentOutOfRangeException for any metric other than Bandwith, BlockedHits
            // or Hits, before any range or data is read.
            ValidateGetTrends(metric);
            // Unlike CalculateAverage, the range includes the current period and starts no earlier
            // than the first day with data.
            DateRange range = GetDateRange(type);
            if (metric==WebInsightsMetric.Bandwith)
            {
                return GetBandwidthTrends(type, range, userIds);
            }
            if (metric == WebInsightsMetric.BlockedHits)
            {
                return GetBlockedTrends(type, range, userIds);
            }
            if (metric == WebInsightsMetric.Hits)
            {
                // Hits are reported as productivity trends: all, mature and infected hit series.
                return GetProductivityTrends(type, range, userIds);
            }
            return null;
        }

        /// <summary>
        /// Returns up to count users for bandwidth or blocked-hits security ranking. The range
        /// includes the current period. Both helpers are iterators, so the data layer is queried
        /// only when the result is enumerated.
        /// </summary>
        public IEnumerable<TopUserResultData> GetTopUsers(WebInsightsType type, WebInsightsMetric metric, int count, IList<long> userIds)
        {
            ValidateGetTopUsers(type, metric);
            if (metric == WebInsightsMetric.Bandwith)
            {
                return GetBandwidthTopUsers(type, count, userIds);
            }
            if (metric == WebInsightsMetric.BlockedHits)
            {
                return GetSecurityTopUsers(type, count, userIds);
            }
            return null;
        }

        /// <summary>
        /// First fetches the top count users by total hits, limited to blocked actions on mature
        /// data in the unproductive categories. Then, for each of those users, it runs a second
        /// query for that user's per-category hits. Every unproductive category gets an entry for
        /// every user, with 0 where the user has none. Finally, categories that are 0 for all users
        /// are removed.
        /// </summary>
        public IEnumerable<UnproductiveUserResultData> GetTopUnproductiveUsers(WebInsightsType type, int count, IList<long> userIds)
        {
            var result = new List<UnproductiveUserResultData>();
            // Resolved on each call from the stored names, with the Mature data type.
            List<EntityInfo> unproductiveCategories = GetUnproductiveCategories();

            DataFilter filter = new DataFilter()
            {
                DateRange = GetTypeDateRange(type,true),
                DataType = DataType.Mature,
                Include = new BasicDataFilter()
                {
                    Action = ActionType.Blocked,
                    CategoryIds = unproductiveCategories.Select(e => e.Id).ToList(),
                    UserIds = userIds
                }
            };

            PageInfo page = new PageInfo()
            {
                StartRecord = 1,
                RecordCount = count
            };

            SortInfo sort = new SortInfo()
            {
                SortColumn = SortColumns.TotalHits,
                SortDirection = SortOrder.Descending
            };
            // Users come back sorted by total hits, highest first, and the page is limited to the
            // requested count.
            IEnumerable<EntityData> users = dataLayer.GetEntitiesStatistics(EntityType.User, StatisticInfo.entity, filter, page, sort);

            // A single page with int.MaxValue records, so a user's category breakdown is not cut
            // short.
            var usersPage = new PageInfo()
            {
                StartRecord = 0,
                RecordCount = int.MaxValue
            };

            var catSort = new SortInfo()
            {
                SortColumn = SortColumns.Name,
                SortDirection = SortOrder.Ascending
            };

            foreach (var u in users)
            {
                UnproductiveUserResultData ures = new UnproductiveUserResultData()
                {
                    ID = u.Data.Id,
                    Username = u.Data.Name,
                    TotalValue = u.Activity.HitsCount,
                    Categories = new List<UnproductiveCategoryData>()
                };

                // The same filter object is reused for the per-user category query. Its user list
                // is replaced by a new list holding only this user, so the caller's userIds list
                // itself is not changed.
                filter.Include.UserIds = new List<long>() { u.Data.Id };

                var categories = dataLayer.GetEntitiesStatistics(EntityType.Category, StatisticInfo.entity, filter, usersPage, catSort);
                Dictionary<long, EntityData> userCategories = new Dictionary<long, EntityData>();
                foreach (var uc in categories)
                {
                    // Dictionary.Add throws if the data layer returns the same category ID twice
                    // for one user.
                    userCategories.Add(uc.Data.Id, uc);
                }

                // Looping over the unproductive categories, not over the returned ones, gives each
                // user the same categories in the same order. A missing category counts as 0.
                foreach (var cat in unproductiveCategories)
                {
                    long value = 0;
                    if (userCategories.ContainsKey(cat.Id))
                        value = userCategories[cat.Id].Activity.HitsCount;
                    UnproductiveCategoryData catData = new UnproductiveCategoryData()
                    {
                        ID = cat.Id,
                        Name = cat.Name,
                        Value = value
                    };
                    ures.Categories.Add(catData);
                }
                result.Add(ures);
            }
            // Only categories with a nonzero value for at least one user are kept in the final
            // lists.
            RemoveEmptyCatgoryValueIfNoUser(result, unproductiveCategories.Select(c=>c.Id)); //There's a default of 0
            return result;
        }

        //Because ExtGrid stores need to know data model when initial data is loaded
        public void RemoveEmptyCatgoryValueIfNoUser(IEnumerable<UnproductiveUserResultData> list, IEnumerable<long> catIds)
        {
            // For each category ID, checks whether any user has a nonzero value for it. If none
            // does, that category is dropped from every user's list. For example, with categories
            // 5 and 7, user A (5:3, 7:0) and user B (5:0, 7:0), category 7 is removed from both
            // users and category 5 stays. An empty user list yields no true entries, and then
            // there is no user to change.
            foreach (var catId in catIds)
            {
                // Yields one boolean per user/category pair, true only when the pair is this catId
                // with a nonzero value.
                var nonZero = (from us in list
                         from c in us.Categories
                         select c.Value != 0 && c.ID == catId);

                if (!nonZero.Any(r => r))
                {
                    foreach (var user in list)
                    {
                        // Each user's list is replaced by a new filtered list rather than changed
                        // in place.
                        user.Categories = user.Categories.Where(cat => cat.ID != catId).ToList();
                    }
                }
            }
            
        }

        /// <summary>
        /// Builds week-view trends for last week or for this week so far. Blocked hits go to the
        /// security trends, split into infected applications and malicious websites. Surf time goes
        /// to the surf-time series. Unsupported metrics throw first.
        /// </summary>
        public IEnumerable<WebInsightsTrendData> GetWeekReport(WebInsightsMetric metric, WeekReportType weekType, IList<long> userIds)
        {
            ValidateGetWeekReport(metric);
            DateRange range = GetWeekRange(weekType);

            if (metric == WebInsightsMetric.Bandwith)
            {
                return GetBandwidthTrends(WebInsightsType.WeekView, range, userIds);
            }
            if (metric == WebInsightsMetric.BlockedHits)
            {
                return GetSecurityTrends(WebInsightsType.WeekView, range, userIds);
            }
            if (metric == WebInsightsMetric.SurfTime)
            {
                return GetProductivitySurfTrends(WebInsightsType.WeekView, range, userIds);
            }
            return null;
        }

        /// <summary>
        /// Returns the type range, including the current period, with its start moved forward to
        /// the first day with data when data begins later. The result is the later of the two
        /// starts. DateTime.MinValue from the data layer means no data, and then the range start is
        /// kept.
        /// </summary>
        public DateRange GetDateRange(WebInsightsType type)
        {
            DateRange range=GetTypeDateRange(type, true);
            DateTime firstRecord = dataLayer.GetFirstDayWithData();
            DateTime start=firstRecord;
            if (firstRecord == DateTime.MinValue || range.Start  > firstRecord)
            {
                start = range.Start;
            }
            return new DateRange()
            {
                Start = start,
                End = range.End
            };
        }

        /// <summary>
        /// With accountCurrent false, the reference moves back to the start of the current month,
        /// week or day, so only completed periods are covered. Year and month views run 1 s short
        /// of the reference so the open period is excluded. Day view spans 24 h starting at the
        /// midnight of the reference day.
        /// </summary>
        private DateRange GetTypeDateRange(WebInsightsType type,bool accountCurrent)
        {
            // This is the current time from the injected provider, not the system clock.
            DateTime refDate = timeProvider.GetCurrentTime();
            if (!accountCurrent)
            {
                refDate = GetAdjustedDate(type, refDate);
            }

            switch (type)
            {
                case WebInsightsType.YearView:
                    // Twelve months back from the reference.
                    return new DateRange()
                    {
                        Start = refDate.AddYears(-1),
                        End = refDate.Subtract(new TimeSpan(0,0,1)) //The only way to count whole month
                    };
                case WebInsightsType.MonthView:
                    return new DateRange()
                    {
                        Start = refDate.AddDays(-84), //84=12*7
                        End = refDate.Subtract(new TimeSpan(0, 0, 1))
                    };
                case WebInsightsType.WeekView:
                    // Seven days back. With accountCurrent false the reference is today's start,
                    // so the range covers the seven previous whole days up to one second before
                    // it.
                    return new DateRange()
                    {
                        Start = refDate.AddDays(-7),
                        End = refDate.Subtract(new TimeSpan(0, 0, 1))
                    };
                case WebInsightsType.DayView:
                    // GetStartOfDay is applied whether or not the reference was adjusted, so day
                    // view always covers today from its start through the next 24 hours.
                    return new DateRange()
                    {
                        Start = WebInsightsUtils.GetStartOfDay(refDate),
                        End = WebInsightsUtils.GetStartOfDay(refDate).AddDays(1)
                    };
                default:
                    // Any other view type gives a null range.
                    return null;
            }
        }

        /// <summary>
        /// Range of the period in progress. Year and month views end at the current time. Week and
        /// day views both cover all of today, ending at the start of the next day rather than now.
        /// </summary>
        private DateRange GetCurrentDateRange(WebInsightsType type)
        {
            DateTime refDate = timeProvider.GetCurrentTime();

            switch (type)
            {
                case WebInsightsType.YearView:
                    return new DateRange()
                    {
                        Start = WebInsightsUtils.GetFirstDayInMonth(refDate),
                        End = refDate
                    };
                case WebInsightsType.MonthView:
                    return new DateRange()
                    {
                        Start = WebInsightsUtils.GetFirstDayInWeek(refDate),
                        End = refDate
                    };
                case WebInsightsType.WeekView:
                case WebInsightsType.DayView:
                    return new DateRange()
                    {
                        Start = WebInsightsUtils.GetStartOfDay(refDate),
                        End = WebInsightsUtils.GetStartOfDay(refDate).AddDays(1)
                    };
                default:
                    return null;
            }
        }

        /// <summary>
        /// LastWeek runs from seven days before this week's start to one minute before it.
        /// ThisWeek, and any other value through the default branch, runs from this week's start to
        /// now.
        /// </summary>
        private DateRange GetWeekRange(WeekReportType weekType)
        {
            DateTime refDate = timeProvider.GetCurrentTime();
            DateTime firstDayThisWeek = WebInsightsUtils.GetFirstDayInWeek(refDate);

            switch (weekType)
            {
                case WeekReportType.LastWeek:
                    return new DateRange()
                    {
                        Start = firstDayThisWeek.AddDays(-7),
                        End = firstDayThisWeek.AddMinutes(-1)
                    };
                case WeekReportType.ThisWeek:
                default:
                        return new DateRange()
                        {
                            Start = firstDayThisWeek,
                            End = refDate
                        };
            }
        }

        /// <summary>
        /// SecurityIssues and SurfTime have their own computations. Every other metric goes through
        /// WebInsightsUtils.ConvertMetric in GetMetricValue.
        /// </summary>
        private WebInsigthsResult CalculateValue(WebInsightsType type, WebInsightsMetric metric, DateRange range,
            IList<long> userIds)
        {
            if (metric == WebInsightsMetric.SecurityIssues)
            {
                return GetSecurityValue(type, range, userIds);
            }
            if (metric == WebInsightsMetric.SurfTime)
            {
                return GetSurfTimeValue(type, range, userIds);
            }
            return GetMetricValue(type, metric, range, userIds);
        }

        /// <summary>
        /// Builds three filters with the same range, blocked action and users, which differ only in
        /// DataType. All feeds Total, Infected feeds ApplicationsOrInfected, and Mature feeds
        /// WebsitesOrMalicious.
        /// </summary>
        private WebInsigthsResult GetMetricValue(WebInsightsType type, WebInsightsMetric metric, DateRange range, IList<long> userIds)
        {
            var filter = new DataFilter()
            {
                DataType=DataType.All,
                DateRange = range,
            };
            filter.Include = new BasicDataFilter()
            {
                Action = ActionType.Blocked,
                UserIds = userIds
            };
            var filter1 = new DataFilter()
            {
                DataType = DataType.Infected,
                DateRange = range,
            };
            filter1.Include = new BasicDataFilter()
            {
                Action = ActionType.Blocked,
                UserIds = userIds
            };
            var filter2 = new DataFilter()
            {
                DataType = DataType.Mature,
                DateRange = range,
            };
            filter2.Include = new BasicDataFilter()
            {
                Action = ActionType.Blocked,
                UserIds = userIds
            };
            var dataLayerMetric = WebInsightsUtils.ConvertMetric(metric);
            
            var result = new WebInsigthsResult();

            // Day view reads the hourly chart and keeps only the value for the current rounded
            // hour, not a sum over the range. Other views sum the whole range.
            if (type == WebInsightsType.DayView)
            {
                //get the total value
                DateTime hour = WebInsightsUtils.GetHourRounded(timeProvider.GetCurrentTime());

                result.Total = WebInsightsUtils.GetCurrentHourValue(
                    dataLayer.GetChartData(dataLayerMetric, filter, TimeScaleType.Hour, false), hour);
                result.ApplicationsOrInfected = WebInsightsUtils.GetCurrentHourValue(
               dataLayer.GetChartData(dataLayerMetric, filter1, TimeScaleType.Hour, false), hour);
                result.WebsitesOrMalicious = WebInsightsUtils.GetCurrentHourValue(
                    dataLayer.GetChartData(dataLayerMetric, filter2, TimeScaleType.Hour, false), hour);
            }
            else
            {
                result.Total = dataLayer.CalculateSum(dataLayerMetric, filter);
                result.ApplicationsOrInfected = dataLayer.CalculateSum(dataLayerMetric, filter1);
                result.WebsitesOrMalicious = dataLayer.CalculateSum(dataLayerMetric, filter2);
            }

            return result;
        }

        /// <summary>
        /// Counts blocked security events of the Application and Website types over one filter.
        /// Total is their sum, so with 4 application and 6 website events Total is 10.
        /// </summary>
        private WebInsigthsResult GetSecurityValue(WebInsightsType type, DateRange range, IList<long> userIds)
        {
            var filter = new DataFilter()
            {
                DataType = DataType.All,
                DateRange = range,
            };
            filter.Include = new BasicDataFilter()
            {
                Action = ActionType.Blocked,
                UserIds = userIds
            };
            

            long av = 0;
            long mw = 0;
            // As in GetMetricValue, day view takes only the current hour's entry from the hourly
            // security charts.
            if (type == WebInsightsType.DayView)
            {
                var hour = WebInsightsUtils.GetHourRounded(timeProvider.GetCurrentTime());
                av = WebInsightsUtils.GetCurrentHourValue(
                   dataLayer.GetSecurityChartData(filter, SecurityType.Application, TimeScaleType.Hour), hour);
                mw = WebInsightsUtils.GetCurrentHourValue(
                dataLayer.GetSecurityChartData(filter, SecurityType.Website, TimeScaleType.Hour), hour);
            }
            else
            {
                av = dataLayer.CalculateSecurityCount(SecurityType.Application, filter);
                mw = dataLayer.CalculateSecurityCount(SecurityType.Website, filter);
            }

            return new WebInsigthsResult()
            {
                Total = av + mw,
                ApplicationsOrInfected = av,
                WebsitesOrMalicious = mw
            };
        }

        /// <summary>
        /// Surf time has no split, so the whole value goes into WebsitesOrMalicious and
        /// ApplicationsOrInfected is 0.
        /// </summary>
        private WebInsigthsResult GetSurfTimeValue(WebInsightsType type, DateRange range, IList<long> userIds)
        {
            var filter = new DataFilter()
            {
                DataType = DataType.All,
                DateRange = range,
            };
            // ActionType.All here, unlike the blocked-only filters elsewhere, so surf time counts
            // every action.
            filter.Include = new BasicDataFilter()
            {
                Action = ActionType.All,
                UserIds = userIds
            };
            var metric = Metric.SurfTime;
            var result=new WebInsigthsResult();
            if (type == WebInsightsType.DayView)
            {
                var hour = WebInsightsUtils.GetHourRounded(timeProvider.GetCurrentTime());
                result.Total = WebInsightsUtils.GetCurrentHourValue(
                    dataLayer.GetChartData(metric, filter, TimeScaleType.Hour, false), hour);
                result.ApplicationsOrInfected = 0;
                result.WebsitesOrMalicious = result.Total;
            }
            else
            {
                // int.MaxValue records in one page, so every user's surf time is included in the
                // total.
                var page = new PageInfo()
                {
                    StartRecord = 0,
                    RecordCount = int.MaxValue
                };
                SortInfo sort = new SortInfo()
                {
                    SortColumn = SortColumns.Name,
                    SortDirection = SortOrder.None
                };
                result.Total = WebInsightsUtils.GetTotalSurfTime(dataLayer.GetEntitiesStatistics(
                  EntityType.User, StatisticInfo.entity, filter, page, sort));
                result.ApplicationsOrInfected = 0;
                result.WebsitesOrMalicious = result.Total;
            }
            return result;
        }

        /// <summary>
        /// Moves the reference back to the start of the current month for year view, the current
        /// week for month view, or the current day for week and day views. Unknown types keep the
        /// reference unchanged.
        /// </summary>
        private DateTime GetAdjustedDate(WebInsightsType type, DateTime refDate)
        {
            switch (type)
            {
                case WebInsightsType.YearView:
                    return WebInsightsUtils.GetFirstDayInMonth(refDate);
                case WebInsightsType.MonthView:
                    return WebInsightsUtils.GetFirstDayInWeek(refDate);
                case WebInsightsType.WeekView:
                case WebInsightsType.DayView:
                    return WebInsightsUtils.GetStartOfDay(refDate);
                default:
                    return refDate;
            }
        }

        /// <summary>
        /// Counts the periods that CalculateAverage divides by. The start is the later of the
        /// completed-period range start and the first day with data. The end is the range end, or
        /// the current time for day view.
        /// </summary>
        private int GetItemsCount(WebInsightsType type)
        {
            DateRange range = GetTypeDateRange(type, false);

            DateTime firstRecord = dataLayer.GetFirstDayWithData();
            DateTime start = firstRecord;
            if (firstRecord == DateTime.MinValue || range.Start > firstRecord)
            {
                start = range.Start;
            }
            DateTime end = range.End;
            if (type == WebInsightsType.DayView)
            {
                // The day-view range ends at the next midnight, so using now limits the count to
                // hours already elapsed today.
                end = timeProvider.GetCurrentTime();
            }
            return GetItemsCount(type,end-start);
        }

        /// <summary>
        /// Turns a span into a period count. Year view uses 30-day months, so a 44-day span gives
        /// ceil(45 / 30) = 2. Month view uses weeks, so a 20-day span gives ceil(21 / 7) = 3. Week
        /// view truncates days and adds 1, so a span one second short of 7 days gives 6 + 1 = 7.
        /// Day view truncates hours, so 9 h 40 m gives 9.
        /// </summary>
        private int GetItemsCount(WebInsightsType type, TimeSpan time)
        {
            switch (type)
            {
                case WebInsightsType.YearView:
                    return (int)Math.Ceiling((time.TotalDays+1) / 30);
                case WebInsightsType.MonthView:
                    return (int)Math.Ceiling((time.TotalDays+1) / 7);

                case WebInsightsType.WeekView:
                    return (int)time.TotalDays+1;
                case WebInsightsType.DayView:
                    return (int)time.TotalHours;
                default:
                    return 0;
            }
        }
        
        /// <summary>
        /// Guard used by GetTrends. Only the three metrics it handles pass, and any other throws.
        /// </summary>
        private void ValidateGetTrends(WebInsightsMetric metric)
        {
            switch (metric)
            {
                case WebInsightsMetric.Bandwith:
                case WebInsightsMetric.BlockedHits:
                case WebInsightsMetric.Hits:
                    return;
                default:
                    throw new ArgumentOutOfRangeException("Metric should be: Bandwith, BlockedHits or Hits");
            }
        }

        /// <summary>
        /// Guard used by GetWeekReport. It accepts SurfTime in place of Hits.
        /// </summary>
        private void ValidateGetWeekReport(WebInsightsMetric metric)
        {
            switch (metric)
            {
                case WebInsightsMetric.Bandwith:
                case WebInsightsMetric.BlockedHits:
                case WebInsightsMetric.SurfTime:
                    return;
                default:
                    throw new ArgumentOutOfRangeException("Metric should be: Bandwith, BlockedHits or SurfTime");
            }
        }

        /// <summary>
        /// Guard used by GetTopUsers. Only the two rankings it supports pass.
        /// </summary>
        private void ValidateGetTopUsers(WebInsightsType type, WebInsightsMetric metric)
        {
            switch (metric)
            {
                case WebInsightsMetric.Bandwith:
                case WebInsightsMetric.BlockedHits:
                    return;
                default:
                    throw new ArgumentOutOfRangeException("Metric should be: Bandwith or BlockedHits");
            }
        }

        /// <summary>
        /// Stores the names of the categories under the classifier's category type with ID 4. These
        /// names define what counts as unproductive for GetTopUnproductiveUsers.
        /// </summary>
        private void InitializeUnproductiveCategories(ICategoryClassifier categoryClassifier)
        {
            var sn = categoryClassifier.GetCategoryTypes().Where(ct => ct.ID == 4).First();

            productivityLossCategories = new List<string>();

            foreach (var cat in sn.Categories)
            {
                productivityLossCategories.Add(cat.Name);
            }
        }

        /// <summary>
        /// Resolves the stored names against the data layer with the Mature data type. The result
        /// reflects the data layer at query time, not at construction.
        /// </summary>
        private List<EntityInfo> GetUnproductiveCategories()
        {
            return dataLayer.GetEntityList(EntityType.Category, productivityLossCategories, DataType.Mature).ToList();
            
        }
        /// <summary>
        /// Chart bucket size for each view: month buckets for year view, weeks for month view, days
        /// for week view and hours for day view. Any other type falls back to days.
        /// </summary>
        private TimeScaleType GetTimeScale(WebInsightsType type)
        {
            switch (type)
            {
                case WebInsightsType.YearView:
                    return TimeScaleType.Month;
                case WebInsightsType.MonthView:
                    return TimeScaleType.Week;
                case WebInsightsType.WeekView:
                    return TimeScaleType.Day;
                case WebInsightsType.DayView:
                    return TimeScaleType.Hour;
                default:
                    return TimeScaleType.Day;
            }
        }
        /// <summary>
        /// Three chart series over one blocked-action filter: Metric.All as Total, Metric.Infected
        /// as Applications and Metric.Mature as Websites. The builder is then given the expected
        /// bucket start dates and result types before the trends are read.
        /// </summary>
        private IEnumerable<WebInsightsTrendData> GetBandwidthTrends(WebInsightsType type, DateRange range, IList<long> userIds)
        {
            var trendsData = new TrendsBuilder();

            var filter = new DataFilter()
            {
                DateRange = range,
                DataType = DataType.All,
                Include = new BasicDataFilter()
                {
                    Action = ActionType.Blocked,
                    UserIds = userIds
                }
            };

            trendsData.AddTrend(WebInsightsResultType.Total,
                dataLayer.GetChartData(Metric.All, filter, GetTimeScale(type), false));
            trendsData.AddTrend(WebInsightsResultType.Applications,
                dataLayer.GetChartData(Metric.Infected, filter, GetTimeScale(type), false));
            trendsData.AddTrend(WebInsightsResultType.Websites,
                    dataLayer.GetChartData(Metric.Mature, filter, GetTimeScale(type), false));

            trendsData.ValidateResultsDates(GetAllAdjustedDateValues(type, range));
            trendsData.ValidateResultsType(new List<WebInsightsResultType> { WebInsightsResultType.Total, WebInsightsResultType.Applications, WebInsightsResultType.Websites });
            
            return trendsData.GetTrends();
        }

        /// <summary>
        /// The single filter's DataType is set before each chart request, so the three requests are
        /// made with All, Mature and Infected in turn. Their order must match the series labels:
        /// RiskLevel, Malicious and Infected.
        /// </summary>
        private IEnumerable<WebInsightsTrendData> GetBlockedTrends(WebInsightsType type, DateRange range, IList<long> userIds)
        {
            // The user IDs are applied to this filter, so the blocked-hits trends cover only the
            // requested users.
            var trendsData = new TrendsBuilder();

            var filter = new DataFilter() { DateRange = range };

            filter.Include = new BasicDataFilter()
            {
                Action = ActionType.Blocked,
                UserIds = userIds
            };
            filter.DataType = DataType.All;
            trendsData.AddTrend(WebInsightsResultType.RiskLevel,
                dataLayer.GetChartData(Metric.BlockedHits, filter, GetTimeScale(type),false));
            filter.DataType = DataType.Mature;
            trendsData.AddTrend(WebInsightsResultType.Malicious,
                dataLayer.GetChartData(Metric.BlockedHits, filter, GetTimeScale(type), false));
            filter.DataType = DataType.Infected;
            trendsData.AddTrend(WebInsightsResultType.Infected,
                    dataLayer.GetChartData(Metric.BlockedHits, filter, GetTimeScale(type), false));

            trendsData.ValidateResultsDates(GetAllAdjustedDateValues(type, range));
            trendsData.ValidateResultsType(new List<WebInsightsResultType> { WebInsightsResultType.RiskLevel, WebInsightsResultType.Malicious, WebInsightsResultType.Infected });
            

            return trendsData.GetTrends();
        }

        /// <summary>
        /// RiskLevel is the blocked-hits chart over all data. The other two series come from the
        /// security chart for Application and Website events, over the same filter and bucket size.
        /// </summary>
        private IEnumerable<WebInsightsTrendData> GetSecurityTrends(WebInsightsType type, DateRange range, IList<long> userIds)
        {
            var trendsData = new TrendsBuilder();

            var filter = new DataFilter() { DateRange = range };

            filter.DataType = DataType.All;
            filter.Include = new BasicDataFilter()
            {
                Action = ActionType.Blocked,
                UserIds=userIds
            };
            trendsData.AddTrend(WebInsightsResultType.RiskLevel,
                dataLayer.GetChartData(Metric.BlockedHits, filter, GetTimeScale(type), false));
            trendsData.AddTrend(WebInsightsResultType.InfectedApplications,
                 dataLayer.GetSecurityChartData(filter, SecurityType.Application, GetTimeScale(type)));
            trendsData.AddTrend(WebInsightsResultType.MaliciousWebsites,
                    dataLayer.GetSecurityChartData(filter, SecurityType.Website, GetTimeScale(type)));

            trendsData.ValidateResultsDates(GetAllAdjustedDateValues(type, range));
            trendsData.ValidateResultsType(new List<WebInsightsResultType> { WebInsightsResultType.RiskLevel, WebInsightsResultType.InfectedApplications, WebInsightsResultType.MaliciousWebsites });


            return trendsData.GetTrends();
        }

        /// <summary>
        /// Hit charts with DataType All, Mature and Infected, labelled Productivity, Malicious and
        /// Infected. DataType is changed on the shared filter before each request.
        /// </summary>
        private IEnumerable<WebInsightsTrendData> GetProductivityTrends(WebInsightsType type, DateRange range, IList<long> userIds)
        {
            var trendsData = new TrendsBuilder();

            var filter = new DataFilter() { DateRange = range };

            filter.Include = new BasicDataFilter()
            {
                Action = ActionType.Blocked,
                UserIds = userIds
            };
            filter.DataType = DataType.All;
            trendsData.AddTrend(WebInsightsResultType.Productivity,
                dataLayer.GetChartData(Metric.Hits, filter, GetTimeScale(type), false));
            filter.DataType = DataType.Mature;
            trendsData.AddTrend(WebInsightsResultType.Malicious,
                dataLayer.GetChartData(Metric.Hits, filter, GetTimeScale(type), false));
            filter.DataType = DataType.Infected;
            trendsData.AddTrend(WebInsightsResultType.Infected,
                dataLayer.GetChartData(Metric.Hits, filter, GetTimeScale(type), false));

            trendsData.ValidateResultsDates(GetAllAdjustedDateValues(type, range));
            trendsData.ValidateResultsType(new List<WebInsightsResultType> { WebInsightsResultType.Productivity, WebInsightsResultType.Malicious, WebInsightsResultType.Infected });


            return trendsData.GetTrends();
        }

        /// <summary>
        /// One surf-time chart over blocked actions on all data. The same result is added as both
        /// the SurfTime and the Malicious series.
        /// </summary>
        private IEnumerable<WebInsightsTrendData> GetProductivitySurfTrends(WebInsightsType type, DateRange range, IList<long> userIds)
        {
            var trendsData = new TrendsBuilder();

            var filter = new DataFilter() { DateRange = range };
            filter.DataType = DataType.All;
            filter.Include = new BasicDataFilter()
            {
                Action = ActionType.Blocked,
                UserIds = userIds
            };
            var unproductiveValues=dataLayer.GetChartData(Metric.SurfTime, filter, GetTimeScale(type), false);
            trendsData.AddTrend(WebInsightsResultType.SurfTime, unproductiveValues);
            trendsData.AddTrend(WebInsightsResultType.Malicious, unproductiveValues);

            trendsData.ValidateResultsDates(GetAllAdjustedDateValues(type, range));
            trendsData.ValidateResultsType(new List<WebInsightsResultType> { WebInsightsResultType.SurfTime, WebInsightsResultType.Malicious, WebInsightsResultType.Infected });


            return trendsData.GetTrends();

        }

        /// <summary>
        /// An iterator, so the statistics query runs only when the caller enumerates the result.
        /// Users are sorted by bytes, highest first, up to count users. For 200 bytes uploaded and
        /// 800 downloaded, Total is 1000, Applications is 800 and Websites is 200.
        /// </summary>
        private IEnumerable<TopUserResultData> GetBandwidthTopUsers(WebInsightsType type, int count, IList<long> userIds)
        {
            DataFilter filter = new DataFilter()
            {
                DateRange = GetTypeDateRange(type,true),
                DataType = DataType.All,
                Include = new BasicDataFilter()
                {
                    Action = ActionType.Blocked,
                    UserIds = userIds
                }
            };

            PageInfo page = new PageInfo()
            {
                StartRecord = 1,
                RecordCount = count
            };

            SortInfo sort = new SortInfo()
            {
                SortColumn = SortColumns.Bytes,
                SortDirection = SortOrder.Descending
            };
            IEnumerable<EntityData> users = dataLayer.GetEntitiesStatistics(EntityType.User, StatisticInfo.bandwidth, filter, page, sort);
            foreach (var u in users)
            {
                yield return new TopUserResultData()
                {
                    ID = u.Data.Id,
                    Username = u.Data.Name,
                    Values = new Dictionary<WebInsightsResultType, long>()
                    {
                        {WebInsightsResultType.Total,u.Bandwidth.BytesUploaded+u.Bandwidth.BytesDownloaded},
                        {WebInsightsResultType.Applications,u.Bandwidth.BytesDownloaded},//This is in-coming bandwidth - every user downloads all
                        {WebInsightsResultType.Websites,u.Bandwidth.BytesUploaded}//Out-going bandwidth generated directly by user
                    }
                };
            }
        }

        /// <summary>
        /// An iterator that ranks up to count users by security sum over blocked actions. RiskLevel
        /// is each user's blocked security count. Malicious and Infected are computed per user as
        /// blocked-hit sums over Mature and Infected data, using two reusable filters.
        /// </summary>
        private IEnumerable<TopUserResultData> GetSecurityTopUsers(WebInsightsType type, int count, IList<long> userIds)
        {
            DateRange range = GetTypeDateRange(type, true);
            var maliciousAppsData = new DataFilter()
            {
                DateRange = range,
                DataType = DataType.Infected
            };
            // A fresh list rather than the caller's userIds, because this list is cleared and
            // refilled for each user. Clearing the caller's list would empty it.
            maliciousAppsData.Include = new BasicDataFilter()
            {
                Action = ActionType.Blocked,
                UserIds = new List<long>()
            };
            var maliciousSitesData = new DataFilter()
            {
                DateRange = range,
                DataType = DataType.Mature,
            };
            maliciousSitesData.Include = new BasicDataFilter()
            {
                Action = ActionType.Blocked,
                UserIds = new List<long>()
            };
            DataFilter filter = new DataFilter()
            {
                DateRange = range,
                DataType = DataType.All,
                Include = new BasicDataFilter()
                {
                    Action = ActionType.Blocked,
                    UserIds = userIds
                }
            };

            PageInfo page = new PageInfo()
            {
                StartRecord = 1,
                RecordCount = count
            };

            SortInfo sort = new SortInfo()
            {
                SortColumn = SortColumns.SecuritySum,
                SortDirection = SortOrder.Descending
            };
            IEnumerable<EntityData> users = dataLayer.GetEntitiesStatistics(EntityType.User, StatisticInfo.security, filter, page, sort);
            foreach (var u in users)
            {
                var userResult = new TopUserResultData()
                {
                    ID = u.Data.Id,
                    Username = u.Data.Name,
                    Values = new Dictionary<WebInsightsResultType, long>()
                };
                userResult.Values.Add(WebInsightsResultType.RiskLevel, u.Security.Entity.BlockedSecurityCount);

                // The list is cleared before the user is added, so each sum covers exactly the
                // current user and not the earlier ones.
                maliciousSitesData.Include.UserIds.Clear();
                maliciousSitesData.Include.UserIds.Add(u.Data.Id);
                userResult.Values.Add(WebInsightsResultType.Malicious, dataLayer.CalculateSum(Metric.BlockedHits, maliciousSitesData));

                maliciousAppsData.Include.UserIds.Clear();
                maliciousAppsData.Include.UserIds.Add(u.Data.Id);
                userResult.Values.Add(WebInsightsResultType.Infected, dataLayer.CalculateSum(Metric.BlockedHits, maliciousAppsData));

                yield return userResult;
            }
        }

        /// <summary>
        /// Sums the hourly chart values passed to GetPreviousHoursTotalValue with the current
        /// rounded hour. For SecurityIssues, the application and website security charts are added
        /// together. The caller divides the result by the hours elapsed today.
        /// </summary>
        private long GetHourAverage(WebInsightsMetric metric, DateRange range, IList<long> userIds)
        {
            DateTime hour = WebInsightsUtils.GetHourRounded(timeProvider.GetCurrentTime());

            var filter = new DataFilter { DataType = DataType.All, DateRange = range };
            filter.Include = new BasicDataFilter()
            {
                UserIds = userIds,
                Action = ActionType.Blocked
            };
            if (metric == WebInsightsMetric.SecurityIssues)
            {
                long total = WebInsightsUtils.GetPreviousHoursTotalValue(
                    dataLayer.GetSecurityChartData(filter, SecurityType.Application, TimeScaleType.Hour), hour);
                total += WebInsightsUtils.GetPreviousHoursTotalValue(
                    dataLayer.GetSecurityChartData(filter, SecurityType.Website, TimeScaleType.Hour), hour);
                return total;
            }

            var dataLayerMetric = WebInsightsUtils.ConvertMetric(metric);
            return WebInsightsUtils.GetPreviousHoursTotalValue(
               dataLayer.GetChartData(dataLayerMetric, filter, TimeScaleType.Hour, false), hour);
        }

        /// <summary>
        /// Get the dates when data should be set in trends. This is needed to match the others we're adding data from
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private List<DateTime> GetAllAdjustedDateValues(WebInsightsType type, DateRange range)
        {
            // Builds the bucket start dates the trends should contain, stepping by the same unit
            // as GetTimeScale for the view. An unknown type leaves the list empty.
            var startDate = range.Start;

            var periods = new List<DateTime>();
            switch (type)
            {
                case WebInsightsType.YearView:
                    // Snaps to the first day of the start month at midnight, so the first bucket
                    // can begin before the range start. It then steps one month at a time while
                    // the date is no later than the range end.
                    startDate = new DateTime(startDate.Year, startDate.Month, 1);
                    for (; startDate <= range.End; startDate = startDate.AddMonths(1))
                        periods.Add(startDate);
                    break;
                case WebInsightsType.MonthView:
                    // Snaps to midnight and moves back by DayOfWeek, where Sunday is 0, so weeks
                    // start on Sunday. A Wednesday start, with DayOfWeek 3, moves back three days.
                    startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day)
                        .AddDays(-1 * (int)startDate.DayOfWeek); //Start of the first week
                    for (; startDate <= range.End; startDate = startDate.AddDays(7))
                        periods.Add(startDate);
                    break;
                case WebInsightsType.WeekView:
                    // One entry per day from the midnight of the range start through the range
                    // end.
                    startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day);
                    for (; startDate <= range.End; startDate = startDate.AddDays(1))
                        periods.Add(startDate);
                    break;
                case  WebInsightsType.DayView:

                    // Day view ignores the range and lists every hour from today's midnight up to
                    // the current hour, inclusive. At 09:40 that is 00:00 through 09:00, which is
                    // 10 entries.
                    var now = timeProvider.GetCurrentTime();
                    var last = new DateTime(now.Year, now.Month, now.Day, now.Hour, 0, 0);
                    startDate = new DateTime(now.Year, now.Month, now.Day);
                    for (; startDate <= last; startDate = startDate.AddHours(1))
                        periods.Add(startDate);
                    break;
            }
            return periods;
        }
    }
}
