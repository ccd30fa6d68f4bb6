/*
 * Shares the file at a given path under a title, asynchronously.
 */
using System.Threading.Tasks;

namespace CommonAppBaseNetStandard.PlatformServices
{
    public interface IFileSharingService
    {
        Task ShareFile(string filePath, string title);
    }
}
