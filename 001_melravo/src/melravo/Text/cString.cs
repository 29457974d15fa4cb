using System;
using System.Runtime.InteropServices;

namespace melravo.Text
{
	public partial class cString
	{
		/// <summary>
		/// Copies the text as ANSI chars into a native string of its own.
		/// </summary>
		public unsafe cString(string UnicodeString)
		{
			IntPtr chars = Marshal.StringToHGlobalAnsi(UnicodeString);
			this.pBuf = Module1.ConstructCString(cString.NewNativeString(), (sbyte*)chars);
			Marshal.FreeHGlobal(chars);
		}

		public unsafe cString(sbyte* szCharArray)
		{
			this.pBuf = Module1.ConstructCString(cString.NewNativeString(), szCharArray);
		}

		/// <summary>
		/// Takes at most nStrLen chars, fewer where a terminator comes first.
		/// </summary>
		public unsafe cString(sbyte* szCharArray, int nStrLen)
		{
			this.pBuf = cString.NewNativeString();
			Module1.AppendCString(this.pBuf, szCharArray, nStrLen);
		}

		/// <summary>
		/// Copies a native string; a null pointer gives an empty string.
		/// </summary>
		internal unsafe cString(BRISATO.Text.cString* cstrTemplate)
		{
			this.pBuf = Module1.InitCStringFromTemplate(cString.NewNativeString(), cstrTemplate);
		}

		/// <summary>
		/// A new string holding dest's chars followed by src's; both stay as they are.
		/// </summary>
		internal static cString cStrCat(cString dest, cString src)
		{
			cString result = new cString(dest);
			result.Append(src);
			return result;
		}

		/// <summary>
		/// Allocates an empty native string that Release frees with DeleteCString.
		/// </summary>
		private static unsafe BRISATO.Text.cString* NewNativeString()
		{
			return Module1.ConstructCString((BRISATO.Text.cString*)Module1.@new((uint)sizeof(BRISATO.Text.cString)));
		}
	}
}
