/// <summary>
/// Where the exchange with the upstream server stands: nothing sent yet, the first token sent and
/// the server's challenge awaited, or the challenge answered.
/// </summary>
public enum ChainedAuthenticationState
{
  cauthsNotInitialized,
  cauthsFinished,
  cauthsAuthenticated,
}
