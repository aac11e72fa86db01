using System;
using System.ServiceModel.Dispatcher;
using System.ServiceModel;

using BeldaTia.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Core
{
    /// <summary>
    /// Error handling of service errors
    /// </summary>
    internal class ErrorHandler : IErrorHandler
    {
        #region Constants
        /// <summary>
        /// Fault ID for the case when the backend database fails (SqlServer, Firebird)
        /// </summary>
        const string BackendDatabaseExceptionId = "{5C74DE4F-6E55-41D4-A8DC-2D1640F6017A}";

        /// <summary>
        /// Fault ID for the case when the configuration database fails (Sqlite)
        /// </summary>
        const string ConfigurationDatabaseExceptionId = "{1FB020D4-533F-4B34-A1C2-6ABD588A69C0}";

        /// <summary>
        /// Fault ID for the case when the communication to the filter process fails
        /// </summary>
        const string FilterCommExceptionId = "{ED2E95D9-6598-4F54-B8B9-8DDA3D7157A8}";

        /// <summary>
        /// Namespace of the fault codes
        /// </summary>
        const string FaultNamespace = "http://www.landetro.com/WebMonitor/Services/";
        #endregion

        #region IErrorHandler Members
        /// <summary>
        /// Handles the exception and take action depending on the type of the exception
        /// </summary>
        /// <param name="error"></param>
        /// <returns>false</returns>
        public bool HandleError(Exception error)
        {
            // Log the exception
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Exception while processing request: {0}", error);

            // Return false so that we produce a fault
            return false;
        }

        /// <summary>
        /// Fault the response message as needed
        /// </summary>
        /// <param name="error">The exception</param>
        /// <param name="version"></param>
        /// <param name="fault"></param>
        public void ProvideFault(Exception error, System.ServiceModel.Channels.MessageVersion version, ref System.ServiceModel.Channels.Message fault)
        {
            // Some exceptions that we want to propagate to the caller as a fault
            FaultCode faultCode = null;

            // If the database exception then create specific fault
            if (error is System.Data.SqlClient.SqlException || error is FirebirdSql.Data.FirebirdClient.FbException)
            {
                // SQL Server and Firebird errors share one fault code, so a caller can tell a
                // backend database failure from the other kinds but not which server produced it.
                // These identifiers and the namespace form the fault code callers receive, so
                // changing them changes what callers see.
                faultCode = FaultCode.CreateSenderFaultCode(BackendDatabaseExceptionId, FaultNamespace);
            }
            // If the database exception then create specific fault
            else if (error is System.Data.SQLite.SQLiteException)
            {
                // SQLite errors get their own code, kept apart from the backend database failures.
                faultCode = FaultCode.CreateSenderFaultCode(ConfigurationDatabaseExceptionId, FaultNamespace);
            }
            // If filter communication exception then create specific fault
            else if (error is FilterCommException)
            {
                // An exception matching none of these checks leaves faultCode null and the fault
                // untouched, so WCF builds its default fault for it.
                faultCode = FaultCode.CreateSenderFaultCode(FilterCommExceptionId, FaultNamespace);
            }

            // If we know the fault code lets create the fault
            if (faultCode != null)
            {
                // Create the fault that we pass back
                FaultException faultException = new FaultException(new FaultReason(error.Message), faultCode);
                // The exception message becomes the fault reason, so its text reaches the caller.
                System.ServiceModel.Channels.MessageFault messageFault = faultException.CreateMessageFault();
                // The reply uses the message version of the request and the action of the fault
                // exception.
                fault = System.ServiceModel.Channels.Message.CreateMessage(version, messageFault, faultException.Action);
            }
        }
        #endregion
    }
}
