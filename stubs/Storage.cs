// A small working replacement for XNA 4's Microsoft.Xna.Framework.Storage, which MonoGame does not
// have. A container is a real folder on disk, named by its display name, under $BTZ_SAVE_DIR when
// that is set, else under a BTZ folder in the user's local application data. The asynchronous
// calls complete at once.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Microsoft.Xna.Framework.Storage
{
    /// <summary>
    /// The one storage device: the local disk. It is always connected.
    /// </summary>
    public sealed class StorageDevice
    {
        private StorageDevice()
        {
        }

        public bool IsConnected
        {
            get { return true; }
        }

        /// <summary>
        /// There is nothing to choose from, so this completes at once with the disk.
        /// </summary>
        public static IAsyncResult BeginShowSelector(AsyncCallback callback, object state)
        {
            return Completed(new StorageDevice(), callback, state);
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return ((Task<StorageDevice>)result).Result;
        }

        /// <summary>
        /// Makes the container's folder if it is missing; the root is read on every open.
        /// </summary>
        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            string root = Environment.GetEnvironmentVariable("BTZ_SAVE_DIR");
            if (string.IsNullOrEmpty(root))
            {
                root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BTZ");
            }
            string folder = Path.Combine(root, displayName);
            Directory.CreateDirectory(folder);
            return Completed(new StorageContainer(folder), callback, state);
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            return ((Task<StorageContainer>)result).Result;
        }

        /// <summary>
        /// A finished result carrying the value, after calling the callback if one is given.
        /// </summary>
        private static IAsyncResult Completed<T>(T value, AsyncCallback callback, object state)
        {
            TaskCompletionSource<T> source = new TaskCompletionSource<T>(state);
            source.SetResult(value);
            if (callback != null)
            {
                callback(source.Task);
            }
            return source.Task;
        }
    }

    /// <summary>
    /// A folder of files. Each file is written to disk when its stream is closed, so Dispose has
    /// nothing left to commit.
    /// </summary>
    public sealed class StorageContainer : IDisposable
    {
        private readonly string folder;

        internal StorageContainer(string folder)
        {
            this.folder = folder;
        }

        public bool FileExists(string file)
        {
            return File.Exists(Path.Combine(folder, file));
        }

        public Stream OpenFile(string file, FileMode mode)
        {
            return File.Open(Path.Combine(folder, file), mode);
        }

        public Stream CreateFile(string file)
        {
            return File.Create(Path.Combine(folder, file));
        }

        public void DeleteFile(string file)
        {
            File.Delete(Path.Combine(folder, file));
        }

        public void Dispose()
        {
        }
    }
}
