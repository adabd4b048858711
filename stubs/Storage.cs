// Stand-in for Microsoft.Xna.Framework.Storage, the Xbox-only XNA save storage that MonoGame does
// not have. A working replacement: the device is always connected, its selector completes at once,
// and a container is a folder named by its display name under the save root (the folder that the
// environment variable XNA_SAVE_ROOT names, else the user's local application data folder).
using System;
using System.IO;
using System.Threading.Tasks;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        public bool IsConnected { get { return true; } }

        public static IAsyncResult BeginShowSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            return Task.FromResult(new StorageDevice());
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return ((Task<StorageDevice>)result).Result;
        }

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            string root = Environment.GetEnvironmentVariable("XNA_SAVE_ROOT");
            if (string.IsNullOrEmpty(root))
                root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            return Task.FromResult(new StorageContainer(Path.Combine(root, displayName)));
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            return ((Task<StorageContainer>)result).Result;
        }
    }

    public sealed class StorageContainer : IDisposable
    {
        readonly string folder;
        bool disposed;

        internal StorageContainer(string folder)
        {
            this.folder = folder;
            Directory.CreateDirectory(folder);
        }

        public bool FileExists(string file) { return File.Exists(PathOf(file)); }

        public void DeleteFile(string file) { File.Delete(PathOf(file)); }

        public Stream CreateFile(string file) { return File.Create(PathOf(file)); }

        public Stream OpenFile(string file, FileMode mode) { return File.Open(PathOf(file), mode); }

        /// <summary>Closes the container: it can't be used after this.</summary>
        public void Dispose() { disposed = true; }

        string PathOf(string file)
        {
            if (disposed)
                throw new ObjectDisposedException(nameof(StorageContainer));
            return Path.Combine(folder, file);
        }
    }
}
