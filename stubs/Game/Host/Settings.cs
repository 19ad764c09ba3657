// Stand-in for the game library's settings (Yargis.GameSettings, SMAA, Sound): plain values; graphics and sound are the engine's part and are not applied; a stand-in, not the real library.
namespace Yargis
{
    /// <summary>The game's graphics, sound, input and start-up settings.</summary>
    public class GameSettings
    {
        public GameSettings()
        {
            GraphicsSMAAPreset = SMAA.Preset.HIGH;
            GraphicsMaxFrameRate = GraphicsMaxFrameRateDefault;
            SoundGameVolume = 1f;
            SoundInterfaceVolume = 1f;
            SoundMessagesVolume = 1f;
            SoundMusicVolume = 1f;
        }

        /// <summary>The frame rate limit the game uses by default.</summary>
        public static int? GraphicsMaxFrameRateDefault
        {
            get { return 60; }
        }

        /// <summary>The version of the game library.</summary>
        public string GameVersion
        {
            get { return typeof(GameSettings).Assembly.GetName().Version.ToString(); }
        }

        public bool GraphicsFullScreen { get; set; }

        public bool GraphicsVSync { get; set; }

        public bool GraphicsMultiSampling { get; set; }

        /// <summary>Whether what is outside the camera's view is skipped.</summary>
        public bool GraphicsPerformCulling { get; } = true;

        /// <summary>Particle quality level.</summary>
        public int GraphicsParticles { get; set; }

        /// <summary>Post-processing level of the scene (0 is off).</summary>
        public int GraphicsPostProcess { get; set; }

        /// <summary>Post-processing level of the interface (0 is off).</summary>
        public int GraphicsPostProcessGUI { get; set; }

        /// <summary>Whether SMAA anti-aliasing is on (1) or off (0).</summary>
        public int GraphicsSMAA { get; set; }

        public SMAA.Preset GraphicsSMAAPreset { get; set; }

        /// <summary>The frame rate limit, or null for none.</summary>
        public int? GraphicsMaxFrameRate { get; set; }

        public bool InputAltEnterFullScreen { get; set; }

        public float SoundGameVolume { get; set; }

        public float SoundInterfaceVolume { get; set; }

        public float SoundMessagesVolume { get; set; }

        public float SoundMusicVolume { get; set; }

        /// <summary>Whether the game loads its saved storage at start.</summary>
        public bool loadStorage { get; set; }

        /// <summary>Whether the game sets its content folder at start.</summary>
        public bool setContentRootDir { get; set; }

        /// <summary>Applies the graphics settings to the device; drawing is the renderer's part, so there is nothing to apply.</summary>
        public void ApplyGraphicsSettings(bool force)
        {
        }
    }

    /// <summary>The game's SMAA anti-aliasing.</summary>
    public static class SMAA
    {
        public enum Preset
        {
            LOW,
            MEDIUM,
            HIGH,
            ULTRA,
        }
    }

    /// <summary>The game's sound; sound is the engine's part and the stand-in has none.</summary>
    public static class Sound
    {
        public static bool IsAudioEnabled()
        {
            return false;
        }

        public static bool IsMusicEnabled()
        {
            return false;
        }

        /// <summary>Applies the volume settings; there is no sound to apply them to.</summary>
        public static void ApplySoundVolumes()
        {
        }
    }
}
