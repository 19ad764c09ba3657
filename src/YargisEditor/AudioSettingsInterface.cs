/*
 * Exposes four volume settings and two read-only audio flags as properties for a PropertyGrid.
 * Each volume setter checks that the value lies between 0 and 1 and writes it into the game's
 * settings through the editor context. It then reapplies the volumes and stores and saves the
 * value in the editor's user settings. The getters read the stored value back. ApplySettings
 * copies the four stored volumes into the game settings without going through the setters.
 */
using System;
using System.Drawing.Design;
using System.Linq;
using Yargis;
using System.ComponentModel;
using YargisEditor;
namespace YargisEditor
{
    /// <summary>
    /// Represents a settings object that allows settings for audio to be available via a PropertyGrid.
    /// </summary>
    public sealed class AudioSettingsInterface
    {
        /// <summary>
        /// Supplies the game whose settings each volume setter changes; the getters don't use it.
        /// </summary>
        private EditorContext theMainForm;

        public AudioSettingsInterface(EditorContext m)
            : base()
        {
            this.theMainForm = m;
        }

        /// <summary>
        /// Gets or sets the volume of game sound effects.
        /// </summary>
        [DefaultValue(0.75f)]
        [Category("Audio Volume")]
        [Description("Volume of game sound effects, between 0 and 1.")]
        public float GameVolume
        {
            // Reads the saved user setting rather than the game's copy, so the grid shows the
            // value that persists.
            get
            {
                return YargisEditor.Properties.Settings.Default.Sound_GameVolume;
            }
            set
            {
                // Both bounds are inclusive: 0 and 1 are accepted, while -0.1 or 1.2 throws before
                // the game or the stored settings change.
                if (value < 0) {
                    throw new ArgumentException("Volume cannot be less than 0.", "GameVolume");
                } else if (value > 1) {
                    throw new ArgumentException("Volume cannot be more than 1.", "GameVolume");
                }

                GameSettings s = this.theMainForm.Game.Settings;
                s.SoundGameVolume = value;
                Sound.ApplySoundVolumes();
                YargisEditor.Properties.Settings.Default.Sound_GameVolume = value;
                // Save writes the user settings at once, so each accepted edit persists without
                // any further save step.
                YargisEditor.Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Gets or sets the volume of interface sound effects.
        /// </summary>
        [DefaultValue(0.5f)]
        [Category("Audio Volume")]
        [Description("Volume of interface sound effects, between 0 and 1.")]
        public float InterfaceVolume
        {
            get
            {
                return YargisEditor.Properties.Settings.Default.Sound_InterfaceVolume;
            }
            set
            {
                if (value < 0)
                {
                    // The same inclusive range of 0 to 1 applies, and a rejected value leaves both
                    // the game and the saved settings unchanged.
                    throw new ArgumentException("Volume cannot be less than 0.", "InterfaceVolume");
                }
                else if (value > 1)
                {
                    throw new ArgumentException("Volume cannot be more than 1.", "InterfaceVolume");
                }

                GameSettings s = this.theMainForm.Game.Settings;
                s.SoundInterfaceVolume = value;
                // Game settings are updated before ApplySoundVolumes is called, the same order as
                // in the other volume setters.
                Sound.ApplySoundVolumes();
                YargisEditor.Properties.Settings.Default.Sound_InterfaceVolume = value;
                YargisEditor.Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Gets or sets the volume of game message sounds.
        /// </summary>
        [DefaultValue(0.9f)]
        [Category("Audio Volume")]
        [Description("Volume of game message sounds, between 0 and 1.")]
        public float MessagesVolume
        {
            get
            {
                return YargisEditor.Properties.Settings.Default.Sound_MessagesVolume;
            }
            set
            {
                if (value < 0)
                {
                    // The same inclusive range check as the other volumes, reporting
                    // MessagesVolume as the parameter name.
                    throw new ArgumentException("Volume cannot be less than 0.", "MessagesVolume");
                }
                else if (value > 1)
                {
                    throw new ArgumentException("Volume cannot be more than 1.", "MessagesVolume");
                }

                GameSettings s = this.theMainForm.Game.Settings;
                s.SoundMessagesVolume = value;
                Sound.ApplySoundVolumes();
                YargisEditor.Properties.Settings.Default.Sound_MessagesVolume = value;
                YargisEditor.Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Gets or sets the volume of game music.
        /// </summary>
        [DefaultValue(0f)]
        [Category("Audio Volume")]
        [Description("Volume of game music, between 0 and 1.")]
        public float MusicVolume
        {
            get
            {
                return YargisEditor.Properties.Settings.Default.Sound_MusicVolume;
            }
            set
            {
                if (value < 0)
                {
                    // The same inclusive range check; the default of 0 is itself allowed.
                    throw new ArgumentException("Volume cannot be less than 0.", "MusicVolume");
                }
                else if (value > 1)
                {
                    throw new ArgumentException("Volume cannot be more than 1.", "MusicVolume");
                }

                GameSettings s = this.theMainForm.Game.Settings;
                s.SoundMusicVolume = value;
                Sound.ApplySoundVolumes();
                YargisEditor.Properties.Settings.Default.Sound_MusicVolume = value;
                YargisEditor.Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Has no setter, so the grid shows it as read-only; Sound is asked for the value on every
        /// read.
        /// </summary>
        [Description("Whether audio is enabled on this system.")]
        public Boolean AudioEnabled
        {
            get
            {
                return Sound.IsAudioEnabled();
            }
        }

        [Description("Whether music is enabled on this system.")]
        public Boolean MusicEnabled
        {
            // Read-only like AudioEnabled; the value comes straight from Sound.IsMusicEnabled each
            // time the grid reads it.
            get
            {
                return Sound.IsMusicEnabled();
            }
        }

        /// <summary>
        /// Applies the current settings from the user into the game object.
        /// </summary>
        /// <param name="m">The editor context where this is being used.</param>
        public static void ApplySettings(EditorContext m) {
            new AudioSettingsInterface(m);

            // Only the game settings are written here; unlike the setters, this applies no range
            // check and doesn't call ApplySoundVolumes.
            m.Game.Settings.SoundGameVolume = YargisEditor.Properties.Settings.Default.Sound_GameVolume;
            m.Game.Settings.SoundInterfaceVolume = YargisEditor.Properties.Settings.Default.Sound_InterfaceVolume;
            m.Game.Settings.SoundMessagesVolume = YargisEditor.Properties.Settings.Default.Sound_MessagesVolume;
            m.Game.Settings.SoundMusicVolume = YargisEditor.Properties.Settings.Default.Sound_MusicVolume;
        }
    }
}
