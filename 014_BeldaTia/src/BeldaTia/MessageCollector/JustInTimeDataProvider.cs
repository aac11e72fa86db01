/*
 * Keeps each request message passed to ProcessMessage with its arrival time, and works out every
 * dashboard figure from the messages of the last time slot. Each getter calls LastSlot, which
 * prunes old messages under the lock and returns a copy, so the LINQ queries run outside the lock
 * on a snapshot. The messages list is the lock for all shared state, including the session set and
 * the peak. The top figures share one helper that groups by a key and ranks by a value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.MessageCollector
{
    /// <summary>
    /// The live figures of the dashboard: every request message the collector passes on is kept
    /// for one time slot (a minute unless configured), and each figure is worked out over the
    /// messages of the last slot.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IJustInTimeDataProvider))]
    [Export(typeof(IMessageProcessor))]
    public class JustInTimeDataProvider : IJustInTimeDataProvider, IMessageProcessor
    {
        /// <summary>
        /// Each message is paired with its arrival time, and pruning compares these times rather
        /// than any time the message carries.
        /// </summary>
        private readonly List<KeyValuePair<DateTime, RequestMessage>> messages = new List<KeyValuePair<DateTime, RequestMessage>>();
        /// <summary>
        /// Holds every user@computer session seen since start; entries are never removed, so its
        /// count is the Total of GetWebSessionsCount.
        /// </summary>
        private readonly HashSet<string> sessions = new HashSet<string>();
        private TimeSpan timeSlot = TimeSpan.FromMinutes(1);
        private int topCount = 10;
        /// <summary>
        /// Highest Current seen so far, raised only when GetWebSessionsCount runs.
        /// </summary>
        private long peakSessions;

        public void ProcessMessage(RequestMessage message)
        {
            lock (messages)
            {
                messages.Add(new KeyValuePair<DateTime, RequestMessage>(DateTime.Now, message));
                sessions.Add(SessionOf(message));
            }
        }

        public void ConfigureTimeSlot(uint timeSlotInMs)
        {
            // Takes effect at the next read: a shorter slot drops older messages then, while a
            // longer one cannot bring back messages already dropped.
            lock (messages)
                timeSlot = TimeSpan.FromMilliseconds(timeSlotInMs);
        }

        public void SetTopCount(int count)
        {
            topCount = count;
        }

        public BandwidthDataInfo GetBandwidthDataInfo()
        {
            var slot = LastSlot();
            var info = new BandwidthDataInfo
            {
                TotalDownloadInBytes = slot.Sum(m => m.BytesIn),
                TotalUploadInBytes = slot.Sum(m => m.BytesOut),
                TimeStamp = DateTime.Now
            };
            // throughputs in bytes per second of the slot, latency as the mean request time
            info.DownloadThroughputInBytes = (long)(info.TotalDownloadInBytes / timeSlot.TotalSeconds);
            // Example: with the one-minute slot, 1,200,000 bytes give 1,200,000 / 60 = 20,000
            // bytes per second.
            info.UploadThroughputInBytes = (long)(info.TotalUploadInBytes / timeSlot.TotalSeconds);
            var timed = slot.Where(m => m.Start.HasValue && m.End.HasValue).ToList();
            // Only messages with both start and end count; when there are none the latency is 0,
            // since Average would throw on an empty list.
            info.LatencyInMilliseconds = timed.Count == 0 ? 0 : (long)timed.Average(m => (m.End.Value - m.Start.Value).TotalMilliseconds);
            return info;
        }

        public WebSessionsCount GetWebSessionsCount()
        {
            // Current is the number of distinct sessions in the snapshot, computed before the lock
            // is taken.
            long current = LastSlot().Select(SessionOf).Distinct().LongCount();
            lock (messages)
            {
                peakSessions = Math.Max(peakSessions, current);
                return new WebSessionsCount { Current = current, Total = sessions.Count, Peak = peakSessions, TimeStamp = DateTime.Now };
            }
        }

        public long GetMonitoredUsers()
        {
            // User names are compared without case, so two spellings that differ only in case
            // count once.
            return LastSlot().Select(m => m.Username).Distinct(StringComparer.OrdinalIgnoreCase).LongCount();
        }

        public IEnumerable<LicensedEntityData> GetLicensedUsers()
        {
            // One entry per user name, case ignored; the address and timestamp come from that
            // user's last message in the snapshot, which keeps arrival order.
            return LastSlot().GroupBy(m => m.Username, StringComparer.OrdinalIgnoreCase)
                .Select(g => new LicensedEntityData { Name = g.Key, IpAddress = g.Last().ComputerIP, TimeStamp = g.Last().Timestamp })
                .ToList();
        }

        public TopInfo GetTopUsersByBandwidth()
        {
            return Top(LastSlot(), m => m.Username, g => g.Sum(m => m.BytesIn + m.BytesOut));
        }

        public TopInfo GetTopCategoriesByUsers()
        {
            // Value is the number of distinct user names in the category, compared with case here.
            return Top(LastSlot(), m => m.Category, g => g.Select(m => m.Username).Distinct().LongCount());
        }

        public TopInfo GetTopCategoriesByBandwidth()
        {
            return Top(LastSlot(), m => m.Category, g => g.Sum(m => m.BytesIn + m.BytesOut));
        }

        public TopInfo GetTopAppsByBandwidth()
        {
            return Top(LastSlot(), m => m.Application, g => g.Sum(m => m.BytesIn + m.BytesOut));
        }

        public TopInfo GetTopAppsByUsers()
        {
            return Top(LastSlot(), m => m.Application, g => g.Select(m => m.Username).Distinct().LongCount());
        }

        public TopFilterRules GetTopBlockingRules()
        {
            // Arrival times are kept so that each rule's ActiveSince is its earliest block in the
            // slot; rules are grouped by policy name.
            var blocked = LastSlotTimed().Where(e => e.Value.Type == MessageType.BlockAction && e.Value.Policy != null);
            return new TopFilterRules
            {
                Rules = blocked.GroupBy(e => e.Value.Policy.Name)
                    .Select(g => new FilterRuleEntityData { Name = g.Key, Hits = g.LongCount(), ActiveSince = g.Min(e => e.Key), IsEnabled = true })
                    .OrderByDescending(r => r.Hits).Take(topCount).ToList()
            };
        }

        public SecurityStatus GetWebSecurityStatus()
        {
            // The totals can overlap: an antiphishing block that also carries a threat adds to
            // both the phish and infection totals, while the threat total excludes both kinds.
            var blocked = LastSlot().Where(m => m.Type == MessageType.BlockAction && m.Policy != null).ToList();
            return new SecurityStatus
            {
                TotalPhishAttempts = blocked.LongCount(m => m.Policy.BasicPolicyType == BasicPolicyType.Antiphishing),
                TotalInfectionAttempts = blocked.LongCount(m => m.Threat != null),
                TotalThreatAttempts = blocked.LongCount(m => m.Threat == null && m.Policy.Type == PolicyType.Security &&
                                                             m.Policy.BasicPolicyType != BasicPolicyType.Antiphishing)
            };
        }

        /// <summary>
        /// Messages with a null or empty key are left out; groups are ranked by value and at most
        /// topCount are kept, with ties staying in the order their keys first appeared.
        /// </summary>
        private TopInfo Top(IEnumerable<RequestMessage> slot, Func<RequestMessage, string> key, Func<IEnumerable<RequestMessage>, long> value)
        {
            return new TopInfo
            {
                TopEntities = slot.Where(m => !string.IsNullOrEmpty(key(m))).GroupBy(key)
                    .Select(g => new JITTopEntityData { Name = g.Key, Value = value(g) })
                    .OrderByDescending(e => e.Value).Take(topCount).ToList()
            };
        }

        private static string SessionOf(RequestMessage message)
        {
            return message.Username + "@" + message.ComputerIP;
        }

        private List<RequestMessage> LastSlot()
        {
            return LastSlotTimed().Select(e => e.Value).ToList();
        }

        /// <summary>
        /// Drops the messages older than the time slot and returns the rest with their arrival times.
        /// </summary>
        private List<KeyValuePair<DateTime, RequestMessage>> LastSlotTimed()
        {
            lock (messages)
            {
                DateTime since = DateTime.Now - timeSlot;
                // Only strictly older messages go, so one that arrived exactly at the boundary
                // stays; pruning happens only here, on reads.
                messages.RemoveAll(e => e.Key < since);
                // A copy, so callers can enumerate it while ProcessMessage keeps adding to the
                // list.
                return messages.ToList();
            }
        }
    }
}
