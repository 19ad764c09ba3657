/*
 * Cuts the single collision sphere of large static asteroids by ten percent for levels older than
 * 1.8.3.8.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Yargis;
using Microsoft.Xna.Framework;
using Yargis.Components;
using Yargis.Weapons;
using System.Xml.XPath;

namespace YargisEditor.LevelUpgrade
{
	class AsteroidCollisionUpgrade : UpgradeAction
	{
		public AsteroidCollisionUpgrade(Entity e)
			: base(e)
		{
			Description = "Asteroid collision radius reduced";
		}

		public override void Upgrade()
		{
			Entity self = Target as Entity;
			var comp = self.Components.Get<SphereCollisionComponent>();
			if (comp != null)
				comp.Radius -= (int)(comp.Radius * 0.1);
			if (LevelUpgrader.GetTemplateVersion(self) < new Version(1, 8, 3, 8))
				self.TemplateVersion = "1.8.3.8";
		}

		public static void Detect(Version v, Entity e, List<UpgradeAction> ret)
		{
			// Upgrade stamps 1.8.3.8, so an upgraded asteroid is not found again and its radius is
			// cut once; the 300 minimum leaves small asteroids alone.
			if (v < new Version(1, 8, 3, 8))
			{
				var comp = e.GetComp<SphereCollisionComponent>();
				// Ast1 is excluded, and it is the entity name, not the template name, that must
				// contain Asteroid.
				if (e.Name.Contains("Asteroid") && e.TemplateName != "Ast1" && e.Category == CategoryEnum.Static &&comp != null && comp.Radius >= 300f)
					ret.Add(new AsteroidCollisionUpgrade(e));
			}
		}
	}
}
