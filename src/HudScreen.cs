/*
 * Builds an editor screen that always flags its style as an editor view, flags HUD display only
 * when the view setting is on, and ends with a chat box, with the combat extras optional.
 */
using Yargis.GUI;
using XEL.GUI;

internal sealed class HudScreen : Screen
{
    public HudScreen()
        : this(includeCombatControls: false)
    {
    }

    public HudScreen(bool includeCombatControls)
    {
        if (YargisEditor.Properties.Settings.Default.View_ShowHUD)
        {
            base.Style.Set("ShowHUD", value: true);
        }

        base.Style.Set("EditorView", value: true);
        // The mini-map, timer panel and objectives list appear only when combat controls are
        // requested, and the parameterless constructor leaves them out.
        if (includeCombatControls)
        {
            MiniMap miniMap = new MiniMap
            {
                Name = "miniMap",
                Style = new Style
                {
                    Location = new Scalar2(new Scalar(1f, -200f), new Scalar(1f, -140f)),
                    Size = new Scalar2(190, 130),
                    BackColor = XEL.HSL.Gray25.Lighten(-0.15f),
                    Border = new Border(2, XEL.HSL.Gray25)
                }
            };
            Add(miniMap);
            Add(Yargis.GUI.Screens.CombatScreen.CreateTimerPanel());
            Add(Yargis.GUI.Screens.CombatScreen.CreateObjectivesList());
        }
        Add(Chat.CreateChatBox(10, 0, new Scalar(1f / 3f, 0f), new Scalar(1f, 0f), true));
    }
}
