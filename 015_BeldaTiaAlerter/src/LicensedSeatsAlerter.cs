/*
 * On each call, checks whether more users are monitored than the licence has seats, and if so
 * mails the administrators one message built from resource texts. Nothing is sent when there is no
 * excess.
 */
using System;
using System.ComponentModel.Composition;
using BeldaTia.Common;
using BeldaTia.Common.Interfaces;
using BeldaTia.Alerter.Properties;

namespace BeldaTia.Alerter
{
    /// <summary>
    /// Mails the administrators when more users are monitored than the licence has seats.
    /// </summary>
    [Export(typeof(ILicensedSeatsAlerter))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class LicensedSeatsAlerter : ILicensedSeatsAlerter
    {
        private ILicensedSeatsStatus seatsStatus;
        private MessageComposer composer;
        private IAlerter alerter;

        [ImportingConstructor]
        public LicensedSeatsAlerter(ILicensedSeatsStatus seatsStatus, MessageComposer composer, IAlerter alerter)
        {
            this.seatsStatus = seatsStatus;
            this.composer = composer;
            this.alerter = alerter;
        }

        public void OnUsedLicensesCheck()
        {
            using (new ActivityTracerScope(Log.Trace, "Checking used license seats"))
            {
                // Only a positive excess sends an alert; zero or a negative value sends nothing.
                var exceededSeats = seatsStatus.GetExceededLicenseSeats();
                if (exceededSeats > 0)
                {
                    // The excess goes in as the first format argument and the limit as the second;
                    // the limit is read only when an alert is sent.
                    var body = String.Format(Resources.LicensedSeatsExceededMessage, exceededSeats, seatsStatus.GetLicensedSeatsLimit());
                    alerter.SendEmailMessage(composer.ComposeMessage(body, Resources.LicensedSeatsExceeded));
                }
            }
        }
    }
}
