// Stand-in for UnityEngine.Sprite, part of a plain stand-in for the Unity engine: a named image
// with no pixels.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
