/*
 * Extends the negotiate authenticator with either a stored domain, user name and password or a
 * caller-supplied impersonation token, plus a separately allocated credentials handle. Both
 * constructors start in the not-initialized state and allocate an 8-byte zero-filled block for the
 * credentials handle, counting it in the shared allocation counter. ProcessToken decodes a Base64
 * client token and passes it to InitiateSecurityToken only in the states that permit it.
 * Dispose(true) frees the credentials handle and its block before the base releases its context,
 * buffer and token.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;

public partial class ChainedNegotiateAuthenticator : NegotiateAuthenticator
{
  protected ChainedAuthenticationState state;
  protected string strDomain;
  protected string strUserName;
  protected string strPassword;
  protected unsafe void* hImpersonationToken;
  protected unsafe _SecHandle* phCreds;

  public unsafe ChainedNegotiateAuthenticator(
    string p_strDomain,
    string p_strUserName,
    string p_strPassword)
  {
    bool oSucceeded = false;
    try
    {
      strDomain = p_strDomain;
      strUserName = p_strUserName;
      strPassword = p_strPassword;
      state = ChainedAuthenticationState.cauthsNotInitialized;
      hImpersonationToken = null;
      // A null result is stored as is, and FreeCredentials then skips it; the counter is raised
      // only on success.
      void* pv = NativeMethods.LocalAlloc(64U, 8U);
      if (pv != null)
        Interlocked.Increment(ref NativeMethods.g_allocationCounter);
      phCreds = (_SecHandle*) pv;
      oSucceeded = true;
    }
    finally
    {
      // The object never reaches the caller if construction throws, so disposing the base here
      // releases the data buffer its constructor already allocated.
      if (!oSucceeded)
        base.Dispose(true);
    }
  }

  public unsafe ChainedNegotiateAuthenticator(void* p_hImpersonationToken)
  {
    bool oSucceeded = false;
    try
    {
      state = ChainedAuthenticationState.cauthsNotInitialized;
      hImpersonationToken = p_hImpersonationToken;
      void* pv = NativeMethods.LocalAlloc(64U, 8U);
      if (pv != null)
        Interlocked.Increment(ref NativeMethods.g_allocationCounter);
      phCreds = (_SecHandle*) pv;
      oSucceeded = true;
    }
    finally
    {
      if (!oSucceeded)
        base.Dispose(true);
    }
  }

  public int ProcessToken(string inputContext, out string infoToSendToClient)
  {
    int result = 0;
    Exception exception = null;
    byte[] tokenBytes = null;
    try
    {
      // Null or empty input leaves tokenBytes null, which is treated as the start of a new
      // exchange.
      if (!string.IsNullOrEmpty(inputContext))
        tokenBytes = Convert.FromBase64String(inputContext);
      if (tokenBytes == null)
      {
        // An empty token is accepted only before initialization; in any later state it returns -1
        // with null output.
        if (state != ChainedAuthenticationState.cauthsNotInitialized)
        {
          infoToSendToClient = null;
          return -1;
        }
        return this.InitiateSecurityToken(tokenBytes, out infoToSendToClient);
      }
      // A non-empty token in any state other than finished falls through and returns 0 with null
      // output.
      if (state == ChainedAuthenticationState.cauthsFinished)
        return this.InitiateSecurityToken(tokenBytes, out infoToSendToClient);
    }
    catch (Exception ex)
    {
      // Malformed Base64 makes Convert.FromBase64String throw FormatException, which is caught
      // here and thrown again to the caller.
      exception = ex;
    }
    if (exception != null)
      throw exception;
    infoToSendToClient = null;
    return result;
  }

  private unsafe void FreeCredentials()
  {
    _SecHandle* pCreds = phCreds;
    if (pCreds == null)
      return;
    // The SSPI credentials handle is released before the block holding it is freed, and nulling
    // phCreds makes a second call return early.
    NativeMethods.FreeCredentialsHandle(pCreds);
    void* v = phCreds;
    if (v == null)
      return;
    NativeMethods.LocalFree(v);
    Interlocked.Decrement(ref NativeMethods.g_allocationCounter);
    phCreds = null;
  }

  [HandleProcessCorruptedStateExceptions]
  protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
  {
    // On the finalizer path only the base is called; the credentials block is freed only during
    // explicit disposal.
    if (!bDisposing)
    {
      base.Dispose(false);
    }
    else
    {
      try
      {
        this.FreeCredentials();
      }
      finally
      {
        // The finally block makes the base release its context, buffer and token even if freeing
        // the credentials throws.
        base.Dispose(true);
      }
    }
  }
}
