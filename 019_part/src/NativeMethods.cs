/*
 * Declares the native Windows entry points that the authenticators call through P/Invoke: heap
 * blocks, handles, impersonation, and the SSPI credential and context calls. It also holds a
 * shared count that InitiateSecurityToken raises with Interlocked.Increment each time LocalAlloc
 * returns a block.
 */
using System.Runtime.InteropServices;

/// <summary>
/// The module-level part of the library (C++/CLI's &lt;Module&gt;): the count of blocks taken
/// with LocalAlloc and not yet freed, and the native calls the authenticators make.
/// </summary>
internal static class NativeMethods
{
  /// <summary>
  /// Shared by every authenticator and changed with Interlocked, so concurrent exchanges don't lose
  /// updates.
  /// </summary>
  public static int g_allocationCounter;

  [DllImport("kernel32.dll")]
  public static extern unsafe void* LocalAlloc(uint uFlags, uint uBytes);

  [DllImport("kernel32.dll")]
  public static extern unsafe void* LocalFree(void* hMem);

  [DllImport("kernel32.dll")]
  public static extern unsafe int CloseHandle(void* hObject);

  /// <summary>
  /// InitiateSecurityToken calls this before AcquireCredentialsHandleW so the credentials are the
  /// token user's, then calls RevertToSelf right after to drop the impersonation.
  /// </summary>
  [DllImport("advapi32.dll")]
  public static extern unsafe int ImpersonateLoggedOnUser(void* hToken);

  [DllImport("advapi32.dll")]
  public static extern int RevertToSelf();

  /// <summary>
  /// Unicode marshals both strings as UTF-16, and ExactSpelling binds the W export by that name
  /// alone; a null principal goes across as a null pointer.
  /// </summary>
  [DllImport("secur32.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
  public static extern unsafe int AcquireCredentialsHandleW(
    string pszPrincipal,
    string pszPackage,
    uint fCredentialUse,
    void* pvLogonId,
    _SEC_WINNT_AUTH_IDENTITY_W* pAuthData,
    void* pGetKeyFn,
    void* pvGetKeyArgument,
    _SecHandle* phCredential,
    long* ptsExpiry);

  [DllImport("secur32.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
  public static extern unsafe int InitializeSecurityContextW(
    _SecHandle* phCredential,
    _SecHandle* phContext,
    string pszTargetName,
    uint fContextReq,
    uint Reserved1,
    uint TargetDataRep,
    _SecBufferDesc* pInput,
    uint Reserved2,
    _SecHandle* phNewContext,
    _SecBufferDesc* pOutput,
    uint* pfContextAttr,
    long* ptsExpiry);

  [DllImport("secur32.dll")]
  public static extern unsafe int DeleteSecurityContext(_SecHandle* phContext);

  [DllImport("secur32.dll")]
  public static extern unsafe int FreeCredentialsHandle(_SecHandle* phCredential);

  [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
  public static extern unsafe int memcpy_s(void* dest, uint destSize, void* src, uint count);
}
