/*
 * Starts, detects and stops an external program described by a ComponentProcessInfo subclass. The
 * subclass supplies the executable, its working folder and fixed arguments, and it collects extra
 * arguments pushed at run time. ProcessHandler remembers the process it started and checks that
 * one first when asked whether the program runs or told to stop it. When that process is gone, it
 * falls back to the running processes that share the executable's name. Start can stop earlier
 * instances first so that only one copy runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace BeldaTia.Common.Utils
{
    public abstract class ComponentProcessInfo
    {
        public abstract string Name { get; }
        public abstract string Path { get; }
        public abstract string FileName { get; }
        public abstract string InternalArguments { get; }

        public void PushArgument(string newArgument)
        {
            // Arguments are kept on a stack, so the newest one is listed first.
            externalArguments.Push(newArgument);
        }

        public void SetArgument(string newArgument)
        {
            // Replaces all earlier extra arguments with this one.
            externalArguments.Clear();
            PushArgument(newArgument);
        }

        /// <summary>
        /// Pops last argument from the external arguments list.
        /// </summary>
        /// <returns>The last stored external argument.</returns>
        public virtual string PopArgument()
        {
            // Throws InvalidOperationException when no extra argument is left.
            return externalArguments.Pop();
        }

        public string Arguments
        {
            get
            {
                // For example, InternalArguments "-a" followed by PushArgument("x") and then
                // PushArgument("y") gives "-a y x".
                StringBuilder sb = new StringBuilder(InternalArguments);
                foreach (string argument in externalArguments)
                {
                    sb.AppendFormat(" {0}", argument);
                }
                return sb.ToString();
            }
        }

        Stack<string> externalArguments = new Stack<string>();
    }

    [Serializable]
    public class ProcessStartException : Exception
    {
        public ProcessStartException(string message)
            : base(message)
        {
        }
    }

    public class ProcessHandler
    {
        private ComponentProcessInfo info;
        private Process process;

        public ProcessHandler(ComponentProcessInfo newInfo)
        {
            info = newInfo;
        }

        public void Start(bool shouldStopPreviousProcesses)
        {
            if (shouldStopPreviousProcesses)
            {
                Stop();
            }
            // File.Exists resolves a relative FileName against the current directory, not against
            // info.Path.
            if (!File.Exists(info.FileName))
            {
                throw new ProcessStartException(string.Format("missing {0}, unable to start process", info.FileName));
            }
            if (!string.IsNullOrEmpty(info.FileName))
            {
                ProcessStartInfo startInfo = new ProcessStartInfo(info.FileName);

                startInfo.Arguments = info.Arguments;
                startInfo.WorkingDirectory = info.Path;
                startInfo.UseShellExecute = true;
                Log.Trace.TraceEvent(TraceEventType.Information, 0, "starting process: {0}", info.FileName);

                process = Process.Start(startInfo);

                // Process.Start returns null when no new process was created, for example when an
                // existing process is reused.
                if (process == null)
                {
                    throw new ProcessStartException(string.Format("Unable to start process '{0}' or process already running!", info.FileName));
                }
            }
        }

        public bool IsProcessStarted()
        {
            // A program that a runtime runs (Mono runs a managed .exe itself) is not listed under
            // its own name, so the process started here is asked first.
            if (process != null && !process.HasExited)
            {
                return true;
            }
            var processList = GetProcessesByFileName(info.FileName);
            // Processes are first found by name without extension, and only those whose main
            // module path ends with FileName are counted. For example, FileName C:\app\svc.exe
            // looks up "svc" and skips an svc.exe started from another folder.
            int numberOfRunningProcesses = processList.Where(p => p.Modules[0].FileName.EndsWith(info.FileName)).Count();
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "found {0} started from path {1}", numberOfRunningProcesses, info.FileName);
            return numberOfRunningProcesses != 0;
        }

        public void Stop()
        {
            if (process != null && !process.HasExited)
            {
                process.Kill();
                // Waits up to 2000 ms for the killed process to exit before the handle is released
                // and forgotten.
                process.WaitForExit(2000);
                process.Dispose();
                process = null;
            }
            else
            {
                // This branch covers a handler that did not start the process itself, or whose
                // process has already exited.
                StopAll();
            }
        }

        private void StopAll()
        {
            //try to terminate all processes with this name
            try
            {  
                string processName = Path.GetFileNameWithoutExtension(info.FileName);
                // Unlike IsProcessStarted, no path filter is applied here, so every process with
                // this name is killed, wherever it was started from.
                IEnumerable<Process> processes = GetProcessesByFileName(info.FileName);

                foreach (Process p in processes)
                {
                    Log.Trace.TraceEvent(TraceEventType.Information, 0, "found process {0} running, terminating process.", processName);

                    p.Kill();

                    //wait for process to be closed because after this we are starting again and we might
                    //arive at scenario that we have 2 running processes
                    if (p.WaitForExit(2000))
                    {
                        Log.Trace.TraceEvent(TraceEventType.Information, 0, "Process {0} terminated successfuly.", processName);
                    }
                    else
                    {
                        Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Waiting on termination of process {0} timed out.", processName);
                    }
                }
            }
            catch(Exception ex)
            {
                // The first failure ends the loop, so any remaining processes keep running and the
                // error is only logged.
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "failed to stop processes with name: {0}, error: {1}", Path.GetFileName(info.FileName), ex.ToString());
            }
        }

        private IEnumerable<Process> GetProcessesByFileName(string fileName)
        {
            // Processes are matched by the name of info.FileName without its extension.
            string processName = Path.GetFileNameWithoutExtension(info.FileName);
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "retrieving all process with name: {0}", processName);
            return Process.GetProcessesByName(processName);
        }
    }
}
