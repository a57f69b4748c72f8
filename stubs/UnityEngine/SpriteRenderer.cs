// Stand-in for UnityEngine.SpriteRenderer, part of a plain stand-in for the Unity engine: it holds
// the sprite it would draw.
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }
}
