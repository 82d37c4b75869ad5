// Stand-in for PCLStorage: the app's local storage is a real folder in the phone's data folder.
using System.IO;
using System.Threading.Tasks;
using StandIn;

namespace PCLStorage
{
    public enum CreationCollisionOption { GenerateUniqueName, ReplaceExisting, FailIfExists, OpenIfExists }

    public enum FileAccess { Read, ReadAndWrite }

    public interface IFolder
    {
        string Path { get; }
        Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option);
    }

    public interface IFile
    {
        string Path { get; }
        Task<Stream> OpenAsync(FileAccess fileAccess);
    }

    public class FileSystem
    {
        public static FileSystem Current { get; } = new FileSystem();
        public IFolder LocalStorage => new Folder(Phone.Folder("LocalStorage"));

        class Folder : IFolder
        {
            public Folder(string path) { Path = path; }
            public string Path { get; }

            public Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option)
            {
                var path = System.IO.Path.Combine(Path, desiredName);
                // Only ReplaceExisting empties an existing file here, and GenerateUniqueName and
                // FailIfExists just open the file already there, unlike PCLStorage, which gives a
                // new numbered name or throws.
                if (option == CreationCollisionOption.ReplaceExisting || !System.IO.File.Exists(path))
                    System.IO.File.WriteAllBytes(path, new byte[0]);
                return Task.FromResult<IFile>(new StoredFile(path));
            }
        }

        class StoredFile : IFile
        {
            public StoredFile(string path) { Path = path; }
            public string Path { get; }

            public Task<Stream> OpenAsync(FileAccess fileAccess) => Task.FromResult<Stream>(fileAccess == FileAccess.Read
                ? System.IO.File.OpenRead(Path)
                : new FileStream(Path, FileMode.Open, System.IO.FileAccess.ReadWrite));
        }
    }
}
