/*
 * Tests for the text and image effects under the UI root: a gradient that colours glyph vertices,
 * spacing that shifts glyphs along a line, underlines built as child images for link tags, a
 * head-info image that draws from a font's texture, and an image that passes an alpha texture to
 * its renderer. Each test builds its graphics with NewText or UIRootKit.Add and changes an
 * effect's settings. It then runs one engine frame so the canvas rebuilds, and checks the
 * renderer's mesh, textures or child objects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameClient.Tests
{
    // Texts are 200x60 under the UI root at scale 1: each character is a 10x10 quad from x = -100, top 30.
    public class TextEffectTests
    {
        /// <summary>
        /// Each test starts from a reset game and a started UI manager, so UIRootKit.Add has a root
        /// to attach to.
        /// </summary>
        public TextEffectTests()
        {
            TestGame.Reset();
            UIManager.GetInstance().Start();
        }

        static Text NewText(string s)
        {
            var text = UIRootKit.Add<Text>();
            // Font size 10 matches the 10x10 glyph quads that the expected positions assume.
            text.fontSize = 10;
            text.text = s;
            return text;
        }

        [Fact]
        public void TextGradientColoursEachGlyphByDirection()
        {
            var text = NewText("ab");
            var gradient = text.gameObject.AddComponent<TextGradient>();
            gradient.colorSrc = Color.red;
            gradient.colorDst = Color.green;
            foreach (var dir in new[] { TextGradient.GradientDir.VER, TextGradient.GradientDir.HOR })
            {
                gradient.gradientDir = dir;
                // Dirtying the vertices and running a frame makes the mesh checked below the one
                // rebuilt with the current direction.
                text.SetVerticesDirty();
                EngineHost.RunFrame();
                var mesh = text.canvasRenderer.GetMesh();
                Vector3[] v = mesh.vertices;
                // Two glyphs give 12 vertices, six per glyph, so i / 6 is the glyph index.
                Assert.Equal(12, v.Length);
                for (int i = 0; i < v.Length; i++)
                {
                    // Vertical: a vertex on the top edge (y = 30) takes the source colour.
                    // Horizontal: a vertex takes it when it shares its x with its glyph's first
                    // vertex, index i / 6 * 6; for example, vertex 8 is compared with vertex 6.
                    // Every other vertex takes the destination colour.
                    bool first = dir == TextGradient.GradientDir.VER ? v[i].y == 30 : v[i].x == v[i / 6 * 6].x;
                    Assert.Equal(first ? Color.red : Color.green, mesh.colors[i]);
                }
            }
        }

        [Fact]
        public void TextSpacingMovesEachGlyphAfterTheFirstOfALine()
        {
            var text = NewText("ab\ncd");
            // An unspaced copy of the same text serves as the reference for the shifts.
            var plain = NewText(text.text);
            text.gameObject.AddComponent<TextSpacing>()._textSpacing = 3;
            EngineHost.RunFrame();

            var moved = text.canvasRenderer.GetMesh().vertices;
            // Expected x shift per character, repeated for its four vertices: a 0, b 3, the line
            // break 6, then c 0 and d 3. Spacing therefore starts again at each new line.
            var expected = new float[] { 0, 3, 6, 0, 3 }.SelectMany(d => Enumerable.Repeat(d, 4));
            Assert.Equal(expected, moved.Zip(plain.canvasRenderer.GetMesh().vertices, (a, b) => a.x - b.x));
            // Spacing moves only x; every y matches the plain text.
            Assert.Equal(plain.canvasRenderer.GetMesh().vertices.Select(p => p.y), moved.Select(p => p.y));
        }

        [Fact]
        public void TextUnderlineUnderlinesEachLinkInItsColour()
        {
            // The underline component is added before any tagged text is set.
            var text = NewText("");
            var underline = text.gameObject.AddComponent<TextUnderline>();
            underline.offset = -10;
            underline.thick = 2;
            text.text = "go <link color=#ff0000>here</link> now <link color=#00ff00>x</link>";
            // Setting the text strips the link tags, so it reads back without markup.
            Assert.Equal("go here now x", text.text);
            // 'here' starts after three 10-wide quads, at -70, and is 40 wide, so its centre is
            // -50. The link 'x' at index 12 spans 20..30, so its centre is 25 and its width 10.
            Underlined(text, 0, Color.red, -50, 40);
            Underlined(text, 1, Color.green, 25, 10);

            text.text = "<link color=#0000ff>go</link> on";
            Assert.Equal("go on", text.text);
            // 'go' spans -100..-80, so its centre is -90 and its width 20.
            Underlined(text, 0, new Color(0, 0, 1), -90, 20);
            // The second underline object from the earlier text is kept but hidden when the new
            // text has only one link.
            Assert.False(text.transform.Find("underline1").gameObject.activeSelf);

            text.text = "plain";
            // With no links left, even the first underline is hidden.
            Assert.False(text.transform.Find("underline0").gameObject.activeSelf);
        }

        /// <summary>
        /// Checks the child named underline{i}: active, in the link's colour, centred at x with y
        /// 20, and as high as thick (2).
        /// </summary>
        static void Underlined(Text text, int i, Color color, float x, float width)
        {
            var line = (RectTransform)text.transform.Find("underline" + i);
            Assert.True(line.gameObject.activeSelf);
            Assert.Equal(color, line.GetComponent<Image>().color);
            Assert.Equal(new Vector2(x, 20), line.anchoredPosition);
            Assert.Equal(new Vector2(width, 2), line.rect.size);
        }

        [Fact]
        public void HeadInfoImageDrawsWithItsFontAndRefreshesWhenItsTextureIsRebuilt()
        {
            // This text is used later to draw new characters with the image's font.
            var text = NewText("");
            var font = new Font("head");
            var image = UIRootKit.Add<HeadInfoImage>();
            EngineHost.RunFrame();
            // Without a font it draws like a plain image, until a font is given.
            Assert.Same(Texture2D.whiteTexture, image.canvasRenderer.texture);
            image.font = font;
            EngineHost.RunFrame();
            // Once it has a font, the image draws from that font material's texture.
            Assert.Same(font.material.mainTexture, image.canvasRenderer.texture);
            var mesh = image.canvasRenderer.GetMesh();
            Assert.NotNull(mesh);

            // New characters of another font leave it; of its own font, in the canvas pass or outside it, refresh it.
            new Font("other").RequestCharactersInTexture("q");
            EngineHost.RunFrame();
            // The same mesh object means the image was not rebuilt.
            Assert.Same(mesh, image.canvasRenderer.GetMesh());
            text.font = font;
            // Drawing a new character with the image's font during a frame's canvas pass rebuilds
            // the font texture.
            text.text = "名";
            EngineHost.RunFrame();
            // Keeps the rebuilt mesh for the next comparison.
            Assert.NotSame(mesh, mesh = image.canvasRenderer.GetMesh());
            // Requesting characters directly, outside any canvas pass, must also refresh the
            // image.
            font.RequestCharactersInTexture("q");
            EngineHost.RunFrame();
            Assert.NotSame(mesh, image.canvasRenderer.GetMesh());
        }

        [Fact]
        public void ImageEtcHandsItsAlphaTextureToTheRenderer()
        {
            var image = UIRootKit.Add<ImageEtc>();
            var main = new Texture2D(8, 8);
            var alpha = new Texture2D(8, 8);
            image.sprite = Sprite.Create(main, new Rect(0, 0, 8, 8), Vector2.zero);
            // The main texture comes from the sprite; the alpha texture is set separately.
            image.SetAlphaTexture(alpha);
            EngineHost.RunFrame();
            Assert.Same(main, image.canvasRenderer.texture);
            Assert.Same(alpha, image.canvasRenderer.alphaTexture);
            image.SetAlphaTexture(null);
            EngineHost.RunFrame();
            // Clearing the alpha texture leaves the black texture on the renderer, not the old
            // alpha texture.
            Assert.Same(Texture2D.blackTexture, image.canvasRenderer.alphaTexture);
        }
    }
}
