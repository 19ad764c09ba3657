namespace YargisEditor
{
    /// <summary>
    /// Limits of the level work area's size, in pixels.
    /// </summary>
    public static class Constants
    {
        public const int GameMinWidth = 800;
        public const int GameMinHeight = 640;
        public const int GameMaxWidth = 2048;
        public const int GameMaxHeight = 2048;
    }
}
