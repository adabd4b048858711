/*
 * Checks the bloom effect end to end by drawing a known frame through the component and reading
 * back the pixels that would be presented. FrameWithWhiteSquare sets Visible to the wanted value
 * and draws an ordinary SpriteBatch scene between BeginDraw and Draw. It then copies the back
 * buffer into a row-major array and puts Visible back. At reads one pixel from that array. One
 * test expects light to spread several pixels beyond the square; the other expects exactly the
 * drawn pixels when the component is not visible.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace Calbedex.Tests
{
    [Collection("game")]
    public class BloomTests
    {
        readonly GameFixture fixture;

        public BloomTests(GameFixture fixture) { this.fixture = fixture; }

        /// <summary>
        /// Draws, as Game1.Draw does, a white 8x8 square at (100, 100) on black between the
        /// component's BeginDraw and Draw, and returns the back buffer: the frame that is presented.
        /// </summary>
        Color[] FrameWithWhiteSquare(bool visible)
        {
            BloomComponent bloom = fixture.Get<BloomComponent>("bloom");
            GraphicsDevice device = fixture.Game.GraphicsDevice;
            // Visible is put back in finally, so later tests in the game collection see the
            // component as it was, even if drawing throws.
            bool wasVisible = bloom.Visible;
            bloom.Visible = visible;
            try
            {
                // The order BeginDraw, then clear and sprites, then Draw follows Game1.Draw, and
                // the back buffer is read only after Draw has run.
                bloom.BeginDraw();
                device.Clear(Color.Black);
                using (SpriteBatch batch = new SpriteBatch(device))
                using (Texture2D white = new Texture2D(device, 1, 1))
                {
                    white.SetData(new[] { Color.White });
                    batch.Begin();
                    batch.Draw(white, new Rectangle(100, 100, 8, 8), Color.White);
                    batch.End();
                }
                bloom.Draw(new GameTime());
                Color[] frame = new Color[device.PresentationParameters.BackBufferWidth * device.PresentationParameters.BackBufferHeight];
                device.GetBackBufferData(frame);
                return frame;
            }
            finally
            {
                bloom.Visible = wasVisible;
            }
        }

        Color At(Color[] frame, int x, int y)
        {
            // Row-major indexing: row y starts y times BackBufferWidth into the array, and x is
            // added within the row.
            return frame[y * fixture.Game.GraphicsDevice.PresentationParameters.BackBufferWidth + x];
        }

        [Fact]
        public void WithBloomVisibleTheLightOfABrightSquareReachesPixelsAroundIt()
        {
            Color[] frame = FrameWithWhiteSquare(true);
            Assert.Equal(Color.White, At(frame, 104, 104));
            // The square covers 100 to 107 on each axis, so x 114 and y 94 lie clear of it; a red
            // value above 12 there counts as light that has spread.
            Assert.True(At(frame, 114, 104).R > 12, "6 px right of the square: " + At(frame, 114, 104));
            Assert.True(At(frame, 104, 94).R > 12, "6 px above the square: " + At(frame, 104, 94));
        }

        [Fact]
        public void WithBloomNotVisibleTheFrameIsAsDrawn()
        {
            Color[] frame = FrameWithWhiteSquare(false);
            Assert.Equal(Color.White, At(frame, 104, 104));
            // Without bloom, even column 108, the first one outside the square, stays black.
            Assert.Equal(Color.Black, At(frame, 108, 104));
            Assert.Equal(Color.Black, At(frame, 114, 104));
        }
    }
}
