/*
 * Owns three native resources for a negotiate exchange: a block holding the security context
 * handle, a growable data buffer and a token handle. The constructor allocates a 3000-byte buffer
 * up front, and AllocateDataBuffer only ever grows it, copying the old contents under a lock on
 * this object. UnInit releases each resource that is non-null and nulls its field, so it can run
 * more than once; Dispose(true) reaches it through Destroy.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Threading;
using msclr;

public class NegotiateAuthenticator : MarshalByRefObject, IDisposable
{
  protected unsafe _SecHandle* pContextHandle;
  protected unsafe byte* pDataBuffer;
  protected int nBufferSize;
  public unsafe void* hToken;

  public unsafe NegotiateAuthenticator()
  {
    pContextHandle = null;
    hToken = null;
    pDataBuffer = null;
    nBufferSize = 0;
    AllocateDataBuffer(3000);
  }

  private void Destroy()
  {
    UnInit();
  }

  public unsafe void UnInit()
  {
    _SecHandle* pContext = pContextHandle;
    void* v1;
    if (IntPtr.Zero != (IntPtr) pContext)
    {
      // The context is deleted through SSPI before the block holding its handle is freed.
      NativeMethods.DeleteSecurityContext(pContext);
      v1 = pContextHandle;
      if (null != v1)
      {
        NativeMethods.LocalFree(v1);
        Interlocked.Decrement(ref NativeMethods.g_allocationCounter);
      }
      pContextHandle = null;
    }
    byte* pData = pDataBuffer;
    if (IntPtr.Zero != (IntPtr) pData)
    {
      NativeMethods.LocalFree(pData);
      Interlocked.Decrement(ref NativeMethods.g_allocationCounter);
      pDataBuffer = null;
    }
    void* pHandle = hToken;
    if (IntPtr.Zero != (IntPtr) pHandle)
    {
      NativeMethods.CloseHandle(pHandle);
      hToken = null;
    }
  }

  [return: MarshalAs(UnmanagedType.U1)]
  protected unsafe bool AllocateDataBuffer(int newDataSize)
  {
    // A request no larger than the current size succeeds without reallocating, so the buffer never
    // shrinks.
    if (newDataSize <= nBufferSize)
      return true;
    @lock p = new @lock(this);
    try
    {
      void* pv = NativeMethods.LocalAlloc(64U, (uint) newDataSize);
      // When allocation fails, the old buffer and size stay unchanged.
      if (pv == null)
        return false;
      Interlocked.Increment(ref NativeMethods.g_allocationCounter);
      byte* pOldDataBuffer = pDataBuffer;
      if (IntPtr.Zero != (IntPtr) pOldDataBuffer)
      {
        // This copies the old size, nBufferSize, into the larger block; growing from 3000 to 4096
        // keeps the first 3000 bytes and leaves the rest zero-filled by flag 64.
        NativeMethods.memcpy_s(pv, (uint) newDataSize, pOldDataBuffer, (uint) nBufferSize);
        void* v = pDataBuffer;
        if (null != v)
        {
          NativeMethods.LocalFree(v);
          Interlocked.Decrement(ref NativeMethods.g_allocationCounter);
        }
      }
      nBufferSize = newDataSize;
      pDataBuffer = (byte*) pv;
      return true;
    }
    finally
    {
      p.Dispose();
    }
  }

  protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
  {
    if (bDisposing)
      Destroy();
  }

  public void Dispose()
  {
    Dispose(true);
    GC.SuppressFinalize(this);
  }
}
