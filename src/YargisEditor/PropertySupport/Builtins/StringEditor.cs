/*
 * Picks how a string property is edited from marker attributes on its property descriptor.
 * GetEditStyle and EditValue check the same set of attributes. File and type pickers open modally.
 * Multiline text goes to a multiline text editor, and the model, sprite, particle and song lists
 * go to a shared list selector whose choices are refilled before every edit. Picked sprite and
 * audio files are stored in the string itself as the file name, a colon and the file's bytes in
 * Base64. A cancelled or failed pick leaves the value unchanged.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Graphics;
using System.Drawing.Design;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms.Design;
using System.ComponentModel.Design.Serialization;
using Yargis;
using System.Drawing;
using YargisEditor.PropertySupport.Builtins;

namespace YargisEditor.PropertySupport.Builtins
{
    /// <summary>
    /// Custom string editor which searches for specified attributes on the property.
    /// </summary>
    public sealed class StringEditor : UITypeEditor 
    {
        /// <summary>
        /// Created once per editor and reused for every multiline text edit.
        /// </summary>
        private MultilineStringEditor _multilineEditor;
        /// <summary>
        /// Shared by all four list attributes; EditValue assigns its Choices just before each use,
        /// so a list shown earlier is never offered for another kind of property.
        /// </summary>
        private StringListSelectorEditor _listEditor;

        public StringEditor()
            : base()
        {
            _multilineEditor = new MultilineStringEditor();
            _listEditor = new StringListSelectorEditor();
        }

        /// <summary>
        /// Each check compares the descriptor's attributes against a new default instance of a
        /// marker attribute. Without a context there is no descriptor to inspect, so the base style
        /// is used.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context == null)
                return base.GetEditStyle(context);

            if (context.PropertyDescriptor.Attributes.Contains(new EditorSpriteCustomAttribute()) ||
                context.PropertyDescriptor.Attributes.Contains(new EditorOggAudioCustomAttribute()) ||
                context.PropertyDescriptor.Attributes.Contains(new EditorTypeSelectAttribute()))
            {
                return UITypeEditorEditStyle.Modal;
            }
            else if (context.PropertyDescriptor.Attributes.Contains(new EditorMultiLineStringAttribute()) ||
                     context.PropertyDescriptor.Attributes.Contains(new EditorModelListAttribute()) ||
                     context.PropertyDescriptor.Attributes.Contains(new EditorSpriteListAttribute()) ||
                     context.PropertyDescriptor.Attributes.Contains(new EditorParticleListAttribute()) ||
                     context.PropertyDescriptor.Attributes.Contains(new EditorSongListAttribute()))
            {
                // List attributes report the multiline editor's style rather than one of their
                // own, though EditValue hands them to the list selector.
                return _multilineEditor.GetEditStyle(context);
            }

            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Checks run in a fixed order and the first matching attribute decides, so a property
            // carrying several markers is edited by the earliest one listed here. Without a
            // provider, or with no marker, the base editor handles the value.
            if (provider != null)
            {
                if (context.PropertyDescriptor.Attributes.Contains(new EditorMultiLineStringAttribute()))
                {
                    return _multilineEditor.EditValue(context, provider, value);
                }
                if (context.PropertyDescriptor.Attributes.Contains(new EditorModelListAttribute()))
                {
                    _listEditor.Choices = Yargis.Components.ModelComponent.ModelNames; //!< Static references are always updated.

                    return _listEditor.EditValue(context, provider, value);
                }
                if(context.PropertyDescriptor.Attributes.Contains(new EditorSpriteListAttribute()))
                {
                    _listEditor.Choices = Yargis.Components.SpriteComponent.SpriteNames; //!< Static references are always updated.
                   
                    return _listEditor.EditValue(context, provider, value);
                }
                if(context.PropertyDescriptor.Attributes.Contains(new EditorParticleListAttribute()))
                {
                    _listEditor.Choices = Yargis.DPSFComponent<DPSF.IMultipleEmitterPS>.ParticleNames; //!< Static references are always updated.
                   
                    return _listEditor.EditValue(context, provider, value);
                }
                if (context.PropertyDescriptor.Attributes.Contains(new EditorSongListAttribute()))
                {
                    // Starts empty so that, with no music loaded, the selector opens with no
                    // choices instead of a previous list.
                    List<string> list = new List<string>();
                    if (Global.Game.Music != null)
                    {
                        // Offers the song dictionary's keys, copied into a list at the moment of
                        // the edit.
                        list = Global.Game.Music.Songs.Keys.ToList();
                    }
                    _listEditor.Choices = list;

                    return _listEditor.EditValue(context, provider, value);
                }
                if (context.PropertyDescriptor.Attributes.Contains(new EditorSpriteCustomAttribute()))
                {
                    // A null result from the helpers (cancelled dialog or error) keeps the old
                    // property value.
                    return EditStringToSprite(provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService) ?? value;
                }
                if (context.PropertyDescriptor.Attributes.Contains(new EditorOggAudioCustomAttribute()))
                {
                    return EditStringToAudio(provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService) ?? value;
                }
                if (context.PropertyDescriptor.Attributes.Contains(new EditorTypeSelectAttribute()))
                {
                    return EditStringToType(provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService) ?? value;
                }
            }
            return base.EditValue(context, provider, value);
        }

        /// <summary>
        /// Editor for how to convert a string into a custom sprite object.
        /// </summary>
        private string EditStringToSprite(IWindowsFormsEditorService editorService)
        {
            // The editor service argument is not consulted and the file dialog is shown directly.
            // Any exception while reading or encoding is shown in a message box, and the method
            // then returns null.
            try
            {
                OpenFileDialog open = new OpenFileDialog();
                open.Filter = "Graphics (.png)|*.png|All Files|*.*";

                DialogResult d = open.ShowDialog();
                if (d == DialogResult.OK)
                {
                    string fileName = open.FileName;
                    string safeName = open.SafeFileName;

                    Texture2D texture;
                    // The file is decoded through the game's graphics device, so the game must
                    // already have one.
                    using (FileStream fs = (new FileStream(fileName, FileMode.Open)))
                    {
                        texture = Texture2D.FromStream(Global.Game.GraphicsDevice, fs);
                    }

                    string str;
                    using (MemoryStream ms = new MemoryStream())
                    {
                        // Re-encoding at the texture's own size stores PNG data even when the
                        // picked file was in another format the texture loader reads. The texture
                        // is needed only for this step and is disposed right after.
                        texture.SaveAsPng(ms, texture.Width, texture.Height);
                        str = Convert.ToBase64String(ms.ToArray());
                    }
                    texture.Dispose();

                    // Commas in the file name become underscores and a colon separates name from
                    // data; for example, picking "my,ship.png" yields "my_ship.png:" followed by
                    // the Base64 PNG bytes.
                    return safeName.Replace(',', '_') + ":" + str;
                }


            }
            catch (Exception ex)
            {
                MessageBox.Show("[CS_SpriteConvertEditor] Error: " + ex.ToString(), "Sprite Converter Editor Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return null;
        }

        /// <summary>
        /// Editor for how to convert a string into an ogg audio object.
        /// </summary>
        private string EditStringToAudio(IWindowsFormsEditorService editorService)
        {
            try
            {
                OpenFileDialog open = new OpenFileDialog();
                open.Filter = "Ogg Vorbis (.ogg)|*.ogg|All Files|*.*";

                DialogResult d = open.ShowDialog();
                if (d == DialogResult.OK)
                {
                    string fileName = open.FileName;
                    string safeName = open.SafeFileName;


                    string str;
                    // Unlike sprites, audio bytes are copied unchanged, with no check that the
                    // file really is Ogg Vorbis.
                    using (FileStream fs = (new FileStream(fileName, FileMode.Open)))
                    {
                        using (MemoryStream ms = new MemoryStream())
                        {
                            fs.CopyTo(ms);
                            str = Convert.ToBase64String(ms.ToArray());
                        }
                    }

                    // Same layout as the sprite result: the file name with commas replaced, a
                    // colon, then the Base64 of the raw file.
                    return safeName.Replace(',', '_') + ":" + str;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("[CS_OggConvertEditor] Error: " + ex.ToString(), "Ogg Converter Editor Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return null;
        }

        /// <summary>
        /// Returns the chosen type's full name, an empty string when none is selected, or null on
        /// cancel or error.
        /// </summary>
        private string EditStringToType(IWindowsFormsEditorService editorService)
        {
            try
            {
                // Shown as an ordinary modal dialog, not through the property grid's editor
                // service.
                TypePickerDialog form = new TypePickerDialog();
                DialogResult d = form.ShowDialog();
                if (d == DialogResult.OK)
                {
                    Type type = form.GetSelectedType();
                    if (type != null)
                        return type.FullName;
                    else
                        return string.Empty;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("[CS_SelectTypeEditor] Error: " + ex.ToString(), "Select Type Editor Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return null;
        }

    }
}
