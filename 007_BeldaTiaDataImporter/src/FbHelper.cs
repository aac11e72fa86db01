/*
 * Runs Firebird SQL scripts. FbHelper parses script text with FbScript and executes each parsed
 * statement, either in one committed transaction or with no transaction set. FbScriptExecutor
 * splits a script into named regions with optional recovery scripts and runs each region in its
 * own transaction, in order. When a region fails, it runs the recovery scripts of the regions
 * already committed, then throws an ApplicationException that wraps the error.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Isql;

namespace BeldaTia.DataImporter
{
    public class FbHelper
    {
        public static FbScript GetScript(string text)
        {
            FbScript script = new FbScript(text);
            script.Parse();
            return script;
        }

        /// <summary>
        /// Reads the whole stream. Disposing the StreamReader also closes the stream, and parsing
        /// then works on the text alone.
        /// </summary>
        public static FbScript GetScript(Stream stream)
        {
            FbScript script = null;
            using (StreamReader reader = new StreamReader(stream))
            {
                string txt = reader.ReadToEnd();
                script = new FbScript(txt);
            }
                
            script.Parse();
            return script;
        }

        /// <summary>
        /// All statements share one transaction, and Commit runs only after every statement
        /// succeeds. If one throws, the transaction is disposed without being committed.
        /// </summary>
        public static void ExecuteTransactedFirebirdScript(FbConnection connection, FbScript script)
        {
            using (FbTransaction fbTransaction = connection.BeginTransaction())
            {
                foreach (FbStatement sql in script.Results)
                {
                    Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "ExecuteSqlScript: {0}", sql.Text);
                    using (FbCommand command = connection.CreateCommand())
                    {
                        command.Transaction = fbTransaction;
                        // Allows each statement up to 600 seconds.
                        command.CommandTimeout = 600;
                        command.CommandText = sql.Text;
                        command.ExecuteNonQuery();
                    }
                }

                fbTransaction.Commit();
            }
        }

        /// <summary>
        /// Executes statements one by one with no transaction or timeout set here. Recover uses it
        /// for recovery scripts.
        /// </summary>
        public static void ExecuteFirebirdScript(FbConnection connection, FbScript script)
        {
            foreach (FbStatement sql in script.Results)
            {
                using (FbCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql.Text;
                    command.ExecuteNonQuery();
                }
            }
        }
    }

    class FbScriptExecutor
    {
        /// <summary>
        /// Regions in script order, executed front to back.
        /// </summary>
        List<ScriptRegion> executionStack = new List<ScriptRegion>();

        public FbScriptExecutor( Stream sourceScript)
        {
            string scriptText = string.Empty;
            using (StreamReader reader = new StreamReader(sourceScript))
            {
                scriptText = reader.ReadToEnd();
            }
            
            BuildExecutionStack(scriptText);
        }

        public FbScriptExecutor( string script)
        {
            BuildExecutionStack(script);
        }

        /// <summary>
        /// A region's recovery script is queued only after its main script commits, so the failing
        /// region's own recovery does not run. The queued scripts run first-in first-out. For
        /// example, if A and B commit and C fails, A's recovery runs, then B's, and then the error
        /// is rethrown with C's name.
        /// </summary>
        private void Execute(FbConnection fbConnection)
        {
            Queue<string> recoveryScriptStack = new Queue<string>();

            foreach (var region in executionStack)
            {
                try
                {
                    FbHelper.ExecuteTransactedFirebirdScript(fbConnection, FbHelper.GetScript(region.MainScript));
                    if (!string.IsNullOrEmpty(region.RecoveryScript))
                        recoveryScriptStack.Enqueue(region.RecoveryScript);
                }
                catch (Exception ex)
                {
                    Recover(fbConnection, recoveryScriptStack);
                    throw new ApplicationException(string.Format("Executing region of script '{0}' failed. Changes were rollbacked with the recovery script. {1}", region.Name, ex.Message), ex);
                }
            }
        }

        private void Recover(FbConnection connection, Queue<string> recoveryScripts)
        {
            while (recoveryScripts.Count > 0)
                FbHelper.ExecuteFirebirdScript(connection, FbHelper.GetScript(recoveryScripts.Dequeue()));
        }

        /// <summary>
        /// Splits on both markers, drops empty pieces and reads the rest as name and body pairs.
        /// For example, "-- *#*#Create*#*# --SQL1-- *#*#Recovery*#*# --SQL2" gives Create, SQL1,
        /// Recovery, SQL2, so region Create gets main SQL1 and recovery SQL2. Any non-empty text
        /// before the first marker is taken as a name and shifts the pairing.
        /// </summary>
        private void BuildExecutionStack(string baseScript)
        {
            var scriptRegions = baseScript.Split(new string[] { "-- *#*#", "*#*# --" }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < scriptRegions.Length; i += 2)
            {
                var region = scriptRegions[i];
                // With an odd number of pieces, the last name has no body and gets an empty main
                // script.
                var script = (i + 1 < scriptRegions.Length) ? scriptRegions[i + 1] : string.Empty; //last - maybe chunk 
                // A name starting with "Recovery" (case-sensitive, no leading spaces) attaches its
                // body to the last region added. It is dropped when no region precedes it or its
                // body is empty, and a later one overwrites an earlier one.
                if (region.StartsWith("Recovery"))
                {
                    if (executionStack.Count > 0 && !string.IsNullOrEmpty(script))
                        executionStack[executionStack.Count - 1].RecoveryScript = script;
                    continue;
                }
                executionStack.Add(new ScriptRegion { Name = region, MainScript = script });
            }
        }

        public class ScriptRegion
        {
            public string Name;
            public string MainScript;
            public string RecoveryScript;         
        }
    }
}
