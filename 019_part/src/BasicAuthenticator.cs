/*
 * Holds a native token handle; UnInit closes it only when non-null and then nulls it, so repeated
 * calls do nothing more, and Dispose(true) runs UnInit and skips finalization.
 */
using System;
using System.Runtime.InteropServices;

public class BasicAuthenticator : IDisposable
{
  public unsafe void* hToken;

  public unsafe BasicAuthenticator()
  {
    hToken = null;
  }

  public unsafe void UnInit()
  {
    void* pVoid = hToken;
    if (IntPtr.Zero != (IntPtr) pVoid)
    {
      NativeMethods.CloseHandle(pVoid);
      hToken = null;
    }
  }

  protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
  {
    if (bDisposing)
      UnInit();
  }

  public void Dispose()
  {
    Dispose(true);
    GC.SuppressFinalize(this);
  }
}
