// A stand-in for the Unity engine: sound, renderers, lights, cameras and UI text. Nothing is drawn or heard:
// each keeps what it is given, for the host to read.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        float endTime = float.NegativeInfinity;
        /// <summary>
        /// Pitch is ignored, so a clip plays for clip.length seconds; Unity's play time changes
        /// with pitch.
        /// </summary>
        public bool isPlaying => Time.time < endTime;

        public void Play()
        {
            if (clip != null) endTime = Time.time + clip.length;
        }

        public void Stop() => endTime = float.NegativeInfinity;
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer { }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public Rect rect = new Rect(0, 0, 1, 1);
    }

    public class Canvas : Behaviour { }

    public class RenderTexture : Object { }

    public static class Graphics
    {
        public static RenderTexture lastSource, lastDestination;
        public static Material lastMaterial;

        /// <summary>
        /// Only records its arguments; Unity draws source into dest.
        /// </summary>
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat)
        {
            lastSource = source;
            lastDestination = dest;
            lastMaterial = mat;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}
