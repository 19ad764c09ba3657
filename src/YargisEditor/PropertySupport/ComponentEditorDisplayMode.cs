/*
 * Component editor display modes, where the hidden Default and FriendlyOnly both equal zero.
 */
using System.ComponentModel;
using Yargis;
using System.Windows.Forms;
using System.Drawing.Design;
using Yargis.Components;

namespace YargisEditor.PropertySupport
{
    public enum ComponentEditorDisplayMode
    {
        [Browsable(false)]
        Default,
        /// <summary>
        /// The explicit zero makes TypeOnly one and TypeAfterFriendly two.
        /// </summary>
        FriendlyOnly = 0,
        TypeOnly,
        TypeAfterFriendly
    }
}
