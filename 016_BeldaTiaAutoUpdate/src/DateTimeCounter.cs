/*
 * Tracks how long a license has gone without a successful check. BuiltInDateTimeFactory supplies
 * local time, or a caller can pass its own DateTimeFactory. UpdateIsValid moves or holds the last
 * success time according to each check result. ShouldDisableEngines compares the time since then
 * against the configured limit.
 */
using System;
using BeldaTia.Common;

namespace BeldaTia.AutoUpdate
{
    class BuiltInDateTimeFactory : DateTimeFactory
    {
        public DateTime Now()
        {
            return DateTime.Now;
        }
    }

    public class DateTimeLicenseCheckCounter : LicenseCheckCounter
    {
        private DateTime lastSuccesfullCheck;
        private bool isCounterStarted;
        private DateTimeFactory timeFactory;

        public bool IsCounterStarted { get { return isCounterStarted; } }

        public DateTimeLicenseCheckCounter()
        {
            this.timeFactory = new BuiltInDateTimeFactory();
            // The construction time counts as the last success, so a new counter starts with the
            // full allowance.
            this.lastSuccesfullCheck = this.timeFactory.Now();
            this.isCounterStarted = false;
        }

        public DateTimeLicenseCheckCounter(DateTimeFactory timeFactory)
        {
            this.timeFactory = timeFactory;
            this.lastSuccesfullCheck = this.timeFactory.Now();
            this.isCounterStarted = false;
        }

        public void UpdateIsValid(LicenseValidity validity)
        {
            if (validity.IsLicenseValid)
            {
                // A valid license resets the clock and stops the counter.
                this.lastSuccesfullCheck = timeFactory.Now();
                this.isCounterStarted = false;
            }
            else
            {
                if (this.isCounterStarted)
                {
                    if (validity.WasExceptionThrown)
                    {
                        if (!this.ShouldDisableEngines())
                        {
                            // While the counter runs, a check that failed with an exception moves
                            // the last success time forward by the configured span, as long as the
                            // limit has not yet been reached. Plain invalid results give no extra
                            // time.
                            lastSuccesfullCheck += Constants.OnlinceLicenseVerificationTimeSpan;
                        }
                    }
                }
                else
                {
                    if (!validity.WasExceptionThrown)
                    {
                        // The counter starts only on a clear invalid answer. An exception before
                        // the counter starts changes nothing.
                        this.isCounterStarted = true;
                    }
                }

            }
        }

        public bool ShouldDisableEngines()
        {
            // Uses only elapsed time and ignores isCounterStarted. For example, with a 7-day
            // setting and a last success 8 days ago, this returns true.
            TimeSpan time = this.timeFactory.Now() - this.lastSuccesfullCheck;

            if (time >= Properties.Settings.Default.TimeSpanUntilLicensedWillBeDisabledFromLicenseVerifier)
            {
                return true;
            }
            else
            {
                return false;
            }

        }
    }
}
