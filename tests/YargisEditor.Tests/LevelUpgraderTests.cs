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
            var old = new Entity("drone", CompFactory.World(new Vector3(40, 50, 7)), new AIComponent());

            var actions = LevelUpgrader.CollectUpgradeActions(SessionWith(old));

            Assert.Equal(new[] { "AIUpgrade", "WorldZFix" }, actions.Select(a => a.GetType().Name).OrderBy(n => n));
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
    }
}
