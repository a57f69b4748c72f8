// Stand-in for UnityEngine.Screen, part of a plain stand-in for the Unity engine: the project only
// declares fields of this type.
namespace UnityEngine
{
    public sealed class Screen
    {
    }
}
