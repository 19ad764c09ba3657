using Microsoft.Xna.Framework;
using Yargis;

/// <summary>
/// What a pick in the viewport hit: the entity, the index of its selection point and that point's
/// location. A pick that hit nothing has a null target and no location.
/// </summary>
public sealed class PickResult
{
    public PickResult(Entity target)
    {
        Target = target;
    }

    public PickResult(Entity target, int pointIndex, Vector3 hitLocation)
        : this(target)
    {
        PointIndex = pointIndex;
        HitLocation = hitLocation;
    }

    public Entity Target
    {
        get;
        private set;
    }

    public int PointIndex
    {
        get;
        private set;
    }

    public Vector3? HitLocation
    {
        get;
        private set;
    }
}
