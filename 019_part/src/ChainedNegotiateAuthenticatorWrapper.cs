/// <summary>
/// Passes the domain, user name and password straight to the base constructor and adds nothing
/// else.
/// </summary>
public class ChainedNegotiateAuthenticatorWrapper : ChainedNegotiateAuthenticator
{
  public ChainedNegotiateAuthenticatorWrapper(
    string p_strDomain,
    string p_strUserName,
    string p_strPassword)
    : base(p_strDomain, p_strUserName, p_strPassword)
  {
  }
}
