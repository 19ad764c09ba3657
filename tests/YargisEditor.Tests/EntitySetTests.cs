/*
 * Round-trips an entity set and a component set through the JSON serializer and checks what comes
 * back. Each test serializes, deserializes, and calls OnDeserialize before reading the result. The
 * checks include that each component's Owner points back at the copied entity. The constructor
 * makes sure the shared test game exists before any entity is built.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using PlazSharp.Serialization;
using Xunit;
using Yargis;
using Yargis.Components;

namespace YargisEditor.Tests
{
    public class EntitySetTests
    {
        public EntitySetTests()
        {
            TestGame.Ensure();
        }

        [Fact]
        public void EntitySetComesBackFromJsonWithItsEntitiesAndComponents()
        {
            var ship = new Entity("ship", CompFactory.World(new Vector3(10, 20, 0)), CompFactory.HP(50), CompFactory.Sphere(12));
            string text = JSON.Serialize(new EntitySet(ship), true);

            EntitySet back = JSON.Deserialize<EntitySet>(text);
            back.OnDeserialize();

            // Single both reads the entity and checks that the set holds exactly one. The ID must
            // also survive, not only the name and component values.
            Entity copy = back.Entities.Single();
            Assert.Equal(ship.ID, copy.ID);
            Assert.Equal("ship", copy.Name);
            Assert.Equal(new Vector3(10, 20, 0), copy.GetComp<WorldComponent>().Location);
            Assert.Equal(50f, copy.GetComp<HPComponent>().Max);
            Assert.Equal(12f, copy.GetComp<SphereCollisionComponent>().Radius);
            Assert.Same(copy, copy.GetComp<HPComponent>().Owner);
        }

        [Fact]
        public void ComponentSetComesBackFromJsonWithTheSameComponentClasses()
        {
            var set = new ComponentSet(new ComponentList { CompFactory.Mass(7.5), CompFactory.Speed(3) });
            ComponentSet back = JSON.Deserialize<ComponentSet>(JSON.Serialize(set, false));
            back.OnDeserialize();

            Assert.Equal(new[] { typeof(MassComponent), typeof(SpeedComponent) }, back.Components.Select(c => c.GetType()));
            Assert.Equal(7.5, ((MassComponent)back.Components[0]).Value);
            // The deserialized component set carries the game version read from the global
            // settings.
            Assert.Equal(Global.Settings.GameVersion, back.GameVersion);
        }
    }
}
