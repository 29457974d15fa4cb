// Stand-in for the C++ standard library types (std::) that Module1.cs's load/unload code names.
// Only their names are used, through pointers; nothing public reaches them.
namespace std
{
	internal static class locale
	{
		internal struct facet { }
	}

	internal struct NativeString { }
	internal struct exception { }
	internal struct NativeValue { }
	internal struct _Container_base_aux { }
	internal struct logic_error { }
	internal struct runtime_error { }
	internal struct _Fac_node { }
	internal struct NativeBlock { }
}
