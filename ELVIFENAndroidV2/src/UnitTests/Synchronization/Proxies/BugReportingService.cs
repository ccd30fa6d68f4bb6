/*
 * Uploads a diagnostic file with a problem description to the configured web server and downloads
 * stored debug files by code. The server root and user-agent string are read once from the client
 * parameters in the constructor. During an upload, progress and completion are reported through
 * the caller's callbacks, and the description, OS kind and versions travel as custom request
 * headers.
 */
using System;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.UI;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.MiscServices;

namespace UnitTests.Synchronization.Proxies
{
    public class BugReportingService: IBugReportingService
    {
        private readonly string _serverRoot;
        private readonly string _osKind;
        private readonly string _versions;

        public BugReportingService(IClientSpecificParameters clientSpecificParameters, string osKind)
        {
            _serverRoot = clientSpecificParameters.WebServerUrl;
            _versions = clientSpecificParameters.UserAgent;
            _osKind = osKind;
        }

        public async Task Upload(int userID, string problemDesciprion, string fileName, Action<int> progressChangedHandler, Action<string> uploadFinishedHandler)
        {
            var client = new System.Net.WebClient();
            Uri uri;
            Uri.TryCreate(string.Format("{0}/DebugData/Upload/{1}", _serverRoot, userID), UriKind.Absolute, out uri);

            var fileContents = System.IO.File.ReadAllText(fileName);
            var length = fileContents.Length;
            client.UploadProgressChanged += (sender, args) =>
                                            {
                                               // Forwards WebClient's 0–100 percentage unchanged to
                                               // the caller.
                                               progressChangedHandler(args.ProgressPercentage);
                                            };
            client.UploadFileCompleted += (sender, args) =>
                                          {
                                              try
                                              {
                                                  // Reading Result throws when the upload failed or
                                                  // was cancelled, so the handler then receives the
                                                  // innermost exception's message instead of the
                                                  // server's UTF-8 reply.
                                                  uploadFinishedHandler(System.Text.Encoding.UTF8.GetString(args.Result));
                                              }
                                              catch(Exception ex)
                                              {
                                                  uploadFinishedHandler(ex.GetInnermostException().Message);
                                              }
                                          };
            client.Headers.Add("X-Description", problemDesciprion);
            client.Headers.Add("X-System", _osKind);
            client.Headers.Add("X-Versions", _versions);

            // Exceptions from the upload are swallowed here, so the caller learns the outcome only
            // through uploadFinishedHandler.
            try
            {
                await client.UploadFileTaskAsync(uri, fileName);
            }
            catch (Exception)
            {
                //We must not show any exception to the user because the ongoing task is a background thread anyway
            }
        }

        /// <summary>
        /// For example, fileID "abc" downloads "&lt;root&gt;/DebugData/Download?fileCode=abc" to
        /// filePath. fileID is appended without escaping, and unlike Upload, errors propagate to
        /// the caller.
        /// </summary>
        public async Task Download(string fileID, string filePath)
        {
            var client = new System.Net.WebClient();
            Uri uri;
            Uri.TryCreate(_serverRoot + "/DebugData/Download?fileCode=" + fileID, UriKind.Absolute, out uri);

            await client.DownloadFileTaskAsync(uri, filePath);
        }
    }
}
