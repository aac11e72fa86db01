// Stands in for an engine controller program: an antivirus engine (AVService) or, when its file
// name starts with "Categorization", the categorization engine (CategorizationControllerService).
// Started by the core service from the engine's instance folder, as the real one is:
//   mono <Name>Controller.exe <channelId> <lastUpdateUnixSeconds>
// It serves its service on the pipe named by the channel id, loads as asked, keeps the switches it
// is sent, ends when told to shut down, and writes each call to engine-record.txt in its folder.
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Thrift.Server;
using Thrift.Transport;

namespace Engine
{
    class Program : AVService.Iface, CategorizationControllerService.Iface
    {
        private readonly object stateLock = new object();
        private LoadingStatus status = LoadingStatus.Stopped;
        private CategorizationLoadingReporting categorizationStatus = CategorizationLoadingReporting.notStarted;
        private CategorizationLicesingInfo licensing;
        private bool enabled = true;
        private static TThreadedServer server;

        static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: <engine>.exe channelId [lastUpdateUnixSeconds]");
                Environment.Exit(2);
            }
            var engine = new Program();
            string name = Path.GetFileNameWithoutExtension(Environment.GetCommandLineArgs()[0]);
            bool categorization = name.StartsWith("Categorization", StringComparison.OrdinalIgnoreCase);
            engine.Record("Started", "program={0} channel={1} lastUpdate={2}", name, args[0], args.Length > 1 ? args[1] : "");
            // It also ends with the program that started it (the core service), as nothing is
            // left then to shut it down.
            string parent = "/proc/" + File.ReadAllText("/proc/self/stat").Split(')')[1].Split(' ')[2];
            new Thread(() => { while (Directory.Exists(parent)) Thread.Sleep(1000); Environment.Exit(0); }) { IsBackground = true }.Start();
            Thrift.TProcessor processor = categorization ? (Thrift.TProcessor)new CategorizationControllerService.Processor(engine) : new AVService.Processor(engine);
            server = new TThreadedServer(processor, new TNamedPipeServerTransport(args[0]));
            server.Serve();
            Thread.Sleep(Timeout.Infinite);
        }

        private void Record(string call, string format, params object[] args)
        {
            string line = String.Format("{0:yyyy-MM-dd HH:mm:ss.fff}\t{1}\t{2}", DateTime.Now, call,
                                        String.Format(CultureInfo.InvariantCulture, format, args));
            lock (stateLock)
            {
                File.AppendAllText(Path.Combine(Environment.CurrentDirectory, "engine-record.txt"), line + Environment.NewLine);
            }
            Console.WriteLine(line);
        }

        /// <summary>
        /// The pipe stops listening at once; the process ends once the answer to the call has gone out.
        /// </summary>
        public void ShutDown()
        {
            Record("ShutDown", "");
            server.Stop();
            new Thread(() => { Thread.Sleep(200); Environment.Exit(0); }).Start();
        }

        #region AVService.Iface

        /// <summary>
        /// Loads the engine's files, those of its working folder.
        /// </summary>
        public void Start()
        {
            lock (stateLock) { status = LoadingStatus.LoadingInProgress; }
            int files = Directory.GetFiles(Environment.CurrentDirectory).Length;
            lock (stateLock) { status = LoadingStatus.Running; }
            Record("Start", "files={0}", files);
        }

        public LoadingStatus GetLoadingStatus()
        {
            lock (stateLock) { return status; }
        }

        public void Enable()
        {
            lock (stateLock) { enabled = true; }
            Record("Enable", "enabled={0}", enabled);
        }

        public void Disable()
        {
            lock (stateLock) { enabled = false; }
            Record("Disable", "enabled={0}", enabled);
        }

        #endregion

        #region CategorizationControllerService.Iface

        public void ConfigureLicensing(CategorizationLicesingInfo licensingInfo)
        {
            lock (stateLock) { licensing = licensingInfo; }
            Record("ConfigureLicensing", "{0}", licensingInfo);
        }

        /// <summary>
        /// Starting without licensing fails; otherwise the engine is fully operational.
        /// </summary>
        public void StartOperation(CategorizationStartOptions options)
        {
            lock (stateLock)
            {
                categorizationStatus = licensing == null ? CategorizationLoadingReporting.initializationFailed
                                                         : CategorizationLoadingReporting.fullyOperational;
            }
            Record("StartOperation", "{0} status={1}", options, categorizationStatus);
        }

        public void ConfigureOperationFlags(CategorizationOperationFlags flags)
        {
            Record("ConfigureOperationFlags", "{0}", flags);
        }

        CategorizationLoadingReporting CategorizationControllerService.Iface.GetLoadingStatus()
        {
            lock (stateLock) { return categorizationStatus; }
        }

        #endregion
    }
}
