using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Text;

namespace BeldaTia.FilterComm
{
    /// <summary>
    /// A name the filter sends in a web-browsing entry.
    /// </summary>
    internal struct WBName
    {
        public string value;
    }

    /// <summary>
    /// One entry of the filter's web-browsing quota table: a policy, a user, the quota and how much
    /// of it is used; szStatus is "OK" for a valid entry.
    /// </summary>
    internal struct WBUsersResponse
    {
        public string szStatus;
        public long imThreshold;
        public long imCurrentCount;
        public WBName ruleName;
        public WBName userName;
    }

    /// <summary>
    /// The filter's web-browsing search pipe could not be reached, or broke during a call.
    /// </summary>
    [Serializable]
    public class NamedPipeIOException : IOException
    {
        public NamedPipeIOException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// Asks the filter's web-browsing search pipe about the quota policies. Each call is one
    /// request: the call name and its arguments, answered by a flag, a message and, for a search,
    /// the entries found.
    /// </summary>
    internal class WebBrowsingSearch
    {
        private const string PipeName = "WebMonitor-Protector.Filter-WebBrowsingSearch";

        private const int ConnectTimeoutMilliseconds = 5000;

        public void CheckWBPoliciesStatus()
        {
            Ask("CheckWBPoliciesStatus", reader => 0);
        }

        /// <summary>
        /// Empty names match every policy or user.
        /// </summary>
        public List<WBUsersResponse> FindWBPolicy(string policyName, string username)
        {
            return Ask("FindWBPolicy", reader =>
            {
                var entries = new List<WBUsersResponse>();
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    entries.Add(new WBUsersResponse
                    {
                        szStatus = reader.ReadString(),
                        imThreshold = reader.ReadInt64(),
                        imCurrentCount = reader.ReadInt64(),
                        ruleName = new WBName { value = reader.ReadString() },
                        userName = new WBName { value = reader.ReadString() }
                    });
                }
                return entries;
            }, policyName, username);
        }

        public void ResetWBPolicyTreshold(string policyName, string username)
        {
            Ask("ResetWBPolicyTreshold", reader => 0, policyName, username);
        }

        private static T Ask<T>(string call, Func<BinaryReader, T> readAnswer, params string[] arguments)
        {
            try
            {
                using (var pipe = new NamedPipeClientStream(".", PipeName, PipeDirection.InOut))
                {
                    pipe.Connect(ConnectTimeoutMilliseconds);
                    var writer = new BinaryWriter(pipe, Encoding.UTF8);
                    writer.Write(call);
                    writer.Write(arguments.Length);
                    foreach (var argument in arguments)
                    {
                        writer.Write(argument ?? String.Empty);
                    }
                    writer.Flush();

                    var reader = new BinaryReader(pipe, Encoding.UTF8);
                    bool done = reader.ReadBoolean();
                    string message = reader.ReadString();
                    if (!done)
                    {
                        throw new ApplicationException(String.Format("the filter refused {0}: {1}", call, message));
                    }
                    return readAnswer(reader);
                }
            }
            catch (Exception e) when (e is IOException || e is TimeoutException)
            {
                throw new NamedPipeIOException(String.Format("web-browsing search pipe failed during {0}: {1}", call, e.Message), e);
            }
        }
    }
}
