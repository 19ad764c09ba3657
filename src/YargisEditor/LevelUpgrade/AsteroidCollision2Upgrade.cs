/*
 * Rebuilds the collision of older static asteroids from one sphere into three. The existing outer
 * sphere stays but stops colliding, and two smaller filtered spheres are added at fixed offsets.
 * Detect accepts only entities that have exactly one sphere, so an asteroid that was already
 * upgraded is not matched again.
 */
using System;
using System.Collections.Generic;
using Yargis;
using Microsoft.Xna.Framework;
using Yargis.Components;
using Yargis.Weapons;
using System.Xml.XPath;

namespace YargisEditor.LevelUpgrade
{
	class AsteroidCollision2Upgrade : UpgradeAction
	{
		public AsteroidCollision2Upgrade(Entity e)
			: base(e)
		{
			Description = "Improved asteroid collision detection added";
		}

		public override void Upgrade()
		{
			Entity self = Target as Entity;

			//first collision box should not interact with anything
			var outerSphere = self.Components.Get<SphereCollisionComponent>();
			if (outerSphere != null)
			{
				outerSphere.PerformCollisions = false;
				if (self.TemplateName == "Ast1")//outlier of 270 radius
					outerSphere.Radius = 270;
				outerSphere.Filter = null;
			}

			//smaller central collision sphere
			var centralSphere = new SphereCollisionComponent(206);
			centralSphere.Offset = new Vector3(-70, -50, 0);
			centralSphere.PerformCulling = false;
			// Both inner spheres get the same filter, built from Type criteria for 500 and 570
			// that are each marked as an exclusion.
			centralSphere.Filter = new EntitySelector(
				new PropertyEqualCriteria<Entity>("Type", (typeEnum)500) { Exclusion = true },
				new PropertyEqualCriteria<Entity>("Type", (typeEnum)570) { Exclusion = true }
			);

			//correction term for non-round asteroids
			var correctionSphere = new SphereCollisionComponent(205);
			correctionSphere.Offset = new Vector3(80, 34, 0);
			correctionSphere.PerformCulling = false;
			correctionSphere.Filter = new EntitySelector(
				new PropertyEqualCriteria<Entity>("Type", (typeEnum)500) { Exclusion = true },
				new PropertyEqualCriteria<Entity>("Type", (typeEnum)570) { Exclusion = true }
			);

			// Ast1 keeps the radii 206 and 205; every other template gets 196 and 195.
			if (self.TemplateName != "Ast1")
			{
				centralSphere.Radius -= 10;
				correctionSphere.Radius -= 10;
			}

			self.Components.Add(centralSphere);
			self.Components.Add(correctionSphere);
			// SetOwner and OnInstance run over the whole list after both adds, so the new spheres
			// are set up the same way as the components that were already there.
			self.Components.SetOwner(self);
			self.Components.OnInstance();

			if (LevelUpgrader.GetTemplateVersion(self) < new Version(1, 8, 4, 8))
				self.TemplateVersion = "1.8.4.11";
		}

		public static void Detect(Version v, Entity e, List<UpgradeAction> ret)
		{
			if (v <= new Version(1, 8, 4, 7))
			{
				int count = 0;
				// Spheres are counted by type instead of fetching the first one. The count != 1
				// test also skips entities that have no sphere at all.
				for(int i=0;i<e.Components.Count; i++)
				{
					if (e.Components[i] is SphereCollisionComponent)
						count++;
				}
				if (count != 1)//if 3 already, skip upgrade
					return;

				var comp = e.GetComp<SphereCollisionComponent>();
				// Only static Ast1 and Ast2 entities with an outer radius of at least 200 qualify.
				if ((e.TemplateName == "Ast2" || e.TemplateName == "Ast1") && e.Category == CategoryEnum.Static &&
					comp != null && comp.Radius >= 200)											// second criteria is just to be safe...
					ret.Add(new AsteroidCollision2Upgrade(e));
			}
		}
	}
}
