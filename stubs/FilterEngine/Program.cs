// Stands in for the native web-filter engine (the WebMonitor protector filter): a program that
// serves the filter's configuration pipe (Thrift ConfigurationsService), the pipe its WMLH helper
// asks, its web-browsing search pipe and its MiddleMan queue pipe (the requests given to it, see
// RequestFeed), keeping what it is sent in its working folder.
//   mono FilterEngine.exe      (run in the folder that holds its record and licence state)
using System;
using System.Threading;
using Contracts;
using Thrift.Server;
using Thrift.Transport;

namespace FilterEngine
{
    static class Program
    {
        public const string ConfigurationsPipeName = "WebMonitor-Protector.Filter-Configurations-c8ad2e0e";
        public const string WebBrowsingSearchPipeName = "WebMonitor-Protector.Filter-WebBrowsingSearch";

        static void Main()
        {
            var engine = new Engine(Environment.CurrentDirectory);
            var helper = new HelperRequests(engine);

            StartServing(() => RequestPipe.Serve(WMLHInterop.HelperPipeName, helper.Answer));
            StartServing(() => RequestPipe.Serve(WebBrowsingSearchPipeName, helper.AnswerWebBrowsing));
            var feed = new RequestFeed(engine, Environment.CurrentDirectory);
            StartServing(feed.Watch);
            StartServing(() => RequestPipe.Serve(RequestFeed.QueuePipeName, feed.Answer));

            var server = new TThreadedServer(new ConfigurationsService.Processor(engine),
                                             new TNamedPipeServerTransport(ConfigurationsPipeName));
            Console.WriteLine("filter engine serving {0}", ConfigurationsPipeName);
            server.Serve();
        }

        private static void StartServing(ThreadStart serve)
        {
            new Thread(serve) { IsBackground = true }.Start();
        }
    }
}
