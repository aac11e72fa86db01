using System;
using System.Runtime.InteropServices;
using System.Threading;

public partial class ChainedNegotiateAuthenticator
{
  /// <summary>
  /// Writes the next Negotiate token for the upstream server, Base64 in infoToSendToClient. The
  /// first call takes the credentials (the given user, or the impersonation token's user) and
  /// starts the context; the next one answers the server's challenge. Returns the SSPI status.
  /// </summary>
  protected unsafe int InitiateSecurityToken(byte[] tokenBytes, out string infoToSendToClient)
  {
    infoToSendToClient = null;
    long expiry;
    int status;
    if (pContextHandle == null)
    {
      fixed (char* pUser = strUserName, pDomain = strDomain, pPassword = strPassword)
      {
        _SEC_WINNT_AUTH_IDENTITY_W identity;
        identity.User = pUser;
        identity.UserLength = strUserName == null ? 0U : (uint) strUserName.Length;
        identity.Domain = pDomain;
        identity.DomainLength = strDomain == null ? 0U : (uint) strDomain.Length;
        identity.Password = pPassword;
        identity.PasswordLength = strPassword == null ? 0U : (uint) strPassword.Length;
        // SEC_WINNT_AUTH_IDENTITY_UNICODE
        identity.Flags = 2U;
        // With a token, the credentials are those of its user, taken while impersonating it.
        if (hImpersonationToken != null)
          NativeMethods.ImpersonateLoggedOnUser(hImpersonationToken);
        // 2 is SECPKG_CRED_OUTBOUND.
        status = NativeMethods.AcquireCredentialsHandleW(null, "Negotiate", 2U, null,
          hImpersonationToken != null ? null : &identity, null, null, phCreds, &expiry);
        if (hImpersonationToken != null)
          NativeMethods.RevertToSelf();
      }
      if (status != 0)
        return status;
      // The context handle lives in an 8-byte block like the credentials handle; UnInit frees it.
      void* pv = NativeMethods.LocalAlloc(64U, 8U);
      if (pv != null)
        Interlocked.Increment(ref NativeMethods.g_allocationCounter);
      pContextHandle = (_SecHandle*) pv;
    }
    _SecBuffer inBuffer;
    _SecBuffer outBuffer;
    _SecBufferDesc inDesc;
    _SecBufferDesc outDesc;
    uint attributes;
    fixed (byte* pToken = tokenBytes)
    {
      // 2 is SECBUFFER_TOKEN; the reply is written into the data buffer.
      inBuffer.cbBuffer = tokenBytes == null ? 0U : (uint) tokenBytes.Length;
      inBuffer.BufferType = 2U;
      inBuffer.pvBuffer = pToken;
      inDesc.ulVersion = 0U;
      inDesc.cBuffers = 1U;
      inDesc.pBuffers = &inBuffer;
      outBuffer.cbBuffer = (uint) nBufferSize;
      outBuffer.BufferType = 2U;
      outBuffer.pvBuffer = pDataBuffer;
      outDesc.ulVersion = 0U;
      outDesc.cBuffers = 1U;
      outDesc.pBuffers = &outBuffer;
      // 16 is SECURITY_NATIVE_DREP. The first call has no context yet and no input.
      status = NativeMethods.InitializeSecurityContextW(phCreds,
        state == ChainedAuthenticationState.cauthsNotInitialized ? null : pContextHandle, null,
        0U, 0U, 16U, tokenBytes == null ? null : &inDesc, 0U, pContextHandle, &outDesc, &attributes,
        &expiry);
    }
    // SEC_I_CONTINUE_NEEDED: the server's challenge comes next; SEC_E_OK: the exchange is done.
    if (status != 0x90312 && status != 0)
      return status;
    state = status == 0 ? ChainedAuthenticationState.cauthsAuthenticated : ChainedAuthenticationState.cauthsFinished;
    if (outBuffer.cbBuffer != 0U)
    {
      byte[] reply = new byte[outBuffer.cbBuffer];
      Marshal.Copy((IntPtr) pDataBuffer, reply, 0, reply.Length);
      infoToSendToClient = Convert.ToBase64String(reply);
    }
    return status;
  }
}
