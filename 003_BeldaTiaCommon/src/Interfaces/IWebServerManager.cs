/*
 * Contract for switching Windows authentication on or off on the web server.
 */
namespace BeldaTia.Common.Interfaces
{
    public interface IWebServerManager
    {
        void UpdateWindowsAuthenticationState(bool state);
    }
}
