using Yargis.Auxiliary;

/// <summary>
/// Holds option values for the editor.
/// </summary>
public sealed class EditorOptions
{
    #region Fields
    public int mode;

    /// <summary>
    /// Defaults are 2000 for both sizes and a tab width of 3.
    /// </summary>
    public int bufferSize = 2000;

    public int chunkSize = 2000;

    public int tabWidth = 3;
    #endregion
}
