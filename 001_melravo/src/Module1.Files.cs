/*
 * Wraps C runtime FILE streams in small heap structs: the FILE* sits at +0, and a reader also
 * caches its size at +8. Every typed read or write goes through one generic helper that does a
 * single fread or fwrite of the value's width. Both helpers do nothing when the stored FILE* is
 * null. So after a failed open, reads return 0 and writes are dropped instead of faulting.
 * CreateFileInfo opens a short-lived reader only to learn whether the file opened and a size, then
 * deletes it.
 */
using BRISATO.IO;

internal partial class Module1
{
	internal unsafe static cFileReader* CreateFileReader(sbyte* path)
	{
		// A null-terminated fopen mode kept on the stack, so it needs no freeing.
		sbyte* mode = stackalloc sbyte[] { 114, 98, 0 };
		// The struct is stored even when fopen fails and leaves a null FILE*; the helpers below
		// test for that.
		cFileReader* this_p = (cFileReader*)@new((uint)sizeof(cFileReader));
		*(_iobuf**)this_p = fopen(path, mode);
		*(long*)((byte*)this_p + 8) = GetFileReaderSize(this_p);
		// The caller owns the returned struct and its open stream.
		return this_p;
	}

	internal unsafe static cFileWriter* CreateFileWriter(sbyte* path)
	{
		// The writer's mode, on the stack like the reader's.
		sbyte* mode = stackalloc sbyte[] { 119, 98, 0 };
		cFileWriter* this_p = (cFileWriter*)@new((uint)sizeof(cFileWriter));
		*(_iobuf**)this_p = fopen(path, mode);
		return this_p;
	}

	internal unsafe static cFileInfo* CreateFileInfo(sbyte* path)
	{
		cFileInfo* this_p = (cFileInfo*)@new((uint)sizeof(cFileInfo));
		// The info struct keeps no stream of its own; it borrows a full reader just for this.
		cFileReader* reader = CreateFileReader(path);
		*(byte*)this_p = (byte)((*(_iobuf**)reader != null) ? 1 : 0);
		*(long*)((byte*)this_p + 8) = GetFileReaderPosition(reader);
		// The reader is freed before returning, so the info struct holds only a flag and a number.
		DeleteFileReader(reader, 1u);
		return this_p;
	}

	/// <summary>
	/// One fread of the value's width; 0 where nothing could be read.
	/// </summary>
	internal unsafe static T ReadFileReaderValue<T>(cFileReader* this_p) where T : unmanaged
	{
		// Starting from zero is what makes a null stream return 0.
		T result = default(T);
		if (*(_iobuf**)this_p != null)
		{
			// The raw bytes land in host order; for example, a ushort 0x1234 is stored as 34 12 on
			// a little-endian machine.
			fread(&result, (uint)sizeof(T), 1u, *(_iobuf**)this_p);
		}
		return result;
	}

	/// <summary>
	/// One fwrite of the value's width.
	/// </summary>
	internal unsafe static void WriteFileWriterValue<T>(cFileWriter* this_p, T value) where T : unmanaged
	{
		if (*(_iobuf**)this_p != null)
		{
			fwrite(&value, (uint)sizeof(T), 1u, *(_iobuf**)this_p);
		}
	}

	internal unsafe static byte ReadFileReaderUInt8(cFileReader* this_p) { return ReadFileReaderValue<byte>(this_p); }
	internal unsafe static ushort ReadFileReaderUInt16(cFileReader* this_p) { return ReadFileReaderValue<ushort>(this_p); }
	internal unsafe static uint ReadFileReaderUInt32(cFileReader* this_p) { return ReadFileReaderValue<uint>(this_p); }
	internal unsafe static ulong ReadFileReaderUInt64(cFileReader* this_p) { return ReadFileReaderValue<ulong>(this_p); }
	internal unsafe static sbyte ReadFileReaderInt8(cFileReader* this_p) { return ReadFileReaderValue<sbyte>(this_p); }
	internal unsafe static short ReadFileReaderInt16(cFileReader* this_p) { return ReadFileReaderValue<short>(this_p); }
	internal unsafe static int ReadFileReaderInt32(cFileReader* this_p) { return ReadFileReaderValue<int>(this_p); }
	internal unsafe static long ReadFileReaderInt64(cFileReader* this_p) { return ReadFileReaderValue<long>(this_p); }

	internal unsafe static void WriteFileWriterUInt8(cFileWriter* this_p, byte value) { WriteFileWriterValue(this_p, value); }
	internal unsafe static void WriteFileWriterUInt16(cFileWriter* this_p, ushort value) { WriteFileWriterValue(this_p, value); }
	internal unsafe static void WriteFileWriterUInt32(cFileWriter* this_p, uint value) { WriteFileWriterValue(this_p, value); }
	internal unsafe static void WriteFileWriterUInt64(cFileWriter* this_p, ulong value) { WriteFileWriterValue(this_p, value); }
	internal unsafe static void WriteFileWriterInt8(cFileWriter* this_p, sbyte value) { WriteFileWriterValue(this_p, value); }
	internal unsafe static void WriteFileWriterInt16(cFileWriter* this_p, short value) { WriteFileWriterValue(this_p, value); }
	internal unsafe static void WriteFileWriterInt32(cFileWriter* this_p, int value) { WriteFileWriterValue(this_p, value); }
	internal unsafe static void WriteFileWriterInt64(cFileWriter* this_p, long value) { WriteFileWriterValue(this_p, value); }
}
