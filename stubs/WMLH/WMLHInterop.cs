// Stands in for the filter engine's WMLH helper library (WMLHInterop), through which FilterComm
// asks the running filter for live connections, statistics, licence and engine states and tells
// it about configuration changes. Each call is one request on the filter's helper pipe
// (WebMonitor-Protector.Filter-Helper), answered by the filter engine (stubs/FilterEngine): the
// call name and its arguments as strings, then a flag and the answer text. A filter that cannot
// be reached or refuses the request gives an ApplicationException, as the helper reports errors.
using System;
using System.IO;
using System.IO.Pipes;
using System.Text;

public static class WMLHInterop
{
    public const string HelperPipeName = "WebMonitor-Protector.Filter-Helper";

    private const int ConnectTimeoutMilliseconds = 5000;

    private static string lastError = "";

    public static int GetState(int requestType)
    {
        return int.Parse(Ask("GetState", requestType));
    }

    public static string GetStatus(int statusType)
    {
        return Ask("GetStatus", statusType);
    }

    public static string GetVirusStatus(int engineStatusType)
    {
        return Ask("GetVirusStatus", engineStatusType);
    }

    public static int GetAVState(int engineType)
    {
        return int.Parse(Ask("GetAVState", engineType));
    }

    public static string GetVirusUpdateStatus(int engineType)
    {
        return Ask("GetVirusUpdateStatus", engineType);
    }

    public static int StartAction(int engineType)
    {
        return int.Parse(Ask("StartAction", engineType));
    }

    public static string GetCategory(string url)
    {
        return Ask("GetCategory", url);
    }

    public static int GetCheckNumber()
    {
        return int.Parse(Ask("GetCheckNumber"));
    }

    public static string GetLiveConnection(int index, string localHostIp)
    {
        return Ask("GetLiveConnection", index, localHostIp);
    }

    public static string GetPastConnection(int index)
    {
        return Ask("GetPastConnection", index);
    }

    public static string KillLiveConnection(uint killPass, uint killID, string localHostIp)
    {
        return Ask("KillLiveConnection", killPass, killID, localHostIp);
    }

    public static int ConfigChanged(string command)
    {
        return int.Parse(Ask("ConfigChanged", command));
    }

    public static string GetMaintenanceStartDate()
    {
        return Ask("GetMaintenanceStartDate");
    }

    /// <summary>
    /// The text of the last failed call, kept by the helper itself.
    /// </summary>
    public static string GetHelperLastError()
    {
        return lastError;
    }

    private static string Ask(string call, params object[] arguments)
    {
        try
        {
            using (var pipe = new NamedPipeClientStream(".", HelperPipeName, PipeDirection.InOut))
            {
                pipe.Connect(ConnectTimeoutMilliseconds);
                var writer = new BinaryWriter(pipe, Encoding.UTF8);
                writer.Write(call);
                writer.Write(arguments.Length);
                foreach (var argument in arguments)
                {
                    writer.Write(Convert.ToString(argument, System.Globalization.CultureInfo.InvariantCulture));
                }
                writer.Flush();

                var reader = new BinaryReader(pipe, Encoding.UTF8);
                bool done = reader.ReadBoolean();
                string answer = reader.ReadString();
                if (!done)
                {
                    throw new ApplicationException(String.Format("the filter refused {0}: {1}", call, answer));
                }
                return answer;
            }
        }
        catch (Exception e) when (e is IOException || e is TimeoutException || e is FormatException)
        {
            lastError = e.Message;
            throw new ApplicationException(String.Format("WMLH {0} failed: {1}", call, e.Message), e);
        }
        catch (ApplicationException e)
        {
            lastError = e.Message;
            throw;
        }
    }
}

/// <summary>
/// What ConfigChanged answers: OK, or why the filter could not take the change.
/// </summary>
public enum HelperStatus
{
    OK = 0,
    FailedToScanWithEngine1 = 1,
    FailedToScanWithEngine2 = 2,
    TimedOutMessageWFP = 3,
    AbandonedMessageWFP = 4,
    FailedMessageWFP = 5,
    FailedToCreateCOMInstance = 6,
    FailedToCompileLiveRules = 7,
    COMException = 8
}

/// <summary>
/// What GetState answers for a feature (web filtering, web security edition).
/// </summary>
public enum StateValues
{
    Inactive = 0,
    Active = 1
}

/// <summary>
/// What GetState answers for the general licensing state.
/// </summary>
public enum GeneralLicensingState
{
    Evaluation = 0,
    Active = 1,
    Invalid = 2,
    MaintenanceExpired = 3,
    EvaluationExpired = 4
}
