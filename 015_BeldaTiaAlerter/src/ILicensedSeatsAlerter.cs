/*
 * Callback that LicensedSeatsMonitor invokes on each scheduled used-license check.
 */
namespace BeldaTia.Alerter
{
    public interface ILicensedSeatsAlerter
    {
        void OnUsedLicensesCheck();
    }
}
