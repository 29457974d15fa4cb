using System.Runtime.InteropServices;
using Populous.Maps;

internal partial class Module1
{
	/// <summary>
	/// Clears the land, objects, header and path; nothing is selected.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NewMap(cMapManager* this_p)
	{
		CloseMapManager(this_p);
		memset(this_p, 0, (uint)sizeof(cMapManager));
		*(int*)((byte*)this_p + 160252) = -1;
		return true;
	}

	internal unsafe static void LandTile(cMapManager* this_p, byte y, byte x, ushort value)
	{
		*(ushort*)((byte*)this_p + 8 + (y * 128 + x) * 2) = value;
	}

	internal unsafe static ushort LandTile(cMapManager* this_p, byte y, byte x)
	{
		ushort result = *(ushort*)((byte*)this_p + 8 + (y * 128 + x) * 2);
		return result;
	}

	internal unsafe static ushort GetPop3WorshipTime(cPop3Object* this_p)
	{
		ushort result = *(ushort*)((byte*)this_p + 33);
		return result;
	}

	internal unsafe static void SetPop3WorshipTime(cPop3Object* this_p, ushort value)
	{
		*(ushort*)((byte*)this_p + 33) = value;
	}

	internal unsafe static ushort GetPop3TriggerIndex(cPop3Object* this_p, Pop3Object_T_IDX_INDICES index)
	{
		ushort result = *(ushort*)((byte*)this_p + 13 + (int)index * 2);
		return result;
	}

	internal unsafe static void SetPop3TriggerIndex(cPop3Object* this_p, Pop3Object_T_IDX_INDICES index, ushort value)
	{
		*(ushort*)((byte*)this_p + 13 + (int)index * 2) = value;
	}

	/// <summary>
	/// Moves a trigger's non-zero slots to the front, in order; other records stay as they are.
	/// </summary>
	internal unsafe static void NormalizePop3Triggers(cPop3Object* this_p)
	{
		if (!IsPop3TypeA(this_p))
		{
			return;
		}
		int num = 0;
		for (int i = 0; i < 10; i++)
		{
			ushort idx = GetPop3TriggerIndex(this_p, (Pop3Object_T_IDX_INDICES)i);
			if (idx != 0)
			{
				SetPop3TriggerIndex(this_p, (Pop3Object_T_IDX_INDICES)i, 0);
				SetPop3TriggerIndex(this_p, (Pop3Object_T_IDX_INDICES)num++, idx);
			}
		}
	}

	internal unsafe static long GetPop3Mana(cPop3Object* this_p)
	{
		long result = *(long*)((byte*)this_p + 14);
		return result;
	}

	internal unsafe static void SetPop3Mana(cPop3Object* this_p, long value)
	{
		*(long*)((byte*)this_p + 14) = value;
	}

	internal unsafe static byte GetPop3Model(cPop3Object* this_p)
	{
		byte result = *((byte*)this_p + 13);
		return result;
	}

	internal unsafe static void SetPop3Model(cPop3Object* this_p, byte value)
	{
		*((byte*)this_p + 13) = value;
	}

	/// <summary>
	/// Writes the land, objects and header to filepath and keeps the path for the next SaveMap.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool SaveMapToPath(cMapManager* this_p, sbyte* filepath, [MarshalAs(UnmanagedType.U1)] bool saveAs)
	{
		sbyte* mode = stackalloc sbyte[] { 119, 98, 0 };
		_iobuf* file = fopen(filepath, mode);
		if (file == null)
		{
			return false;
		}
		bool result = fwrite((byte*)this_p + 8, 1u, 159831u, file) == 159831u;
		fclose(file);
		if (result)
		{
			KeepMapPath(this_p, filepath);
		}
		return result;
	}

	/// <summary>
	/// Keeps filepath (at most 259 chars) as the path the next SaveMap writes to.
	/// </summary>
	internal unsafe static void KeepMapPath(cMapManager* this_p, sbyte* filepath)
	{
		if (filepath != (sbyte*)this_p + 159989)
		{
			strncpy((sbyte*)this_p + 159989, filepath, 259u);
			*((sbyte*)this_p + 160248) = 0;
		}
	}

	/// <summary>
	/// Reads the land, objects and header that SaveMapToPath writes from filepath, in place, and
	/// keeps the path for the next SaveMap. A file that does not open, or is shorter than a map,
	/// leaves the map as it was.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool LoadMapFromPath(cMapManager* this_p, sbyte* filepath)
	{
		sbyte* mode = stackalloc sbyte[] { 114, 98, 0 };
		_iobuf* file = fopen(filepath, mode);
		if (file == null)
		{
			return false;
		}
		void* data = AllocateMemory(159831u);
		bool result = fread(data, 1u, 159831u, file) == 159831u;
		fclose(file);
		if (result)
		{
			CopyMemory((byte*)this_p + 8, data, 159831u);
			KeepMapPath(this_p, filepath);
		}
		FreeMemory(data);
		return result;
	}

	/// <summary>
	/// Asks for a map file's name; a heap path, or null when cancelled.
	/// </summary>
	internal unsafe static sbyte* BrowseForMapFile(int hwndOwner, [MarshalAs(UnmanagedType.U1)] bool save)
	{
		sbyte* path = (sbyte*)AllocateMemory(260u);
		memset(path, 0, 260u);
		tagOFNA ofn = default(tagOFNA);
		ofn.lStructSize = (uint)sizeof(tagOFNA);
		ofn.hwndOwner = (HWND__*)hwndOwner;
		ofn.lpstrFile = path;
		ofn.nMaxFile = 260u;
		if ((save ? GetSaveFileNameA(&ofn) : GetOpenFileNameA(&ofn)) == 0)
		{
			FreeMemory(path);
			return null;
		}
		return path;
	}
}
