/*
 * Builds little-endian byte streams in memory, reads them through DatabaseIO into Header and
 * ObjectData, and checks the values read and where the stream stops. Record positions are read by
 * reflection, since Position is not public.
 */
using System.IO;
using System.Reflection;
using Xunit;

namespace Pellaren.Meta.Tests {
	public class RecordTests {
		/// <summary>
		/// The bytes of <paramref name="head"/>, then each value as 8 little-endian bytes.
		/// </summary>
		static MemoryStream Data(string head, params ulong[] values) {
			MemoryStream stream = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(stream);
			writer.Write(System.Text.Encoding.ASCII.GetBytes(head));
			foreach (ulong value in values)
				writer.Write(value);
			// Rewinds to the start so the reader sees the bytes just written.
			stream.Position = 0;
			return stream;
		}

		static ulong? PositionOf(Record record) {
			// Throws if Record has no non-public instance property named Position.
			return (ulong?)typeof(Record).GetProperty("Position", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(record);
		}

		[Fact]
		public void ReadsHeader() {
			// The 8-byte head gives magic "CMDF" and version 0, and then 11, 12 and 13 become the
			// three record positions.
			MemoryStream stream = Data("CMDF\0\0\0\0", 11, 12, 13, 99);
			Header header = new Header(new DatabaseIO(stream));
			Assert.Equal("CMDF", header.Magic);
			Assert.Equal(0u, header.Version);
			Assert.Equal(11ul, PositionOf(header.Objects.Content));
			Assert.Equal(12ul, PositionOf(header.Objects.Revision));
			Assert.Equal(13ul, PositionOf(header.FreeChunks));
			// 8 head bytes plus three 8-byte values is 32, so 99 stays unread.
			Assert.Equal(32, stream.Position);
		}

		[Fact]
		public void RefusesOtherFormats() {
			Assert.Equal("Invalid database file format", Assert.Throws<System.NotSupportedException>(
				() => new Header(new DatabaseIO(Data("CMDX\0\0\0\0", 0, 0, 0)))).Message);
			Assert.Equal("Version not supported", Assert.Throws<System.NotSupportedException>(
				() => new Header(new DatabaseIO(Data("CMDF\x01\0\0\0", 0, 0, 0)))).Message);
		}

		[Fact]
		public void ReadsObjectRecordsInPlace() {
			// The first record takes 11 values (1 to 11), and the second starts at 21 and 22.
			MemoryStream stream = Data("", 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 21, 22, 0, 0, 0, 0, 0, 0, 0, 0, 0);
			DatabaseIO io = new DatabaseIO(stream);
			ObjectData first = new ObjectData(io);
			Assert.Equal(1ul, first.ID.Identifier);
			Assert.Equal(2ul, first.ID.Discriminator);
			Assert.Equal(3ul, PositionOf(first.Components.Content));
			Assert.Equal(10ul, PositionOf(first.Values.Revision));
			Assert.Equal(11ul, PositionOf(first.Name));
			// 11 values of 8 bytes each is 88.
			Assert.Equal(88, stream.Position);
			ObjectData second = new ObjectData(io);
			Assert.Equal(21ul, second.ID.Identifier);
			Assert.Equal(22ul, second.ID.Discriminator);
		}

		[Fact]
		public void PositionedRecordReadsNothing() {
			MemoryStream stream = Data("", 1, 2);
			// Given a position, the constructor reads nothing from the stream, so ID stays null.
			ObjectData data = new ObjectData(new DatabaseIO(stream), 0);
			Assert.Null(data.ID);
			Assert.Equal(0, stream.Position);
		}
	}
}
