// Stand-in for Unity's engine (rendering): textures and sprites keep their sizes; nothing is drawn.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    public class Texture2D : Texture
    {
        static Texture2D white, black;

        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        public static Texture2D whiteTexture => white == null ? white = new Texture2D(4, 4) : white;
        public static Texture2D blackTexture => black == null ? black = new Texture2D(4, 4) : black;

        // A PNG's size is read from its IHDR header (big-endian, bytes 16-23).
        public bool LoadImage(byte[] data)
        {
            // Only PNG is recognized and no pixels are decoded, so JPEG data gives false and
            // leaves the size as it was, unlike Unity, which loads JPEG too.
            bool png = data != null && data.Length > 23 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
            if (png) { width = ReadBigEndianInt32(data, 16); height = ReadBigEndianInt32(data, 20); }
            return png;
        }

        static int ReadBigEndianInt32(byte[] b, int i) => b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect => rect;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
    }
}
