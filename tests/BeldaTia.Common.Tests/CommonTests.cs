/*
 * Exercises the shared utilities of BeldaTia.Common through their public calls: URL splitting, IP
 * range parsing, compression, ciphers and hashing, several file serializers, and the rolling trace
 * listener. The cipher, compression and hash helpers are never created directly. They are injected
 * into the four imported properties when the constructor composes the instance. The trace listener
 * test first writes the registry values for debug logging and the log folder, and only then
 * creates the listener, which writes into that folder. Each serializer and logging test works in
 * its own new folder under the temp path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Diagnostics;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Utils;
using Microsoft.Win32;
using IPRange = BeldaTia.Common.Utils.IPRange;
using Xunit;

namespace BeldaTia.Common.Tests
{
    public class CommonTests
    {
        /// <summary>
        /// Filled when the constructor composes this instance. MEF composition fails unless exactly
        /// one matching export is found, so a missing helper shows up as a constructor error and
        /// not as a null here.
        /// </summary>
        [Import]
        public IHash Hash { get; set; }

        [Import]
        public IZLibCompression ZLib { get; set; }

        [Import]
        public IAesEncryption Aes { get; set; }

        [Import]
        public IRC4Encryptor RC4 { get; set; }

        /// <summary>
        /// The numbers 0 to 499 joined by commas. The 10 one-digit, 90 two-digit and 400
        /// three-digit numbers give 1390 digits, plus 499 commas: 1889 bytes, and their repetition
        /// lets both compressors shrink them.
        /// </summary>
        private static readonly byte[] Data = Encoding.UTF8.GetBytes(string.Join(",", Enumerable.Range(0, 500)));

        public CommonTests()
        {
            // The helpers are the parts that BeldaTia.Common.dll exports, found as BeldaTia.*.dll;
            // the compression and cipher test runs through them.
            CatalogManager.Instance.ComposeParts(this);
        }

        [Theory]
        [InlineData("http://www.example.co.uk/path/page?q=1", "example.co.uk", "www.example.co.uk", "/path/page", "q=1")]
        [InlineData("news.bbc.com", "bbc.com", "news.bbc.com", "", "")]
        [InlineData("https://a.b.city.kawasaki.jp/", "city.kawasaki.jp", "a.b.city.kawasaki.jp", "", "")]
        [InlineData("/a/b?q=1", "N/A", "N/A", "/a/b", "q=1")]
        public void UrlParserSplitsUrlsOnThePublicSuffixes(string url, string domain, string site, string path, string query)
        {
            // Each row gives the expected registrable domain, full host, path and query. A co.uk
            // host keeps one label before its two-part suffix, and the kawasaki.jp row expects
            // city.kawasaki.jp itself as the domain, with a and b as subdomains. A host with no
            // scheme still parses, and a bare path with no host reports N/A for both domain and
            // site. A lone slash path and a missing query both come back empty, and the query
            // excludes its question mark.
            var parser = new UrlParser(url);

            Assert.Equal(domain, parser.Domain);
            Assert.Equal(site, parser.Site);
            Assert.Equal(path, parser.UrlPath);
            Assert.Equal(query, parser.UrlQuery);
        }

        [Fact]
        public void IPRangesParseFullAndPartialForms()
        {
            IPRange range;
            // The short form gives only the last octet of the end: 250-255 covers six addresses.
            // So .255 is in, .249 is below the range, and the same last octet under another third
            // octet is out.
            Assert.True(IPRange.TryParse("192.168.1.250-255", out range));
            Assert.True(range.IsInRange("192.168.1.255"));
            Assert.False(range.IsInRange("192.168.1.249"));
            Assert.False(range.IsInRange("192.168.2.250"));
            Assert.Equal(6, range.IPRangeToIPList().Count);

            // Spaces around the dash are accepted, and the list comes back in ascending order with
            // both ends included.
            Assert.True(IPRange.TryParse("10.0.0.1 - 10.0.0.3", out range));
            Assert.Equal(new List<string> { "10.0.0.1", "10.0.0.2", "10.0.0.3" }, range.IPRangeToIPList());
            // A range across a byte boundary lists every address in it.
            Assert.True(IPRange.TryParse("10.0.0.250 - 10.0.1.5", out range));
            // 250 to 255 under 10.0.0 makes 6, and 0 to 5 under 10.0.1 makes 6 more: 12 in all.
            Assert.Equal(12, range.IPRangeToIPList().Count);
            // A single address with no dash fails to parse, and so does an end that is no number.
            Assert.False(IPRange.TryParse("10.0.0.1", out range));
            Assert.False(IPRange.TryParse("10.0.0.1-x", out range));
        }

        [Fact]
        public void CompressionAndCiphersRoundTrip()
        {
            // The zlib helper must really shrink the 1889-byte sample and restore it byte for
            // byte.
            byte[] zipped = ZLib.Compress(Data);
            Assert.True(zipped.Length < Data.Length);
            Assert.Equal(Data, ZLib.Decompress(zipped));

            // The gzip extension methods on byte arrays are checked the same way, apart from the
            // imported helper.
            byte[] gzipped = Data.Compress();
            Assert.True(gzipped.Length < Data.Length);
            Assert.Equal(Data, gzipped.Decompress());

            // A 24-byte key holding the values 1 to 24, a key length AES accepts. The test only
            // checks that the ciphertext differs from the input and that the same key restores it.
            byte[] aesKey = Enumerable.Range(1, 24).Select(i => (byte)i).ToArray();
            byte[] encrypted = Aes.Encrypt(aesKey, Data);
            Assert.NotEqual(Data, encrypted);
            Assert.Equal(Data, Aes.Decrypt(aesKey, encrypted));

            byte[] rc4Key = Encoding.ASCII.GetBytes("Key");
            byte[] rc4 = RC4.Encrypt(rc4Key, Encoding.ASCII.GetBytes("Plaintext"));
            // The ciphertext of a fixed key and plaintext is compared as upper-case hex with the
            // dashes removed, so any change to the keystream shows here. Decrypting with the same
            // key must then give the plaintext back.
            Assert.Equal("BBF316E8D940AF0AD3", BitConverter.ToString(rc4).Replace("-", ""));
            Assert.Equal("Plaintext", Encoding.ASCII.GetString(RC4.Decrypt(rc4Key, rc4)));

            // The hash comes back as Base64 text. A single space yields an empty string rather
            // than a hash, which the second assertion pins down.
            Assert.Equal("qZk+NkcGgWq6PiVxeFDCbJzQ2J0=", Hash.ComputeHash("abc"));
            Assert.Equal(string.Empty, Hash.ComputeHash(" "));
        }

        [Fact]
        public void SerializersRoundTrip()
        {
            // Each run writes into a fresh temp folder named by a new GUID, so runs never read
            // each other's files.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            var settings = new AnonimizationSettings { Enabled = true, FirstPassword = "one", SecondPassword = "two" };

            // The same settings go through three file formats, and each read-back checks a
            // different field.
            Serializer.SerializeObject(settings, Path.Combine(folder, "a.xml"));
            var xml = (AnonimizationSettings)Serializer.DeserializeObject(Path.Combine(folder, "a.xml"), typeof(AnonimizationSettings));
            Assert.Equal("two", xml.SecondPassword);

            var dataContract = new DataContractSerializerUtility<AnonimizationSettings>();
            dataContract.Serialize(settings, Path.Combine(folder, "b.xml"));
            Assert.Equal("one", dataContract.Deserialize(Path.Combine(folder, "b.xml")).FirstPassword);

            var gzip = new GZipDataContractSerializerUtility<AnonimizationSettings>();
            gzip.Serialize(settings, Path.Combine(folder, "c.gz"));
            // The first two bytes 0x1f 0x8b are the gzip header, which shows the file really is
            // compressed and not plain XML.
            Assert.Equal(new byte[] { 0x1f, 0x8b }, File.ReadAllBytes(Path.Combine(folder, "c.gz")).Take(2).ToArray());
            Assert.True(gzip.Deserialize(Path.Combine(folder, "c.gz")).Enabled);

            var message = new LogFilesResponseMessage
            {
                LogFilesCount = 1,
                LogFilesContent = new List<LogFileData> { new LogFileData { FileName = "agent.log", FileContent = Data } }
            };
            using (var stream = new MemoryStream())
            {
                // protobuf-net writes the message into memory. Position is reset to 0 so the read
                // starts at the beginning of what was just written, and the file bytes must
                // survive unchanged.
                ProtoBuf.Serializer.Serialize(stream, message);
                stream.Position = 0;
                var read = ProtoBuf.Serializer.Deserialize<LogFilesResponseMessage>(stream);
                Assert.Equal("agent.log", read.LogFilesContent[0].FileName);
                Assert.Equal(Data, read.LogFilesContent[0].FileContent);
            }
        }

        [Fact]
        public void RollingTraceListenerWritesCsvLinesToTheLogFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            // The listener reads its settings from this key under the 32-bit view of the local
            // machine hive. Here debug is set to 1 as a DWORD and logdir to the temp folder.
            // Writing there needs rights to HKLM.
            using (var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).CreateSubKey(@"SOFTWARE\LANDETRO\WebMonitor"))
            {
                key.SetValue("debug", 1, RegistryValueKind.DWord);
                key.SetValue("logdir", folder);
            }

            // Created after the registry values are written. The trace source is given this
            // listener alone, so no default listener takes the event.
            var listener = new RollingTextWritterTraceListener("service.csv");
            var source = new TraceSource("BeldaTia.Tests", SourceLevels.All);
            source.Listeners.Clear();
            source.Listeners.Add(listener);
            // Event id 7 with one format argument. Flush pushes the line to the file before it is
            // read.
            source.TraceEvent(TraceEventType.Warning, 7, "disk {0} is full", "C:");
            source.Flush();

            string text;
            // The listener still holds the file open, so it is read with FileShare.ReadWrite.
            using (var stream = new FileStream(Path.Combine(folder, "service.csv"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
            {
                text = reader.ReadToEnd();
            }
            // The first entry is the CSV header and the second is the event. In the event the type
            // is quoted and padded with spaces to 11 characters and the id is unquoted. The source
            // name and the formatted message are quoted at the end.
            string[] lines = text.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.StartsWith("Date,Time,Milliseconds,Thread Id", lines[0]);
            Assert.Contains(",\"Warning    \",7,", lines[1]);
            Assert.EndsWith("\"BeldaTia.Tests\",\"disk C: is full\"", lines[1]);

            // A full log is rotated when its stream closes: only its own backups are counted, and
            // a backup count that is no number keeps the default.
            File.WriteAllText(Path.Combine(folder, "other.csv"), "");
            // The first pass allows one backup. The second gives no number, so the default
            // applies. Each pass leaves one backup of its own.
            foreach (string backups in new[] { "1", "x" })
            {
                var rolling = new RollingTextWritterTraceListener("rolled.csv");
                // A maximum size of 1 makes the single written line exceed it, so closing the
                // stream rotates the file.
                rolling.Attributes["maxLogFileSize"] = "1";
                rolling.Attributes["maxLogBackupFiles"] = backups;
                // The stream is then closed through the private writer field, read by reflection
                // and cast to Stream. Renaming that field or changing its type breaks this test.
                rolling.WriteLine("full");
                ((Stream)typeof(RollingTextWritterTraceListener).GetField("writer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(rolling)).Close();
            }
            Assert.True(File.Exists(Path.Combine(folder, "other.csv")));
            // other.csv survives, and only files ending in -rolled.csv are counted: one backup
            // from each pass.
            Assert.Equal(2, Directory.GetFiles(folder, "*-rolled.csv").Length);
        }
    }
}
