/*
 * Two xUnit tests drive cFile's readers and writers through a real temporary file. The first
 * writes every integer width and overwrites part of it after a seek. It then checks the raw bytes
 * and reads each value back, seeking from each origin. The second checks what null paths and a
 * missing file do.
 */
using System;
using System.IO;
using melravo.IO;
using melravo.Text;
using Xunit;

public class FileTests
{
    [Fact]
    public void BinaryFileWrittenAndReadBack()
    {
        // A Guid in the name keeps runs from sharing a file.
        string path = Path.Combine(Path.GetTempPath(), "melravo-test-" + Guid.NewGuid() + ".bin");
        using (cFileWriter writer = cFile.OpenWrite(new cString(path)))
        {
            Assert.False(writer.Error());
            writer.WriteUInt8(255);
            writer.WriteUInt16(0xBEEF);
            writer.WriteUInt32(uint.MaxValue);
            writer.WriteUInt64(-1);
            writer.WriteInt8(-128);
            writer.WriteInt16(-2);
            writer.WriteInt32(int.MinValue);
            writer.WriteInt64(long.MaxValue);
            // The widths add up to 1 + 2 + 4 + 8 + 1 + 2 + 4 + 8 = 30 bytes.
            Assert.Equal(30, writer.Position());
            // Going back 29 from 30 lands on offset 1, so 0x1234 overwrites the 0xBEEF stored
            // there.
            writer.Seek(File_Seek.Seek_Current, -29);
            writer.WriteUInt16(0x1234);
            writer.Seek(File_Seek.Seek_End, 0);
            // Still 30 here proves the overwrite did not grow the file.
            Assert.Equal(30, writer.Position());
            writer.CloseFile();
        }

        byte[] bytes = File.ReadAllBytes(path);
        Assert.Equal(30, bytes.Length);
        // The pair 0x34, 0x12 shows the ushort was stored low byte first.
        Assert.Equal(new byte[] { 255, 0x34, 0x12, 255, 255, 255, 255 }, new ArraySegment<byte>(bytes, 0, 7));
        // Int32.MinValue sits at 1 + 2 + 4 + 8 + 1 + 2 = 18, and the Int64 follows 4 bytes later
        // at 22.
        Assert.Equal(int.MinValue, BitConverter.ToInt32(bytes, 18));
        Assert.Equal(long.MaxValue, BitConverter.ToInt64(bytes, 22));

        using (cFileReader reader = cFile.OpenRead(new cString(path)))
        {
            Assert.False(reader.Error());
            Assert.Equal(30L, reader.FileSize());
            Assert.Equal((byte)255, reader.ReadUInt8());
            Assert.Equal((ushort)0x1234, reader.ReadUInt16());
            Assert.Equal(uint.MaxValue, reader.ReadUInt32());
            Assert.Equal(ulong.MaxValue, reader.ReadUInt64());
            Assert.Equal((sbyte)-128, reader.ReadInt8());
            Assert.Equal((short)-2, reader.ReadInt16());
            Assert.Equal(int.MinValue, reader.ReadInt32());
            // Eight bytes still remain, so EndOfStream must turn true only once the final value
            // ends at byte 30.
            Assert.False(reader.EndOfStream());
            Assert.Equal(long.MaxValue, reader.ReadInt64());
            Assert.True(reader.EndOfStream());

            reader.Seek(File_Seek.Seek_Begin, 3);
            Assert.Equal(3, reader.Position());
            // Moving -2 from 3 gives offset 1, which holds the patched ushort.
            reader.Seek(File_Seek.Seek_Current, -2);
            Assert.Equal(1, reader.Position());
            Assert.Equal((ushort)0x1234, reader.ReadUInt16());
            // 30 - 8 = 22, the start of the last Int64.
            reader.Seek(File_Seek.Seek_End, -8);
            Assert.Equal(22, reader.Position());
            Assert.Equal(long.MaxValue, reader.ReadInt64());
            reader.CloseFile();
        }
        File.Delete(path);
    }

    [Fact]
    public void FileErrorPaths()
    {
        // A null cString path throws NullReferenceException; it is not reported through Error.
        Assert.Throws<NullReferenceException>(() => cFile.OpenRead(null));
        Assert.Throws<NullReferenceException>(() => cFile.OpenWrite(null));
        // Opening a missing file does not throw; Error reports the failure instead.
        using (cFileReader reader = cFile.OpenRead(new cString("/nonexistent/melravo/missing.bin")))
        {
            Assert.True(reader.Error());
        }
    }
}
