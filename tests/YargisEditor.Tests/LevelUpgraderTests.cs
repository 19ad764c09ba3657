/*
 * Checks LevelUpgrader.CollectUpgradeActions, which walks a game session and returns upgrade
 * actions for entities that need them, and checks what Upgrade on each action changes. Each test
 * builds a session from hand-made entities. The last test also adds template entities to the
 * global types store and removes them in finally, so the store is left as it was even if an
 * upgrade throws.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;
using Yargis;
using Yargis.Components;
using YargisEditor.LevelUpgrade;

namespace YargisEditor.Tests
{
    public class LevelUpgraderTests
    {
        public LevelUpgraderTests()
        {
            TestGame.Ensure();
        }

        private static GameSession SessionWith(Entity entity)
        {
            var session = new GameSession();
            session.Objects.Add(entity);
            return session;
        }

        [Fact]
        public void AnOldEntityGetsTheUpgradesItNeedsAndApplyingOneChangesWhatItSays()
        {
            // The entity keeps the TemplateVersion it was constructed with, which counts as old,
            // so it collects both AIUpgrade and WorldZFix.
            var old = new Entity("drone", CompFactory.World(new Vector3(40, 50, 7)), new AIComponent());

            var actions = LevelUpgrader.CollectUpgradeActions(SessionWith(old));

            Assert.Equal(new[] { "AIUpgrade", "WorldZFix" }, actions.Select(a => a.GetType().Name).OrderBy(n => n));
            // WorldZFix sets Z to 0 and stamps TemplateVersion 1.8.6.1.
            actions.OfType<WorldZFix>().Single().Upgrade();
            Assert.Equal(new Vector3(40, 50, 0), old.GetComp<WorldComponent>().Location);
            Assert.Equal("1.8.6.1", old.TemplateVersion);
        }

        [Fact]
        public void ACurrentEntityNeedsNoUpgrade()
        {
            var current = new Entity("drone", CompFactory.World(new Vector3(40, 50, 7)), new AIComponent());
            current.TemplateVersion = "1.9.0.0";

            Assert.Empty(LevelUpgrader.CollectUpgradeActions(SessionWith(current)));
        }

        [Fact]
        public void AnUpgradedAsteroidIsNotFoundAgainSoItsRadiusIsCutOnce()
        {
            // A static entity named Asteroid with radius 1000 is found by the asteroid upgrade,
            // which cuts the radius to 900. A second collection no longer finds it, so the cut
            // happens only once.
            var asteroid = new Entity("Asteroid", new SphereCollisionComponent(1000)) { Category = CategoryEnum.Static };

            LevelUpgrader.CollectUpgradeActions(SessionWith(asteroid)).OfType<AsteroidCollisionUpgrade>().Single().Upgrade();

            Assert.Equal(900, asteroid.GetComp<SphereCollisionComponent>().Radius);
            Assert.Empty(LevelUpgrader.CollectUpgradeActions(SessionWith(asteroid)).OfType<AsteroidCollisionUpgrade>());
        }

        [Fact]
        public void UpgradesTakeIndentedScriptLinesRelativeTemplateNamesAndEntitiesWithoutAComponent()
        {
            // The indented line that sets mySphere.Radius is replaced by a removal marker, and the
            // lines around it stay as they were.
            var spark = new CollisionEffect<int> { Name = "flyingSparks", Effect = "a = 1\n  mySphere.Radius = 999\nb = 2" };
            var gunner = new Entity("Gunner", new WeaponFire { Bullet = new Entity("Spark", spark) });
            var ship = new Entity("Ship");
            ship.Objects.Add(gunner);
            // The "./" prefix is dropped from the template name, and the planet takes the sprite
            // asset of the Planet9 type.
            var planet = new Entity("Planet") { type = EntityType.Planet, TemplateName = "./Planet9" };
            // The carrier's mass is taken from its Carrier type, so 1 becomes 500. The hangar
            // inside it has no mass component and gets none, even though the Hangar type has one.
            var carrier = new Entity("Carrier", CompFactory.Mass(1)) { Category = CategoryEnum.Cap, TemplateName = "Carrier" };
            var hangar = new Entity("Hangar") { TemplateName = "Hangar" };
            carrier.Objects.Add(hangar);
            // A red team wall gets an AI walk hint component and version 1.8.5.8.
            var wall = new Entity("Wall") { TemplateName = "RedTeamWall" };
            var types = new[] { new Entity("Planet9", new SpriteComponent { AssetName = "halo" }), new Entity("Carrier", CompFactory.Mass(500)), new Entity("Hangar", CompFactory.Mass(20)) };
            Global.TypesStore.AddRange(types);
            try
            {
                var session = new GameSession();
                session.Objects.AddRange(new[] { ship, planet, carrier, wall });
                var actions = LevelUpgrader.CollectUpgradeActions(session);
                // Only these four kinds of action are run; any other actions collected for these
                // entities are left unapplied.
                foreach (UpgradeAction action in actions.Where(a => a is FlyingSparksServerUpgrade || a is PlanetGraphicsUpgrade2 || a is ShipMassUpgrade || a is TeamWallAIUpgrade))
                    action.Upgrade();
            }
            finally
            {
                foreach (Entity type in types)
                    Global.TypesStore.Remove(type);
            }

            Assert.Equal("a = 1\n--removed by update\nb = 2", spark.Effect.Code);
            Assert.Equal("Planet9", planet.TemplateName);
            Assert.Equal("halo", planet.GetComp<SpriteComponent>().AssetName);
            Assert.Equal(500, carrier.GetComp<MassComponent>().Value);
            Assert.Null(hangar.GetComp<MassComponent>());
            Assert.NotNull(wall.GetComp<AIWalkHintComponent>());
            Assert.Equal("1.8.5.8", wall.TemplateVersion);
        }
    }
}
