// Stand-in for UnityEngine.AudioSource, part of a plain stand-in for the Unity engine: it plays
// nothing and holds its volume.
namespace UnityEngine
{
    public class AudioSource : Component
    {
        public float volume = 1;
    }
}
