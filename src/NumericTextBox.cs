using System.Globalization;
using System.Windows.Forms;

/// <summary>
/// Text box for a number: keys other than digits, the decimal point and the minus sign are
/// refused, and the text is read with the invariant culture.
/// </summary>
public sealed class NumericTextBox : TextBox
{
    public NumericTextBox()
    {
        AllowEmpty = true;
    }

    /// <summary>
    /// Whether empty text is allowed, reading as 0.
    /// </summary>
    public bool AllowEmpty { get; set; }

    /// <summary>
    /// Throws FormatException for text that is not a number, and for empty text unless AllowEmpty.
    /// </summary>
    public float GetSingle()
    {
        if (AllowEmpty && string.IsNullOrWhiteSpace(Text))
            return 0f;
        return float.Parse(Text, NumberStyles.Float, CultureInfo.InvariantCulture);
    }

    protected override void OnKeyPress(KeyPressEventArgs e)
    {
        // Control characters pass, so Backspace and the clipboard shortcuts keep working.
        if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.' && e.KeyChar != '-')
            e.Handled = true;
        base.OnKeyPress(e);
    }
}
