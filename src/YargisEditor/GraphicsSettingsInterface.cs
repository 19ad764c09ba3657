/*
 * Exposes the editor's graphics options as properties for a property grid and keeps the game's
 * live settings and the saved user settings in step. Each setter except GameSize writes the game's
 * settings object, saves the user settings and reapplies graphics with false. ApplySettings runs
 * the other way: it pushes the saved values back through those same setters, sizes the editor
 * panels from the saved game size, and finally reapplies with true through the game's invoker.
 * Getters read the live game settings, except GameSize, which exists only in the saved settings
 * and takes effect only when ApplySettings reads it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using YargisEditor.ExtendedPropertyGrid;

namespace YargisEditor
{
    /// <summary>
    /// Holds nothing but the editor reference, and every property reaches through it to the game,
    /// so an instance can be made and dropped as ApplySettings does.
    /// </summary>
    public sealed class GraphicsSettingsInterface
    {
        private EditorContext EditorWindow;

        public GraphicsSettingsInterface(EditorContext e)
        {
            EditorWindow = e;
        }

        /// <summary>
        /// Post-processing, anti-aliasing and VSync go through the property setters, so their
        /// derived fields are set and saved exactly as a grid edit would do it. Each of those
        /// setters also calls ApplyGraphicsSettings(false) on its own. The frame rate is copied
        /// directly, so a saved null leaves the limit off.
        /// </summary>
        public static void ApplySettings(EditorContext e)
        {
            GraphicsSettingsInterface self = new GraphicsSettingsInterface(e);
            self.PostProcessing = Properties.Settings.Default.Graphics_PostProcessing;
            self.AntiAliasing = Properties.Settings.Default.Graphics_AntiAliasing;
            self.VSync = Properties.Settings.Default.Graphics_VSync;
            // Particles are set to 1 on every call; no saved setting is read for them.
            e.Game.Settings.GraphicsParticles = 1;
            e.Game.Settings.GraphicsMaxFrameRate = Properties.Settings.Default.Graphics_MaxFrameRate;
            e.gameViewport.Size = Properties.Settings.Default.Graphics_GameSize;
            // The object panel's width is computed afterwards from the form's actual Width, so it
            // takes whatever space is left to the right of the viewport; with the default width of
            // 1022 that is 1382 - 1022 = 360.
            e.Width = Properties.Settings.Default.Graphics_GameSize.Width + 360;
            e.objectPanel.Location = new Point(Properties.Settings.Default.Graphics_GameSize.Width, e.objectPanel.Location.Y);
            e.objectPanel.Width = e.Width - Properties.Settings.Default.Graphics_GameSize.Width;
            // Places the drag-create panel 237 pixels left of the viewport's right edge, using the
            // viewport width set just above.
            e.dragCreatePanel.Location = new Point(e.gameViewport.Width - 237, e.dragCreatePanel.Location.Y);
            // The final apply goes through the game's invoker and passes true, whereas the
            // property setters call it directly with false.
            e.Game.Invoker.Invoke(() =>
            {
                e.Game.Settings.ApplyGraphicsSettings(true);
            });
        }

        /// <summary>
        /// Size of the level work area on the left side of the editor window.
        /// </summary>
        [DefaultValue(typeof(Size), "1022, 736")]
        [Category("Graphics")]
        [Description("Size of the level work area on the left. Changes take effect once the editor is reopened.")]
        public Size GameSize
        {
            get
            {
                return Properties.Settings.Default.Graphics_GameSize;
            }
            set
            {
                // The bounds are checked one at a time and the first one that fails throws before
                // anything is saved, so an out-of-range size leaves the stored value as it was.
                if (value.Width < Constants.GameMinWidth)
                {
                    throw new ArgumentException("Cannot be smaller than " + Constants.GameMinWidth + ".",
                        Language.Size_);
                }
                if (value.Height < Constants.GameMinHeight)
                {
                    throw new ArgumentException("Cannot be smaller than " + Constants.GameMinHeight + ".",
                        Language.Height);
                }
                if (value.Width > Constants.GameMaxWidth)
                {
                    throw new ArgumentException("Cannot be larger than " + Constants.GameMaxWidth + ".",
                        Language.Width);
                }
                if (value.Height > Constants.GameMaxHeight)
                {
                    throw new ArgumentException("Cannot be larger than " + Constants.GameMaxHeight + ".",
                        Language.Height);
                }

                // Only the saved setting changes; the viewport keeps its current size until
                // ApplySettings reads this value again.
                Properties.Settings.Default.Graphics_GameSize = value;
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Maps the game's two separate switches, hardware multisampling and SMAA with a preset,
        /// onto one enum choice.
        /// </summary>
        [Category("Graphics")]
        [DefaultValue(AntiAliasing.SMAAHigh)]
        [Description("SMAA is only available on systems with the HiDef device profile.")]
        public AntiAliasing AntiAliasing
        {
            get
            {
                var settings = EditorWindow.Game.Settings;
                // Multisampling wins when both switches are on. Otherwise any nonzero SMAA value
                // picks the level from the preset, and HIGH or any unlisted preset reads back as
                // SMAAHigh.
                if (settings.GraphicsMultiSampling)
                    return AntiAliasing.BasicHardware;
                if (settings.GraphicsSMAA != 0)
                    switch (settings.GraphicsSMAAPreset)
                    {
                        case Yargis.SMAA.Preset.LOW: return AntiAliasing.SMAALow;
                        case Yargis.SMAA.Preset.MEDIUM: return AntiAliasing.SMAAMedium;
                        case Yargis.SMAA.Preset.ULTRA: return AntiAliasing.SMAAUltra;
                        default: return AntiAliasing.SMAAHigh;
                    }
                return AntiAliasing.None;
            }
            set
            {
                var settings = EditorWindow.Game.Settings;
                // On a Reach profile, any value at or above SMAALow is turned into None, and that
                // downgraded value is the one saved below. The >= test counts on every SMAA member
                // having a value at or above SMAALow.
                if (DeviceProfile == Microsoft.Xna.Framework.Graphics.GraphicsProfile.Reach && value >= AntiAliasing.SMAALow)
                    value = AntiAliasing.None;
                switch (value)
                {
                    // An unknown enum value lands in the default branch and turns both switches
                    // off, but the value itself is still saved afterwards.
                    case AntiAliasing.None:
                    default:
                        settings.GraphicsSMAA = 0;
                        settings.GraphicsMultiSampling = false;

                        break;
                    case AntiAliasing.BasicHardware:
                        settings.GraphicsSMAA = 0;
                        settings.GraphicsMultiSampling = true;
                        break;
                    // Each SMAA case clears multisampling, because the getter tests multisampling
                    // first and would otherwise report BasicHardware.
                    case AntiAliasing.SMAALow:
                        settings.GraphicsSMAA = 1;
                        settings.GraphicsSMAAPreset = Yargis.SMAA.Preset.LOW;
                        settings.GraphicsMultiSampling = false;
                        break;
                    case AntiAliasing.SMAAMedium:
                        settings.GraphicsSMAA = 1;
                        settings.GraphicsSMAAPreset = Yargis.SMAA.Preset.MEDIUM;
                        settings.GraphicsMultiSampling = false;
                        break;
                    case AntiAliasing.SMAAHigh:
                        settings.GraphicsSMAA = 1;
                        settings.GraphicsSMAAPreset = Yargis.SMAA.Preset.HIGH;
                        settings.GraphicsMultiSampling = false;
                        break;
                    case AntiAliasing.SMAAUltra:
                        settings.GraphicsSMAA = 1;
                        settings.GraphicsSMAAPreset = Yargis.SMAA.Preset.ULTRA;
                        settings.GraphicsMultiSampling = false;
                        break;
                }
                Properties.Settings.Default.Graphics_AntiAliasing = value;
                Properties.Settings.Default.Save();
                settings.ApplyGraphicsSettings(false);
            }
        }

        /// <summary>
        /// Enables/disabled post processing effects.
        /// </summary>
        [Category("Graphics")]
        [Description("Enables/disabled post processing effects.")]
        [DefaultValue(false)]
        public bool PostProcessing
        {
            get
            {
                var settings = EditorWindow.Game.Settings;
                // Any positive post-process level reads as on.
                return settings.GraphicsPostProcess > 0;
            }
            set
            {
                var settings = EditorWindow.Game.Settings;
                // Turning the effects on sets the scene level to 2 and the GUI level to 3; turning
                // them off sets both to 0.
                settings.GraphicsPostProcess = value ? 2 : 0;
                settings.GraphicsPostProcessGUI = value ? 3 : 0;
                Properties.Settings.Default.Graphics_PostProcessing = value;
                Properties.Settings.Default.Save();
                settings.ApplyGraphicsSettings(false);
            }
        }

        [DefaultValue(false)]
        [Category("Graphics")]
        [Description("Enables vertical synchronization.")]
        public bool VSync
        {
            get
            {
                var settings = EditorWindow.Game.Settings;
                return settings.GraphicsVSync;
            }
            set
            {
                var settings = EditorWindow.Game.Settings;
                settings.GraphicsVSync = value;
                Properties.Settings.Default.Graphics_VSync = value;
                Properties.Settings.Default.Save();
                settings.ApplyGraphicsSettings(false);
            }
        }

        [DefaultValue(true)]
        [Description("Turns the framerate limit on or off.")]
        [Category("Graphics")]
        public bool LimitFrameRate
        {
            get
            {
                var settings = EditorWindow.Game.Settings;
                // The limit counts as on whenever a maximum exists, whatever its value.
                return settings.GraphicsMaxFrameRate.HasValue;
            }
            set
            {
                var settings = EditorWindow.Game.Settings;
                // Turning the limit on always resets it to the game's default rate and drops any
                // custom value. Turning it off stores null, and that nullable value is what gets
                // saved and later copied back by ApplySettings.
                if (value)
                    settings.GraphicsMaxFrameRate = Yargis.GameSettings.GraphicsMaxFrameRateDefault;
                else settings.GraphicsMaxFrameRate = null;
                Properties.Settings.Default.Graphics_MaxFrameRate = settings.GraphicsMaxFrameRate;
                Properties.Settings.Default.Save();
                settings.ApplyGraphicsSettings(false);
            }
        }

        /// <summary>
        /// This property has no setter, so the grid shows it read-only. The anti-aliasing setter
        /// reads it to refuse SMAA on Reach.
        /// </summary>
        [Category("Hardware")]
        [Description("The XNA device profile your graphics card is registered as.")]
        public Microsoft.Xna.Framework.Graphics.GraphicsProfile DeviceProfile
        {
            get
            {
                return EditorWindow.Game.GDM.GraphicsProfile;
            }
        }
    }
}
