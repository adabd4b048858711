namespace Calbedex
{
    /// <summary>
    /// What BloomComponent needs to make a glow: which part of the frame glows, how far and how
    /// strongly, and how the frame under it is kept. Colours are in 0..1.
    /// </summary>
    class BloomSettings
    {
        /// <summary>Grey taken off every pixel before the glow: only what is brighter than it glows.</summary>
        public readonly float BloomThreshold;

        /// <summary>How far apart, in texels of each down-scaled copy, the glow is drawn around itself (0: the down-scaling alone spreads it).</summary>
        public readonly float BlurAmount;

        /// <summary>How much of the glow is added over the frame.</summary>
        public readonly float BloomIntensity;

        /// <summary>How much of the frame is kept under the glow (up to 2).</summary>
        public readonly float BaseIntensity;

        /// <summary>Colour of the glow: below 1 paler, above 1 deeper (approximated, see BloomComponent).</summary>
        public readonly float BloomSaturation;

        /// <summary>Colour of the frame under the glow, as BloomSaturation.</summary>
        public readonly float BaseSaturation;

        public BloomSettings(float bloomThreshold, float blurAmount, float bloomIntensity, float baseIntensity, float bloomSaturation, float baseSaturation)
        {
            BloomThreshold = bloomThreshold;
            BlurAmount = blurAmount;
            BloomIntensity = bloomIntensity;
            BaseIntensity = baseIntensity;
            BloomSaturation = bloomSaturation;
            BaseSaturation = baseSaturation;
        }

        /// <summary>
        /// Ready-made settings, in the order of the constructor's arguments. The game uses index 6.
        /// </summary>
        public static BloomSettings[] PresetSettings =
        {
            new BloomSettings(0.50f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f), // 0: even glow of the bright half
            new BloomSettings(0.30f, 1.5f, 0.8f, 1.0f, 1.0f, 1.0f), // 1: wide, soft
            new BloomSettings(0.50f, 1.0f, 1.5f, 1.0f, 0.3f, 0.8f), // 2: pale glow on a paler frame
            new BloomSettings(0.40f, 1.0f, 1.5f, 1.0f, 1.8f, 1.0f), // 3: deep-coloured glow
            new BloomSettings(0.10f, 2.0f, 1.0f, 0.6f, 1.0f, 1.0f), // 4: hazy, the frame dimmed
            new BloomSettings(0.80f, 0.5f, 0.6f, 1.0f, 1.0f, 1.0f), // 5: faint, only the brightest
            new BloomSettings(0.65f, 1.5f, 3.0f, 1.0f, 1.0f, 1.0f), // 6: the game's: strong glow of what is brighter than the logo's blue (0.63)
        };
    }
}
