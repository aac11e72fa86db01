// Stands in for the native web-filter engine's web access records: the requests given to it as
// files in the folder requests/ of its working folder, one request a line, tab-separated:
//   user  computer-ip  url  bytes-in  bytes-out  [mime-type  [application  [policy  [virus  [engine]]]]]
// (a line with a policy was blocked by that policy: by its antivirus scanning when a virus is
// named, found by the antivirus engine named, BitDefender, Kaspersky or Vipre (BitDefender when
// another or none is named); '#' starts a comment). Each file is read once and removed; each
// request becomes a message of the MiddleMan queue (its properties as the collector reads them,
// the category and reputation from the engine's table, a virus in the engine's section of the
// antivirus reason with the engine's flag), handed out one per call on the queue pipe, and is
// counted by the engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace FilterEngine
{
    class RequestFeed
    {
        public const string QueuePipeName = "WMonMiddleQueue";

        private readonly Engine engine;
        private readonly string folder;
        private readonly Queue<List<KeyValuePair<string, string>>> queue = new Queue<List<KeyValuePair<string, string>>>();

        /// <summary>
        /// The antivirus engines by their name in a request line: the section of the antivirus
        /// reason each writes ("&lt;section&gt;:Infected:&lt;virus&gt;") and the property that flags it.
        /// </summary>
        private static readonly Dictionary<string, KeyValuePair<string, string>> antivirusEngines = new Dictionary<string, KeyValuePair<string, string>>(StringComparer.OrdinalIgnoreCase)
        {
            { "BitDefender", new KeyValuePair<string, string>("Bitdefender", "BitDefender") },
            { "Kaspersky", new KeyValuePair<string, string>("Kaspersky", "Kaspersky") },
            { "Vipre", new KeyValuePair<string, string>("VIPRE", "Norman") },
        };

        public RequestFeed(Engine engine, string workingFolder)
        {
            this.engine = engine;
            folder = Path.Combine(workingFolder, "requests");
            Directory.CreateDirectory(folder);
        }

        /// <summary>
        /// Reads the request files as they come.
        /// </summary>
        public void Watch()
        {
            while (true)
            {
                foreach (string file in Directory.GetFiles(folder).OrderBy(f => f))
                {
                    foreach (string line in File.ReadAllLines(file))
                    {
                        if (line.Trim().Length > 0 && !line.StartsWith("#"))
                            Add(line.Split('\t'));
                    }
                    File.Delete(file);
                }
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// The queue pipe's one call, NextMessage: the count of properties (0 when the queue is
        /// empty), then each name and value.
        /// </summary>
        public string Answer(string call, string[] arguments, BinaryWriter answer)
        {
            if (call != "NextMessage")
                throw new NotSupportedException(call);
            List<KeyValuePair<string, string>> message = null;
            lock (queue)
            {
                if (queue.Count > 0)
                    message = queue.Dequeue();
            }
            answer.Write(message == null ? 0 : message.Count);
            foreach (var property in message ?? Enumerable.Empty<KeyValuePair<string, string>>())
            {
                answer.Write(property.Key);
                answer.Write(property.Value);
            }
            return "";
        }

        private void Add(string[] request)
        {
            string Field(int index) => index < request.Length ? request[index].Trim() : "";
            string url = Field(2);
            var category = engine.Categorize(url);
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            bool blocked = Field(7).Length > 0;
            var message = new List<KeyValuePair<string, string>>();
            Action<string, string> add = (name, value) => message.Add(new KeyValuePair<string, string>(name, value));

            add("Date", now);
            add("TimeFrom", now);
            add("TimeTo", now);
            add("Action", blocked ? "0" : "1");
            add("Username", Field(0));
            add("FromIP", Field(1));
            add("URL", url);
            add("Site", new Uri(url.Contains("://") ? url : "http://" + url).Host);
            add("Category", string.Join(",", category.Names));
            add("ReputationIndex", category.ReputationIndex.ToString(CultureInfo.InvariantCulture));
            add("NonRef", "1");
            add("BytesIn", Field(3).Length > 0 ? Field(3) : "0");
            add("BytesOut", Field(4).Length > 0 ? Field(4) : "0");
            add("MimeType", Field(5));
            add("ServiceTypeIn", Field(6));
            if (blocked)
            {
                // basic policy types of the collector: 2 web filtering, 3 scanning engines
                add("PolicyName", Field(7));
                add("PolicyType", Field(8).Length > 0 ? "3" : "2");
                add("VirusName", Field(8));
                if (Field(8).Length > 0)
                {
                    KeyValuePair<string, string> antivirus;
                    if (!antivirusEngines.TryGetValue(Field(9), out antivirus))
                        antivirus = antivirusEngines["BitDefender"];
                    add("AvReason", antivirus.Key + ":Infected:" + Field(8));
                    add(antivirus.Value, "1");
                }
            }

            lock (queue)
                queue.Enqueue(message);
            engine.HandOut(new HandedOutRequest
            {
                User = Field(0), ComputerIP = Field(1), Url = url, Category = category,
                BytesIn = Field(3), BytesOut = Field(4), Policy = Field(7), Virus = blocked ? Field(8) : ""
            });
            engine.Record("Request", "{0} {1} {2} {3}", Field(0), Field(1), url, blocked ? "blocked by " + Field(7) : "allowed");
        }
    }
}
