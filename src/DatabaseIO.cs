namespace Pellaren.Meta {
	/// <summary>
	/// Reads a database file's values in file order from the stream's current position, each read
	/// moving the stream on. Values are little-endian.
	/// </summary>
	public class DatabaseIO {
		private readonly System.IO.BinaryReader reader;

		public DatabaseIO(System.IO.Stream stream) {
			reader = new System.IO.BinaryReader(stream);
		}

		/// <summary>
		/// Reads exactly <paramref name="size"/> bytes and gives them as text.
		/// </summary>
		public string ReadSizedString(int size) {
			return System.Text.Encoding.ASCII.GetString(reader.ReadBytes(size));
		}

		public uint ReadUInt32() {
			return reader.ReadUInt32();
		}

		public ulong ReadUInt64() {
			return reader.ReadUInt64();
		}
	}
}
