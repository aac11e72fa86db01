/*
 * Serves lookups of network users, groups and SQL Server instances and databases by passing each
 * call to the imported INetwork part, which MEF composition fills in the constructor. Each method
 * wraps its call in an ActivityTracerScope, and some put the looked-up name or server instance
 * into the activity label. Failures are logged as warnings and rethrown unchanged. Both database
 * list methods call NetworkData.GetDatabaseList: one with credentials, the other with only the
 * server instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BeldaTia.Common;
using System.ServiceModel;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Data;
using System.Diagnostics;
using System.ComponentModel.Composition;

namespace BeldaTia.Core
{
    [ErrorBehavior(typeof(ErrorHandler))]
    public class NetworkService : INetworkService
    {
        #region Import members
        [Import]
        public INetwork NetworkData { get; set; }
        #endregion

        /// <summary>
        /// A composition failure is logged and rethrown, so no instance without NetworkData is
        /// returned.
        /// </summary>
        public NetworkService()
        {
            try
            {
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception err)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to initialize NetworkService {0}", err);
                throw;
            }
        }

        #region INetworkService Members

        /// <summary>
        /// Returns NetworkData's sequence as is. If that sequence is lazily evaluated, enumeration
        /// happens after this method has returned. Errors raised then bypass this catch and are not
        /// logged here.
        /// </summary>
        public IEnumerable<NetworkEntityData> LoadUsers()
        {
            using (new ActivityTracerScope(Log.Trace, "Read network users"))
            {
                try
                {
                    return NetworkData.LoadUsers();
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read network users {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Same pass-through as LoadUsers, with the same caveat for lazily evaluated sequences.
        /// </summary>
        public IEnumerable<NetworkEntityData> LoadGroups()
        {
            using (new ActivityTracerScope(Log.Trace, "Read network groups"))
            {
                try
                {
                    return NetworkData.LoadGroups();
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read network groups {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// The name is concatenated into the activity label, so it appears in the trace even when
        /// validation fails. A null name concatenates as empty text.
        /// </summary>
        public NetworkEntityData ValidateUserOrGroup(string name)
        {
            using (new ActivityTracerScope(Log.Trace, "Validate user or group " + name))
            {
                try
                {
                    return NetworkData.ValidateUserOrGroup(name);
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to validate user or group {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Group-only variant of ValidateUserOrGroup; the result comes unchanged from NetworkData.
        /// </summary>
        public NetworkEntityData ValidateGroup(string name)
        {
            using (new ActivityTracerScope(Log.Trace, "Validate network group " + name))
            {
                try
                {
                    return NetworkData.ValidateGroup(name);
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to validate network group {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// User-only variant; the name is also recorded in the activity label.
        /// </summary>
        public NetworkEntityData ValidateUser(string name)
        {
            using (new ActivityTracerScope(Log.Trace, "Validate network user " + name))
            {
                try
                {
                    return NetworkData.ValidateUser(name);
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to validate network user {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the server list from NetworkData without filtering or copying it.
        /// </summary>
        public IEnumerable<SqlServerData> GetSqlServerList()
        {
            using (new ActivityTracerScope(Log.Trace, "Read SQL servers list"))
            {
                try
                {
                    return NetworkData.GetSqlServerList();
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read the SQL servers list", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// The activity label includes the server instance but leaves out the username and
        /// password. All three are forwarded unchanged.
        /// </summary>
        public IEnumerable<string> GetDatabaseList(string serverInstance, string username, string password)
        {
            using (new ActivityTracerScope(Log.Trace, string.Format("Read databases list from SQL server {0} with credentials", serverInstance)))
            {
                try
                {
                    return NetworkData.GetDatabaseList(serverInstance, username, password);
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read the databases list", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Calls the GetDatabaseList overload that takes only the server instance; this method
        /// passes no credentials.
        /// </summary>
        public IEnumerable<string> GetTrustedDatabaseList(string serverInstance)
        {
            using (new ActivityTracerScope(Log.Trace, string.Format("Read databases list from SQL server {0}", serverInstance)))
            {
                try
                {
                    return NetworkData.GetDatabaseList(serverInstance);
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read the databases list", err);
                    throw;
                }
            }
        }
        #endregion
    }
}
