/*
 * Exercises several UI effect components inside a scene-driven harness: a reference-counted
 * material cache keyed by an integer hash, a 2x3 matrix that maps rect points into unit space, a
 * highlighter that frames a RectTransform, a dynamic gradient that cycles colours, and a rainbow
 * script that tints and spins images or dice. Each test builds its own objects, advances time with
 * Frames from the SceneTest base, and asserts state between steps.
 */
using Coffee.UIExtensions;
using tabletop;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class UiEffectsTests : SceneTest
    {
        /// <summary>
        /// Four distinct colours shared by the gradient tests, so an index that steps once per
        /// transition wraps back to 0 after four steps.
        /// </summary>
        static readonly Color[] colours = { Color.red, Color.green, Color.blue, Color.white };

        /// <summary>
        /// Compares with Color's == operator instead of Assert.Equal, and puts both values in the
        /// failure message so a mismatch shows which colour came back.
        /// </summary>
        static void AssertColour(Color _expected, Color _actual)
        {
            Assert.True(_expected == _actual, string.Format("expected {0}, got {1}", _expected, _actual));
        }

        [Fact]
        public void MaterialCacheCountsReferencesPerHash()
        {
            // The cache list is static and shared across tests, so it is cleared first or entries
            // for hash 7 left by another test would be reused.
            MaterialCache.materialCaches.Clear();
            // Counts factory calls; only the first registration is expected to build a material,
            // and both the two- and three-argument overloads then return that same entry.
            int created = 0;
            var first = MaterialCache.Register(7, null, () => { created++; return new Material(); });
            var again = MaterialCache.Register(7, null, () => { created++; return new Material(); });
            var third = MaterialCache.Register(7, () => { created++; return new Material(); });
            Assert.Same(first, again);
            Assert.Same(first, third);
            Assert.Equal(3, first.referenceCount);
            Assert.Equal(1, created);

            // Each Unregister drops one reference: after two of the three the entry is still
            // listed, and the third removes it and leaves its material null.
            MaterialCache.Unregister(first);
            MaterialCache.Unregister(first);
            Assert.Contains(first, MaterialCache.materialCaches);
            MaterialCache.Unregister(first);
            Assert.DoesNotContain(first, MaterialCache.materialCaches);
            Assert.Null(first.material);
            // A null entry is expected to be ignored without throwing.
            MaterialCache.Unregister(null);
        }

        [Fact]
        public void MaterialCacheRebuildsADestroyedMaterialOnlyThroughTheTextureOverload()
        {
            MaterialCache.materialCaches.Clear();
            var cache = MaterialCache.Register(3, () => new Material());
            // Destroys the cached material while its entry stays registered.
            Object.Destroy(cache.material);

            // The two-argument overload still hands back the stale entry and raises its count to
            // 2.
            var reused = MaterialCache.Register(3, () => new Material());
            Assert.Same(cache, reused);
            Assert.Equal(2, reused.referenceCount);

            // The three-argument overload instead builds a fresh entry with count 1 and a live
            // material; Assert.Single shows the stale one is replaced, not kept alongside.
            var rebuilt = MaterialCache.Register(3, null, () => new Material());
            Assert.NotSame(cache, rebuilt);
            Assert.Equal(1, rebuilt.referenceCount);
            Assert.True(rebuilt.material);
            Assert.Single(MaterialCache.materialCaches);
        }

        [Fact]
        public void Matrix2x3MapsRectPointsIntoUnitSpaceRotatedAboutTheCentre()
        {
            // With arguments 1, 0 on a 100x50 rect, x is divided by width and y by height: centre
            // (50,25) gives (0.5,0.5), corner (100,50) gives (1,1), origin stays (0,0).
            var rect = new Rect(0, 0, 100, 50);
            var straight = new Matrix2x3(rect, 1, 0);
            Assert.Equal(new Vector2(0.5f, 0.5f), straight * new Vector2(50, 25));
            Assert.Equal(new Vector2(1, 1), straight * new Vector2(100, 50));
            Assert.Equal(new Vector2(0, 0), straight * new Vector2(0, 0));

            // With arguments 0, 1 the centre still maps to (0.5,0.5), so the turn is about the
            // rect's centre; the right-edge midpoint (100,25) lands on the top-edge midpoint
            // (0.5,1).
            var quarterTurn = new Matrix2x3(rect, 0, 1);
            Assert.Equal(new Vector2(0.5f, 0.5f), quarterTurn * new Vector2(50, 25));
            Assert.Equal(new Vector2(0.5f, 1), quarterTurn * new Vector2(100, 25));
        }

        [Fact]
        public void HighlighterFramesItsTargetAndParksOffscreen()
        {
            var highlighter = new GameObject("Highlighter").AddComponent<RectTransform>().gameObject.AddComponent<UI_Highlighter>();
            var target = new GameObject("Target").AddComponent<RectTransform>();
            target.sizeDelta = new Vector2(100, 40);
            target.position = new Vector3(30, 40, 0);
            // Advances one frame so both objects have started before the first highlight.
            Frames(1);
            var frame = highlighter.GetComponent<RectTransform>();

            highlighter.Highlight(target);
            // Expected frame is the 100x40 target plus 20 on each axis, centred on the target's
            // position.
            Assert.Equal(new Vector2(120, 60), frame.sizeDelta);
            Assert.Equal(new Vector3(30, 40, 0), frame.position);

            // A null target is expected to log and leave the previous 120x60 size untouched.
            highlighter.Highlight(null);
            Assert.Contains("UI_Highlighter: No highlight rect assigned", logs);
            Assert.Equal(new Vector2(120, 60), frame.sizeDelta);

            // Hiding moves the frame to anchored (2000,-2000) and shrinks it to 10x10.
            highlighter.HideOffscreen();
            Assert.Equal(new Vector2(2000, -2000), frame.anchoredPosition);
            Assert.Equal(new Vector2(10, 10), frame.sizeDelta);
        }

        [Fact]
        public void DynamicGradientStepsOneIndexPerTransitionAndWraps()
        {
            // Built inactive so the colours and transition time are set before the components
            // first run on activation.
            var twoColour = Inactive("Gradient");
            var gradient = twoColour.AddComponent<UIGradient>();
            var dynamic = twoColour.AddComponent<UI_DynamicGradient>();
            dynamic.gradientColours = colours;
            dynamic.transitionTime = 1f;

            var corners = Inactive("Corners");
            var image = corners.AddComponent<Image>();
            image.color = Color.red;
            var cornersGradient = corners.AddComponent<UICornersGradient>();
            corners.AddComponent<UI_DynamicGradient>().gradientColours = colours;
            corners.GetComponent<UI_DynamicGradient>().transitionTime = 1f;

            twoColour.SetActive(true);
            corners.SetActive(true);
            // On activation the two-colour gradient starts at indices 2 and 0, the corners
            // gradient at 0 for top-left and 3 for bottom-left, and the image is forced white.
            AssertColour(colours[2], gradient.m_color1);
            AssertColour(colours[0], gradient.m_color2);
            AssertColour(colours[0], cornersGradient.m_topLeftColor);
            AssertColour(colours[3], cornersGradient.m_bottomLeftColor);
            AssertColour(Color.white, image.color);

            // The test expects four frames to span one 1-second transition, moving every index on
            // by one: 2→3 and 0→1, and corners 0,1,2,3 → 1,2,3,0.
            Frames(4);
            AssertColour(colours[3], gradient.m_color1);
            AssertColour(colours[1], gradient.m_color2);
            AssertColour(colours[1], cornersGradient.m_topLeftColor);
            AssertColour(colours[2], cornersGradient.m_topRightColor);
            AssertColour(colours[3], cornersGradient.m_bottomRightColor);
            AssertColour(colours[0], cornersGradient.m_bottomLeftColor);

            // A second transition wraps index 3 back to 0.
            Frames(4);
            AssertColour(colours[0], gradient.m_color1);
            AssertColour(colours[2], gradient.m_color2);
        }

        [Fact]
        public void RainbowWalksTheIconThroughSixColoursAndSpinsIt()
        {
            var icon = Inactive("Icon");
            var image = icon.AddComponent<Image>();
            var rainbow = icon.AddComponent<rainbow_script>();
            rainbow.imageToRainbow = image;
            rainbow.colourAnimateTime = 6f;
            rainbow.rotateImage = true;
            // A 6-second cycle over six colours gives four frames per colour.
            icon.SetActive(true);

            Frames(1);
            // One frame is expected to turn the image 10 degrees about z.
            AssertRotation(Quaternion.Euler(0, 0, 10), image.rectTransform.rotation);
            Frames(3);
            var walk = new[] { new Color(1, 0, 1), Color.blue, new Color(0, 1, 1), Color.green, new Color(1, 1, 0), Color.red };
            foreach (var colour in walk)
            {
                AssertColour(colour, image.color);
                Frames(4);
            }
        }

        [Fact]
        public void RainbowTintsTheDiceThroughItsPropertyBlockAndSpinsIt()
        {
            var dice = Inactive("Dice");
            var mesh = dice.AddComponent<MeshRenderer>();
            var rainbow = dice.AddComponent<rainbow_script>();
            rainbow.diceMesh = mesh;
            rainbow.rotateDice = true;
            rainbow.colourAnimateTime = 6f;
            // Seeds 42, records the next two rolls, then reseeds 42 so the same rolls should still
            // come up after the dice has spun.
            Random.InitState(42);
            var gameRolls = new[] { Random.Range(1, 21), Random.Range(1, 21) };
            Random.InitState(42);
            dice.SetActive(true);

            Frames(2);
            var block = new MaterialPropertyBlock();
            mesh.GetPropertyBlock(block);
            // After two frames the tint is expected a quarter of the way from red to magenta, read
            // from the renderer's property block under "_Color".
            AssertColour(Color.Lerp(Color.red, new Color(1, 0, 1), 0.25f), block.GetColor(Shader.PropertyToID("_Color")));
            Assert.NotEqual(Quaternion.identity.w, mesh.transform.rotation.w);
            // The spin's reseeding leaves the game's own rolls as they were.
            Frames(8);
            Assert.Equal(gameRolls, new[] { Random.Range(1, 21), Random.Range(1, 21) });
        }

        /// <summary>
        /// Compares each component to four decimal places, so float error from the rotation does
        /// not fail the test.
        /// </summary>
        static void AssertRotation(Quaternion _expected, Quaternion _actual)
        {
            Assert.Equal(_expected.x, _actual.x, 4);
            Assert.Equal(_expected.y, _actual.y, 4);
            Assert.Equal(_expected.z, _actual.z, 4);
            Assert.Equal(_expected.w, _actual.w, 4);
        }
    }
}
