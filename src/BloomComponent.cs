using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Calbedex
{
    /// <summary>
    /// Glow around the bright parts of the frame, made with SpriteBatch, render targets and blend
    /// states only (no shader). While Visible, BeginDraw sends the frame to a render target and
    /// Draw puts it on the back buffer with a glow made from copies of its bright parts at 1/4,
    /// 1/8 and 1/16 size, whose light spreads as they are stretched back up with linear
    /// filtering. While not Visible, both leave drawing as it is.
    /// </summary>
    class BloomComponent : DrawableGameComponent
    {
        public BloomSettings Settings;

        const ColorWriteChannels rgb = ColorWriteChannels.Red | ColorWriteChannels.Green | ColorWriteChannels.Blue;

        // These states write no alpha: the frame's stays as drawn (opaque), and multiply reads it.
        // dest - src: takes the threshold grey off every pixel, stopping at 0.
        readonly BlendState subtract = new BlendState { ColorBlendFunction = BlendFunction.ReverseSubtract, ColorSourceBlend = Blend.One, ColorDestinationBlend = Blend.One, ColorWriteChannels = rgb };
        // dest + dest * src: with a grey g, multiplies the picture by 1 + g.
        readonly BlendState boost = new BlendState { ColorSourceBlend = Blend.DestinationColor, ColorDestinationBlend = Blend.One, ColorWriteChannels = rgb };
        // dest * src: with a grey g, dims the picture to g times itself.
        readonly BlendState dim = new BlendState { ColorSourceBlend = Blend.Zero, ColorDestinationBlend = Blend.SourceColor, ColorWriteChannels = rgb };
        // dest + src, whatever the alpha.
        readonly BlendState add = new BlendState { ColorSourceBlend = Blend.One, ColorDestinationBlend = Blend.One, ColorWriteChannels = rgb };
        // dest + src * (1 - dest): the picture screened over itself.
        readonly BlendState screen = new BlendState { ColorSourceBlend = Blend.InverseDestinationColor, ColorDestinationBlend = Blend.One, ColorWriteChannels = rgb };
        // src * dest + dest * (1 - src alpha): the picture partly multiplied by itself.
        readonly BlendState multiply = new BlendState { ColorSourceBlend = Blend.DestinationColor, ColorDestinationBlend = Blend.InverseSourceAlpha, ColorWriteChannels = rgb };

        SpriteBatch spriteBatch;
        Texture2D pixel;
        RenderTarget2D scene, bright;
        readonly RenderTarget2D[] levels = new RenderTarget2D[3];
        bool redirected;

        public BloomComponent(Game game) : base(game) { }

        /// <summary>Makes the sprite batch and the white pixel the passes draw with.</summary>
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            pixel = new Texture2D(GraphicsDevice, 1, 1);
            pixel.SetData(new[] { Color.White });
        }

        /// <summary>
        /// While Visible, sends what is drawn next to a render target of the back buffer's size
        /// (the targets are made again when that size changes). Otherwise does nothing.
        /// </summary>
        public void BeginDraw()
        {
            redirected = Visible;
            if (!Visible)
                return;
            PresentationParameters pp = GraphicsDevice.PresentationParameters;
            if (scene == null || scene.Width != pp.BackBufferWidth || scene.Height != pp.BackBufferHeight)
            {
                scene?.Dispose();
                scene = new RenderTarget2D(GraphicsDevice, pp.BackBufferWidth, pp.BackBufferHeight, false, pp.BackBufferFormat, pp.DepthStencilFormat);
                bright = Target(bright, 1);
                for (int i = 0; i < levels.Length; i++)
                    levels[i] = Target(levels[i], i + 2);
            }
            GraphicsDevice.SetRenderTarget(scene);
        }

        /// <summary>
        /// Replaces old with a render target 2^shift times smaller than the back buffer, whose
        /// contents stay when another target is set (the glow goes back to the targets it made).
        /// </summary>
        RenderTarget2D Target(RenderTarget2D old, int shift)
        {
            old?.Dispose();
            PresentationParameters pp = GraphicsDevice.PresentationParameters;
            return new RenderTarget2D(GraphicsDevice, Math.Max(1, pp.BackBufferWidth >> shift), Math.Max(1, pp.BackBufferHeight >> shift), false, SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);
        }

        /// <summary>
        /// Puts the frame sent by BeginDraw on the back buffer with its glow, as Settings says.
        /// The frame at half size less the threshold is halved three more times; at 1/4 what is
        /// left is stretched back to 0..1, at 1/8 its colour saturated. Then, from the smallest
        /// copy up, each copy is mixed with the one under it drawn four times BlurAmount texels
        /// apart diagonally, so the light spreads more at each step: the 1/4, 1/8 and 1/16 copies
        /// end up in the 1/4 one weighted 1, 2 and 4 (of 7). The frame is drawn scaled by
        /// BaseIntensity and that glow added over it scaled by BloomIntensity. The full-size
        /// passes are the costly ones without a GPU: there are two (three if BaseSaturation isn't 1).
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (!redirected)
                return;
            redirected = false;
            BloomSettings s = Settings;

            GraphicsDevice.SetRenderTarget(bright);
            Stretch(scene, BlendState.Opaque, Color.White);
            Stretch(pixel, subtract, Gray(s.BloomThreshold));
            for (int i = 0; i < levels.Length; i++)
            {
                GraphicsDevice.SetRenderTarget(levels[i]);
                Stretch(i == 0 ? bright : levels[i - 1], BlendState.Opaque, Color.White);
                if (i == 0)
                    Boost(1 / Math.Max(1 - s.BloomThreshold, 0.01f));
                if (i == 1)
                    Saturate(levels[0], s.BloomSaturation);
            }

            for (int i = levels.Length - 2; i >= 0; i--)
            {
                float own = 1f / ((2 << (levels.Length - 1 - i)) - 1);
                GraphicsDevice.SetRenderTarget(levels[i]);
                Stretch(pixel, dim, Gray(own));
                Stretch(levels[i + 1], add, Gray(1 - own), s.BlurAmount / 2);
            }
            Boost(s.BloomIntensity);

            GraphicsDevice.SetRenderTarget(null);
            Stretch(scene, BlendState.Opaque, Gray(Math.Min(s.BaseIntensity, 1)));
            if (s.BaseIntensity > 1)
                Stretch(scene, add, Gray(s.BaseIntensity - 1));
            Saturate(scene, s.BaseSaturation);
            Stretch(levels[0], add, Gray(Math.Min(s.BloomIntensity, 1)));
        }

        /// <summary>
        /// Multiplies the picture on the target by gain, in steps of at most 2. Only gains above 1
        /// do anything.
        /// </summary>
        void Boost(float gain)
        {
            for (; gain > 1.01f; gain /= 2)
                Stretch(pixel, boost, Gray(Math.Min(gain, 2) - 1));
        }

        /// <summary>
        /// Moves the colours of the picture already on the target (a copy of texture) towards the
        /// saturation given by blending texture over it. Without a shader the colour channels
        /// can't be mixed into a grey, so this approximates: below 1 the picture is screened over
        /// itself, which lifts its weaker channels most (paler, lighter); above 1 it is partly
        /// multiplied by itself, which dims its weaker channels most (deeper, darker). Only done
        /// where a copy is at hand: on the frame under the glow and on the glow's 1/8 and 1/16 copies.
        /// </summary>
        void Saturate(Texture2D texture, float saturation)
        {
            float k = MathHelper.Clamp(Math.Abs(saturation - 1), 0, 1);
            if (k > 0)
                Stretch(texture, saturation < 1 ? screen : multiply, new Color(k, k, k, k));
        }

        /// <summary>
        /// Draws texture tinted over the whole target with the blend state, in one batch. With a
        /// spread, draws it four times instead, moved that many texels of the texture diagonally
        /// each way, each with a quarter of the tint.
        /// </summary>
        void Stretch(Texture2D texture, BlendState blend, Color tint, float spread = 0)
        {
            Viewport view = GraphicsDevice.Viewport;
            Vector2 scale = new Vector2((float)view.Width / texture.Width, (float)view.Height / texture.Height);
            spriteBatch.Begin(SpriteSortMode.Deferred, blend, SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullNone);
            if (spread == 0)
                spriteBatch.Draw(texture, Vector2.Zero, null, tint, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
            else
                for (int tap = 0; tap < 4; tap++)
                    spriteBatch.Draw(texture, new Vector2(tap % 2 == 0 ? -spread : spread, tap < 2 ? -spread : spread) * scale, null, tint * 0.25f, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
            spriteBatch.End();
        }

        /// <summary>Opaque grey of the given level (0..1): scales a colour it tints.</summary>
        static Color Gray(float level)
        {
            return new Color(level, level, level);
        }
    }
}
