/*
 * Uploads a problem report with a file, reporting progress as an int and completion as a string
 * through callbacks. It also downloads a file by ID to a given path.
 */
using System.Threading.Tasks;
using System;

namespace CommonAppBaseNetStandard.MiscServices
{
    public interface IBugReportingService
    {                
        Task Upload(int userID, string problemDesciprion, string fileName, Action<int> progressChangedHandler, Action<string> uploadFinishedHandler);

        Task Download(string fileID, string filePath);
    }
}
