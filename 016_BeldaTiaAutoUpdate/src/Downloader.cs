/*
 * Downloads engine updates over HTTP and keeps download progress in the settings manager so an
 * interrupted download can resume. Each request first POSTs the client data through the
 * interogator. Download then GETs the URI where the POST response ended, while
 * GetServerEngineVersionInfo saves the POST body itself as a ".server" revision file and parses
 * it. During the GET, the stored ShouldResume flag and downloaded byte count decide whether a
 * Range header is sent and whether the local file is appended to or recreated. Cancellation is
 * checked before each 8 KB chunk is written.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Net;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.AutoUpdate
{
    public class Downloader : IDownloader
    {
        private readonly IAutoUpdateSettingsManager settingsManager;
        private readonly LicensingController licensing;
        private readonly AutoUpdateInterogator interogator;
        private readonly EngineType engineType;

        /// <summary>
        /// Uses the web interogator by default; the other constructor accepts any
        /// AutoUpdateInterogator.
        /// </summary>
        public Downloader(IAutoUpdateSettingsManager settingsManager, LicensingController licensing, EngineType engineType)
            : this(settingsManager, licensing, engineType, new AutoUpdateWebInterogator())
        {

        }

        public Downloader(IAutoUpdateSettingsManager settingsManager, LicensingController licensing, EngineType engineType, AutoUpdateInterogator interogator)
        {
            this.settingsManager = settingsManager;
            this.licensing = licensing;
            this.interogator = interogator;
            this.engineType = engineType;
        }

        public void Download(DownloadParameters configParams)
        {
            using (new ActivityTracerScope(Log.Trace, "Start Downloading from Web."))
            {
                // The folder is created before the request so that DoGet can write the version
                // file into it.
                if (!Directory.Exists(configParams.DownloadFolder))
                {
                    Directory.CreateDirectory(configParams.DownloadFolder);
                }

                try
                {
                    using (WebResponse webResponse = DoPost(configParams))
                    {
                        // ResponseUri is the address the POST response finally came from, after
                        // any redirects, so the GET fetches whatever resource the server pointed
                        // to.
                        DoGet(webResponse.ResponseUri.ToString(), configParams);
                    }
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to Download Engine updates for engine {0}: {1}", engineType, ex);
                    throw;
                }
            }
        }

        public T GetServerEngineVersionInfo<T>(DownloadParameters configParams, bool isAPhVersionInfo = false)
        {
            using (new ActivityTracerScope(Log.Trace, "Calling Downloader for GetServerEngineVersionInfo"))
            {
                try
                {
                    using (WebResponse webResponse = DoPost(configParams))
                    {
                        string downloadFilePath = Path.Combine(configParams.DownloadFolder, configParams.RevisionFilename);
                        // The server copy is written beside the local revision file with a
                        // ".server" suffix, so rev.xml becomes rev.xml.server and the local file
                        // is not overwritten.
                        string destinationServerRevisionFilePath = downloadFilePath + ".server";
                        // An empty body is rejected only when VersionInfo is requested. A missing
                        // length is reported as -1, not 0, so it passes this check.
                        if (webResponse.ContentLength == 0 && typeof(T) == typeof(VersionInfo))
                        {
                            throw new Exception(@"The version can not be determined because the server response is empty. It is possible that the license is invalid. The latest version can not be taken.");
                        }

                        this.WriteRevisionFile(webResponse.GetResponseStream(), destinationServerRevisionFilePath);

                        return VersionInfoSettings.ReadVersionInfo<T>(destinationServerRevisionFilePath, isAPhVersionInfo);
                    }
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to get engine latest version {0}", ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Virtual so a subclass can replace the network call.
        /// </summary>
        public virtual WebResponse DoPost(DownloadParameters configParams)
        {
            return interogator.DoPost(configParams);
        }

        public virtual void DoGet(string resourceUrl, DownloadParameters configParams)
        {
            // The status is read before the request so that AddRangeToRequest can ask only for
            // bytes not yet stored.
            UpdateStatus updateStatus = this.settingsManager.GetAutoUpdateStatus(this.engineType);
            var request = interogator.CreateHttpWebRequest(resourceUrl, "GET", configParams);
            AddRangeToRequest(updateStatus, request);
            try
            {
                using (WebResponse webResponse = request.GetResponse())
                using (Stream responseStream = webResponse.GetResponseStream())
                {
                    responseStream.ReadTimeout = 60 * 1000;

                    // Must run before WriteStreamToFile, which reads ShouldResume again to choose
                    // between appending and creating the file.
                    ResetValuesForFullDownload(updateStatus, webResponse);

                    WriteStreamToFile(responseStream, Path.Combine(configParams.DownloadFolder, configParams.VersionFilename));

                    // Compares the stored byte count with the expected total once the stream ends.
                    UpdateDownloadStatus();
                }
            }
            catch (Exception ex)
            {
                Log.Trace.TraceInformation("Failed to do DoGet for engine {0}: {1}", this.engineType, ex);
                // Any failure marks the download as resumable, so the next attempt sends a range
                // starting at the stored byte count.
                this.settingsManager.SetAutoUpdateShouldResume(this.engineType, true);
                throw;
            }
        }

        private void ResetValuesForFullDownload(UpdateStatus updateStatus, WebResponse webResponse)
        {
            // Falls back to a full download when no resume was requested or the server ignored the
            // range and sent no Content-Range header. Progress is then cleared and the total is
            // set to this response's length. When a resume is accepted, the stored total is kept,
            // because ContentLength then covers only the remaining bytes.
            if (!updateStatus.ShouldResume || webResponse.Headers["Content-Range"] == null)
            {
                this.settingsManager.SetAutoUpdateShouldResume(this.engineType, false);
                this.settingsManager.SetAutoUpdateDownloadedBytes(this.engineType, 0);
                this.settingsManager.SetAutoUpdateTotalDownloadSize(this.engineType, webResponse.ContentLength);
            }
        }

        private void AddRangeToRequest(UpdateStatus updateStatus, HttpWebRequest httpWebRequest)
        {
            if (updateStatus.ShouldResume)
            {
                // A range from the stored count, for example 1000000, asks the server for
                // bytes=1000000- to the end of the file.
                httpWebRequest.AddRange(Convert.ToInt32(updateStatus.DownloadedBytes));
            }
            else
            {
                this.settingsManager.SetAutoUpdateDownloadedBytes(engineType, 0);
            }
        }

        /// <summary>
        /// Re-reads the status because WriteStreamToFile has changed it. After a user stop no check
        /// is made. Otherwise a total of 5000 with 4096 bytes stored throws "interrupted", which
        /// DoGet's catch turns into a resumable state.
        /// </summary>
        private void UpdateDownloadStatus()
        {
            UpdateStatus updateStatus = this.settingsManager.GetAutoUpdateStatus(this.engineType);
            if (updateStatus.StatusMessage != StatusMessage.StoppedDownload)
            {
                if (updateStatus.DownloadedBytes != updateStatus.TotalDownloadSize)
                {
                    throw new Exception(@"The download was interrupted");
                }
                else
                {
                    this.settingsManager.SetAutoUpdateDownloadCompleted(this.engineType, true);
                    this.settingsManager.SetAutoUpdateShouldResume(this.engineType, false);
                }
            }
        }

        private void WriteStreamToFile(Stream responseStream, string path)
        {
            using (new ActivityTracerScope(Log.Trace, "Calling WriteStreamToFile to write server response to Updates folder."))
            {
                FileStream fileStream = null;
                BinaryWriter binaryWriter = null;
                try
                {
                    byte[] byteBuffer = new byte[8192];
                    // The first chunk is read before the file is opened, so a failed first read
                    // leaves any existing file unchanged.
                    int bytesRead = responseStream.Read(byteBuffer, 0, 8192);

                    UpdateStatus updateStatus = this.settingsManager.GetAutoUpdateStatus(this.engineType);
                    // Append keeps the bytes from an earlier attempt to match the range that was
                    // requested; Create truncates the file for a fresh download.
                    fileStream = updateStatus.ShouldResume 
                        ? new FileStream(path, FileMode.Append) 
                        : new FileStream(path, FileMode.Create);

                    binaryWriter = new BinaryWriter(fileStream);

                    while (bytesRead > 0)
                    {
                        // On cancel, the chunk already read is dropped without being counted, so a
                        // later resume requests it again. The StoppedDownload message makes
                        // UpdateDownloadStatus skip its size check.
                        var isUpdateCanceled = settingsManager.IsUpdateCanceledForEngine(this.engineType);
                        if (!isUpdateCanceled)
                        {
                            binaryWriter.Write(byteBuffer, 0, bytesRead);

                            updateStatus.DownloadedBytes += bytesRead;

                            // The running total is saved after every chunk, so a stop leaves the
                            // exact offset for the next range request.
                            this.settingsManager.SetAutoUpdateDownloadedBytes(this.engineType, updateStatus.DownloadedBytes);

                            bytesRead = responseStream.Read(byteBuffer, 0, 8192);
                        }
                        else
                        {
                            this.settingsManager.SetAutoUpdateShouldResume(this.engineType, true);
                            this.settingsManager.SetAutoUpdateStatusMessage(this.engineType, StatusMessage.StoppedDownload);
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceInformation("Failed to write response for engine {0}: {1}", this.engineType, ex);
                    throw;
                }
                finally
                {
                    // Disposing the writer also disposes the file stream, so the stream is
                    // disposed directly only when the writer was never created.
                    if (binaryWriter != null)
                    {
                        binaryWriter.Dispose();
                    }
                    else if (fileStream != null)
                    {
                        fileStream.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Copies the POST response body to the file in 8 KB chunks, replacing any earlier copy,
        /// without tracking progress or checking for cancellation.
        /// </summary>
        private void WriteRevisionFile(Stream responseStream, string path)
        {
            FileStream fileStream = null;
            BinaryWriter binaryWriter = null;

            BinaryReader binaryReader = new BinaryReader(responseStream);
            using (new ActivityTracerScope(Log.Trace, "Calling WriteRevisionFile to write server response to Updates folder."))
            {
                try
                {
                    fileStream = new FileStream(path, FileMode.Create);

                    binaryWriter = new BinaryWriter(fileStream);
                    byte[] byteBuffer = new byte[8192];

                    int bytesRead = binaryReader.Read(byteBuffer, 0, 8192);

                    while (bytesRead > 0)
                    {
                        binaryWriter.Write(byteBuffer, 0, bytesRead);
                        bytesRead = binaryReader.Read(byteBuffer, 0, 8192);
                    }
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceInformation("Failed to write revision file response: {0}", ex);
                    throw;
                }
                finally
                {
                    // Closing the reader also closes the response stream it wraps.
                    binaryReader.Close();
                    if (binaryWriter != null)
                    {
                        binaryWriter.Close();
                    }
                    else if (fileStream != null)
                    {
                        fileStream.Close();
                    }
                }
            }
        }
    }

    public struct LicenseValidity
    {
        public bool IsLicenseValid { get; set; }
        public bool WasExceptionThrown { get; set; }
    }
}
