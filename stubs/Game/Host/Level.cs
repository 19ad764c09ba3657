// Stand-in for the game library (Yargis.Level and its parts): the real level data (entities, types, borders, objectives, preview); a stand-in, not the real library.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Newtonsoft.Json;
using PlazSharp.Serialization;

namespace Yargis
{
    /// <summary>A level: its entities and entity types, its area, rules, objectives, preview and Lua hooks.</summary>
    public class Level : IGameSerializable
    {
        public Level()
        {
            Objects = new EntityList();
            Types = new EntityList();
            Borders = new Borders();
            Rules = new GameRules();
            Preview = new LevelPreviewData();
            Objectives = new ObjectiveList();
            OnDeath = new LuaRunner(string.Empty);
            OnKill = new LuaRunner(string.Empty);
            OnUpdate = new LuaRunner(string.Empty);
        }

        /// <summary>An independent deep copy of <paramref name="level"/> (entities keep their IDs).</summary>
        public Level(Level level)
            : this()
        {
            level.OnSerialize();
            JsonConvert.PopulateObject(JSON.Serialize(level, false), this, JSON.Settings);
            OnDeserialize();
        }

        /// <summary>The entities placed in the level.</summary>
        [JsonProperty]
        public EntityList Objects { get; private set; }

        /// <summary>The entity types defined by the level.</summary>
        [JsonProperty]
        public EntityList Types { get; private set; }

        public Borders Borders { get; set; }

        [JsonProperty]
        public GameRules Rules { get; private set; }

        [JsonProperty]
        public LevelPreviewData Preview { get; private set; }

        [Editor("YargisEditor.PropertySupport.IDs.IDListEditor`1[[System.Collections.Generic.List`1[[Yargis.Objective, Stubs]], mscorlib]], YargisEditor", typeof(UITypeEditor))]
        [IDEditorListIgnore]
        public ObjectiveList Objectives { get; set; }

        /// <summary>Lua run when an entity dies.</summary>
        public LuaRunner OnDeath { get; set; }

        /// <summary>Lua run when an entity is killed by another.</summary>
        public LuaRunner OnKill { get; set; }

        /// <summary>Lua run on every update of the game.</summary>
        public LuaRunner OnUpdate { get; set; }

        /// <summary>Whether the game's camera zooms to keep the players' ships in view.</summary>
        public bool zoomFocusPlayerShips { get; set; }

        /// <summary>The lowest camera height the game zooms to.</summary>
        public int zoomMin { get; set; }

        /// <summary>A fixed camera height, or null to fit the level.</summary>
        public int? zoomOverride { get; set; }

        /// <summary>The most teams the level can be played with, or null for no limit.</summary>
        public long? MaximumNumberOfTeams { get; set; }

        /// <summary>
        /// Where the camera starts: above the centre of the borders, at the fixed height if there is one,
        /// else high enough to see the whole level (and not below the lowest zoom).
        /// </summary>
        [JsonIgnore]
        [Browsable(false)]
        public Vector3 zoomStartLocation
        {
            get
            {
                Borders b = Borders ?? new Borders();
                float height;
                if (zoomOverride.HasValue)
                {
                    height = zoomOverride.Value;
                }
                else
                {
                    // The camera's vertical field of view is 45 degrees: half the extent over tan(22.5 degrees).
                    float extent = Math.Max(b.Width, b.Height) / 2f;
                    height = Math.Max(zoomMin, (float)(extent / Math.Tan(Math.PI / 8.0)));
                }
                return new Vector3((b.left + b.right) / 2f, (b.bottom + b.top) / 2f, Math.Max(height, 1f));
            }
        }

        public void OnSerialize()
        {
            Objects?.OnSerialize();
            Types?.OnSerialize();
        }

        /// <summary>Restores what a file may leave out, then lets the entities finish loading.</summary>
        public void OnDeserialize()
        {
            if (Objects == null) Objects = new EntityList();
            if (Types == null) Types = new EntityList();
            if (Borders == null) Borders = new Borders();
            if (Rules == null) Rules = new GameRules();
            if (Preview == null) Preview = new LevelPreviewData();
            if (Objectives == null) Objectives = new ObjectiveList();
            Objects.OnDeserialize();
            Types.OnDeserialize();
        }
    }

