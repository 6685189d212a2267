// Stand-in for Microsoft.Xna.Framework.Net (XNA 3.1). Packets are a BinaryWriter and a BinaryReader
// over memory; the network session service itself is not rebuilt.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Xna.Framework.Net
{
    public class PacketWriter : BinaryWriter
    {
        public PacketWriter() : base(new MemoryStream()) { }
    }

    public class PacketReader : BinaryReader
    {
        public PacketReader(byte[] data) : base(new MemoryStream(data)) { }
    }

    public class NetworkSession : IDisposable
    {
        public bool IsDisposed { get; private set; }
        public void Dispose() { IsDisposed = true; }
    }

    public class NetworkSessionProperties
    {
        readonly Dictionary<int, int?> values = new Dictionary<int, int?>();
        public int? this[int index]
        {
            get { int? value; return values.TryGetValue(index, out value) ? value : null; }
            set { values[index] = value; }
        }
    }
}
