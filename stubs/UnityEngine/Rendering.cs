// Stands in for the Unity engine: rendering objects. Nothing is drawn; cameras project points (ortho or
// perspective from their transform) and "render" by clearing their target to the background colour;
// textures keep their pixels so reads, writes and encode/decode round-trip; renderers keep their data
// and report world bounds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        internal bool _enabled = true;
        Material _material;
        string _sortingLayerName = "Default";
        int _sortingOrder;
        bool _receiveShadows = true;

        public bool enabled { get { return _enabled; } set { _enabled = value; } }
        public string sortingLayerName { get { return _sortingLayerName; } set { _sortingLayerName = value; } }
        public int sortingOrder { get { return _sortingOrder; } set { _sortingOrder = value; } }
        public bool receiveShadows { get { return _receiveShadows; } set { _receiveShadows = value; } }

        /// <summary>
        /// Unity's material getter clones the shared material for this renderer on first read.
        /// Here, material and sharedMaterial read and write one field, so a change made through
        /// either shows on every renderer that holds that material.
        /// </summary>
        public Material material
        {
            get { return _material; }
            set { _material = value; }
        }

        public Material sharedMaterial
        {
            get { return _material; }
            set { material = value; }
        }

        /// <summary>
        /// Holds at most the single material, with no per-renderer copies, where Unity returns
        /// every material slot as instances.
        /// </summary>
        public Material[] materials
        {
            get { return _material != null ? new Material[] { _material } : new Material[0]; }
        }

        // World AABB of what the renderer shows; a renderer with no geometry is a point at its position.
        public Bounds bounds
        {
            get
            {
                Bounds local;
                if (!LocalBounds(out local)) return new Bounds(transform.position, Vector3.zero);
                return Physics.TransformBounds(transform, local);
            }
        }

        internal virtual bool LocalBounds(out Bounds local)
        {
            local = new Bounds();
            return false;
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        Sprite _sprite;
        Color _color = Color.white;

        public Sprite sprite { get { return _sprite; } set { _sprite = value; } }
        public Color color { get { return _color; } set { _color = value; } }

        internal override bool LocalBounds(out Bounds local)
        {
            local = new Bounds();
            if (_sprite == null) return false;
            local = _sprite.bounds;
            return true;
        }
    }

    /// <summary>
    /// No MeshFilter or mesh is consulted, so bounds stays a zero-size box at the transform
    /// position, whereas Unity takes it from the mesh.
    /// </summary>
    public sealed class MeshRenderer : Renderer
    {
    }

    public sealed class LineRenderer : Renderer
    {
        Vector3[] _positions = new Vector3[0];
        bool _useWorldSpace = true;

        public bool useWorldSpace { get { return _useWorldSpace; } set { _useWorldSpace = value; } }

        public void SetVertexCount(int count)
        {
            Vector3[] resized = new Vector3[Math.Max(0, count)];
            Array.Copy(_positions, resized, Math.Min(_positions.Length, resized.Length));
            _positions = resized;
        }

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= _positions.Length)
            {
                Debug.LogError("LineRenderer.SetPosition index out of bounds!");
                return;
            }
            _positions[index] = position;
        }

        // Nothing is drawn: widths and colours have nothing to act on.
        public void SetWidth(float start, float end) { }
        public void SetColors(Color start, Color end) { }

        internal override bool LocalBounds(out Bounds local)
        {
            local = new Bounds();
            if (_positions.Length == 0) return false;
            if (_useWorldSpace)
            {
                // World-space points: express them in local space so the shared transform step applies.
                local = new Bounds(transform.InverseTransformPoint(_positions[0]), Vector3.zero);
                for (int i = 1; i < _positions.Length; i++) local.Encapsulate(transform.InverseTransformPoint(_positions[i]));
            }
            else
            {
                local = new Bounds(_positions[0], Vector3.zero);
                for (int i = 1; i < _positions.Length; i++) local.Encapsulate(_positions[i]);
            }
            return true;
        }
    }

    public sealed class TextMesh : Component
    {
        string _text = "";
        Color _color = Color.white;

        public string text { get { return _text; } set { _text = value; } }
        public Color color { get { return _color; } set { _color = value; } }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

        Shader() { }

        /// <summary>
        /// Any non-empty name yields a shader, made on first request and kept by name; Unity
        /// returns null for a name it does not know.
        /// </summary>
        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            Shader shader;
            if (!s_shaders.TryGetValue(name, out shader))
            {
                shader = new Shader();
                shader.name = name;
                s_shaders[name] = shader;
            }
            return shader;
        }
    }

    public class Material : Object
    {
        Texture _mainTexture;
        Color _color = Color.white;

        public Material(Shader shader)
        {
            name = shader.name;
        }

        public Texture mainTexture { get { return _mainTexture; } set { _mainTexture = value; } }
        public Color color { get { return _color; } set { _color = value; } }
    }

    public class Sprite : Object
    {
        Texture2D _texture;
        Rect _rect;
        Vector2 _pivot;
        float _pixelsPerUnit = 100f;

        Sprite() { }

        // pivot is normalized (0..1 of the rect); 100 pixels per world unit.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite s = new Sprite();
            s._texture = texture;
            s._rect = rect;
            s._pivot = pivot;
            return s;
        }

        public Texture2D texture { get { return _texture; } }
        public Rect rect { get { return _rect; } }

        // Local bounds of the sprite quad, around its pivot.
        internal Bounds bounds
        {
            get
            {
                Vector3 size = new Vector3(_rect.width / _pixelsPerUnit, _rect.height / _pixelsPerUnit, 0f);
                Vector3 center = new Vector3((0.5f - _pivot.x) * size.x, (0.5f - _pivot.y) * size.y, 0f);
                return new Bounds(center, size);
            }
        }
    }

    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
    }

    public class Texture : Object
    {
        internal int _width;
        internal int _height;

        public int width { get { return _width; } }
        public int height { get { return _height; } }

        // A stable handle per texture; two references to one texture give the same value.
        public IntPtr GetNativeTexturePtr() { return new IntPtr(GetInstanceID()); }
    }

    public sealed class Texture2D : Texture
    {
        // The image, row 0 at the bottom as in Unity. Nothing is drawn, so there are no smaller mip
        // levels to keep: the texture has its one level, and Apply has nothing to upload.
        Color[] _pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        /// <summary>
        /// format and mipmap are ignored: every texture stores Color values in a single level,
        /// where Unity keeps the given format and, for mipmap true, a full mip chain.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            _width = Math.Max(1, width);
            _height = Math.Max(1, height);
            _pixels = new Color[_width * _height];
        }

        public int mipmapCount { get { return 1; } }

        /// <summary>
        /// Coordinates always clamp to the edge, as under Unity's Clamp wrap mode; Unity wraps them
        /// under Repeat, which this stub does not model.
        /// </summary>
        public Color GetPixel(int x, int y)
        {
            x = Math.Clamp(x, 0, _width - 1);
            y = Math.Clamp(y, 0, _height - 1);
            return _pixels[y * _width + x];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= _width || y >= _height) return;
            _pixels[y * _width + x] = color;
        }

        // miplevel: always 0 (mipmapCount is 1).
        public Color[] GetPixels(int miplevel) { return (Color[])_pixels.Clone(); }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            Color[] block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    block[j * blockWidth + i] = GetPixel(x + i, y + j);
            return block;
        }

        // Throws, as Unity does, when colors has fewer than width*height entries.
        public void SetPixels(Color[] colors, int miplevel) { Array.Copy(colors, _pixels, _pixels.Length); }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            if (colors == null || colors.Length < blockWidth * blockHeight)
                throw new ArgumentException("Array size must be at least width*height");
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    SetPixel(x + i, y + j, colors[j * blockWidth + i]);
        }

        public void Apply() { }

        // Copies from RenderTexture.active (the screen, all black, when none) into this texture.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture rt = RenderTexture.active;
            int sx = (int)source.x, sy = (int)source.y, w = (int)source.width, h = (int)source.height;
            for (int j = 0; j < h; j++)
            {
                for (int i = 0; i < w; i++)
                {
                    Color c = rt != null ? rt.GetPixel(sx + i, sy + j) : Color.black;
                    SetPixel(destX + i, destY + j, c);
                }
            }
        }

        // Encodes the pixels losslessly in the form LoadImage reads back (ImageCodec).
        public byte[] EncodeToJPG() { return ImageCodec.Encode(this); }

        // Replaces size and pixels with the decoded image; false (texture untouched) when unreadable.
        public bool LoadImage(byte[] data)
        {
            int w, h;
            Color[] pixels;
            // Only bytes made by EncodeToJPG decode, and those are not JPEG; PNG or JPEG data,
            // which Unity's LoadImage reads, gives false and leaves the texture as it was.
            if (!ImageCodec.Decode(data, out w, out h, out pixels)) return false;
            _width = w;
            _height = h;
            _pixels = pixels;
            return true;
        }
    }

    public sealed class RenderTexture : Texture
    {
        static RenderTexture s_active;
        Color[] _pixels;

        /// <summary>
        /// depth is ignored: there is no depth buffer, whereas Unity allocates one of that many
        /// bits.
        /// </summary>
        public RenderTexture(int width, int height, int depth)
        {
            _width = Math.Max(1, width);
            _height = Math.Max(1, height);
            _pixels = new Color[_width * _height];
        }

        public static RenderTexture active { get { return s_active; } set { s_active = value; } }

        internal Color GetPixel(int x, int y)
        {
            if (x < 0 || y < 0 || x >= _width || y >= _height) return Color.black;
            return _pixels[y * _width + x];
        }

        internal void Clear(Color color)
        {
            Array.Fill(_pixels, color);
        }
    }

    public sealed class Camera : Behaviour
    {
        RenderTexture _targetTexture;
        float _depth;
        int _cullingMask = -1;
        bool _orthographic;
        float _orthographicSize = 5f;
        /// <summary>
        /// Fixed at 60, Unity's default, since no fieldOfView property is offered to change it.
        /// </summary>
        float _fieldOfView = 60f;
        Color _backgroundColor = new Color(0.192156866f, 0.3019608f, 0.472156852f, 0.0196078438f);

        public RenderTexture targetTexture { get { return _targetTexture; } set { _targetTexture = value; } }
        public float depth { get { return _depth; } set { _depth = value; } }
        public int cullingMask { get { return _cullingMask; } set { _cullingMask = value; } }
        public bool orthographic { get { return _orthographic; } set { _orthographic = value; } }
        public float orthographicSize { get { return _orthographicSize; } set { _orthographicSize = value; } }

        public int pixelWidth { get { return _targetTexture != null ? _targetTexture.width : Screen.width; } }
        public int pixelHeight { get { return _targetTexture != null ? _targetTexture.height : Screen.height; } }
        public float aspect { get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; } }

        // The first enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in World.cameras)
                {
                    if (c.IsLive && c.tag == "MainCamera") return c;
                }
                return null;
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> list = new List<Camera>();
                foreach (Camera c in World.cameras)
                {
                    if (c.IsLive) list.Add(c);
                }
                return list.ToArray();
            }
        }

        // Viewport: (0,0) bottom-left to (1,1) top-right; z is the distance in front of the camera.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 v = Quaternion.Inverse(t.rotation) * (position - t.position);
            float halfHeight, halfWidth;
            if (_orthographic)
            {
                halfHeight = _orthographicSize;
            }
            else
            {
                halfHeight = (float)Math.Tan(_fieldOfView * 0.5f * Mathf.Deg2Rad) * v.z;
            }
            halfWidth = halfHeight * aspect;
            float x = halfWidth == 0f ? 0.5f : (v.x / halfWidth + 1f) * 0.5f;
            float y = halfHeight == 0f ? 0.5f : (v.y / halfHeight + 1f) * 0.5f;
            return new Vector3(x, y, v.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        // Nothing is drawn: the target is cleared to the background colour.
        public void Render()
        {
            if (_targetTexture != null) _targetTexture.Clear(_backgroundColor);
        }
    }

    public sealed class Light : Behaviour
    {
        int _cullingMask = -1;

        public int cullingMask { get { return _cullingMask; } set { _cullingMask = value; } }
    }

    public sealed class Canvas : Behaviour
    {
        int _sortingOrder;

        public int sortingOrder { get { return _sortingOrder; } set { _sortingOrder = value; } }
    }

    public sealed class ParticleSystem : Component
    {
        // Nothing is drawn, and no particle state is ever read: there is nothing to advance.
        public void Simulate(float t, bool withChildren, bool restart) { }
    }

    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3,
    }

    /// <summary>
    /// Only uv is kept; Unity's CharacterInfo also carries advance, glyph size and other metrics.
    /// </summary>
    public struct CharacterInfo
    {
        public Rect uv;
    }

    // Glyphs requested with RequestCharactersInTexture get cells (size x size pixels) in the font texture.
    public sealed class Font : Object
    {
        const int TextureSize = 1024;
        Material _material;
        readonly Dictionary<(char, int, FontStyle), int> _glyphs = new Dictionary<(char, int, FontStyle), int>();
        int _nextX, _nextY, _rowHeight;

        public Font(string name)
        {
            this.name = name;
            _material = new Material(Shader.Find("GUI/Text Shader"));
            // The texture stays blank: RequestCharactersInTexture only reserves cells and draws no
            // glyphs, unlike Unity, which renders them into the font texture.
            _material.mainTexture = new Texture2D(TextureSize, TextureSize, TextureFormat.Alpha8, false);
        }

        public Material material { get { return _material; } set { _material = value; } }

        public void RequestCharactersInTexture(string characters, int size) { RequestCharactersInTexture(characters, size, FontStyle.Normal); }

        public void RequestCharactersInTexture(string characters, int size, FontStyle style)
        {
            if (characters == null) return;
            int cell = Math.Max(1, size == 0 ? 16 : size);
            foreach (char ch in characters)
            {
                var key = (ch, size, style);
                if (_glyphs.ContainsKey(key)) continue;
                if (_nextX + cell > TextureSize)
                {
                    _nextX = 0;
                    _nextY += _rowHeight;
                    _rowHeight = 0;
                }
                _glyphs[key] = (_nextY << 16) | _nextX;
                _nextX += cell;
                _rowHeight = Math.Max(_rowHeight, cell);
            }
        }

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            info = new CharacterInfo();
            int packed;
            if (!_glyphs.TryGetValue((ch, size, style), out packed)) return false;
            int cell = Math.Max(1, size == 0 ? 16 : size);
            int x = packed & 0xFFFF, y = packed >> 16;
            Texture tex = _material != null ? _material.mainTexture : null;
            float tw = tex != null ? tex.width : TextureSize, th = tex != null ? tex.height : TextureSize;
            info.uv = new Rect(x / tw, y / th, cell / tw, cell / th);
            return true;
        }
    }

    // Image bytes for Texture2D's encode/decode: "RGBA", width, height, then 4 bytes a pixel.
    // Nothing reads them but LoadImage, so the plainest form that round-trips will do.
    internal static class ImageCodec
    {
        internal static byte[] Encode(Texture2D texture)
        {
            Color[] pixels = texture.GetPixels(0);
            byte[] data = new byte[12 + 4 * pixels.Length];
            System.Text.Encoding.ASCII.GetBytes("RGBA", 0, 4, data, 0);
            BitConverter.GetBytes(texture.width).CopyTo(data, 4);
            BitConverter.GetBytes(texture.height).CopyTo(data, 8);
            for (int i = 0; i < pixels.Length; i++)
            {
                Color32 c = pixels[i];
                data[12 + 4 * i] = c.r; data[13 + 4 * i] = c.g; data[14 + 4 * i] = c.b; data[15 + 4 * i] = c.a;
            }
            return data;
        }

        internal static bool Decode(byte[] data, out int width, out int height, out Color[] pixels)
        {
            width = height = 0;
            pixels = null;
            if (data == null || data.Length < 12 || System.Text.Encoding.ASCII.GetString(data, 0, 4) != "RGBA") return false;
            width = BitConverter.ToInt32(data, 4);
            height = BitConverter.ToInt32(data, 8);
            if (width <= 0 || height <= 0 || (data.Length - 12) / 4 / width < height) return false;
            pixels = new Color[width * height];
            for (int i = 0; i < pixels.Length; i++)
                pixels[i] = new Color32(data[12 + 4 * i], data[13 + 4 * i], data[14 + 4 * i], data[15 + 4 * i]);
            return true;
        }
    }

    // CRC-32 (IEEE), used by Animator.StringToHash.
    internal static class Crc32
    {
        static readonly uint[] s_table = BuildTable();

        static uint[] BuildTable()
        {
            uint[] table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                table[n] = c;
            }
            return table;
        }

        internal static uint Compute(byte[] data)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in data) crc = s_table[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFFu;
        }
    }
}
