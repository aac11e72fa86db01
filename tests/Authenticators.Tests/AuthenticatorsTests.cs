using System;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;

namespace Authenticators.Tests
{
    /// <summary>
    /// Each authenticator takes its handles from the native stand-ins (stubs/native), releases them
    /// on Dispose or UnInit, and a second release leaves the stand-ins untouched (no refused release).
    /// </summary>
    public unsafe class AuthenticatorsTests
    {
        [DllImport("libkernel32.so")]
        private static extern bool OpenProcessToken(IntPtr processHandle, uint desiredAccess, out IntPtr tokenHandle);

        [DllImport("libkernel32.so")]
        private static extern bool CloseHandle(IntPtr handle);

        [DllImport("libkernel32.so")]
        private static extern int KernelObjects(out int refusedReleases);

        [DllImport("libsecur32.so")]
        private static extern int SspiHandles(out int refusedReleases);

        /// <summary>Live kernel32 blocks and handles, live SSPI handles, and all refused releases.</summary>
        private static (int kernel, int sspi, int refused) Held()
        {
            int kernelRefused, sspiRefused;
            int kernel = KernelObjects(out kernelRefused);
            int sspi = SspiHandles(out sspiRefused);
            return (kernel, sspi, kernelRefused + sspiRefused);
        }

        private static void* Token()
        {
            IntPtr token;
            // Asserting here stops a test at the open rather than at a later count check; the
            // token counts as one kernel object.
            Assert.True(OpenProcessToken(new IntPtr(-1), 0xF01FF, out token));
            return (void*)token;
        }

        private static string Challenge()
        {
            // 32 bytes: the NTLMSSP signature at offset 0, the message type 2 at offset 8 and a
            // flags value at offset 20, the rest zero, sent as Base64 as ProcessToken takes
            // tokens.
            byte[] message = new byte[32];
            Encoding.ASCII.GetBytes("NTLMSSP").CopyTo(message, 0);
            BitConverter.GetBytes(2).CopyTo(message, 8);
            BitConverter.GetBytes(0x00088205).CopyTo(message, 20);
            return Convert.ToBase64String(message);
        }

        [Fact]
        public void BasicAuthenticatorClosesItsTokenOnUnInitOnce()
        {
            var before = Held();
            var authenticator = new BasicAuthenticator();
            // The token goes straight into the field, so it is the only growth and UnInit must
            // close it.
            authenticator.hToken = Token();
            Assert.Equal(before.kernel + 1, Held().kernel);

            authenticator.UnInit();
            Assert.Equal(before, Held());
            // UnInit has already released everything, so Dispose must neither free again nor be
            // refused.
            authenticator.Dispose();
            Assert.Equal(before, Held());
        }

        [Fact]
        public void NegotiateAuthenticatorFreesItsBufferAndTokenOnUnInitOnce()
        {
            var before = Held();
            var authenticator = new NegotiateAuthenticator();
            authenticator.hToken = Token();
            // Two objects: the token plus one the constructor takes, and UnInit must free both.
            Assert.Equal(before.kernel + 2, Held().kernel);

            authenticator.UnInit();
            Assert.Equal(before, Held());
            authenticator.Dispose();
            Assert.Equal(before, Held());
        }

        /// <summary>
        /// The first token goes to the server, the challenge's answer names the given user; then the
        /// exchange is over: another token gets no reply and a call without one is refused.
        /// </summary>
        private static void Exchange(ChainedNegotiateAuthenticator authenticator, string user)
        {
            string reply;
            // A null input opens the exchange and must give a first token to send.
            authenticator.ProcessToken(null, out reply);
            Assert.NotNull(reply);
            Assert.Equal(0, authenticator.ProcessToken(Challenge(), out reply));
            byte[] message = Convert.FromBase64String(reply);
            // The answer's bytes from offset 64 on, read as UTF-16, end with the user the
            // authenticator acts for: domain and name run together for the wrapper.
            Assert.EndsWith(user, Encoding.Unicode.GetString(message, 64, message.Length - 64));
            Assert.Equal(0, authenticator.ProcessToken(Challenge(), out reply));
            Assert.Null(reply);
            Assert.Equal(-1, authenticator.ProcessToken(null, out reply));
        }

        [Fact]
        public void ChainedNegotiateAuthenticatorWrapperReleasesCredentialsAndContextOnDisposeOnce()
        {
            var before = Held();
            var authenticator = new ChainedNegotiateAuthenticatorWrapper("EXAMPLE", "alice", "secret");
            Exchange(authenticator, "EXAMPLEalice");
            // Data buffer, credentials and context blocks; credentials and context handles.
            Assert.Equal((before.kernel + 3, before.sspi + 2, before.refused), Held());

            authenticator.Dispose();
            Assert.Equal(before, Held());
            authenticator.Dispose();
            Assert.Equal(before, Held());
        }

        [Fact]
        public void ChainedNegotiateAuthenticatorWithTokenReleasesItsHandlesOnDisposeOnceAndLeavesTheToken()
        {
            // The token is taken before the snapshot, so the authenticator is not charged for it
            // and Dispose must leave it; the test closes it itself at the end.
            void* token = Token();
            var before = Held();
            var authenticator = new ChainedNegotiateAuthenticator(token);
            Exchange(authenticator, Environment.UserName);
            Assert.Equal((before.kernel + 3, before.sspi + 2, before.refused), Held());

            authenticator.Dispose();
            Assert.Equal(before, Held());
            authenticator.Dispose();
            Assert.Equal(before, Held());
            Assert.True(CloseHandle((IntPtr)token));
        }
    }
}
