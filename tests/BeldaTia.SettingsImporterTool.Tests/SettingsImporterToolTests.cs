/*
 * Drives the settings importer tool end to end. A shared fixture starts the service from the
 * repository's scripts and waits until it answers. The tests change a setting directly in the
 * service's configuration database with sqlite3, export it through Program.Main and import it
 * back. Separate tests run ImporterEngine's upgrade path on a folder they build under the
 * temporary folder. Run sets RUN_DIR to the run folder, so the scripts and the service use the
 * same place as the tests.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Xml.Linq;
using BeldaTia.Common.Utils;
using BeldaTia.SettingsImporterTool;
using BeldaTia.SettingsImporterTool.SettingsImporterService;
using Xunit;

namespace BeldaTia.SettingsImporterTool.Tests
{
    /// <summary>
    /// Starts the service as its users do (scripts/service.sh, with this test run's folder as the
    /// run folder) and waits until its SettingsImporterService answers.
    /// </summary>
    public class RunningServiceFixture : IDisposable
    {
        /// <summary>
        /// The run folder is the parent of the folder named in MONO_REGISTRY_PATH; every other path
        /// here hangs off it.
        /// </summary>
        public static readonly string RunFolder = Path.GetDirectoryName(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"));

        public RunningServiceFixture()
        {
            SettingsImporterToolTests.Run("bash", "scripts/service.sh start");
            // Mono's hosts answer some 45 seconds after the start.
            for (int i = 0; ; i++)
            {
                try
                {
                    new SettingsImporterServiceClient().ExportSettings();
                    break;
                }
                catch (EndpointNotFoundException) when (i < 120)
                {
                    System.Threading.Thread.Sleep(1000);
                }
                catch
                {
                    Dispose();
                    throw;
                }
            }
        }

        public void Dispose()
        {
            SettingsImporterToolTests.Run("bash", "scripts/service.sh stop");
        }
    }

    public class SettingsImporterToolTests : IClassFixture<RunningServiceFixture>
    {
        /// <summary>
        /// Three folders up from the test assembly's folder; Run starts every program there, so the
        /// relative script paths resolve against it.
        /// </summary>
        public static readonly string Repo = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(SettingsImporterToolTests).Assembly.Location), "..", "..", ".."));

        private static readonly string ConfigurationDb = Path.Combine(RunningServiceFixture.RunFolder, "Data", "configuration.db");

        public static string Run(string program, string arguments)
        {
            var info = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = Repo };
            info.EnvironmentVariables["RUN_DIR"] = RunningServiceFixture.RunFolder;
            var process = Process.Start(info);
            // Reads the whole output before waiting for the exit, so a child that fills the
            // redirected pipe cannot block both processes.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
            return output.Trim();
        }

        private static string Retention(string value = null)
        {
            // The value goes in as the parameter @value of the sqlite3 command line.
            string set = value == null ? "" : "update Config set Value=@value where Item='General_Data_Retention_Days';";
            return Run("sqlite3", string.Format("-cmd \".parameter set @value {0}\" \"{1}\" \"{2}select Value from Config where Item='General_Data_Retention_Days'\"", value ?? "NULL", ConfigurationDb, set));
        }

        private static string Export()
        {
            // A fresh folder per call, so Single finds the one file this export wrote and fails on
            // none or several.
            string folder = Path.Combine(RunningServiceFixture.RunFolder, "export-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            Program.Main(new[] { "-e", "--path=" + folder });
            return Directory.GetFiles(folder, "WMSettings-*.gz").Single();
        }

        [Fact]
        public void ExportWritesTheServiceSettings()
        {
            Retention("120");
            XDocument settings = XDocument.Parse(Encoding.UTF8.GetString(File.ReadAllBytes(Export()).Decompress()));
            // Matches on the local name, so the element is found whatever namespace the export
            // gives it.
            Assert.Equal("120", settings.Root.Elements().Single(e => e.Name.LocalName == "DataRetentionSettings").Value);
        }

        [Fact]
        public void ImportAppliesOnlyTheChosenGroups()
        {
            Retention("120");
            string file = Export();
            Retention("7");
            // The export holds 120 and the database 7: an import with -f leaves 7, while one with
            // -o brings back 120.
            Program.Main(new[] { "-i", "--path=" + file, "-f" });
            Assert.Equal("7", Retention());
            Program.Main(new[] { "-i", "--path=" + file, "-o" });
            Assert.Equal("120", Retention());
        }
    }

    /// <summary>
    /// Lays the installer's part (the registry values the tool reads) in this test run's folder.
    /// </summary>
    public class InstallationFixture
    {
        public InstallationFixture()
        {
            // Runs once for the UpgradeTests class, before its tests read the registry values.
            SettingsImporterToolTests.Run("bash", "setup/setup.sh --reset \"" + RunningServiceFixture.RunFolder + "\"");
        }
    }

    public class UpgradeTests : IClassFixture<InstallationFixture>
    {
        [Fact]
        public void An2013FolderIsUpgradedToTheCurrentVersion()
        {
            string folder = Path.Combine(Path.GetTempPath(), "upgrade-" + Guid.NewGuid());
            // Builds the old layout: the database under Interface/App_data, and two XML files
            // under Data.
            Directory.CreateDirectory(Path.Combine(folder, "old", "Interface", "App_data"));
            Directory.CreateDirectory(Path.Combine(folder, "old", "Data"));
            File.WriteAllText(Path.Combine(folder, "old", "Interface", "App_data", "configuration.db"), "2013 database");
            File.WriteAllText(Path.Combine(folder, "old", "Data", "DatabaseSettings.xml"), "<DatabaseSettings/>");
            File.WriteAllText(Path.Combine(folder, "old", "Data", "Reports.xml"), "<Reports/>");

            var options = new ImporterOptions();
            Assert.True(options.Parse(new[] { "-i", "--sourcepath=" + Path.Combine(folder, "old"), "--destpath=" + Path.Combine(folder, "new"), "--sourceversion=V2013SR1", "-P", "-d" }, Console.Out));
            var engine = new ImporterEngine();
            engine.SetOptions(options);
            Assert.Equal(OptionValidationResult.Valid, engine.Validate());
            Assert.True(engine.Execute());

            // The database ends up in the new Data folder with its content kept,
            // DatabaseSettings.xml is carried over, Reports.xml is not, and a Version.xml with a
            // build number is written.
            Assert.Equal("2013 database", File.ReadAllText(Path.Combine(folder, "new", "Data", "configuration.db")));
            Assert.True(File.Exists(Path.Combine(folder, "new", "Data", "DatabaseSettings.xml")));
            Assert.False(File.Exists(Path.Combine(folder, "new", "Data", "Reports.xml")));
            Assert.Contains("<BuildNumber>20170802</BuildNumber>", File.ReadAllText(Path.Combine(folder, "new", "Data", "Version.xml")));
        }

        [Fact]
        public void AWrongPathIsReported()
        {
            var output = new StringWriter();
            TextWriter console = Console.Out;
            // Captures what Main prints; the finally restores the console even if Main throws, so
            // later tests keep their output.
            Console.SetOut(output);
            try
            {
                Program.Main(new[] { "-i", "--path=/nonexistent/WMSettings.gz" });
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("'-path=/nonexistent/WMSettings.gz' not valid or specified file does not exist", output.ToString());

            var options = new ImporterOptions();
            // Parse accepts a source folder that does not exist; only Validate reports it.
            Assert.True(options.Parse(new[] { "-i", "--sourcepath=/nonexistent/settings" }, Console.Out));
            var engine = new ImporterEngine();
            engine.SetOptions(options);
            Assert.Equal(OptionValidationResult.SourceDoesNotExist, engine.Validate());
        }
    }
}
