// Stand-in for the PCLStorage package: FileSystem.Current (LocalStorage, GetFileFromPathAsync), IFolder, IFile,
// CreationCollisionOption and the FileExtensions text helpers, as 001 calls them, handing on to System.IO.
// LocalStorage (the app's private storage on a phone) is the data folder: EVROTRO_DATA_PATH, else .evrotro in the
// user's home.
using System;
using System.IO;
using System.Threading.Tasks;

namespace PCLStorage
{
    public enum CreationCollisionOption
    {
        ReplaceExisting,
        OpenIfExists
    }

    public interface IFolder
    {
        string Path { get; }
        Task<IFolder> CreateFolderAsync(string desiredName, CreationCollisionOption option);
        Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option);
    }

    public interface IFile
    {
        string Path { get; }
    }

    public static class FileSystem
    {
        public static FileSystemImplementation Current { get; } = new FileSystemImplementation();
    }

    public class FileSystemImplementation
    {
        public IFolder LocalStorage
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("EVROTRO_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".evrotro");
                }
                Directory.CreateDirectory(path);
                return new FileSystemFolder(path);
            }
        }

        // Null when there is no file at that path.
        public Task<IFile> GetFileFromPathAsync(string path)
        {
            return Task.FromResult<IFile>(File.Exists(path) ? new FileSystemFile(path) : null);
        }
    }

    public class FileSystemFolder : IFolder
    {
        public FileSystemFolder(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public Task<IFolder> CreateFolderAsync(string desiredName, CreationCollisionOption option)
        {
            var path = System.IO.Path.Combine(Path, desiredName);
            if (option == CreationCollisionOption.ReplaceExisting && Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
            Directory.CreateDirectory(path);
            return Task.FromResult<IFolder>(new FileSystemFolder(path));
        }

        public Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option)
        {
            var path = System.IO.Path.Combine(Path, desiredName);
            var mode = option == CreationCollisionOption.ReplaceExisting ? FileMode.Create : FileMode.OpenOrCreate;
            using (new FileStream(path, mode, FileAccess.Write))
            {
            }
            return Task.FromResult<IFile>(new FileSystemFile(path));
        }
    }

    public class FileSystemFile : IFile
    {
        public FileSystemFile(string path)
        {
            Path = path;
        }

        public string Path { get; }
    }

    public static class FileExtensions
    {
        public static Task<string> ReadAllTextAsync(this IFile file)
        {
            // The file is read synchronously on the caller's thread, and a task that has already
            // finished is returned; PCLStorage reads through a stream asynchronously.
            return Task.FromResult(File.ReadAllText(file.Path));
        }

        public static Task WriteAllTextAsync(this IFile file, string contents)
        {
            // The text is written synchronously before the completed task is returned; PCLStorage
            // writes asynchronously.
            File.WriteAllText(file.Path, contents);
            return Task.CompletedTask;
        }
    }
}
