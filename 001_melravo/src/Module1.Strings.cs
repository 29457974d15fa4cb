/*
 * Native helpers for a BRISATO cString, which keeps a heap char buffer at +0, a buffer size at +8
 * and a length at +12. The file also holds the log and game-path globals. Appending builds a fresh
 * buffer from the old chars, the new chars and a terminator. It then frees the old buffer and
 * swaps the new one in. The prefix and suffix tests compare char by char from an offset.
 */
using System.Runtime.InteropServices;
using cString = BRISATO.Text.cString;

internal partial class Module1
{
	/// <summary>
	/// The log that ScriptCompile writes into; ScriptCompiler.GetLastLog reads it.
	/// </summary>
	internal unsafe static cString* szLogString;

	/// <summary>
	/// The game path, kept in a MAX_PATH buffer once set.
	/// </summary>
	internal unsafe static sbyte* szGamePath;

	/// <summary>
	/// Returns a new heap copy of CStringLength bytes that the caller must free, or null when the
	/// string has no buffer.
	/// </summary>
	internal unsafe static sbyte* CopyCStringData(cString* this_p)
	{
		if (*(sbyte**)this_p == null)
		{
			return null;
		}
		sbyte* ptr = (sbyte*)AllocateMemory(CStringLength(this_p));
		if (ptr != null)
		{
			CopyMemory(ptr, *(sbyte**)this_p, CStringLength(this_p));
		}
		return ptr;
	}

	internal unsafe static sbyte GetCStringChar(cString* this_p, uint nIndex)
	{
		sbyte result = *CStringCharAt(this_p, nIndex);
		return result;
	}

	/// <summary>
	/// The other string's CStringCapacity only caps the copy, since AppendCString stops at the
	/// first terminator.
	/// </summary>
	internal unsafe static void CStringAppend(cString* this_p, cString* cstrString)
	{
		if (cstrString != null)
		{
			AppendCString(this_p, CStringData(cstrString), (int)CStringCapacity(cstrString));
		}
	}

	internal unsafe static void AppendCString(cString* this_p, sbyte* szCharArray)
	{
		if (szCharArray != null)
		{
			AppendCString(this_p, szCharArray, (int)strlen(szCharArray));
		}
	}

	internal unsafe static void AppendCString(cString* this_p, sbyte* szCharArray, int nStrLen)
	{
		if (szCharArray == null)
		{
			return;
		}
		// This counts chars up to nStrLen or the first zero: "abc", then a zero, then "de" with
		// nStrLen 5 gives 3. The uint and int operands compare as long, so a negative nStrLen
		// takes no chars.
		uint num = 0u;
		while (num < nStrLen && szCharArray[num] != 0)
		{
			num++;
		}
		uint count = CStringCapacity(this_p);
		// The new size is the old count, plus the new chars, plus a terminator. For example, 7 + 5
		// gives 13 bytes, stored as 13 at +8 and 12 at +12.
		sbyte* ptr = (sbyte*)AllocateMemory(count + num + 1);
		if (ptr == null)
		{
			return;
		}
		// An empty string may have no buffer yet, so there is nothing to copy from it.
		if (*(sbyte**)this_p != null)
		{
			CopyMemory(ptr, *(sbyte**)this_p, count);
		}
		CopyMemory(ptr + count, szCharArray, num);
		ptr[count + num] = 0;
		// The old buffer is freed only after its chars are copied out, and before the new pointer
		// overwrites it.
		FreeCString(this_p);
		*(sbyte**)this_p = ptr;
		*(uint*)((byte*)this_p + 8) = count + num + 1;
		*(uint*)((byte*)this_p + 12) = count + num;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CStringStartsWith(cString* this_p, cString* search_cString)
	{
		// A null or longer search string gives false; an empty one gives true, because the match
		// loop never runs.
		bool result = search_cString != null && CStringCapacity(search_cString) <= CStringCapacity(this_p) && CStringMatchesAt(this_p, search_cString, 0u);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CStringEndsWith(cString* this_p, cString* search_cString)
	{
		// The length check comes first so the uint subtraction cannot wrap; for lengths 10 and 3,
		// matching starts at 7.
		bool result = search_cString != null && CStringCapacity(search_cString) <= CStringCapacity(this_p) && CStringMatchesAt(this_p, search_cString, CStringCapacity(this_p) - CStringCapacity(search_cString));
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CStringMatchesAt(cString* this_p, cString* search_cString, uint start)
	{
		// Callers check the lengths first, so start + i stays within this_p.
		for (uint i = 0u; i < CStringCapacity(search_cString); i++)
		{
			if (GetCStringChar(this_p, start + i) != GetCStringChar(search_cString, i))
			{
				return false;
			}
		}
		return true;
	}

	internal unsafe static void ResetCString(cString* this_p)
	{
		FreeCString(this_p);
		ClearCString(this_p);
	}

	internal unsafe static void SetGamePath(sbyte* path)
	{
		if (szGamePath == null)
		{
			szGamePath = (sbyte*)AllocateMemory(260u);
		}
		// strncpy leaves no terminator when the source is 259 chars or longer, so the last byte is
		// forced to zero.
		strncpy(szGamePath, path, 259u);
		szGamePath[259] = 0;
	}
}
