/*
 * Computes license seat usage. The limit comes from the user-count limitation in the licensing
 * controller's information. The overage compares that limit with the monitored-user count from the
 * just-in-time data provider, cast to int. The class is exported as a shared MEF part.
 */
using System;
using BeldaTia.Common.Interfaces;
using System.ComponentModel.Composition;

namespace BeldaTia.Alerter
{
    [PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.Shared)]
    [Export(typeof(ILicensedSeatsStatus))]
    public class LicensedSeatsStatus:ILicensedSeatsStatus
    {
        LicensingController licensingController;
        IJustInTimeDataProvider jitDataProvider;

        [ImportingConstructor]
        public LicensedSeatsStatus(LicensingController licensingController, 
                                   IJustInTimeDataProvider jitDataProvider)
        {
            this.licensingController = licensingController;
            this.jitDataProvider = jitDataProvider;
        }

        /// <summary>
        /// Returns how many monitored users are over the limit, never a negative number. With a
        /// limit of 50 and 53 users the difference is -3, and 3 is returned. With a limit of 50 and
        /// 40 users the result is 0.
        /// </summary>
        public int GetExceededLicenseSeats()
        {
            var monitoredUsersCount = (int)jitDataProvider.GetMonitoredUsers();
            var licenseSeatsLimit = GetLicensedSeatsLimit();
            var seatsDifference = licenseSeatsLimit - monitoredUsersCount;

            if (seatsDifference >= 0)
            {
                return 0;
            }
            else
            {
                return Math.Abs(seatsDifference);
            }
        }

        public int GetLicensedSeatsLimit()
        {
            var result = licensingController.LincensingInformation.Limitations.UsersCount;

            return result;
        }
    }
}
