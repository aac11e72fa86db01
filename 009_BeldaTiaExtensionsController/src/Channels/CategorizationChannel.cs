/*
 * Wraps a Thrift client for the categorization service. Starting sends the licensing and then the
 * start options, and the pair is retried up to a count the caller gives. Other calls update flags
 * or licensing, shut the service down, or probe it. Every service call goes through the base
 * class's WithClient. IsStarted needs the service to report a loaded state, while IsOpen needs
 * only a reply.
 */
using System;
using Log = BeldaTia.ExtensionsController.Log;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.ThriftHelper;

namespace BeldaTia.ExtensionsController.Channels
{
    public class CategorizationChannel : ThriftCommunication<CategorizationControllerService.Client>
    {
        public CategorizationChannel( string channelAddress )
            : base( channelAddress )
        {
            // Set once after the base constructor runs; nothing else in this class changes it.
            this.TimeOut = Constants.ThriftExtensionsCommunicationTimeout;
        }


        /// <summary>
        /// The do-while always makes one attempt, even when numberOfRetries is zero or negative. A
        /// failed start is only logged, never thrown.
        /// </summary>
        public void Start( int numberOfRetries, CategorizationLicesingInfo licensing )
        {
            int nrOfRetries = 0;

            bool shouldRetry = true;

            do
            {
                shouldRetry = !this.TryStart( licensing );

                // Counts attempts, not retries. With numberOfRetries 3 and success on the second
                // attempt, the loop stops at 2 and logs "successful" with 2.
                nrOfRetries++;
            } while ( shouldRetry && nrOfRetries < numberOfRetries );

            Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Information, 0, "Starting categorization channel: {0}. Retry count: {1}", shouldRetry ? "failed" : "successful", nrOfRetries );
        }

        /// <summary>
        /// Returns true only when both ConfigureLicensing and StartOperation return without
        /// throwing. If licensing throws, StartOperation is never sent.
        /// </summary>
        private bool TryStart( CategorizationLicesingInfo licensingInfo )
        {
            bool result = false;
            try
            {
                Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Information, 0, "Intializing webgrade extension" );
                this.WithClient( client => client.ConfigureLicensing( licensingInfo ) );
                CategorizationStartOptions options = new CategorizationStartOptions();
                options.IsLoadingStandardDbRequiredBeforeReportingFullyOperational = false;

                this.WithClient( client => client.StartOperation( options ) );
                Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Information, 0, "Webgrade extension initialized successfuly." );
                result = true;
            }
            catch ( FilterCommunicationException )
            {
            }
            catch ( FilterApplicationCommunicationException )
            {
            }
            catch ( Exception ex )
            {
                // The two communication exception types are swallowed with no log entry, and any
                // other exception is logged as an error. Every failure returns false, so Start
                // tries again.
                Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Error, 0, "Unknown exception occurred during categorization start: {0}.", ex );
            }

            return result;
        }

        /// <summary>
        /// Answers true without contacting the service; IsStarted and IsOpen are the calls that
        /// query it.
        /// </summary>
        public bool IsRunning()
        {
            return true;
        }

        public void ShutDown()
        {
            // The shutdown request is sent over the channel before CloseChannel closes it.
            this.WithClient( client => client.ShutDown() );
            this.CloseChannel();
        }

        public void Enable()
        {
            // Not used by categorization.
        }

        public void Disable()
        {
            // Not used by categorization.
        }

        public void UpdateOperationFlags( CategorizationOperationFlags newFlags )
        {
            this.WithClient( client => client.ConfigureOperationFlags( newFlags ) );
        }       

        public void UpdateLicensingInformation( CategorizationLicesingInfo newInfo )
        {
            // This is the same call TryStart makes, but with no retry or exception handling, so
            // failures reach the caller.
            this.WithClient( client => client.ConfigureLicensing( newInfo ) );
        }

        /// <summary>
        /// True only for fullyOperational or finishedLoadingLightDb. Any other status, or any
        /// exception, gives false, and the exception is logged at Verbose level.
        /// </summary>
        public bool IsStarted()
        {
            try
            {
                Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Verbose, 0, "Check if categorization channel is started." );

                var result = this.WithClient<CategorizationLoadingReporting>( client => client.GetLoadingStatus() );

                Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Verbose, 0, "Getting loading status for categorization result: {0}", Enum.GetName( typeof( CategorizationLoadingReporting ), result ) );

                return ( result == CategorizationLoadingReporting.fullyOperational || 
                    result == CategorizationLoadingReporting.finishedLoadingLightDb );
            }
            catch ( FilterCommunicationException e )
            {
                Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Verbose, 0, "filter communication exception on categorization is started: {0}", e );
            }
            catch ( FilterApplicationCommunicationException e )
            {
                Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Verbose, 0, "filter communication exception on categorization is started: {0}", e );
            }
            catch ( Exception e )
            {
                Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Verbose, 0, "Unknown filter communication exception on categorization is started: {0}", e );
            }

            return false;

        }

        /// <summary>
        /// Any reply from GetLoadingStatus counts as open, whatever its value. Only the two
        /// communication exception types are caught, so, unlike IsStarted, other exceptions reach
        /// the caller.
        /// </summary>
        public bool IsOpen()
        {
            try
            {
                this.WithClient<CategorizationLoadingReporting>( client => client.GetLoadingStatus() );
                return true;
            }
            catch ( FilterCommunicationException e )
            {
                Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Verbose, 0, "filter communication exception on categorization is open: {0}", e );
            }
            catch ( FilterApplicationCommunicationException e )
            {
                Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Verbose, 0, "filter communication exception on categorization is open: {0}", e );
            }

            return false;
        }

        /// <param name="timeout">
        /// Sets timeout for IsOpen operation. If null, a zero timeout is used.
        /// </param>
        public bool IsOpen( TimeSpan? timeout )
        {
            // Polls IsOpen back to back, with no pause, until it succeeds or the wait runs out.
            // With a null or zero timeout, (end - start) < 0 is false at once, so no call is made
            // and false is returned. With 2 seconds, calls repeat for about 2 seconds.
            TimeSpan waitFor = timeout ?? new TimeSpan( 0 );

            bool filterIsOpen = false;
            DateTime start = DateTime.Now;
            DateTime end = DateTime.Now;

            while ( !filterIsOpen && ( end - start ) < waitFor )
            {
                filterIsOpen = this.IsOpen();
                end = DateTime.Now;
            }

            return filterIsOpen;
        }
    }
}
