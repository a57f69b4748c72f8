// Stand-in for the B83 LogicExpressionParser library: the project keeps its using directive and
// calls nothing in it, and a namespace is only seen from another assembly when it holds a type.
namespace B83.LogicExpressionParser
{
    internal static class NamespaceMarker
    {
    }
}
