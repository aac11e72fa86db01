using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace AuthenticatorsExample
{
  /// <summary>
  /// Creates each authenticator, runs its calls and disposes it, printing what it holds and, at
  /// the end, what the native stand-ins still hold.
  /// </summary>
  internal static class Program
  {
    [DllImport("advapi32.dll")]
    private static extern bool OpenProcessToken(IntPtr processHandle, uint desiredAccess, out IntPtr tokenHandle);

    [DllImport("kernel32.dll")]
    private static extern bool CloseHandle(IntPtr handle);

    // Not Windows calls: the stand-ins' counts of live handles and refused releases.
    [DllImport("kernel32.dll")]
    private static extern int KernelObjects(out int refusedReleases);

    [DllImport("secur32.dll")]
    private static extern int SspiHandles(out int refusedReleases);

    private static unsafe void* Token()
    {
      // (HANDLE)-1 is GetCurrentProcess(); 0xF01FF is TOKEN_ALL_ACCESS.
      IntPtr token;
      OpenProcessToken(new IntPtr(-1), 0xF01FF, out token);
      return (void*) token;
    }

    private static object State(ChainedNegotiateAuthenticator authenticator)
    {
      return typeof(ChainedNegotiateAuthenticator).GetField("state", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(authenticator);
    }

    // The upstream server's answer to the first token: an NTLM CHALLENGE (signature, type 2, empty
    // target name, flags, 8-byte challenge).
    private static string Challenge()
    {
      byte[] message = new byte[32];
      Encoding.ASCII.GetBytes("NTLMSSP").CopyTo(message, 0);
      BitConverter.GetBytes(2).CopyTo(message, 8);
      BitConverter.GetBytes(32).CopyTo(message, 16);
      BitConverter.GetBytes(0x00088205).CopyTo(message, 20);
      Encoding.ASCII.GetBytes("01234567").CopyTo(message, 24);
      return Convert.ToBase64String(message);
    }

    private static void Exchange(string name, ChainedNegotiateAuthenticator authenticator)
    {
      string reply;
      Console.WriteLine("{0}: state {1}", name, State(authenticator));
      int status = authenticator.ProcessToken(null, out reply);
      Console.WriteLine("{0}: first token, status 0x{1:X}, state {2}, sends {3}", name, status, State(authenticator), reply);
      status = authenticator.ProcessToken(Challenge(), out reply);
      // The AUTHENTICATE message names the domain and then the user after its 64-byte header.
      byte[] message = Convert.FromBase64String(reply);
      int domainBytes = BitConverter.ToUInt16(message, 28);
      Console.WriteLine("{0}: challenge answered, status 0x{1:X}, state {2}, sends {3} ({4}\\{5})", name, status, State(authenticator), reply,
        Encoding.Unicode.GetString(message, 64, domainBytes), Encoding.Unicode.GetString(message, 64 + domainBytes, message.Length - 64 - domainBytes));
      authenticator.Dispose();
      Console.WriteLine("{0}: disposed", name);
    }

    private static unsafe int Main()
    {
      var basic = new BasicAuthenticator();
      basic.hToken = Token();
      Console.WriteLine("Basic: holds logon token {0}", (IntPtr) basic.hToken);
      basic.UnInit();
      Console.WriteLine("Basic: after UnInit holds {0}", (IntPtr) basic.hToken);
      basic.Dispose();

      var negotiate = new NegotiateAuthenticator();
      negotiate.hToken = Token();
      Console.WriteLine("Negotiate: holds token {0} and its data buffer", (IntPtr) negotiate.hToken);
      negotiate.Dispose();
      Console.WriteLine("Negotiate: disposed, holds {0}", (IntPtr) negotiate.hToken);

      Exchange("Chained (user)", new ChainedNegotiateAuthenticatorWrapper("EXAMPLE", "alice", "secret"));
      void* token = Token();
      Exchange("Chained (token)", new ChainedNegotiateAuthenticator(token));
      // The impersonation token stays the caller's.
      CloseHandle((IntPtr) token);

      int kernelRefused, sspiRefused;
      int kernelLive = KernelObjects(out kernelRefused);
      int sspiLive = SspiHandles(out sspiRefused);
      Console.WriteLine("Stand-ins: kernel32 {0} live blocks and handles, {1} refused releases; secur32 {2} live handles, {3} refused releases",
        kernelLive, kernelRefused, sspiLive, sspiRefused);
      return kernelLive + kernelRefused + sspiLive + sspiRefused == 0 ? 0 : 1;
    }
  }
}
