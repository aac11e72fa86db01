/*
 * Plain holder for the update server account, the proxy server address, port and credentials, and
 * the license and server addresses used to connect.
 */
namespace BeldaTia.AutoUpdate
{
    public class ConnectionParameters
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string ProxyServerAddress { get; set; }
        public string ProxyServerPort { get; set; }
        public string ProxyUsername { get; set; }
        public string ProxyPassword { get; set; }

        public string LicenseUrl { get; set; }
        public string Server { get; set; }
    }
}
