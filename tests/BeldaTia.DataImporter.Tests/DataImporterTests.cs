/*
 * Checks the data importer against source databases the tests build themselves: SQLite files for
 * the 2009 history, Firebird databases made from scripts for 2011 and 2012, and a few failure
 * cases. ImportFixture runs the setup script, composes the importer, data layer, settings and
 * service modules through CatalogManager, and creates the statistics database once. xUnit shares
 * that database across all tests of the class, so imports add up in it. Each test starts a job,
 * polls it until it leaves NotStarted and InProgress, and then reads the statistics or source
 * database directly through small SQL helpers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Isql;
using Xunit;

namespace BeldaTia.DataImporter.Tests
{
    /// <summary>
    /// Lays the installer's part in the run folder (the parent of MONO_REGISTRY_PATH), composes the
    /// parts through CatalogManager as the service does and makes the statistics database the
    /// imports go to.
    /// </summary>
    public class ImportFixture
    {
        /// <summary>
        /// The test assembly's folder: the repository root is found three levels above it, and the
        /// Firebird scripts are read from its Sources subfolder.
        /// </summary>
        public static readonly string BinFolder = Path.GetDirectoryName(typeof(ImportFixture).Assembly.Location);

        [Import] public IDataImporter Importer { get; set; }
        [Import] public IDataLayer DataLayer { get; set; }
        [Import] public IGeneralSettings Settings { get; set; }
        [ImportMany] public IEnumerable<IServiceModule> Modules { get; set; }

        /// <summary>The folder the tests make their source databases in.</summary>
        public string Sources { get; private set; }

        public ImportFixture()
        {
            string repo = Path.GetFullPath(Path.Combine(BinFolder, "..", "..", ".."));
            string run = Path.GetDirectoryName(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"));
            var setup = Process.Start(new ProcessStartInfo("bash", string.Format("\"{0}/setup/setup.sh\" --reset \"{1}\"", repo, run)) { UseShellExecute = false });
            setup.WaitForExit();
            Assert.Equal(0, setup.ExitCode);
            // Source databases go in the run folder's Import folder, created here so tests can
            // write into it; CreateDirectory does nothing if it already exists.
            Sources = Path.Combine(run, "Import");
            Directory.CreateDirectory(Sources);
            // Composition fills the imports above, and the schema is created right after, so every
            // import has its destination ready.
            CatalogManager.Instance.ComposeParts(this);
            Assert.True(DataLayer.CreateDatabaseSchema(Settings.GetDatabaseSettings()));
        }
    }

    public class DataImporterTests : IClassFixture<ImportFixture>
    {
        /// <summary>
        /// Connection string with the database path as {0}; with Pooling=false each helper's
        /// connection closes fully on dispose, so the file is not held between steps.
        /// </summary>
        private const string Firebird = "User=SYSDBA; Password=masterkey; Database={0}; ServerType=1; Charset=UTF8; Pooling=false";
        private readonly ImportFixture f;

        public DataImporterTests(ImportFixture fixture)
        {
            f = fixture;
        }

        /// <summary>
        /// Every job gets Firebird-typed settings whose path is the source folder or file, the
        /// SQLite 2009 folder included.
        /// </summary>
        private static DataImporterSettings Job(DataImporterType type, string path)
        {
            return new DataImporterSettings { Type = type, DatabaseSettings = new DatabaseSettings { DatabaseType = DatabaseType.Firebird, EmbededDatabasePath = path } };
        }

        /// <summary>Starts the job and waits for its worker to leave InProgress.</summary>
        private DataImporterProgress Run(DataImporterSettings settings)
        {
            int id = f.Importer.StartJob(settings);
            var watch = Stopwatch.StartNew();
            DataImporterProgress progress;
            // Polls every 100 ms while the job is NotStarted or InProgress, for at most three
            // minutes; on timeout the last progress is returned and the caller's status assert
            // fails.
            while (((progress = f.Importer.GetJobProgress(id)).Status == DataImporterStatusType.NotStarted || progress.Status == DataImporterStatusType.InProgress) && watch.Elapsed < TimeSpan.FromMinutes(3))
            {
                Thread.Sleep(100);
            }
            return progress;
        }

        /// <summary>The requests of a day in the statistics database: the rows of its detail table.</summary>
        private long RequestsOf(DateTime day)
        {
            string path = f.Settings.GetDatabaseSettings().EmbededDatabasePath;
            // Each day's requests live in a table named by its date, e.g. ACTIVITYLOGS_2009-03-15
            // for 15 March 2009.
            string table = string.Format("ACTIVITYLOGS_{0:yyyy-MM-dd}", day);
            // The table is looked up in RDB$RELATIONS first because counting a missing table would
            // throw; a day without a table counts as 0.
            return Query(path, "SELECT 1 FROM RDB$RELATIONS WHERE RDB$RELATION_NAME = @p0", table).Count == 0 ? 0 : (long)Query(path, "SELECT COUNT(*) FROM \"" + table + "\"").Single()[0];
        }

        private static void Sqlite(string file, string sql)
        {
            // Each call opens its own connection and runs the whole text, several statements
            // included, as one command; SQLite makes the file if it is missing.
            using (var connection = new SQLiteConnection(string.Format("Data Source={0};Version=3", file)))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>A new Firebird database made from the given scripts in Sources, statement by statement.</summary>
        private string CreateFirebird(string name, params string[] scripts)
        {
            string path = Path.Combine(f.Sources, name);
            string connectionString = string.Format(Firebird, path);
            // Page size 8192, forced writes on, and overwrite on, so a rerun replaces a file left
            // by an earlier run.
            FbConnection.CreateDatabase(connectionString, 8192, true, true);
            using (var connection = new FbConnection(connectionString))
            {
                connection.Open();
                foreach (string script in scripts)
                {
                    // Scripts are read from the Sources folder beside the test assembly and parsed
                    // into statements, because a command runs one statement at a time.
                    var parsed = new FbScript(File.ReadAllText(Path.Combine(ImportFixture.BinFolder, "Sources", script)));
                    parsed.Parse();
                    foreach (FbStatement statement in parsed.Results)
                    {
                        using (var command = connection.CreateCommand())
                        {
                            command.CommandText = statement.Text;
                            command.ExecuteNonQuery();
                        }
                    }
                }
            }
            return path;
        }

        /// <summary>The rows of the SQL, run with the values as its parameters @p0, @p1, ...</summary>
        private static List<object[]> Query(string path, string sql, params object[] values)
        {
            var rows = new List<object[]>();
            using (var connection = new FbConnection(string.Format(Firebird, path)))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    for (int i = 0; i < values.Length; i++)
                    {
                        // Parameters are named @p0, @p1, … in the order of the values, matching
                        // the placeholders the callers write.
                        command.Parameters.AddWithValue("@p" + i, values[i]);
                    }
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Each row comes back as an object array holding all its columns in
                            // select order.
                            var row = new object[reader.FieldCount];
                            reader.GetValues(row);
                            rows.Add(row);
                        }
                    }
                }
            }
            return rows;
        }

        private static void Execute(string path, string sql)
        {
            using (var connection = new FbConnection(string.Format(Firebird, path)))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>The tables with their columns and the procedures with their parameters of a database.</summary>
        private static List<string> Schema(string path, string detailTable)
        {
            // Lists each user table column with its type, length and null flag, and each procedure
            // with its parameters. Per-day ACTIVITYLOGS_ tables are left out except the one named.
            // Ordinal sorting lets two databases compare line by line regardless of catalog order.
            return Query(path, "SELECT TRIM(RF.RDB$RELATION_NAME) || '.' || TRIM(RF.RDB$FIELD_NAME) || ' ' || F.RDB$FIELD_TYPE || ' ' || F.RDB$FIELD_LENGTH || ' ' || COALESCE(RF.RDB$NULL_FLAG, 0) "
                    + "FROM RDB$RELATION_FIELDS RF JOIN RDB$RELATIONS R ON R.RDB$RELATION_NAME = RF.RDB$RELATION_NAME JOIN RDB$FIELDS F ON F.RDB$FIELD_NAME = RF.RDB$FIELD_SOURCE "
                    + "WHERE COALESCE(R.RDB$SYSTEM_FLAG, 0) = 0 AND (RF.RDB$RELATION_NAME NOT STARTING WITH 'ACTIVITYLOGS_' OR RF.RDB$RELATION_NAME = @p0) "
                    + "UNION ALL SELECT TRIM(P.RDB$PROCEDURE_NAME) || '(' || COALESCE(TRIM(PP.RDB$PARAMETER_NAME) || ' ' || PP.RDB$PARAMETER_TYPE, '') || ')' "
                    + "FROM RDB$PROCEDURES P LEFT JOIN RDB$PROCEDURE_PARAMETERS PP ON PP.RDB$PROCEDURE_NAME = P.RDB$PROCEDURE_NAME WHERE COALESCE(P.RDB$SYSTEM_FLAG, 0) = 0", detailTable)
                .Select(row => (string)row[0]).OrderBy(line => line, StringComparer.Ordinal).ToList();
        }

        [Fact]
        public void The2009HistoryIsImported()
        {
            string folder = Path.Combine(f.Sources, "2009");
            Directory.CreateDirectory(folder);
            Sqlite(Path.Combine(folder, "configuration.db"), "CREATE TABLE tb_FileTypes (filetype_id INTEGER, name TEXT); INSERT INTO tb_FileTypes VALUES (7, 'All other files');");
            // The history file is named for 2009-03-15, the day checked below, and holds two
            // access rows of alice on one site.
            Sqlite(Path.Combine(folder, "wmhistory20090315.db"), "CREATE TABLE users (name TEXT); CREATE TABLE sites (name TEXT, siteinfo TEXT, nonreferral INTEGER); "
                + "CREATE TABLE access (userROWID INTEGER, siteROWID INTEGER, timeslot INTEGER, bytesin INTEGER, bytesout INTEGER, lifetime INTEGER); "
                + "INSERT INTO users VALUES ('alice'); INSERT INTO sites VALUES ('www.news.com/today', 'News', 1); "
                + "INSERT INTO access VALUES (1, 1, 108, 1000, 100, 1); INSERT INTO access VALUES (1, 1, 110, 2000, 200, 2);");
            // One action event, bob's, adds a third request to that day.
            Sqlite(Path.Combine(folder, "wmaction20090315.db"), "CREATE TABLE access_event (action INTEGER, url TEXT, domain TEXT, category TEXT, user TEXT, ip TEXT, "
                + "description TEXT, descriptionshort TEXT, mimetype TEXT, realtype TEXT, downloadControl INTEGER, kaspersky INTEGER, bitdefender INTEGER, "
                + "norman INTEGER, webgrade INTEGER, antiphishing INTEGER, timeinday TEXT); "
                + "INSERT INTO access_event VALUES (1, 'http://evil.example.com/x.exe', 'example.com', '', 'bob', '10.0.0.7', 'Trojan.Generic found', 'Trojan', "
                + "'application/octet-stream', '7', 0, 1, 0, 0, 0, 0, '93005');");
            var day = new DateTime(2009, 3, 15);

            var progress = Run(Job(DataImporterType.From2009, folder));

            Assert.Equal(DataImporterStatusType.Finished, progress.Status);
            Assert.Equal(100, progress.Progress);
            // Two access rows plus one action event give 3 requests.
            Assert.Equal(3, RequestsOf(day));

            // With only an end date, the files up to it are imported.
            var untilThen = Job(DataImporterType.From2009, folder);
            untilThen.EndDate = day;
            Assert.Equal(DataImporterStatusType.Finished, Run(untilThen).Status);
            // Importing the same files again adds another 3 to the same day, so 3 + 3 = 6; the
            // asserts expect rows already present not to be skipped.
            Assert.Equal(6, RequestsOf(day));
        }

        [Theory]
        [InlineData(DataImporterType.From2011, "access2011r2.fdb", 3)]
        [InlineData(DataImporterType.From2011R3, "access2011r3.fdb", 4)]
        public void The2011DatabaseIsImported(DataImporterType type, string name, int requests)
        {
            // Both theory cases build from the same script and write to the same day of the shared
            // statistics database, so the count is checked as growth over what was there before.
            string path = CreateFirebird(name, "access2011.sql");
            var day = new DateTime(2011, 3, 15);
            long before = RequestsOf(day);

            var progress = Run(Job(type, path));

            Assert.Equal(DataImporterStatusType.Finished, progress.Status);
            Assert.Equal(100, progress.Progress);
            Assert.Equal(before + requests, RequestsOf(day));
        }

        [Fact]
        public void The2012DatabaseIsUpgradedTo2013()
        {
            string path = CreateFirebird("webmon2012.fdb", "webmon2012.sql", "webmon2012data.sql");
            string fresh = Path.Combine(f.Sources, "webmon2013.fdb");
            // A fresh database with the current schema, used only as the reference for the schema
            // comparison below.
            Assert.True(f.DataLayer.CreateDatabaseSchema(new DatabaseSettings { DatabaseType = DatabaseType.Firebird, EmbededDatabasePath = fresh }));
            // Called on the fresh database for the imported day, so both schemas are compared
            // after that procedure has run for 2012-05-31.
            Query(fresh, "SELECT TABLENAME FROM SP_GET_DETAIL_TABLE('2012-05-31')");

            var job = Job(DataImporterType.From2012, path);
            // Equal start and end dates limit the import to 2012-05-31; the 2012-05-30 table is
            // checked below as a day outside that range.
            job.StartDate = job.EndDate = new DateTime(2012, 5, 31);

            var progress = Run(job);

            Assert.Equal(DataImporterStatusType.Finished, progress.Status);
            Assert.Equal(100, progress.Progress);
            // The source file itself is upgraded in place: after the job it passes the version
            // check and matches the fresh schema.
            Assert.Equal(SchemaCheckResult.Valid, f.DataLayer.CheckDatabaseVersion(new DatabaseSettings { DatabaseType = DatabaseType.Firebird, EmbededDatabasePath = path }));
            Assert.Equal(Schema(fresh, "ACTIVITYLOGS_2012-05-31"), Schema(path, "ACTIVITYLOGS_2012-05-31"));
            // The activity keeps its ids and is split over the sites' categories.
            Assert.Equal(new[] { "1 1 2", "1 2 2", "2 3 1" }, Query(path, "SELECT a.ID || ' ' || c.CategoriesID || ' ' || c.Hits FROM Activitylogs a JOIN ActivityCategories c ON c.ActivityStatisticsID = a.ID ORDER BY 1").Select(row => (string)row[0]));
            // The requests of the day asked for name their site's categories in name order; those of
            // a day outside the range get the columns empty.
            Func<string, IEnumerable<string>> categories = table => Query(path, "SELECT COALESCE(CAST(CategoriesID1 AS VARCHAR(6)), '-') || ' ' || COALESCE(CAST(CategoriesID2 AS VARCHAR(6)), '-') || ' ' || COALESCE(CAST(CategoriesID3 AS VARCHAR(6)), '-') FROM \"" + table + "\" ORDER BY ID").Select(row => (string)row[0]);
            Assert.Equal(new[] { "1 2 -", "1 2 -", "3 - -" }, categories("ACTIVITYLOGS_2012-05-31"));
            Assert.Equal(new[] { "- - -" }, categories("ACTIVITYLOGS_2012-05-30"));
            // The 2013 procedures work on the upgraded data: a new day gets the next activity id.
            Execute(path, "EXECUTE PROCEDURE SP_ADD_ACTIVITY_LOG ('2012-06-01 12:00:00', '2012-06-01 12:01:00', 'www.news.com', 'alice', '10.0.0.5', 'News', 'news.com', 80, 'text/html', 'html', 0, 10, 1, 'http://www.news.com/')");
            // Activity ids 1 and 2 came from the source data; the new day's row gets 3, so there
            // are 3 rows and 3 is the highest id.
            Assert.Equal(new object[] { 3L, 3L }, Query(path, "SELECT MAX(ID), COUNT(*) FROM Activitylogs").Single());
        }

        [Fact]
        public void The2013ImportNeedsASqlServerDestination()
        {
            // The source file is never created; the asserted error is about the destination, which
            // is Firebird in this run.
            var progress = Run(Job(DataImporterType.From2013, Path.Combine(f.Sources, "webmon2013source.fdb")));

            Assert.Equal(DataImporterStatusType.ErrorOccured, progress.Status);
            Assert.Equal("Import data from the database failed: Destination database type is not Microsoft SQL!", progress.LastError);
        }

        [Fact]
        public void AJobCanBeStoppedAndIsPendingUntilThen()
        {
            string folder = Path.Combine(f.Sources, "2009long");
            Directory.CreateDirectory(folder);
            Sqlite(Path.Combine(folder, "configuration.db"), "CREATE TABLE tb_FileTypes (filetype_id INTEGER, name TEXT);");
            // 20000 access rows (i from 0 to 19999, timeslot i % 288) keep the job busy long
            // enough to be stopped partway.
            Sqlite(Path.Combine(folder, "wmhistory20090316.db"), "CREATE TABLE users (name TEXT); CREATE TABLE sites (name TEXT, siteinfo TEXT, nonreferral INTEGER); "
                + "CREATE TABLE access (userROWID INTEGER, siteROWID INTEGER, timeslot INTEGER, bytesin INTEGER, bytesout INTEGER, lifetime INTEGER); "
                + "INSERT INTO users VALUES ('carol'); INSERT INTO sites VALUES ('www.news.com', 'News', 1); "
                + "WITH RECURSIVE n(i) AS (SELECT 0 UNION ALL SELECT i + 1 FROM n WHERE i < 19999) INSERT INTO access SELECT 1, 1, i % 288, 10, 1, 0 FROM n;");

            int id = f.Importer.StartJob(Job(DataImporterType.From2009, folder));
            var watch = Stopwatch.StartNew();
            // Waits only until the job has left NotStarted, so it is still running when it is
            // stopped.
            while (f.Importer.GetJobProgress(id).Status == DataImporterStatusType.NotStarted && watch.Elapsed < TimeSpan.FromSeconds(30))
            {
                Thread.Sleep(10);
            }
            Assert.True(f.Importer.IsAnyJobPending());

            f.Importer.StopJob(id);

            // Stopping sets Canceled at once, and the job no longer counts as pending.
            Assert.Equal(DataImporterStatusType.Canceled, f.Importer.GetJobProgress(id).Status);
            Assert.False(f.Importer.IsAnyJobPending());
            // Then waits, within the same 60 second budget, for the status to move on from
            // Canceled before checking that progress stopped short of 100.
            while (f.Importer.GetJobProgress(id).Status == DataImporterStatusType.Canceled && watch.Elapsed < TimeSpan.FromSeconds(60))
            {
                Thread.Sleep(10);
            }
            Assert.True(f.Importer.GetJobProgress(id).Progress < 100);
            // An id that was never handed out is ignored by StopJob and has no progress.
            f.Importer.StopJob(id + 1000);
            Assert.Null(f.Importer.GetJobProgress(id + 1000));
            // An unknown importer type is refused at start with ArgumentException.
            Assert.Throws<ArgumentException>(() => f.Importer.StartJob(Job((DataImporterType)99, folder)));
        }

        [Fact]
        public void TheSourceIsComparedWithTheStatisticsDatabase()
        {
            var current = f.Settings.GetDatabaseSettings();

            // The same path in upper case still counts as the destination, so the path comparison
            // ignores case; a different path or a non-Firebird type does not.
            Assert.True(f.Importer.IsDbSourceSameAsDestination(new DatabaseSettings { DatabaseType = DatabaseType.Firebird, EmbededDatabasePath = current.EmbededDatabasePath.ToUpperInvariant() }));
            Assert.False(f.Importer.IsDbSourceSameAsDestination(new DatabaseSettings { DatabaseType = DatabaseType.Firebird, EmbededDatabasePath = current.EmbededDatabasePath + ".old" }));
            Assert.False(f.Importer.IsDbSourceSameAsDestination(new DatabaseSettings { DatabaseType = DatabaseType.MsSql, EmbededDatabasePath = current.EmbededDatabasePath }));
        }

        [Fact]
        public void AnImportLeftRunningIsMarkedFailedAtStart()
        {
            // The maintainer is picked by class name among the service modules; the importer is
            // checked to be exported as a service module too.
            var maintainer = f.Modules.Single(module => module.GetType().Name == "GeneralSettingsDataMaintainer");
            Assert.Contains(f.Modules, module => module is IDataImporter);
            // InProgress stands for an import that never finished; starting the maintainer must
            // turn it into ErrorOccured.
            f.Settings.SetDalUpdateStatus(DataImporterStatusType.InProgress);

            maintainer.Start();

            Assert.Equal(DataImporterStatusType.ErrorOccured, f.Settings.GetDalUpdateStatus());
        }
    }
}
