using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using Reflection=System.Reflection;
using System.Text;

namespace BeldaTia.Common.Diagnostics
{
    /// <summary>
    /// Executes the BackUp() method on FileStream.Closed event. Adds a LANDETRO WebMonitor Logging header to the top of the file.
    /// </summary>
    public class FileStreamWithBackup : FileStream
    {
        /// <summary>
        /// Orders file names in descending ordinal order, ignoring case, so timestamp-prefixed
        /// backups come out newest first.
        /// </summary>
        private class DateComparer : IComparer<string>
        {
            #region IComparer<string> Members

            public int Compare(string x, string y)
            {
                // Arguments are swapped to reverse the order; "2024…-log.csv" sorts before
                // "2023…-log.csv".
                return string.Compare(y, x, StringComparison.OrdinalIgnoreCase);
            }

            #endregion
        }

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FileStreamWithBackup"/> class for the specified path.
        /// </summary>
        /// <param name="path">A relative or absolute path for the file that the current FileStreamWithBackup object will encapsulate.</param>
        /// <param name="maxLogFileSize">Maximum size for the log file</param>
        /// <param name="maxBackupFiles">Maximum Number of log files to backup</param>
        /// <param name="fileHeader">Header of the file.</param>
        /// <param name="mode">A <see cref="System.IO.FileMode"/> constant that determines how to open or create the file.</param>
        /// <param name="sharing">A <see cref="System.IO.FileShare"/> constant that determines how the file will be shared by processes.</param>
        public FileStreamWithBackup(string path,
                                    long maxLogFileSize,
                                    int maxBackupFiles,
                                    string fileHeader,
                                    FileMode mode,
                                    FileShare sharing) : base(path, mode, FileAccess.Write, sharing)
        {
            // A null header is treated as empty, so a new file still starts with a single line
            // break.
            if (fileHeader == null)
            {
                fileHeader = string.Empty;
            }

            this.maxLogFileSize = maxLogFileSize;
            this.maxBackupFiles = maxBackupFiles;
            this.fileHeader = fileHeader + Environment.NewLine;

            // The header goes only into an empty file, so appending to an existing log does not
            // repeat it.
            if (this.Length == 0)
            {
                byte[] fileHeaderAsBytes = Encoding.UTF8.GetBytes(this.fileHeader);
                this.Write(fileHeaderAsBytes, 0, fileHeaderAsBytes.Length);
            }
        }

        #endregion

        #region Public Overridden Methods
        /// <summary>
        /// Closes the file stream, calls a BackUp() method and raises <see cref="System.IO.FileStreamWithBackup.Closed"/> event.
        /// </summary>
        public override void Close()
        {
            // Closing disposes the stream, and Dispose rotates a full file.
            base.Close();
        }

        /// <summary>
        /// Dispose the file stream, calls a BackUp() method and raises <see cref="System.IO.FileStreamWithBackup.Closed"/> event.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The size is read while the stream is open; the stream closes first so the file can
            // be moved, and a full file is then rotated. A closed stream can't seek, so a second
            // dispose does nothing.
            bool isFull = this.CanSeek && this.Length >= this.maxLogFileSize;
            base.Dispose(disposing);
            if (isFull)
            {
                BackUp();
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Renames the current log with a timestamp prefix, keeps the newest maxBackupFiles
        /// backups of this log and recreates an empty log with its header.
        /// </summary>
        private void BackUp()
        {
            try
            {
                //get the log file path
                string path = this.Name;
                string dir = Path.GetDirectoryName(path);

                //create a new log file name
                string fileName = string.Format("{0:yyyyMMddHHmmssffff}-{1}",
                                                DateTime.Now,
                                                Path.GetFileName(path));

                //move the previous log file
                string nextName = Path.Combine(dir, fileName);
                // The timestamp uses ten-thousandths of a second, so two rotations of the same
                // file only collide within the same 0.1 ms.
                File.Move(path, nextName);

                //get the backups of this log file
                string[] logfiles = Directory.GetFiles(dir, "*-" + Path.GetFileName(path), SearchOption.TopDirectoryOnly);
                //sort them descending
                var logFilesList = new List<string>(logfiles);
                var dateComparer = new DateComparer();
                logFilesList.Sort(dateComparer);
                //remove surplus
                for (int i = this.maxBackupFiles; i < logFilesList.Count; i++)
                {
                    string fname = logFilesList[i];
                    //safe delete: do not throw if file is locked
                    try
                    {
                        // Files that are locked or denied stay in place and are tried again at the
                        // next rotation.
                        File.Delete(fname);
                    }
                    catch (ObjectDisposedException)
                    { }
                    catch (IOException)
                    { }
                    catch (UnauthorizedAccessException)
                    { }
                }

                //create a new log file
                if (File.Exists(path) == false)
                {
                    // The header is written through a separate StreamWriter, so this stream is
                    // closed first.
                    base.Close();
                    var dirInfo = new DirectoryInfo(dir);
                    if (dirInfo.Exists == false)
                    {
                        dirInfo.Create();
                    }

                    // WriteLine adds a second line break after fileHeader, which already ends in
                    // one.
                    var writer = new StreamWriter(path, false, Encoding.UTF8);
                    writer.WriteLine(this.fileHeader);
                    writer.Close();
                }
            }
            catch (Exception e)
            {
                // Rotation errors are only traced and never thrown, so closing the stream does not
                // fail because of a backup problem.
                System.Diagnostics.Trace.Write(string.Format("{0} - exception while backing up: {1}", DateTime.Now.ToString(), e.ToString()));
            }
        }
        #endregion

        #region Private Members
        private string fileHeader;
        private long maxLogFileSize;
        private int maxBackupFiles;
        #endregion
    }

