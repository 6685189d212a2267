// Stand-in for Microsoft.Xna.Framework.Storage (XNA 3.1). The storage device is a folder on this
// machine: $CHECKERS_STORAGE, or "Checkers" under the user's local application data.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        public static string Root
        {
            get
            {
                return Environment.GetEnvironmentVariable("CHECKERS_STORAGE") ??
                    System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Checkers");
            }
        }

        public bool IsConnected { get { return true; } }

        public StorageContainer OpenContainer(string name)
        {
            return new StorageContainer(System.IO.Path.Combine(Root, name));
        }
    }

    public class StorageContainer : IDisposable
    {
        public string Path { get; private set; }

        public StorageContainer(string path)
        {
            Path = path;
            Directory.CreateDirectory(path);
        }

        public void Dispose() { }
    }
}
