// Stand-in for Unity's camera, renderers, audio, textures, WWW, particles and canvas (UnityEngine): plain values, no output.
using System.IO;
using System.Linq;

namespace UnityEngine
{

    // Orthographic screen/world conversion on the 640 x 1136 screen from the camera's position and size.
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;
        /// <summary>
        /// This is stored only; both conversions below use orthographicSize alone. Unity uses the
        /// field of view when the camera is perspective.
        /// </summary>
        public float fieldOfView { get; set; } = 60;
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        float Unit => 2 * orthographicSize / Screen.height;
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * Unit, c.y + (p.y - Screen.height / 2f) * Unit, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var c = transform.position;
            return new Vector3((w.x - c.x) / Unit + Screen.width / 2f, (w.y - c.y) / Unit + Screen.height / 2f, w.z - c.z);
        }
    }

    public class Material : Object
    {
    }

    public class Renderer : Component
    {
        public string sortingLayerName { get; set; } = "Default";
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, texture?.name ?? "");
        internal static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, string name) => new Sprite { texture = texture, rect = rect, pivot = pivot, name = name };
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }
    public class Texture : Object
    {
        internal int w, h;
        public virtual int width { get => w; set => w = value; }
        public virtual int height { get => h; set => h = value; }
    }
    // A blank texture: pixel calls do nothing.
    public class Texture2D : Texture
    {
        public TextureFormat format { get; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { w = width; h = height; this.format = format; }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
        internal static Texture2D FromFile(string file, string name)
        {
            int w = 1, h = 1;
            try
            {
                var b = new byte[24];
                using (var f = File.OpenRead(file)) if (f.Read(b, 0, 24) == 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
                    { w = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19]; h = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]; }
            }
            catch (IOException) { }
            return new Texture2D(w, h) { name = name };
        }
    }

    public class AudioClip : Object
    {
    }
    // Keeps what the game sets; PlayOneShot records the clip in lastOneShot and leaves clip as it was.
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
        public bool loop { get; set; }
        public float time { get; set; }
        public bool isPlaying { get; private set; }
        public AudioClip lastOneShot { get; private set; }
        /// <summary>
        /// isPlaying then stays true until Stop, because nothing plays or advances time. In Unity a
        /// non-looping clip stops by itself when it reaches its end.
        /// </summary>
        public void Play() { isPlaying = clip != null; time = 0; }
        public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
        public void Stop() => isPlaying = false;
    }

    // Done at once; a blank texture.
    public class WWW
    {
        public WWW(string url) { this.url = url; }
        public string url { get; }
        Texture2D tex;
        public Texture2D texture => tex ?? (tex = new Texture2D(1, 1) { name = url });
        public void Dispose() { }
    }

    // No particles are ever alive.
    public class ParticleSystem : Component
    {
        public int particleCount => 0;
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
        public float planeDistance { get; set; } = 100;
    }
}
