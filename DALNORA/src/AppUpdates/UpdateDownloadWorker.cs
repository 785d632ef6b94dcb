using System;
using AllaRia.Activation;
using System.ComponentModel;
using System.Net;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using AllaRia.Core;
using System.Threading;

namespace DALNORA.AppUpdates
{
    /// <summary>
    /// Execute Parameters to drive a background update download.
    /// </summary>

    public class UpdateDownloadWorkerParams
    {
        /// <summary>
        /// ProductVersion names both the zip file and the extraction folder, and DownloadUrl1 is
        /// the only address used for the download.
        /// </summary>
        public ProductUpdateDescriptor UpdateDescriptor;
        public string SerialNumber;
        /// <summary>
        /// This must be a path with a folder part. An empty value makes OnDoWork fail, with Error
        /// set, before any download starts.
        /// </summary>
        public string DestinationFilename = string.Empty;
        public string CurrentProductVersion;
        public bool ExtractFile = true;
        /// <summary>
        /// This only matters when ExtractFile is true. With extraction off, the zip always stays on
        /// disk.
        /// </summary>
        public bool DeleteAfterExtraction = true;
        public CredentialCache Credentials;

        /// <summary>
        /// Passes no credentials, so the WebClient request carries none.
        /// </summary>
        public UpdateDownloadWorkerParams(ProductUpdateDescriptor descriptor, string serialNumber, string currentProductVersion)
            : this(descriptor, serialNumber, currentProductVersion, null)
        {
        }

        /// <summary>
        /// Chains with an empty name and then replaces it with update_&lt;ProductVersion&gt;.zip in
        /// the app root folder. For example, version 2.1 gives update_2.1.zip.
        /// </summary>
        public UpdateDownloadWorkerParams(ProductUpdateDescriptor descriptor, string serialNumber, string currentProductVersion, CredentialCache credentials)
            : this(descriptor, serialNumber, currentProductVersion, string.Empty, credentials)
        {
            DestinationFilename = Utils.GetAppRootFolder() + System.IO.Path.DirectorySeparatorChar + "update_" + descriptor.ProductVersion + ".zip";
        }

        public UpdateDownloadWorkerParams(ProductUpdateDescriptor descriptor, string serialNumber, string currentProductVersion, string destinationFilename, CredentialCache credentials)
        {
            UpdateDescriptor = descriptor;
            SerialNumber = serialNumber;
            CurrentProductVersion = currentProductVersion;
            DestinationFilename = destinationFilename;
            Credentials = credentials;
        }
    }

    /// <summary>
    /// This is handed to RunWorkerCompleted as the event Result. Success is set only when every
    /// step ran. Error is set only when one threw.
    /// </summary>
    public class UpdateDownloadWorkerResult
    {
        public bool Success;
        public Exception Error;
        public string DownloadedFilename = string.Empty;
    }


    /// <summary>
    /// Summary description for UpdateDownloadWorker.
    /// </summary>
    public class UpdateDownloadWorker : BaseWorker<UpdateDownloadWorkerParams>
    {
        /// <summary>
        /// Size of the buffer for zip file extractions (may need more for 
        /// very large files but for now this seems plenty)
        /// </summary>
        public const int EXTRACT_BUFFER_SIZE = 2048;

        public const int DOWNLOAD_BUFFER_SIZE = 32768;

        private int _bufferSize = DOWNLOAD_BUFFER_SIZE;
        public int BufferSize
        {
            get { return _bufferSize; }
            set { _bufferSize = value; }
        }

        public UpdateDownloadWorker()
            : base()
        {
        }