    /// <summary>The level's thumbnail and description, shown when a level is picked.</summary>
    public class LevelPreviewData
    {
        [JsonProperty("PreviewImage")]
        private byte[] previewPng;
        private Texture2D previewTexture;

        public LevelPreviewData()
        {
            Version = 1;
            Description = string.Empty;
            AutoGenerateLevelPreview = true;
            AutoIncrementVersion = true;
        }

        public int Version { get; set; }

        public string Description { get; set; }

        /// <summary>Whether a new thumbnail is rendered each time the level is saved.</summary>
        public bool AutoGenerateLevelPreview { get; set; }

        /// <summary>Whether the version goes up by one each time the level is saved.</summary>
        public bool AutoIncrementVersion { get; set; }

        public DateTime LastModified { get; set; }

        /// <summary>The thumbnail (made from the saved PNG image), or null when there is none.</summary>
        [JsonIgnore]
        public Texture2D LevelPreview
        {
            get
            {
                if (previewTexture == null && previewPng != null)
                {
                    using (MemoryStream stream = new MemoryStream(previewPng))
                    {
                        previewTexture = Texture2D.FromStream(Global.Game?.GraphicsDevice, stream);
                    }
                }
                return previewTexture;
            }
        }

        /// <summary>Keeps the image of <paramref name="preview"/> as PNG; null removes the thumbnail.</summary>
        public void SetLevelPreview(Texture2D preview)
        {
            previewTexture = null;
            if (preview == null)
            {
                previewPng = null;
                return;
            }
            using (MemoryStream stream = new MemoryStream())
            {
                preview.SaveAsPng(stream, preview.Width, preview.Height);
                previewPng = stream.ToArray();
            }
        }
    }

    /// <summary>
    /// The area of a level. Y grows upwards: top is the largest Y and bottom the smallest; left is the smallest X.
    /// </summary>
    public class Borders
    {
        public int left;
        public int top;
        public int right;
        public int bottom;

        public Borders()
        {
        }

        public Borders(Borders other)
        {
            left = other.left;
            top = other.top;
            right = other.right;
            bottom = other.bottom;
        }

        /// <summary>An area of the given size centred on the origin.</summary>
        public Borders(int width, int height)
        {
            left = -width / 2;
            right = left + width;
            bottom = -height / 2;
            top = bottom + height;
        }

        [JsonIgnore]
        public int Left
        {
            get { return left; }
        }

        [JsonIgnore]
        public int Top
        {
            get { return top; }
        }

        [JsonIgnore]
        public int Right
        {
            get { return right; }
        }

        [JsonIgnore]
        public int Bottom
        {
            get { return bottom; }
        }

        /// <summary>Right minus left; setting it keeps the centre where it is.</summary>
        [JsonIgnore]
        public int Width
        {
            get { return right - left; }
            set
            {
                left += (Width - value) / 2;
                right = left + value;
            }
        }

        /// <summary>Top minus bottom; setting it keeps the centre where it is.</summary>
        [JsonIgnore]
        public int Height
        {
            get { return top - bottom; }
            set
            {
                bottom += (Height - value) / 2;
                top = bottom + value;
            }
        }
    }

    /// <summary>A goal of the level, counted per player and shown in the score table.</summary>
    public class Objective
    {
        public Objective()
        {
            Name = string.Empty;
        }

        public string Name { get; set; }

        /// <summary>The name shown to players.</summary>
        public string ObjectiveDisplayName { get; set; }

        /// <summary>The heading of the objective's column in the score table.</summary>
        public string ColumnName { get; set; }

        /// <summary>How the column shows the value.</summary>
        public int ColumnDisplayMode { get; set; }

        /// <summary>Whether reaching the objective scores for the player.</summary>
        public bool IsScoring { get; set; }

        public int CurrentValue { get; set; }

        public int MaxValue { get; set; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Name) ? "Objective" : Name;
        }
    }

    /// <summary>The objectives of a level.</summary>
    public class ObjectiveList : List<Objective>
    {
    }
}
