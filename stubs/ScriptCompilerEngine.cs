// Stand-in for the script compiler engine (another author's, see ScriptCompiler.OriginalAuthor)
// that Module1's ScriptCompile and ScriptDecompile_SkipError drive. No compiler is present:
// compiling writes that into the log and fails.
using System.Text;

internal struct SCRIPTINFO { }

internal partial class Module1
{
	internal unsafe static sbyte* script_szf;
	internal static int script_size;
	internal static int script_p;
	internal static int script_p2;
	internal static int script_lock;
	internal static int script_linep;
	internal static int script_indent;
	internal static int script_code;
	internal static sbyte script_lockchar;

	internal unsafe static bool ScriptCompile(SCRIPTINFO* scriptinfo, sbyte* szf, int size)
	{
		if (szLogString != null)
		{
			fixed (byte* text = Encoding.ASCII.GetBytes("No script compiler is present.\0"))
			{
				AppendCString(szLogString, (sbyte*)text);
			}
		}
		return false;
	}

	internal static bool Script_inc_si() { return false; }
}
