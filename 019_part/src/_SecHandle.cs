using System.Runtime.InteropServices;

/// <summary>
/// SSPI handle of a credential or context (two 32-bit words in the 32-bit build); the
/// authenticators keep it in an 8-byte LocalAlloc block.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct _SecHandle
{
}

public struct _SecBuffer
{
  public uint cbBuffer;
  public uint BufferType;
  public unsafe void* pvBuffer;
}

public struct _SecBufferDesc
{
  public uint ulVersion;
  public uint cBuffers;
  public unsafe _SecBuffer* pBuffers;
}

public struct _SEC_WINNT_AUTH_IDENTITY_W
{
  public unsafe char* User;
  public uint UserLength;
  public unsafe char* Domain;
  public uint DomainLength;
  public unsafe char* Password;
  public uint PasswordLength;
  public uint Flags;
}
