// Stand-in for the game library (Yargis data types on levels, entities and components): plain saved data; a stand-in, not the real library.
using Newtonsoft.Json;

namespace Yargis
{
    /// <summary>A value of type T that changes over time (playing it is the engine's part).</summary>
    public class Animation<T>
    {
    }

    /// <summary>A frame of an animation.</summary>
    public class AnimationFrame
    {
    }

    /// <summary>How a model is drawn. Two settings are equal when their three states are.</summary>
    public class RenderSettings
    {
        /// <summary>The defaults of a model: opaque, full depth, back faces culled.</summary>
        public RenderSettings()
        {
            Blend = BlendStateEnum.Opaque;
            Depth = DepthStencilEnum.EnableDepth;
            Raster = RasterizerStateEnum.CullCounterClockwise;
        }

        public BlendStateEnum Blend { get; set; }

        public DepthStencilEnum Depth { get; set; }

        public RasterizerStateEnum Raster { get; set; }

        public static bool operator ==(RenderSettings a, RenderSettings b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return false;
            }
            return a.Blend == b.Blend && a.Depth == b.Depth && a.Raster == b.Raster;
        }

        public static bool operator !=(RenderSettings a, RenderSettings b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == (obj as RenderSettings);
        }

        public override int GetHashCode()
        {
            return ((int)Blend * 31 + (int)Depth) * 31 + (int)Raster;
        }
    }

    /// <summary>What a player gets.</summary>
    public class Reward
    {
        public int xp { get; set; }

        public decimal money { get; set; }
    }

    /// <summary>What a player needs before something is unlocked.</summary>
    public class UnlockReqs
    {
        public int SinglePlayer { get; set; }

        public int PlayerLevel { get; set; }

        public string Achievements { get; set; }
    }

    /// <summary>The rules of a level's game.</summary>
    public class GameRules
    {
        public GameRules()
        {
            RoundsPerGame = 1;
            DamageRatio = 1f;
            MassRatio = 1f;
            ScaleFactor = 1f;
        }

        public int RoundsPerGame { get; set; }

        public int? ScorePerRound { get; set; }

        public bool AbsoluteRounds { get; set; }

        public bool ResetAfterRound { get; set; }

        public bool RoundTimeLimit { get; set; }

        public System.TimeSpan? TimeLimit { get; set; }

        public bool FriendlyFire { get; set; }

        public float DamageRatio { get; set; }

        public float MassRatio { get; set; }

        public float ScaleFactor { get; set; }

        public bool ForbidScaling { get; set; }
    }

    /// <summary>Data the editor can save to a file (with the file dialog's filter and default extension).</summary>
    public class EditorExport
    {
        public byte[] Data { get; set; }

        public string Filter { get; set; }

        public string DefaultExt { get; set; }

        [JsonIgnore]
        public bool HasData
        {
            get { return Data != null && Data.Length > 0; }
        }
    }
}