        /// <summary>
        /// The steps run in order: write test, download, optional extract, optional delete. Every
        /// failure ends in result.Error rather than leaving this method. The finally always sets
        /// e.Result and reports 100.
        /// </summary>
        public override void OnDoWork(object sender, DoWorkEventArgs e)
        {
            // Create a result object to store what we have done.
            UpdateDownloadWorkerResult result = new UpdateDownloadWorkerResult();

            try
            {
                // Transmit.
                ReportProgress(0);

                // Clear and Prepare the destination.
                Directory.CreateDirectory(Path.GetDirectoryName(ExecParams.DestinationFilename));

                // Remove the destination file.
                if (File.Exists(ExecParams.DestinationFilename)) File.Delete(ExecParams.DestinationFilename);

                // Create the destination file (forces a write test)
                using (File.Create(ExecParams.DestinationFilename)) { }
                // Creating and deleting the file confirms the location is writable before the
                // download starts. wc_DownloadDataCompleted writes the real file later.
                File.Delete(ExecParams.DestinationFilename);
                
                // Download the file.
                Uri downloadUri = new Uri(ExecParams.UpdateDescriptor.DownloadUrl1);

                // Use the credential cache.
                CredentialCache credentials = ExecParams.Credentials;

                // Do the download.
                Exception ex = DownloadFile(downloadUri, ExecParams.DestinationFilename, credentials);
                // DownloadFile returns its error instead of throwing it. Rethrowing sends it
                // through the catch so it lands in result.Error.
                if (ex != null) throw ex;

                // extract to the target directory.
                if (ExecParams.ExtractFile)
                {
                    // Extract to the correct location.
                    ExtractFile(ExecParams.DestinationFilename, ExecParams.UpdateDescriptor.ProductVersion);

                    // Delete the zip file.
                    if (ExecParams.DeleteAfterExtraction)
                    {
                        // This is reached only when ExtractFile returned normally. If extraction
                        // throws, the zip stays on disk.
                        File.Delete(ExecParams.DestinationFilename);
                    }
                }

                // Record destination.
                result.DownloadedFilename = ExecParams.DestinationFilename;
                
                // Success.
                result.Success = true;
            }

            catch (Exception ex)
            {
                // Record the exception as the result.
                result.Error = ex;
            }
            finally
            {
                // We are passing the UpdateDownloadWorkerResult object to the RunWorkerCompleted 
                // method as the RunWorkerCompletedEventArgs.Result property
                e.Result = result;

                // Transmit.
                ReportProgress(100);
            }


        }
        /// <summary>
        /// Extracts the newer files of the supplied zip file into an update folder beside it.
        /// </summary>
        /// <param name="destinationFilename">The destination filename of the downloaded file (which is assumed to be a zip).</param>
        /// <param name="productVersion">The version identifier for the update</param>
        public void ExtractFile(string destinationFilename, string productVersion)
        {
            // Temp location in which to extract the file.
            string targetFolder = Path.GetDirectoryName(destinationFilename) + Path.DirectorySeparatorChar + "_update_" + productVersion + Path.DirectorySeparatorChar;

            // Remove all files from that location.
            if (Directory.Exists(targetFolder)) Directory.Delete(targetFolder, true);

            // Source for update target files that will be edited.
            string appRootFolder = Utils.GetAppRootFolder();

            // Entries are read in sequence from one stream. CopyFromStream consumes the current
            // entry's data, so each copy must happen before the next GetNextEntry.
            using (ZipInputStream s = new ZipInputStream(File.OpenRead(destinationFilename)))
            {
                ZipEntry entry;
                while ((entry = s.GetNextEntry()) != null)
                {
                    if (entry.IsFile)
                    {
                        // targetFolder already ends with a separator, so plain concatenation
                        // builds the path. For example, ".../_update_2.1/" plus "bin/a.dll" gives
                        // ".../_update_2.1/bin/a.dll".
                        string directoryName = targetFolder + Path.GetDirectoryName(entry.Name);
                        string targetFile = targetFolder + entry.Name;

                        // Entries must resolve inside the update folder and the app folder.
                        if (!IsWithinFolder(targetFolder, targetFile) ||
                            !IsWithinFolder(appRootFolder + Path.DirectorySeparatorChar, appRootFolder + Path.DirectorySeparatorChar + entry.Name))
                            continue;

                        // Regardless of file or folder we have to see if the item is a candidate for update
                        // if it isnt then we just ignore it and move on.
                        bool updateFile = true;  // Allow directory creations.
                        // A Launch.exe entry that already exists in the app folder bypasses
                        // staging and overwrites the app copy. If it is absent there, it is staged
                        // like any other file.
                        if (entry.Name.EndsWith("Launch.exe"))
                        {
                            // Can only update the Launcher.exe file if it is newer
                            // since copying it over will result in a failed usp start.

                            // Get destination path of file in the app directory.
                            string destFile = appRootFolder + Path.DirectorySeparatorChar + entry.Name;

                            //  Potential cadidate for update.
                            if (System.IO.File.Exists(destFile))
                            {
                                // Equal timestamps do not count as newer, so such an entry is
                                // skipped.
                                FileInfo di = new FileInfo(destFile);

                                // This file should not be newer that the 
                                // one being sent to us. If it is then NO UPDATE.    
                                if(!(di.LastWriteTime < entry.DateTime)) continue;

                                // We have a newer resource then copy it straight
                                // over the file in the app folder.
                                this.CopyFromStream(s, destFile);
                                // This entry's data was already consumed by the copy above, so it
                                // must not be staged as well.
                                continue; // Go around.

                            }
                        }

                        // All other files can be updated when the update copy is newer.

                        // Path to a file candidate.
                        string appFileName = appRootFolder  + System.IO.Path.DirectorySeparatorChar + entry.Name;
                        // Files missing from the app folder are always staged. Existing ones are
                        // staged only when the zip copy is strictly newer.
                        if(System.IO.File.Exists(appFileName))
                        {
                            FileInfo fio = new FileInfo(appFileName);
                            // Copy only if export file copy is NEWER than the origincal one.
                            updateFile  = fio.LastWriteTime < entry.DateTime;
                        }

                        // If no update required then just next entry..
                        if (!updateFile) continue;

                        // This creates every folder level of the entry path. A folder that already
                        // exists is not an error.
                        Directory.CreateDirectory(directoryName);
                        
                        this.CopyFromStream(s, targetFile);

                        // Re-write time stamps
                        FileInfo fi = new FileInfo(targetFile);
                        // Staged files keep the zip's timestamps instead of the extraction time.
                        fi.CreationTime = entry.DateTime;
                        fi.LastWriteTime = entry.DateTime;
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether the supplied path resolves to a location inside the given folder.
        /// </summary>
        private static bool IsWithinFolder(string folder, string path)
        {
            try
            {
                // GetFullPath resolves ".." before comparing. For example, folder
                // "C:\app\_update_2\" with entry "..\..\x.dll" resolves outside and returns false.
                string fullFolder = Path.GetFullPath(folder);
                // The trailing separator stops a sibling such as "C:\app2" from matching the
                // prefix "C:\app".
                if (!fullFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    fullFolder += Path.DirectorySeparatorChar;
                return Path.GetFullPath(path).StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // Paths that cannot be resolved, such as those with invalid characters, count as
                // outside, so the entry is skipped.
                return false;
            }
        }

        /// <summary>
        /// Copies the contents of a zip stream to a second stream.
        /// </summary>
        /// <param name="zipStream">The zip compressed stream from which to retrieve the compressed data.</param>
        /// <param name="destinationFilename">The target (uncompressed) destination filename
        /// to receive the decompressed zip data.</param>
        public void CopyFromStream(ZipInputStream zipStream, string destinationFilename)
        {
            // File.Create truncates any existing file at this path.
            using (FileStream streamWriter = File.Create(destinationFilename))
            {
                int size = EXTRACT_BUFFER_SIZE;
                byte[] data = new byte[EXTRACT_BUFFER_SIZE];
                while (true)
                {
                    // Read returns decompressed bytes of the current entry only. A result of 0
                    // marks the end of that entry, not of the archive.
                    size = zipStream.Read(data, 0, data.Length);
                    if (size > 0)
                    {
                        streamWriter.Write(data, 0, size);
                    }
                    else
                    {
                        break;
                    }
                }


            }
        }

        /// <summary>
        /// Downloads the file from the specified URI saving it to the destination filename indicated.  
        /// Will report progress messages on occasion.
        /// </summary>
        /// <param name="downloadUri"></param>
        /// <param name="destinationFilename"></param>
        /// <param name="credentials"></param>
        /// <returns></returns>
        public Exception DownloadFile(Uri downloadUri, string destinationFilename, CredentialCache credentials)
        {
            // Only one download can run per instance, because _downloading is shared with the
            // completion handler.
            if (_downloading) return new Exception("Cannot perform simulataneous downloads.");
            _downloadException = null;

            // Setup and initiate the download
            WebClient wc = new WebClient();

            // Attach credentials.
            wc.Credentials = credentials;

            wc.DownloadProgressChanged += new DownloadProgressChangedEventHandler(this.wc_DownloadProgressChanged);
            // The destination path travels as UserState, and the completion handler writes the
            // file from it.
            wc.DownloadDataCompleted += new DownloadDataCompletedEventHandler(this.wc_DownloadDataCompleted);
            // This must be set before the async call starts. A completion arriving first would
            // otherwise be overwritten, and the wait loop would never end.
            _downloading = true;

            // Download the file..
            wc.DownloadDataAsync(downloadUri, destinationFilename);

            // Wait for the file to be downloaded before we exit.
            while (_downloading)
                Thread.Sleep(500);
            _downloading = false;

            // If on download error then delete the file (its probably invalid)
            try
            {
                // On error, any partly written file is removed. Cleanup failures are swallowed so
                // the download error is what gets returned.
                if (_downloadException != null)
                {
                    if (System.IO.File.Exists(destinationFilename))
                        System.IO.File.Delete(destinationFilename);
                }

            }
            catch (Exception)
            { }


            // Success.
            return _downloadException;
        }

        /// <summary>
        /// Internal variables relation to the download operation.
        /// </summary>
        protected bool _downloading = false;
        /// <summary>
        /// This stays null after a successful download. It is set only in wc_DownloadDataCompleted.
        /// </summary>
        protected Exception _downloadException = null;

        /// <summary>
        /// Every path through this handler must clear _downloading, including a failed file write,
        /// or DownloadFile keeps polling forever.
        /// </summary>
        private void wc_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            try
            {
                // If no error, save the data in a file
                if (e.Error == null && !e.Cancelled)
                {
                    // The whole response is held in e.Result and written in one call.
                    // FileMode.Create replaces an existing file.
                    using (FileStream fs = new FileStream((string)e.UserState, FileMode.Create))
                    {
                        fs.Write(e.Result, 0, e.Result.Length);
                    }

                    // Publish debug
                    if (WorkerReportsProgress)
                        this.ReportProgress(100, e);
                }

                // Cancellation is turned into an exception so that DownloadFile reports it as a
                // failure.
                if (e.Cancelled)
                    _downloadException = new Exception("The download was cancelled.");
                else
                    _downloadException = e.Error;

                // Terminate.
                _downloading = false;

            }
            catch (Exception ex)
            {
                _downloadException = ex;
                _downloading = false;
            }



        }

        /// <summary>
        /// Percentages are forwarded only when WorkerReportsProgress is set.
        /// </summary>
        private void wc_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            if (WorkerReportsProgress)
                this.ReportProgress(e.ProgressPercentage, e);
        }

    }

}
