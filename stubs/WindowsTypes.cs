// Stand-in for the Windows SDK structs that Module1.cs's imports name. Only pointers to them
// are passed; tagOFNA carries the fields that BrowseForMapFile fills.
using System.Runtime.InteropServices;

internal struct HWND__ { }
[StructLayout(LayoutKind.Sequential)]
internal unsafe struct tagOFNA
{
	public uint lStructSize;
	public HWND__* hwndOwner;
	public void* hInstance;
	public sbyte* lpstrFilter;
	public sbyte* lpstrCustomFilter;
	public uint nMaxCustFilter;
	public uint nFilterIndex;
	public sbyte* lpstrFile;
	public uint nMaxFile;
	public sbyte* lpstrFileTitle;
	public uint nMaxFileTitle;
	public sbyte* lpstrInitialDir;
	public sbyte* lpstrTitle;
	public uint Flags;
	public ushort nFileOffset;
	public ushort nFileExtension;
	public sbyte* lpstrDefExt;
	public void* lCustData;
	public void* lpfnHook;
	public sbyte* lpTemplateName;
}
internal struct _iobuf { }
internal struct _OVERLAPPED { }
internal struct _LARGE_INTEGER { }
internal struct _SECURITY_ATTRIBUTES { }
internal struct _EXCEPTION_POINTERS { }
