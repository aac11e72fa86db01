/*
 * Proxy address, port and credentials. ToString masks a non-empty password as four asterisks.
 */
namespace BeldaTia.Common.Data
{
  public class ProxySettings
  {
    public string IP;
    public string Port;
    public string User;
    public string Password;

    public override string ToString()
    {
      return string.Format("IP: {0}, Port: {1}, User: {2}, Password: {3}", IP, Port, User, string.IsNullOrEmpty(Password) ? Password : "****");
    }
  }
}
