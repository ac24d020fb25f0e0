/*
 * Defines a base class that exposes one public static flag initialized to true.
 */
namespace msclr.interop
{
	class context_node_base
	{
		public static bool _Needs_Context = true;
	}
}
