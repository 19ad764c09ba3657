/*
 * Builds a fixed three-team arena level in a game session. It clears the session, sets rules and
 * an 8000 by 6000 border, then places a centerpiece, random scattered props and four outer walls,
 * attaches Lua hooks and three objectives, and calls BuildTeamArea for three quadrants.
 * BuildTeamArea adds a maze, an inner wall box with an opening, a gate for teams other than 1, a
 * colored zone with a collision filter and effect, and a few AI enemies. Entities are created from
 * prototypes in SessionObjectTypesStore, and each custom-built one is initialized before it is
 * added to session.Objects.
 */
using System;
using System.Collections.Generic;
using Yargis;
using Microsoft.Xna.Framework;
using XEL;
using System.Windows.Forms;
using Yargis.Components;
using System.Linq;

internal sealed class LevelBuilder
{
    public LevelBuilder()
    {
    }
    internal static void PopulateLevel(GameSession session, int levelIndex)
    {
        // Existing objects are destroyed first so the build starts from an empty session.
        session.Objects.DestroyAll();
        session.Level = new Level();
        session.Level.Rules.RoundsPerGame = 1;
        session.Level.MaximumNumberOfTeams = new long?(1L);
        session.Level.Borders = new Borders(8000, 6000);
        session.Level.zoomFocusPlayerShips = true;
        session.Level.zoomMin = 1000;
        session.Level.zoomOverride = null;
        Objective firstObjective, secondObjective, scoringObjective;
        DefaultEntity centerpiece = (DefaultEntity)session.SessionObjectTypesStore[ObfuscatedStrings.DecodeString(960017490)].CreateInstance();
        centerpiece.World.Location = new Vector3(0f, 0f, -500f);
        session.Objects.Add(centerpiece);
        Entity scattered;
        Borders areaBorders;
        int scatterCount = (XEL.Rand.Int(3) + 2);
        // Scatter candidates are the store prototypes accepted by IsScatterPrototype. Each prop is
        // a random pick placed anywhere inside the borders at depth -500, scaled between 0.5 and
        // 1.5 and rotated about Z by up to pi.
        System.Collections.Generic.List<Entity> prototypes = session.SessionObjectTypesStore.Where(IsScatterPrototype).ToList<Entity>();
        int i;
        for (i = 0; i < scatterCount; i++)
        {
            scattered = prototypes.Random<Entity>().CreateInstance();
            scattered.GetComp<WorldComponent>().World = Info3D.FromLocation(new Vector3(XEL.Rand.Float((float)session.Level.Borders.Left, (float)session.Level.Borders.Right), XEL.Rand.Float((float)session.Level.Borders.Bottom, (float)session.Level.Borders.Top), -500f)) + Info3D.FromScale(XEL.Rand.Float(0.5f, 1.5f)) + Info3D.FromRotation(0f, 0f, XEL.Rand.Float(0f, 3.14159274f));
            session.Objects.Add(scattered);
        }
        // The outer walls sit at ±3000 on Y and ±4000 on X, half of the 8000 by 6000 border. In
        // each call the first two vectors span the wall along one axis and the third moves it to
        // its edge.
        session.Objects.Add(Test.CreateWall(session.SessionObjectTypesStore, Vector3.Left * 4000f, Vector3.Right * 4000f, Vector3.Down * 3000f, 20f, 250f));
        session.Objects.Add(Test.CreateWall(session.SessionObjectTypesStore, Vector3.Left * 4000f, Vector3.Right * 4000f, Vector3.Up * 3000f, 20f, 250f));
        session.Objects.Add(Test.CreateWall(session.SessionObjectTypesStore, Vector3.Up * 3000f, Vector3.Down * 3000f, Vector3.Left * 4000f, 20f, 250f));
        session.Objects.Add(Test.CreateWall(session.SessionObjectTypesStore, Vector3.Up * 3000f, Vector3.Down * 3000f, Vector3.Right * 4000f, 20f, 250f));
        session.Level.OnDeath = new LuaRunner(ObfuscatedStrings.DecodeString(960017442));
        session.Level.OnKill = new LuaRunner(ObfuscatedStrings.DecodeString(960018340));
        session.Level.OnUpdate = new LuaRunner(ObfuscatedStrings.DecodeString(960018177));
        // Objectives are added in this order: two non-scoring column objectives, then one scoring
        // objective with a MaxValue of 1.
        firstObjective = new Objective();
        firstObjective.Name = ObfuscatedStrings.DecodeString(960017984);
        firstObjective.ColumnName = ObfuscatedStrings.DecodeString(960017984);
        firstObjective.ColumnDisplayMode = 0;
        firstObjective.IsScoring = false;
        firstObjective.CurrentValue = 0;
        session.Level.Objectives.Add(firstObjective);
        secondObjective = new Objective();
        secondObjective.Name = ObfuscatedStrings.DecodeString(960018004);
        secondObjective.ColumnName = ObfuscatedStrings.DecodeString(960018004);
        secondObjective.ColumnDisplayMode = 0;
        secondObjective.IsScoring = false;
        secondObjective.CurrentValue = 0;
        session.Level.Objectives.Add(secondObjective);
        scoringObjective = new Objective();
        scoringObjective.Name = ObfuscatedStrings.DecodeString(960018009);
        scoringObjective.ObjectiveDisplayName = ObfuscatedStrings.DecodeString(960017974);
        scoringObjective.IsScoring = true;
        scoringObjective.MaxValue = 1;
        scoringObjective.CurrentValue = 0;
        session.Level.Objectives.Add(scoringObjective);
        // Each team area is a copy of the border, halved and then shrunk by 375 per axis: width
        // 8000/2 - 375 = 3625 and height 6000/2 - 375 = 2625.
        areaBorders = new Borders(session.Level.Borders);
        areaBorders.Width /= 2;
        areaBorders.Width -= 375;
        areaBorders.Height /= 2;
        areaBorders.Height -= 375;
        // Area centers are offset by half the area plus 175, about 1987 on X and 1487 on Y. The
        // calls below use the (-,-), (+,+) and (+,-) quadrants, leaving (-,+) without a team area.
        float offsetX = (float)(areaBorders.Width / 2 + 175);
        float offsetY = (float)(areaBorders.Height / 2 + 175);
        BuildTeamArea(session, areaBorders, -offsetX, -offsetY, 1);
        BuildTeamArea(session, areaBorders, offsetX, offsetY, 2);
        BuildTeamArea(session, areaBorders, offsetX, -offsetY, 3);
    }
    /// <summary>
    /// Lays out one team's area around (x, y). The maze is generated over the full area with 375 as
    /// its size argument. The area is then reduced by 250 in width and 375 in height for the inner
    /// wall box.
    /// </summary>
    private static void BuildTeamArea(GameSession session, Borders area, float x, float y, int team)
    {
        Entity entity;
        Vector3 center = new Vector3(x, y, 0f);
        session.Objects.AddRange(MazeTestWorld.new_setupMazeMode(session.SessionObjectTypesStore[ObfuscatedStrings.DecodeString(960017942)], area, 375, new Vector2(x, y)));
        area.Width -= 250;
        area.Height -= 375;
        session.Objects.Add(Test.CreateWall(session.SessionObjectTypesStore, Vector3.Left * (float)area.Width / 2f, Vector3.Right * (float)area.Width / 2f, center + Vector3.Down * (float)area.Height / 2f, 20f, 250f));
        // The top wall starts 375 short of the left edge, leaving an opening at its left end.
        session.Objects.Add(Test.CreateWall(session.SessionObjectTypesStore, Vector3.Left * (float)(area.Width / 2 - 375), Vector3.Right * (float)area.Width / 2f, center + Vector3.Up * (float)area.Height / 2f, 20f, 250f));
        session.Objects.Add(Test.CreateWall(session.SessionObjectTypesStore, Vector3.Up * (float)area.Height / 2f, Vector3.Down * (float)area.Height / 2f, center + Vector3.Left * (float)area.Width / 2f, 20f, 250f));
        session.Objects.Add(Test.CreateWall(session.SessionObjectTypesStore, Vector3.Up * (float)area.Height / 2f, Vector3.Down * (float)area.Height / 2f, center + Vector3.Right * (float)area.Width / 2f, 20f, 250f));
        // For teams 2 and 3 that opening is closed by a gate named with the team number. The gate
        // is blue for team 2 and red otherwise, gets a HUD title and explodes when it dies. Team
        // 1's opening stays open.
        if (team != 1)
        {
            entity = Test.CreateWall(session.SessionObjectTypesStore, Vector3.Left * (float)(area.Width / 2), Vector3.Left * (float)(area.Width / 2 - 375), center + Vector3.Up * (float)area.Height / 2f, 20f, 250f);
            entity.Name = ObfuscatedStrings.DecodeString(960017949) + team;
            entity.GetComp<Primitive3D>(ObfuscatedStrings.DecodeString(960018924)).Color = ((team == 2) ? Color.Blue : Color.Red);
            entity.Components.Add(new HUDComponent
            {
                HUDTitle = ObfuscatedStrings.DecodeString(960018928) + team + ObfuscatedStrings.DecodeString(960018884)
            });
            entity.Components.Add(new DeathComponent
            {
                OnDie = DeathAction.Explode
            });
            entity.Components.Initialize(entity);
            session.Objects.Add(entity);
        }
        // The zone is placed in the lower-right corner, 200 in from the inner walls, with a
        // 260-square collision box matching the particle box size set below.
        entity = session.SessionObjectTypesStore[ObfuscatedStrings.DecodeString(960018901)].CreateInstance();
        entity.GetComp<WorldComponent>().Location = center + Vector3.Right * (float)(area.Width / 2 - 200) + Vector3.Down * (float)(area.Height / 2 - 200);
        RectangleCollisionComponent collision = entity.GetComp<RectangleCollisionComponent>();
        collision.Height = (collision.Width = 260f);
        collision.Filter = new EntitySelector(new ICriteria<Entity>[]
        {
            new PropertyEqualCriteria<Entity>(ObfuscatedStrings.DecodeString(960018904), 1),
            new PropertyEqualCriteria<Entity>(ObfuscatedStrings.DecodeString(960018863), (typeEnum)300)
        });
        Yargis.ParticleTemplate particles = entity.GetComp<Yargis.ParticleTemplate>();
        (particles.Options as DPSF.ParticleSystems.ZonePSOptions).BoxSize = new Vector3(260f, 260f, 0f);
        (particles.Options as DPSF.ParticleSystems.ZonePSOptions).Color1 = ((team == 2) ? Color.Red : ((team == 1) ? Color.Blue : Color.White));
        (particles.Options as DPSF.ParticleSystems.ZonePSOptions).Color2 = ((team == 2) ? Color.Red : ((team == 1) ? Color.Blue : Color.White));
        // The running effect is destroyed before OnInstance runs again with the edited options.
        entity.GetComp<ParticleEffect>().Destroy();
        particles.OnInstance();
        string effect;
        // Team 3 uses a fixed effect string. Other teams insert team + 1 twice, so team 1 gets 2
        // and team 2 gets 3.
        if (team == 3)
        {
            effect = ObfuscatedStrings.DecodeString(960018866);
        }
        else
        {
            effect = string.Concat(new object[]
            {
                ObfuscatedStrings.DecodeString(960018682),
                team + 1,
                ObfuscatedStrings.DecodeString(960018464),
                team + 1,
                ObfuscatedStrings.DecodeString(960019351)
            });
        }
        entity.GetComp<CollisionEffect<float>>().Effect = effect;
        entity.Components.Initialize(entity);
        session.Objects.Add(entity);
        // Spawns Rand.Int(2) + 2 enemies, all on team 2 whatever the area's team, each with an AI
        // component. Each axis offset is (roll - 5) * 375 + 100, so a roll of 5 gives 100 and a
        // roll of 0 gives -1775.
        for (int i = XEL.Rand.Int(2) + 2; i > 0; i--)
        {
            entity = session.SessionObjectTypesStore[ObfuscatedStrings.DecodeString(960019278)].CreateInstance();
            entity.Team = 2L;
            float offsetX = (float)(XEL.Rand.Int(9) - 5) * 375f + 100f;
            float offsetY = (float)(XEL.Rand.Int(9) - 5) * 375f + 100f;
            entity.GetComp<WorldComponent>().Location = new Vector3(x + offsetX, y + offsetY, 0f);
            entity.Components.Add(CompFactory.AI());
            entity.Components.Initialize(entity);
            session.Objects.Add(entity);
        }
    }
    /// <summary>
    /// Used as the Where predicate that picks scatter-prop prototypes in PopulateLevel.
    /// </summary>
    private static bool IsScatterPrototype(Entity entity)
    {
        return entity.Name.StartsWith(ObfuscatedStrings.DecodeString(960019283)) && (int)entity.type == 734;
    }
}