    /// <summary>
    /// A trace listener that writes to a text file.
    /// </summary>
    public class RollingTextWritterTraceListener : TraceListenerBase
    {
        /// <summary>
        /// Supported attributes
        /// </summary>
        protected static string[] supportedAttributes = new string[] { "initializeData", 
                                                                       "maxLogFileSize", 
                                                                       "maxLogBackupFiles" };

        /// <summary>
        /// Writter
        /// </summary>
        protected FileStreamWithBackup writer;
        /// <summary>
        /// Synchornization object for this listener.
        /// </summary>
        protected object synchronizationObject = new object();
        /// <summary>
        /// Encoding for the stream
        /// </summary>
        protected Encoding encoding;
        /// <summary>
        /// The full path to log file.
        /// </summary>
        protected string fileName;

        /// <summary>
        /// Maximum allowed size of log files.
        /// </summary>
        protected long maxLogFileSize;
        /// <summary>
        /// Maximum number of log backup files.
        /// </summary>
        protected int maxLogBackupFiles;

        /// <summary>
        /// Flag for debug is enabled.
        /// </summary>
        protected bool? isDebugEnabled;

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RollingTextWritterTraceListener"/> class.
        /// </summary>
        public RollingTextWritterTraceListener() : base() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="RollingTextWritterTraceListener"/> class.
        /// </summary>
        public RollingTextWritterTraceListener(string name)
            : base(name)
        {
            // The listener name from configuration is used as the log file name, relative to the
            // logging folder.
            this.fileName = name;
        }

        #endregion

        #region Public Overriden Methods

        /// <summary>
        /// Flushes the output buffer.
        /// </summary>
        public override void Flush()
        {
            //skip this if in logging disabled
            if (IsLoggingEnabled == false)
            {
                // Flush does nothing when the debug registry flag is off, and never opens a file
                // in that case.
                return;
            }

            // A missing writer is opened here, so even a flush can create the log file.
            if (EnsureWriter() == false)
            {
                return;
            }

            lock (synchronizationObject)
            {
                this.writer.Flush();
            }
        }

