/*
 * Three animation debug modes; OnSelect is zero, so it is the default.
 */
namespace YargisEditor.GameSupport
{
    public enum AnimationDebugMode
    {
        OnSelect,

        Never,

        Always
    }

}
