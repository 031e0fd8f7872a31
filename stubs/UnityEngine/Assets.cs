// Stand-in for the Unity engine (UnityEngine): Sprite and AudioClip (blank, named), AudioSource (records what it plays).
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        // The size Image.SetNativeSize gives its RectTransform.
        public Vector2 size { get; }

        public Sprite(string name, float width = 0, float height = 0)
        {
            this.name = name;
            size = new Vector2(width, height);
        }
    }

    public sealed class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    // The speaker: each clip played is logged by name in Engine.PlayedClips.
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1);

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null) return;
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            Engine.PlayedClips.Add(clip.name);
        }
    }
}
