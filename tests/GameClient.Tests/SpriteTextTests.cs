/*
 * Checks the two atlas-based number text components: ImageText, drawn through a canvas renderer,
 * and ImgText, drawn through its own mesh and material. Atlas registers a two-sprite atlas under a
 * bundle path. Each test then sets a prefix and a text, and each character with a prefix-named
 * sprite becomes a quad of four vertices and two triangles. The tests compare vertex positions,
 * UVs, and the main and alpha textures taken from the atlas.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace GameClient.Tests
{
    public class SpriteTextTests
    {
        // Texture "num" (128x64) with "num_alpha"; sprites n1 (20x30 at 0) and n2 (30x20 at 20).
        static Texture2D Atlas(string bundle)
        {
            var main = new Texture2D(128, 64) { name = "num" };
            var atlas = ScriptableObject.CreateInstance<UIAtlasDesc>();
            var sprites = new List<Sprite>();
            foreach (var r in new[] { new Rect(0, 0, 20, 30), new Rect(20, 0, 30, 20) })
            {
                var s = Sprite.Create(main, r, new Vector2(0.5f, 0.5f));
                s.name = "n" + (sprites.Count + 1);
                sprites.Add(s);
            }
            // Set fills the atlas's private lists, and Put registers the atlas under the bundle
            // path with asset name ui_atlas_desc, where atlasBundlePath finds it.
            UIRootKit.Set(atlas, "_spriteList", sprites);
            UIRootKit.Set(atlas, "_textureList", new List<Texture2D> { main, new Texture2D(128, 64) { name = "num_alpha" } });
            UIRootKit.Put(bundle, "ui_atlas_desc", atlas);
            return main;
        }

        // n1 is 20x30, n2 30x20, spacing 2, so the row is 54 by 30 in a 100x50 rect centred on its pivot.
        [Theory]
        [InlineData(TextAnchor.MiddleCenter, false, -27, -15)]
        [InlineData(TextAnchor.LowerLeft, false, -50, -25)]
        [InlineData(TextAnchor.UpperRight, false, -4, -5)]
        [InlineData(TextAnchor.MiddleLeft, true, -50, -15)]
        public void ImageTextDrawsAtlasSpritesInARow(TextAnchor alignment, bool middleHeight, float x, float y)
        {
            TestGame.Reset();
            UIManager.GetInstance().Start();
            var main = Atlas("ui/num.ab");
            var text = UIRootKit.Add<ImageText>(null, 100, 50);
            text.atlasBundlePath = "ui/num.ab";
            text.prefix = "n";
            // 'x' has no sprite named nx, so only n1 and n2 are drawn.
            text.text = "1x2";
            text.spacing = 2;
            text.alignment = alignment;
            text.middleHeight = middleHeight;
            // ImageText builds its mesh when a frame runs.
            EngineHost.RunFrame();

            var mesh = text.canvasRenderer.GetMesh();
            // With middleHeight the start height is the middle line of every glyph.
            float y1 = middleHeight ? y - 15 : y, y2 = middleHeight ? y - 10 : y;
            // Each quad runs bottom-left, top-left, top-right, bottom-right; n2 starts at 22,
            // after n1's width of 20 and the spacing of 2. Example for UpperRight: the row's
            // top-right corner meets the rect's (50, 25), so x = 50 - 54 = -4 and y = 25 - 30 =
            // -5.
            Assert.Equal(new[] { new Vector3(x, y1), new Vector3(x, y1 + 30), new Vector3(x + 20, y1 + 30), new Vector3(x + 20, y1),
                new Vector3(x + 22, y2), new Vector3(x + 22, y2 + 20), new Vector3(x + 52, y2 + 20), new Vector3(x + 52, y2) }, mesh.vertices);
            Assert.Equal(new[] { 0, 1, 2, 2, 3, 0, 4, 5, 6, 6, 7, 4 }, mesh.triangles);
            // Vertex 5 is n2's top-left, at pixel (20, 20) of the 128 x 64 texture.
            Assert.Equal(new Vector2(20 / 128f, 20 / 64f), mesh.uv[5]);
            Assert.Same(main, text.canvasRenderer.texture);
            Assert.Equal("num_alpha", text.canvasRenderer.alphaTexture.name);
        }

        [Fact]
        public void ImageTextRedrawsWhenItsAtlasChanges()
        {
            TestGame.Reset();
            UIManager.GetInstance().Start();
            var main = Atlas("ui/num.ab");
            var text = UIRootKit.Add<ImageText>(null, 100, 50);
            text.atlasBundlePath = "ui/num.ab";
            text.prefix = "n";
            text.text = "1";
            EngineHost.RunFrame();
            // An empty bundle path leaves no atlas, so nothing is drawn.
            text.atlasBundlePath = "";
            EngineHost.RunFrame();
            Assert.Empty(text.canvasRenderer.GetMesh().vertices);
            // Assigning the atlas object directly, without a path, makes it draw again.
            text.atlasDesc = AssetManager.Instance.GetUIAtlasDesc("ui/num.ab", "ui_atlas_desc");
            EngineHost.RunFrame();
            Assert.Equal(4, text.canvasRenderer.GetMesh().vertices.Length);
            Assert.Same(main, text.canvasRenderer.texture);
            Assert.Equal("num_alpha", text.canvasRenderer.alphaTexture.name);
        }

        [Fact]
        public void ImgTextBuildsTheRowMeshWithTheAtlasMaterial()
        {
            TestGame.Reset();
            // These static maps outlive Reset, so entries from earlier tests are cleared here.
            ImgText.sAtlasDescMap.Clear();
            ImgText.sMaterialMap.Clear();
            var main = Atlas("ui/num.ab");
            var shaders = ScriptableObject.CreateInstance<ShaderDesc>();
            // The shader list registered under shader.ab supplies Shader/ImgText for the material.
            UIRootKit.Set(shaders, "_shaderList", new List<Shader> { Shader.Find("Shader/ImgText") });
            UIRootKit.Put("shader.ab", "shader_desc", shaders);
            var text = new GameObject("num").AddComponent<ImgText>();
            text.atlasBundlePath = "ui/num.ab";
            text.prefix = "n";
            text.text = "1x2";
            // A spacing of 2.4 still puts n2 at 22, the same as a spacing of 2.
            text.spacing = 2.4f;

            // ImgText builds its mesh as soon as its properties are set, with no frame run, and
            // the origin is n1's bottom-left corner.
            var mesh = text.GetComponent<MeshFilter>().mesh;
            var vertices = new[] { new Vector3(0, 0), new Vector3(0, 30), new Vector3(20, 30), new Vector3(20, 0),
                new Vector3(22, 0), new Vector3(22, 20), new Vector3(52, 20), new Vector3(52, 0) };
            Assert.Equal(vertices, mesh.vertices);
            Assert.Equal(new[] { 0, 1, 2, 2, 3, 0, 4, 5, 6, 6, 7, 4 }, mesh.triangles);
            // Vertex 6 is n2's top-right, at pixel (50, 20).
            Assert.Equal(new Vector2(50 / 128f, 20 / 64f), mesh.uv[6]);
            var material = text.GetComponent<MeshRenderer>().sharedMaterial;
            Assert.Equal("Shader/ImgText", material.shader.name);
            Assert.Same(main, material.GetTexture("_MainTex"));
            Assert.Equal("num_alpha", material.GetTexture("_AlphaTex").name);

            // A colour change keeps the same mesh object and its vertices and only recolours them.
            text.color = Color.red;
            Assert.Same(mesh, text.GetComponent<MeshFilter>().mesh);
            Assert.Equal(vertices, mesh.vertices);
            Assert.All(mesh.colors, c => Assert.Equal(Color.red, c));
            // No atlas is registered under other/num.ab, and the path keeps its old value.
            text.atlasBundlePath = "other/num.ab";
            Assert.Equal("ui/num.ab", text.atlasBundlePath);
            var other = new GameObject("num2").AddComponent<ImgText>();
            other.atlasBundlePath = "ui/num.ab";
            // A second ImgText on the same bundle gets the very same material object.
            Assert.Same(material, other.GetComponent<MeshRenderer>().sharedMaterial);
        }
    }
}
