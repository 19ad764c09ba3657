using System.Windows.Forms;

/// <summary>
/// List box showing a tooltip for the item under the mouse; the text comes from the provider, and
/// a null text shows none.
/// </summary>
public sealed class TooltipListBox : ListBox
{
    private ToolTip toolTip;
    private ObjectToStringHandler tooltipTextProvider;
    private int tooltipIndex = ListBox.NoMatches;

    public TooltipListBox()
    {
        toolTip = new ToolTip();
    }

    public void SetTooltipTextProvider(ObjectToStringHandler provider)
    {
        tooltipTextProvider = provider;
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);

        int index = IndexFromPoint(e.Location);
        if (index == tooltipIndex)
            return;
        tooltipIndex = index;

        string text = null;
        if (index != ListBox.NoMatches && index < Items.Count && tooltipTextProvider != null)
            text = tooltipTextProvider(Items[index]);
        // An empty text removes the tooltip.
        toolTip.SetToolTip(this, text ?? string.Empty);
    }

    protected override void OnMouseLeave(System.EventArgs e)
    {
        base.OnMouseLeave(e);
        tooltipIndex = ListBox.NoMatches;
        toolTip.SetToolTip(this, string.Empty);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
            toolTip.Dispose();
        base.Dispose(disposing);
    }
}
