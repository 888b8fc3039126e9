/*
 * Declares a context node type whose static flag hides the base value with false.
 */
namespace msclr.interop
{
    internal class ContextlessNode : context_node_base
    {
        public static bool _Needs_Context = false;
    }
}