        /// <summary>
        /// Writes trace information, an array of data objects and event information to the listener-specific output.
        /// </summary>
        /// <param name="eventCache"></param>
        /// <param name="source"></param>
        /// <param name="eventType"></param>
        /// <param name="id"></param>
        /// <param name="message"></param>
        /// <param name="relatedActivityId"></param>
        /// <param name="data"></param>
        protected override void WriteTrace(TraceEventCache eventCache,
                                           string source,
                                           TraceEventType eventType,
                                           int id,
                                           string message,
                                           Guid? relatedActivityId,
                                           object[] data)
        {
            // Any failure while formatting or writing is swallowed so tracing never throws into
            // the caller.
            try
            {
                //skip this if in logging disabled
                if (IsLoggingEnabled == false)
                {
                    return;
                }

                if (EnsureWriter() == false)
                {
                    return;
                }

                string logMsg = "";
                if (eventCache != null)
                {
                    // Ten CSV columns: the date value holds a comma and fills Date, Time and
                    // Milliseconds. The event type is padded to 11 characters. The related
                    // activity id is added only when present.
                    string csvLineFormat = "{0},{1},\"{2,-11}\",{3},{4},\"{5}\",\"{6}\"{7}\n";
                    object[] csvFields = new object[8];
                    csvFields[0] = eventCache.DateTime.ToLocalTime().ToString("yyyy-MM-dd,HH:mm:ss,fff");
                    csvFields[1] = eventCache.ThreadId;
                    csvFields[2] = eventType;
                    csvFields[3] = id;
                    // The activity id comes from the current thread's correlation manager, not
                    // from the event cache.
                    csvFields[4] = Trace.CorrelationManager.ActivityId.ToString();
                    csvFields[5] = source;
                    csvFields[6] = message;
                    csvFields[7] = relatedActivityId.HasValue ? "," + relatedActivityId.ToString() : "";
                    logMsg = string.Format(csvLineFormat, csvFields);
                }
                else
                {
                    // Without an event cache the thread id is 0, the activity id is an empty Guid
                    // and the source is empty; no related id column is written.
                    string csvLineFormat = "{0},{1},\"{2,-11}\",{3},{4},\"{5}\",\"{6}\"\n";
                    object[] csvFields = new object[7];
                    csvFields[0] = DateTime.Now.ToString("yyyy-MM-dd,HH:mm:ss,fff");
                    csvFields[1] = 0;
                    csvFields[2] = eventType;
                    csvFields[3] = id;
                    csvFields[4] = Guid.Empty;
                    csvFields[5] = "";
                    csvFields[6] = message;
                    logMsg = string.Format(csvLineFormat, csvFields);
                }

                // This runs outside the lock, so encoding does not hold up other writers.
                byte[] messageAsBytes = encoding.GetBytes(logMsg);

                // Only the write to the file is serialized; records from different threads do not
                // interleave within a line.
                lock (synchronizationObject)
                {
                    this.writer.Write(messageAsBytes, 0, messageAsBytes.Length);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Returns the custom configuration file attributes supported by the trace listener.
        /// </summary>
        /// <returns>The custom configuration file attributes supported by the trace listener.</returns>        
        protected override string[] GetSupportedAttributes()
        {
            return supportedAttributes;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// The full path to log file(s).
        /// </summary>
        protected string FileName
        {
            get
            {
                // With no name configured, a random Guid-named csv file is created, so each
                // listener instance writes its own file.
                if (String.IsNullOrEmpty(fileName))
                {
                    //Create an unique file name
                    fileName = string.Format("{0}.csv", Guid.NewGuid());
                }
                return fileName;
            }
            private set
            {
                fileName = value;
            }
        }

        /// <summary>
        /// Maximum allowed size of log files.
        /// </summary>
        protected long MaxLogFileSize
        {
            get
            {
                // The value is read from attributes only once, unless it is still zero or less.
                // The default is 10*1024*1024 = 10485760 bytes.
                if (maxLogFileSize <= 0)
                {
                    //default value
                    maxLogFileSize = 10*1024*1024;
                    if (this.Attributes.ContainsKey("maxLogFileSize"))
                    {
                        // A value that is no number keeps the default.
                        if (!long.TryParse(Attributes["maxLogFileSize"], out maxLogFileSize))
                        {
                            maxLogFileSize = 10*1024*1024;
                        }
                    }
                }
                return maxLogFileSize;
            }
        }
        /// <summary>
        /// Maximum number of log backup files.
        /// </summary>
        protected int MaxLogBackupFiles
        {
            get
            {
                if (maxLogBackupFiles <= 0)
                {
                    //default value
                    maxLogBackupFiles = 30;
                    if (this.Attributes.ContainsKey("maxLogBackupFiles"))
                    {
                        // A value that is no number keeps the default.
                        if (!int.TryParse(Attributes["maxLogBackupFiles"], out maxLogBackupFiles))
                        {
                            maxLogBackupFiles = 30;
                        }
                    }
                }
                return maxLogBackupFiles;
            }
        }

        /// <summary>
        /// The encoding is cloned before its fallbacks are changed, so the shared instance is left
        /// untouched. Characters that cannot be encoded are replaced instead of throwing.
        /// </summary>
        private static System.Text.Encoding GetEncodingWithFallback(System.Text.Encoding encoding)
        {
            // Get a clone of the encoding, and set its Fallback fields to fallback encoder/decoder
            System.Text.Encoding fallbackEncoding = (System.Text.Encoding) encoding.Clone();
            fallbackEncoding.EncoderFallback = System.Text.EncoderFallback.ReplacementFallback;
            fallbackEncoding.DecoderFallback = System.Text.DecoderFallback.ReplacementFallback;
            return fallbackEncoding;
        }

        /// <summary>
        /// Opens the log file on first use. Returns false if it cannot be opened; the name is then
        /// cleared so a new Guid name is used next time.
        /// </summary>
        private bool EnsureWriter()
        {
            bool retVal = true;
            if (writer == null)
            {
                retVal = false;
                if (this.FileName == null)
                {
                    return retVal;
                }

                // UTF-8 is used without a byte order mark, so appended files carry no BOM in the
                // middle.
                encoding = GetEncodingWithFallback(new System.Text.UTF8Encoding(false));

                string path = GetLoggingFolder();
                string logFile = Path.Combine(path, FileName);

                string fileName = Path.GetFileName(logFile);
                //retry up to 2 times, to choose a file name if a unique names is not created
                for (int i = 0; i < 2; ++i)
                {
                    try
                    {
                        string csvHeader = "Date,Time,Milliseconds,Thread Id,Event Type,Event Id,Activity Id,Source,Description,Related Activity Id";
                        // The file is opened in append mode with read sharing, so other processes
                        // can read the log while it is written.
                        writer = new FileStreamWithBackup(logFile, MaxLogFileSize, MaxLogBackupFiles, csvHeader, FileMode.Append, FileShare.Read);
                        retVal = true;
                    }
                    catch (IOException)
                    {
                        //cannot open file for write
                        //try the out log here
                        fileName = Guid.NewGuid().ToString() + fileName;
                        // A file held open by another process gets a Guid prefix, and only one
                        // retry is made.
                        logFile = Path.Combine(path, fileName);
                        continue;
                    }
                    catch (UnauthorizedAccessException) { }
                    catch (Exception) { }

                    //else
                    break;
                }

                if (retVal == false)
                {
                    // Clearing the name makes FileName generate a fresh Guid name on the next
                    // attempt.
                    this.fileName = null;
                }
            }
            return retVal;
        }

        private string GetLoggingFolder()
        {
            string loggingFolder = "";
            try
            {
                // The 32-bit registry view is read on both 32-bit and 64-bit processes.
                var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                var regKey = baseKey.OpenSubKey(@"SOFTWARE\LANDETRO\WebMonitor");
                if (regKey != null)
                {
                    // The "logdir" value must be a string; any other type throws, and the folder
                    // is left empty.
                    loggingFolder = (string) regKey.GetValue("logdir") ?? "";
                }
                if (loggingFolder == "")
                {
                    //use local folder
                    string assyLocation = Reflection.Assembly.GetAssembly(typeof (RollingTextWritterTraceListener)).Location;
                    // With no configured folder, logs go next to this assembly. If that lookup
                    // fails too, the path is relative to the current directory.
                    loggingFolder = Path.GetDirectoryName(assyLocation);
                }
            }
            catch (Exception) { }
            
            return loggingFolder;
        }

        private bool IsLoggingEnabled
        {
            get
            {
                // The debug flag is read from the registry once per instance and cached, so a
                // change needs a restart.
                if (isDebugEnabled == null)
                {
                    isDebugEnabled = false;
                    try
                    {
                        var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                        var regKey = baseKey.OpenSubKey(@"SOFTWARE\LANDETRO\WebMonitor");
                        if (regKey != null)
                        {
                            // Logging is on only when "debug" is the DWORD 1. A non-integer value
                            // throws here and leaves logging off.
                            isDebugEnabled = (int) (regKey.GetValue("debug") ?? 0) == 1;
                        }
                    }
                    catch (Exception) { }
                }
                return isDebugEnabled.Value;
            }
        }
        #endregion
    }
}
