/*
 * Wraps a native helper, reached through WMLHInterop, behind the IFilterComm interface that is
 * exported for MEF composition. Every public method except the two threshold methods first calls
 * CheckFilterStatus. That check probes the filter over a named pipe through WebBrowsingSearch and
 * turns a pipe failure into a FilterCommException. The method then makes one or more interop
 * calls, logs each raw reply at verbose level and converts it into a typed result, while
 * ApplicationException from interop is logged and rethrown. Connection listing walks indexed
 * slots, prefers a live record over a past one, parses each XML record into ConnectionData and
 * filters by end time and URL. The imported DataAnonymizer and GeneralSettings fields must be
 * filled by composition before connections are parsed or a pipe failure is reported.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.ComponentModel.Composition;
using System.IO.Pipes;

using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Utils;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.FilterComm
{
    /// <summary>
    /// Exported to MEF as IFilterComm, so callers get it through composition; apart from the two
    /// imported fields it holds only constants, and each call goes straight to the interop layer or
    /// to a new WebBrowsingSearch.
    /// </summary>
    [Export(typeof(IFilterComm))]
    public class FilterComm : IFilterComm
    {
        #region IFilterComm implementation

        /// <summary>
        /// Used to retreive all the connections that occurred within the specificed interval up to the present time.
        /// </summary>
        /// <param name="interval">The interval of time in which to look for connections</param>
        /// <returns>A list with all the connection that occured within the specificed interval</returns>
        public IEnumerable<ConnectionData> GetConnections(TimeSpan interval)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Getting live connections for interval: {0}", interval)))
            {
                // The pipe probe runs first, so a broken link to the filter is reported as
                // FilterCommException before any slot is read.
                CheckFilterStatus();

                // Passing false makes an empty live slot fall back to its past-connection record,
                // so the result mixes active connections with ones that ended within the interval.
                return GetConnections(interval, retreiveOnlyActiveConnections: false);                
            }
        }

        /// <summary>
        /// Closes a connection.
        /// </summary>
        /// <param name="killPass">Kill pass of the connection</param>
        /// <param name="killID">Kill ID of the connection</param>
        /// <returns>True if the connection was succesfully closed, false otherwise</returns>
        public bool KillActiveConnection(uint killPass, uint killID)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Killing active connection password: {0}, ID: {1}", killPass, killID)))
            {
                CheckFilterStatus();

                try
                {
                    // The kill pair matches the tkpas and tkid values parsed in
                    // ParseConnectionData; the loopback address is the same one used when reading
                    // live connections.
                    string rawCode = WMLHInterop.KillLiveConnection(killPass, killID, localHostIp);
                    // The raw reply is only logged and never inspected.
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "WMLH KillLiveConnection returned: {0}", rawCode);
                }
                catch(ApplicationException e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "KillActiveConnection thrown an exception: {0}", e);
                    throw;
                }
            }
            
            // Returns true whenever KillLiveConnection returned without throwing; failure is
            // reported only through the rethrown exception.
            return true;
        }

        /// <summary>
        /// Used to retrieve filter statistics for a certain category. Note that one element may fall into multiple categories.
        /// </summary>
        /// <param name="type">The statistics category</param>
        /// <returns>Returns the total number of items that match that category</returns>
        public uint GetFilterStatistics(FilterStatisticsType type)
        {
            uint statistics = 0;

            using (new ActivityTracerScope(Log.Trace, String.Format("Getting filter statistics: {0}", type)))
            {
                CheckFilterStatus();

                try
                {
                    // GetStatus is shared with GetLicensingStatusString; the integer value of the
                    // enum selects which item the helper reports.
                    string rawCode = WMLHInterop.GetStatus((int)type);

                    if (!String.IsNullOrWhiteSpace(rawCode))
                    {
                        // TryParse sets statistics to 0 for non-numeric, negative or out-of-range
                        // text, so "12" gives 12 while "n/a" gives 0; a blank reply skips parsing
                        // and also yields 0.
                        uint.TryParse(rawCode, out statistics);
                    }

                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "WMLH GetStatus returned: {0}", rawCode);
                }
                catch (ApplicationException e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "GetFilterStatistics thrown an exception: {0}", e);
                    throw;
                }
            }

            return statistics;
        }

        /// <summary>
        /// Notify the Web Monitor filter that policies configuration was changed
        /// </summary>
        public void ReloadPoliciesConfiguration()
        {
            using (new ActivityTracerScope(Log.Trace, "Reloading policies settings"))
            {
                CheckFilterStatus();

                try
                {
                    // "LiveRules" is the command sent for policy changes; ConfigurationChanged
                    // throws FilterCommException for any helper code other than OK.
                    ConfigurationChanged("LiveRules");
                }
                catch (ApplicationException e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "ReloadPoliciesConfiguration thrown an exception: {0}", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Notify the Web Monitor filter that general configuration was changed
        /// </summary>
        public void ReloadGeneralConfiguration()
        {
            using (new ActivityTracerScope(Log.Trace, "Reloading general settings"))
            {
                CheckFilterStatus();

                try
                {
                    // An empty command signals a general settings change; the same return-code
                    // handling applies as for policies.
                    ConfigurationChanged(String.Empty);
                }
                catch (ApplicationException e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "ReloadGeneralConfiguration thrown an exception: {0}", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Retrieves the licensing state for various Web Monitors features
        /// </summary>
        /// <returns>The licensing state of the various features</returns>
        public LicensingInformation GetLicensingInformation()
        {
            LicensingInformation ret = new LicensingInformation();
            ret.Status = LicensingStatus.NoKeyFound; // default state

            using (new ActivityTracerScope(Log.Trace, "Getting licensing information"))
            {
                CheckFilterStatus();

                try
                {
                    // Each GetState call takes a GetStateRequestType cast to int and returns an
                    // int whose meaning depends on the request; the calls run in sequence and the
                    // first one that throws aborts the whole result.
                    int rawCode = WMLHInterop.GetState((int)GetStateRequestType.WebFiltering);
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "WMLH GetState for WebFiltering returned: {0}", rawCode);
                    // Only an exact match with StateValues.Active counts as active; any other
                    // code, including unknown ones, reads as inactive.
                    ret.IsWebFilteringActive = (rawCode == (int)StateValues.Active);

                    rawCode = WMLHInterop.GetState((int)GetStateRequestType.WebSecurityEdition);
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "WMLH GetState for WebSecurityEdition returned: {0}", rawCode);
                    ret.IsWebSecurityActive = (rawCode == (int)StateValues.Active);

                    rawCode = WMLHInterop.GetState((int)GetStateRequestType.GeneralLicensing);
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "WMLH GetState for GeneralLicensing returned: {0}", rawCode);
                    // The raw code is cast straight to LicensingStatus, replacing the NoKeyFound
                    // default; the cast does not check that the value is a defined member.
                    ret.Status = (LicensingStatus)rawCode;

                    rawCode = WMLHInterop.GetState((int)GetStateRequestType.EvaluationDaysRemaining);
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "WMLH GetState for EvaluationDaysRemaining returned: {0}", rawCode);
                    ret.EvaluationDaysRemaining = rawCode;

                    rawCode = WMLHInterop.GetState((int)GetStateRequestType.EvaluationDaysPassed);
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "WMLH GetState for EvaluationDaysPassed returned: {0}", rawCode);
                    ret.EvaluationDaysPassed = rawCode;

                    rawCode = WMLHInterop.GetState((int)GetStateRequestType.IsNFRKey);
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "WMLH GetState for IsNFRKey returned: {0}", rawCode);
                    // Any positive value counts as true, while zero and negative values give
                    // false; the grace-period flag below follows the same rule.
                    ret.IsNFRKey = rawCode > 0;

                    rawCode = WMLHInterop.GetState((int)GetStateRequestType.GracePeriod);
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "WMLH GetState for GracePeriod returned: {0}", rawCode);
                    ret.IsGracePeriod = rawCode > 0;

                    rawCode = WMLHInterop.GetState((int)GetStateRequestType.EnginesState);
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "WMLH GetState for EnginesState returned: {0}", rawCode);
                    // Any non-zero bit pattern means a download is required, for example 4, or 1|8
                    // = 9, gives true and only 0 gives false; the individual flags are not
                    // examined here.
                    ret.EnginesDownloadRequired = rawCode == (int)EnginesStateFlags.None ? false : true;

                    string date = WMLHInterop.GetMaintenanceStartDate();
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "WMLH GetMaintenanceStartDate returned: {0}", date);
                    // The helper's text must be day/month/four-digit year separated by slashes,
                    // read with the invariant culture; a null or differently shaped string makes
                    // ParseExact throw an exception that is not an ApplicationException, so it
                    // leaves the method without passing through the logging catch below.
                    ret.MaintenanceStartDate = DateTime.ParseExact(date, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                }
                catch (ApplicationException e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "GetLicensingInformation thrown an exception: {0}", e);
                    throw;
                }
            }

            return ret;
        }

        /// <summary>
        /// Retrieves general licensing and registration status string
        /// </summary>
        /// <param name="type">Status type</param>
        /// <returns>The status string for the given type</returns>
        public string GetLicensingStatusString(LicensingStatusType type)
        {
            string ret = "";

            using (new ActivityTracerScope(Log.Trace, String.Format("Getting licensing status string for: {0}", type)))
            {
                CheckFilterStatus();

                try
                {
                    // Same native GetStatus call as GetFilterStatistics, but the reply is returned
                    // as text without parsing.
                    ret = WMLHInterop.GetStatus((int)type);
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "WMLH GetStatus returned: {0}", ret);
                }
                catch (ApplicationException e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "GetLicensingInformation thrown an exception: {0}", e);
                    throw;
                }
            }

            return ret;
        }

        /// <summary>
        /// Retrieves category names for a particular URL
        /// </summary>
        /// <param name="url">The url to retrieve the category for.</param>
        /// <returns>List of category names</returns>
        public CategoryData GetCategory(string url)
        {
            // Defaults are set before the interop call, so a reply with no usable reputation token
            // keeps UnavailableReputationIndex and a reply with no names leaves the list empty.
            CategoryData ret = new CategoryData();
            // set default value if reputation is not available
            ret.ReputationIndex = UnavailableReputationIndex;
            // set default value for category names
            List<string> categoryNames = new List<string>();
            // ret.Names refers to this same list object, so names added in the loop below appear
            // in the returned result.
            ret.Names = categoryNames;

            using (new ActivityTracerScope(Log.Trace, String.Format("Getting category information for URL: {0}", url)))
            {
                CheckFilterStatus();

                try
                {
                    string rawCategories = WMLHInterop.GetCategory(url);
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "WMLH GetCategory returned: {0}", rawCategories);

                    // The reply is a comma-separated list in which one token may be a reputation
                    // index wrapped in <r> markers; for example "News, Sports,<r>5<r>" yields the
                    // names News and Sports and the index 5. An empty reply still splits into one
                    // empty token, which is added as an empty name.
                    string[] splitCategories = rawCategories.Split(',');
                    if (splitCategories.Length >= 1)
                    {
                        foreach (string rawCategory in splitCategories)
                        {
                            // Each token is handled on its own: a lone "<r>" fails the length
                            // guard and is added as a category name, and argument exceptions are
                            // logged as warnings, skipping only that token.
                            try
                            {
                                // if it's the reputation index
				                if ( rawCategory.StartsWith("<r>") && rawCategory.EndsWith("<r>") && rawCategory.Length > "<r>".Length )
				                {
                                    // front is just past the opening marker and back is the next
                                    // marker after it; for "<r>5<r>" that gives front 3, back 4
                                    // and the substring "5", while for "<r><r>" back equals front,
                                    // the substring is empty and the default index stays.
                                    int front = rawCategory.IndexOf("<r>") + "<r>".Length;
                                    int back = rawCategory.IndexOf("<r>", front);
					                string rawReputationIndex = rawCategory.Substring(front, back - front);
                                    if (!String.IsNullOrWhiteSpace(rawReputationIndex))
                                    {
                                        // TryParse overwrites the default even on failure, so text
                                        // such as "<r>x<r>" sets ReputationIndex to 0 rather than
                                        // leaving UnavailableReputationIndex.
                                        int.TryParse(rawReputationIndex, out ret.ReputationIndex);
                                    }
                                }
				                else
                                {
                                    // else it's a normal category name
                                    categoryNames.Add(rawCategory.Trim());
                                }
                            }
                            catch (ArgumentOutOfRangeException e)
                            {
                                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "GetCategory thrown an argument out of range exception: {0}", e);
                            }
                            catch (ArgumentNullException e)
                            {
                                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "GetCategory thrown an null argument exception: {0}", e);
                            }
                        }
                    }
                }
                catch (ApplicationException e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "GetCategory thrown an exception: {0}", e);
                    throw;
                }
            }

            return ret;
        }

        /// <summary>
        /// Retrieves the status string for the specified engine type
        /// </summary>
        /// <param name="type">The type of engine</param>
        /// <returns>The status string for the engine of the specified type</returns>
        public string GetEngineStatusString(EngineStatusType type)
        {
            string ret = "";

            using (new ActivityTracerScope(Log.Trace, String.Format("Getting engine status string for type: {0}", type)))
            {
                CheckFilterStatus();

                try
                {
                    // The enum's integer value selects the engine, and the helper's text comes
                    // back unchanged.
                    ret = WMLHInterop.GetVirusStatus((int)type);
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "WMLH GetVirusStatus returned: {0}", ret);
                }
                catch (ApplicationException e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "GetEngineStatusString thrown an exception: {0}", e);
                    throw;
                }
            }

            return ret;
        }

        /// <summary>
        /// Retrieves the status for the specified engine type
        /// </summary>
        /// <param name="type">The type of engine</param>
        /// <returns>The state of the engine of the specified type</returns>
        public EngineStatus GetEngineStatus(EngineType type)
        {
            EngineStatus ret = EngineStatus.Unavailable;

            using (new ActivityTracerScope(Log.Trace, String.Format("Getting engine status for type: {0}", type)))
            {
                CheckFilterStatus();

                try
                {
                    int rawState = WMLHInterop.GetAVState((int)type);
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "WMLH GetAVState returned: {0}", rawState);

                    // The cast replaces the Unavailable default and passes through values that are
                    // not defined in EngineStatus.
                    ret = (EngineStatus)rawState;
                }
                catch (ApplicationException e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "GetEngineStatus thrown an exception: {0}", e);
                    throw;
                }
            }

            return ret;
        }

        /// <summary>
        /// Retrieves the update status for the specified engine type
        /// </summary>
        /// <param name="type">The type of engine</param>
        /// <returns>The update status string for the engine of the specified type</returns>
        public string GetEngineUpdateStatus(EngineType type)
        {
            string ret = "";

            using (new ActivityTracerScope(Log.Trace, String.Format("Getting engine update status for type: {0}", type)))
            {
                CheckFilterStatus();

                try
                {
                    // Unlike GetEngineStatus, the helper's answer is returned as raw text and not
                    // interpreted.
                    ret = WMLHInterop.GetVirusUpdateStatus((int)type);
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "WMLH GetVirusUpdateStatus returned: {0}", ret);
                }
                catch (ApplicationException e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "GetEngineUpdateStatus thrown an exception: {0}", e);
                    throw;
                }
            }

            return ret;
        }

        /// <summary>
        /// Starts updating specified engine type
        /// </summary>
        /// <param name="type">The type of engine</param>
        public void StartUpdateForEngine(EngineType type)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Starting update for engine with type: {0}", type)))
            {
                CheckFilterStatus();

                try
                {
                    // The engine type's integer value is the action code passed to StartAction;
                    // the returned code is only logged, so failure surfaces only as an exception.
                    int rawCode = WMLHInterop.StartAction((int)type);
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "WMLH StartAction returned: {0}", rawCode);
                }
                catch (ApplicationException e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "StartUpdateForEngine thrown an exception: {0}", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Retrieves web browsing policies threshold data
        /// </summary>
        /// <returns>List of WebBrowsingTresholdData</returns>
        public IEnumerable<WebBrowsingTresholdData> GetWebBrowsingPoliciesTresholdData(string policyName, string username)
        {
            // This is an iterator, so nothing runs, including the trace scope and the search,
            // until the caller starts enumerating; the scope closes when enumeration finishes or
            // the enumerator is disposed. No pipe probe precedes the search.
            using (new ActivityTracerScope(Log.Trace, String.Format("Getting web browsing policies threshold data for policy: {0}, user: {1}", policyName, username)))
            {
                List<WBUsersResponse> ret = new WebBrowsingSearch().FindWBPolicy(policyName, username);
                foreach (WBUsersResponse response in ret)
                {
                    // Only responses whose status equals "OK" under a case-sensitive
                    // current-culture comparison are yielded; others are dropped without logging.
                    if (String.Compare(response.szStatus, "OK", StringComparison.CurrentCulture) == 0)
                    {
                        yield return new WebBrowsingTresholdData() { Threshold = response.imThreshold, 
                                                                     CurrentThreshold = response.imCurrentCount, 
                                                                     PolicyName = response.ruleName.value, 
                                                                     Username = response.userName.value };
                    }
                }
            }
        }

        /// <summary>
        /// Resets web browsing policies threshold data
        /// </summary>
        public void ResetWebBrowsingPoliciesTresholdData(string policyName, string username)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Resetting web browsing threshold for policy: {0}, user: {1}", policyName, username)))
            {
                // Runs immediately, without the pipe probe or a catch, so any exception from the
                // search propagates as thrown.
                new WebBrowsingSearch().ResetWBPolicyTreshold(policyName, username);
            }
        }
        #endregion // IFilterComm implementation

        #region private/protected members

        /// <summary>
        /// Reputation index that GetCategory reports when the helper's reply holds no usable
        /// &lt;r&gt; token.
        /// </summary>
        private const int UnavailableReputationIndex = 40;

        /// <summary>
        /// Slots are indexed from 0 to GetCheckNumber()-1, so a count of 0 or less gives an empty
        /// list with no exception. When retreiveOnlyActiveConnections is true, an empty live slot
        /// is not replaced, ParseConnectionData returns null for it and the slot is skipped.
        /// </summary>
        private IEnumerable<ConnectionData> GetConnections(TimeSpan interval, bool retreiveOnlyActiveConnections)
        {
            List<ConnectionData> connections = new List<ConnectionData>();

            try
            {
                int count = WMLHInterop.GetCheckNumber();
                // Records whether any slot threw an ApplicationException; it is read only after
                // the loop.
                bool thrownException = false;

                for (int i = 0; i < count; i++)
                {
                    try
                    {
                        bool isActiveConnection = true;

                        // The live record is requested first for every slot, together with the
                        // loopback address.
                        string connectionString = WMLHInterop.GetLiveConnection(i, localHostIp);

                        if (!retreiveOnlyActiveConnections)
                        {
                            if (String.IsNullOrWhiteSpace(connectionString))
                            {
                                // Falling back to the past record for the same index marks the
                                // entry inactive, so the time filter below applies to it.
                                connectionString = WMLHInterop.GetPastConnection(i);
                                isActiveConnection= false;
                            }
                        }
                        
                        // A null result from blank or malformed XML is skipped without counting as
                        // a failure.
                        ConnectionData connectionData = ParseConnectionData(connectionString);
                        if (connectionData != null)
                        {
                            // Active entries are kept regardless of time; past entries are kept
                            // only when EndTime is at or after now minus interval, so with a
                            // 5-minute interval one that ended 3 minutes ago is kept and one that
                            // ended 10 minutes ago is dropped.
                            connectionData.IsActive = isActiveConnection;

                            // grab only active connections or passed connections that ended no more than 'interval' time ago
                            if (connectionData.IsActive ||
                                connectionData.EndTime >= DateTime.Now.Subtract(interval))
                            {
                                // ignore the entry that contains the web filter's URL
                                if (!connectionData.URL.ToLower().Contains(monitorIsaFirstUrl) &&
                                    !connectionData.URL.ToLower().Contains(monitorIsaSecondUrl))
                                {
                                    // parse out the domain name and set it as a field to the connection data object
                                    UrlParser url = new UrlParser(connectionData.URL);
                                    // The URL test above lowercases the URL before matching the
                                    // lowercase constants, so entries for the filter's own
                                    // addresses are excluded whatever their case; kept entries
                                    // then get Domain and Site from UrlParser.
                                    connectionData.Domain = url.Domain;
                                    connectionData.Site = url.Site;

                                    connections.Add(connectionData);

                                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Detected connection. Active: {0}, URL: {1}, downloaded: {2}, uploaded: {3}, end time: {4}",
                                        connectionData.IsActive, connectionData.URL, connectionData.BytesReceived, connectionData.BytesSent, connectionData.EndTime.ToString());
                                }
                            }
                        }
                    }
                    catch (ApplicationException e)
                    {
                        Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Exception thrown when trying to get the {0} item: {1}", i, e);
                        // A failing slot is logged and skipped, and the loop continues with the
                        // next index.
                        thrownException = true;      
                    }
                }

                // if we could not retreive any information and at least one exception was thrown,
                // throw a FilterCommException
                if (connections.Count == 0)
                {
                    // Example: with three slots where one throws and two are filtered out, this
                    // exception is raised, while one kept connection plus two failing slots
                    // returns just that connection, and no failures with nothing kept returns an
                    // empty list.
                    if (thrownException)
                    {
                        throw new FilterCommException("Failed to retrieve the connection information from the filter.");
                    }   
                }
            }
            catch (ApplicationException e)
            {
                // This catch also covers GetCheckNumber failing before the loop starts.
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "GetConnections thrown an exception: {0}", e);
                throw;
            }

            return connections;
        }

        /// <summary>
        /// Returns null for blank input or for malformed XML, whose XmlException is logged as a
        /// warning. Otherwise it returns a ConnectionData in which each missing or blank tag leaves
        /// its field untouched, except tcat, which falls back to "Unavailable".
        /// </summary>
        private ConnectionData ParseConnectionData(string connectionXmlString)
        {
            ConnectionData connectionData = null;

            try
            {
                if (!String.IsNullOrWhiteSpace(connectionXmlString))
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Trying to parse connection xml: {0}", connectionXmlString); 

                    XmlDocument xmlDoc = new XmlDocument();
                    // With no resolver, external DTDs or entities referenced by the helper's XML
                    // are not fetched.
                    xmlDoc.XmlResolver = null;
                    xmlDoc.LoadXml(connectionXmlString);

                    // The first child node is taken as the record, and the t-prefixed tags are
                    // read as its direct child elements; root["name"] returns the first such child
                    // or null.
                    XmlNode root = xmlDoc.FirstChild;
                    if (root != null)
                    {
                        connectionData = new ConnectionData();
                        if (ValidateXmlNode(root["tuser"]))
                        {
                            // User and IP values pass through the imported DataAnonymizer before
                            // being stored, so composition must have supplied it; the other fields
                            // are kept verbatim.
                            connectionData.User = DataAnonymizer.AnonymizeEntity(EntityType.User, root["tuser"].InnerText);
                        }
                        if (ValidateXmlNode(root["tcat"]))
                        {
                            connectionData.Category = root["tcat"].InnerText;
                        }
                        else
                        {
                            connectionData.Category = "Unavailable";
                        }
                        if (ValidateXmlNode(root["tcomp"]))
                        {
                            connectionData.IP = DataAnonymizer.AnonymizeEntity(EntityType.IP, root["tcomp"].InnerText);
                        }
                        if (ValidateXmlNode(root["tend"]))
                        {
                            // TryParse uses the current culture, and a time that fails to parse
                            // sets EndTime to DateTime.MinValue, which keeps a past connection out
                            // of the interval check in GetConnections.
                            DateTime.TryParse(root["tend"].InnerText, out connectionData.EndTime);
                        }
                        if (ValidateXmlNode(root["trcv"]))
                        {
                            // Byte counts that are negative or not numeric become 0 through
                            // TryParse, and the same holds for bytes sent below.
                            ulong.TryParse(root["trcv"].InnerText, out connectionData.BytesReceived);
                        }
                        if (ValidateXmlNode(root["tsnd"]))
                        {
                            ulong.TryParse(root["tsnd"].InnerText, out connectionData.BytesSent);
                        }
                        if (ValidateXmlNode(root["tstat"]))
                        {
                            connectionData.Status = root["tstat"].InnerText;
                        }
                        if (ValidateXmlNode(root["turl"]))
                        {
                            connectionData.URL = root["turl"].InnerText;
                        }
                        if (ValidateXmlNode(root["tkid"]))
                        {
                            // Order and KillID are parsed from the same tkid text, so they hold
                            // the same value; KillID is half of the pair passed to
                            // KillActiveConnection.
                            uint.TryParse(root["tkid"].InnerText, out connectionData.Order);
                            uint.TryParse(root["tkid"].InnerText, out connectionData.KillID);
                        }
                        if (ValidateXmlNode(root["tkpas"]))
                        {
                            uint.TryParse(root["tkpas"].InnerText, out connectionData.KillPass);
                        }
                        if (ValidateXmlNode(root["trepindex"]))
                        {
                            // The index must fit a byte, so text such as "300" or "abc" sets
                            // ReputationIndex to 0.
                            byte.TryParse(root["trepindex"].InnerText, out connectionData.ReputationIndex);
                        }
                    }
                }
            }
            catch (XmlException e)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "ParseConnectionData thrown an xml exception: {0}", e);
            }
            catch (ArgumentNullException e)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "ParseConnectionData thrown an null argument exception: {0}", e);
            }

            return connectionData;
        }

        // Check if the xml node is valid, not null and not empty.
        private bool ValidateXmlNode(XmlNode node)
        {
            // Whitespace-only text also counts as missing, so a tag holding only spaces leaves its
            // field at its default.
            return node != null && !String.IsNullOrWhiteSpace(node.InnerText);
        }

        /// <summary>
        /// Reads the helper's last error text, logs it at verbose level and returns it; an
        /// ApplicationException is logged as an error and rethrown.
        /// </summary>
        private string GetLastError()
        {
            string error = "";

            try
            {
                error = WMLHInterop.GetHelperLastError();
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "WMLH GetHelperLastError returned: {0}", error);
            }
            catch (ApplicationException e)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "GetLastError thrown an exception: {0}", e);
                throw;
            }

            return error;
        }

        private void ConfigurationChanged(string command)
        {
            // Only HelperStatus.OK returns normally; every other code, including values not
            // listed, throws FilterCommException carrying rawCode so callers can tell the cases
            // apart.
            int rawCode = WMLHInterop.ConfigChanged(command);
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "WMLH ConfigChanged returned: {0}", rawCode);

            switch (rawCode)
            {
                case (int)HelperStatus.OK:
                    break;

                case (int)HelperStatus.FailedToScanWithEngine1:
                    throw new FilterCommException("Failed to Scan with Vipre Antivirus (Engine 1)", rawCode);
                    
                case (int)HelperStatus.FailedToScanWithEngine2:
                    throw new FilterCommException("Failed to Scan with Vipre Antivirus (Engine 2)", rawCode);                    
                    
                case (int)HelperStatus.TimedOutMessageWFP:
                    throw new FilterCommException(String.Format("Wait for command: {0} timeout", command), rawCode);
                    
                case (int)HelperStatus.AbandonedMessageWFP:
                    throw new FilterCommException(String.Format("Wait for command: {0} was abandoned", command), rawCode);
                    
                case (int)HelperStatus.FailedMessageWFP:
                    throw new FilterCommException(String.Format("Wait for command: {0} has failed", command), rawCode);
                    
                case (int)HelperStatus.FailedToCreateCOMInstance:
                    throw new FilterCommException("Couldn't create the COM instance", rawCode);
                    
                case (int)HelperStatus.FailedToCompileLiveRules:
                    throw new FilterCommException("Failed to compile the live rules", rawCode);
                    
                case (int)HelperStatus.COMException:
                    throw new FilterCommException("COM exception occurred", rawCode);

                default:
                    // Unlisted codes get the same message as FailedMessageWFP but keep their own
                    // raw code.
                    throw new FilterCommException(String.Format("Wait for command: {0} has failed", command), rawCode);
            }
        }

        // private enums and custom return types
        private enum GetStateRequestType
        {
            /// <summary>
            /// These numeric values are what GetLicensingInformation sends to GetState, so
            /// renumbering a member changes which item the helper reports.
            /// </summary>
            WebFiltering = 1,
            WebSecurityEdition = 2,
            GeneralLicensing = 3,
            EvaluationDaysRemaining = 4,
            EvaluationDaysPassed = 5,
            IsNFRKey = 6,
            NotUsed = 7,
            EnginesState = 8,
            GracePeriod = 9
        }

        [Flags]
        private enum EnginesStateFlags
        {
            /// <summary>
            /// Bit values the helper combines into the EnginesState reply; GetLicensingInformation
            /// compares only the whole value with None.
            /// </summary>
            None = 0,
            WebGrade = 1,
            Kaspersky = 2,
            Vipre = 4,
            Bitdefender = 8,
            AntiPhishing = 22
        }

        #endregion private/protected members

        #region private methods to check the filter configuration and state

        /// <summary>
        /// Probes the filter through the named-pipe policy check and produces no result on success.
        /// It runs before the native calls in the public methods, so a dead pipe yields one
        /// consistent FilterCommException instead of an interop failure.
        /// </summary>
        private void CheckFilterStatus()
        {            
            try
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Checking filter status");
                new WebBrowsingSearch().CheckWBPoliciesStatus();
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Filter communication is ok");                
            }
            catch (NamedPipeIOException e)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "CheckFilterStatus thrown an exception: {0}", e);
                // The message depends on whether GeneralSettings reports a server version type,
                // and the pipe exception is kept as the inner exception; other exception types
                // from the probe pass through unchanged.
                throw new FilterCommException(GeneralSettings.GetApplicationInfo().VersionType == BeldaTiaVersionType.Server
                    ? "Communication Error: Failed to connect the LANDETRO WebMonitor web filter. Please check that the LANDETRO Proxy service is running."
                    : "Communication Error: Failed to connect the LANDETRO WebMonitor web filter. Please verify that LANDETRO WebMonitor filter is registered and running.", e);
            }            
        }
        #endregion

        #region private constants

        /// <summary>
        /// Loopback address passed to GetLiveConnection and KillLiveConnection.
        /// </summary>
        private const string localHostIp = "127.0.0.1";         
        /// <summary>
        /// Both address constants are lowercase because GetConnections lowercases URLs before the
        /// substring test.
        /// </summary>
        private const string monitorIsaSecondUrl = "1.1.1.1"; // the URL of the WebMonitor filter
        private const string monitorIsaFirstUrl = "monitor.isa"; // the URL of the WebMonitor filter

        #endregion private constants

        /// <summary>
        /// Filled by MEF composition; ParseConnectionData uses it to anonymize user and IP values.
        /// </summary>
        [Import]
        public IDataAnonymizer DataAnonymizer;

	    /// <summary>
	    /// Filled by MEF composition; read only by CheckFilterStatus to choose the error message.
	    /// </summary>
	    [Import]
        public IGeneralSettings GeneralSettings;
    }
}
