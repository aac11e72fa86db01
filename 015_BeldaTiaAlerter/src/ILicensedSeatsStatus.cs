/*
 * Reports the licensed seat limit and how many seats exceed it.
 */
namespace BeldaTia.Alerter
{
    public interface ILicensedSeatsStatus
    {
        int GetExceededLicenseSeats();
        int GetLicensedSeatsLimit();
    }
}
