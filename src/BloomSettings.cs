namespace Calbedex
{
    // PLACEHOLDER: members only, see issue 6.
    class BloomSettings
    {
        public static BloomSettings[] PresetSettings = new BloomSettings[7];
    }
}
