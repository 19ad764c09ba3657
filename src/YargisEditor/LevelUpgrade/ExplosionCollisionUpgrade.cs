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
	class ExplosionCollisionUpgrade : UpgradeAction
	{
		public ExplosionCollisionUpgrade(Entity e)
			: base(e)
		{
			Description = "Fixed explosion immovable-immovable collisions";
		}

		public override void Upgrade()
		{
			Entity self = Target as Entity;

			var im = self.Components.Get<ImmovableComponent>();
			if (im != null)
				im.CollideWithImmovable = true;

			if (LevelUpgrader.GetTemplateVersion(self) < new Version(1, 8, 3, 10))
				self.TemplateVersion = "1.8.3.10";
		}

		public static void Detect(Version v, Entity e, List<UpgradeAction> ret)
		{
			// Matches any entity whose name contains Explosion and whose flag is still off; once
			// the upgrade has set the flag, the entity no longer matches.
			if (v < new Version(1, 8, 3, 10) && e.Name.Contains("Explosion"))
			{
				var im = e.Components.Get<ImmovableComponent>();
				if (im != null && !im.CollideWithImmovable)
					ret.Add(new ExplosionCollisionUpgrade(e));
			}
		}
	}
}
