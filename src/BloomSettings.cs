/*
 * Holds one fixed set of bloom post-processing values and a static table of three named presets.
 * Each instance is filled once by the constructor, and its readonly fields cannot change after
 * that.
 */
namespace Pong
{
    public class BloomSettings
    {
        public readonly string Name;
        public readonly float BloomThreshold;
        public readonly float BlurAmount;
        public readonly float BloomIntensity;
        public readonly float BaseIntensity;
        public readonly float BloomSaturation;
        public readonly float BaseSaturation;

        public BloomSettings(string name, float bloomThreshold, float blurAmount, float bloomIntensity, float baseIntensity, float bloomSaturation, float baseSaturation)
        {
            Name = name;
            BloomThreshold = bloomThreshold;
            BlurAmount = blurAmount;
            BloomIntensity = bloomIntensity;
            BaseIntensity = baseIntensity;
            BloomSaturation = bloomSaturation;
            BaseSaturation = baseSaturation;
        }

        /// <summary>
        /// Presets are built positionally in constructor order: threshold, blur amount, bloom
        /// intensity, base intensity, bloom saturation, base saturation.
        /// </summary>
        public static BloomSettings[] PresetSettings =
        {
            new BloomSettings("InMenus", 0.44f, 3.0f, 1.3f, 1.0f, 1.0f, 1.0f),
            new BloomSettings("InGame", 0.4f, 9.0f, 1.6f, 1.0f, 1.0f, 1.0f),
            new BloomSettings("VectorRumble", 0.0f, 2.0f, 3.0f, 1.0f, 2.0f, 1.0f),
        };
    }
}
