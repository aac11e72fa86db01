/*
 * Drives one engine process over a Thrift client: it starts the process with retries, queries its
 * loading status, and enables, disables or shuts it down. Every call goes through the base class's
 * WithClient. The start attempts and the status queries catch the two filter communication
 * exceptions and turn them into false. Enable, Disable and ShutDown let any exception reach the
 * caller.
 */
using System;
using System.Diagnostics;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.ThriftHelper;

namespace BeldaTia.ExtensionsController.Channels
{
    class AVChannel : ThriftCommunication<AVService.Client>, IExtensionChannel
    {
        public AVChannel(string channelAddress) : base(channelAddress)
        {
            // The timeout is taken from BeldaTia.Common.Constants, not from this controller's own
            // Constants class.
            base.TimeOut = BeldaTia.Common.Constants.ThriftExtensionsCommunicationTimeout;
        }

        public void Start(int numberOfRetries)
        {
            int tries = 0;
            bool done = true;
            // The do-while makes at least one attempt, even when numberOfRetries is zero or
            // negative. With 3, a failure, a second failure and then any result make three calls.
            // The loop ends at the first success and does not pause between attempts.
            do
            {
                done = !TryStart();
                tries++;
            }while(done && tries < numberOfRetries);

        }

        bool TryStart()
        {
            bool success = false;
            try
            {
                base.WithClient((client) => client.Start());
                success = true;
            }
            catch (FilterCommunicationException )
            {
                success = false;
            }
            catch (FilterApplicationCommunicationException )
            {
                success = false;
            }

            return success;
        }

        public bool IsRunning()
        {
            try
            {
                LoadingStatus status = base.WithClient((client) => client.GetLoadingStatus());
                return status == LoadingStatus.Running;
            }
            catch (FilterCommunicationException)
            {
                return false;
            }
            catch (FilterApplicationCommunicationException)
            {
                return false;
            }
        }

        public void ShutDown()
        {
            base.WithClient((client) => client.ShutDown());
            base.CloseChannel();
        }

        public void Enable()
        {
            base.WithClient((client) => client.Enable());
        }

        public void Disable()
        {
            base.WithClient((client) => client.Disable());
        }

        public bool IsOpen()
        {
            try
            {
                // Any answer counts as open; unlike IsRunning, the returned status itself is
                // ignored.
                base.WithClient((client) => client.GetLoadingStatus());
                return true;
            }
            catch (FilterCommunicationException)
            {
                Log.Trace.TraceEvent(TraceEventType.Information, 0, "av channel {0} is not opened", base.EndpointName);
                return false;
            }
            catch (FilterApplicationCommunicationException)
            {
                Log.Trace.TraceEvent(TraceEventType.Information, 0, "av channel {0} is not opened", base.EndpointName);
                return false;
            }
        }

        public bool IsOpen(TimeSpan? timeout)
        {

            // A null timeout becomes zero, so the loop below never runs and the method returns
            // false without contacting the process.
            TimeSpan realTimeout = timeout ?? new TimeSpan();

            bool isOpen = false;
            DateTime start = DateTime.Now;
            DateTime current = DateTime.Now;

            // Polls until one probe succeeds or the timeout elapses. With two seconds, probes
            // repeat back to back, and a success after one second returns true at once.
            while (!isOpen && (current - start) < realTimeout)
            {
                isOpen = IsOpen();
                current = DateTime.Now;
            }

            return isOpen;
        }
    }
}
