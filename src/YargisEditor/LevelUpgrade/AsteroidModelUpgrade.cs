/*
 * Moves the stock asteroid model down in proportion to its vertical scale, for static asteroids
 * whose model offset is still zero.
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
	class AsteroidModelUpgrade : UpgradeAction
	{
		public AsteroidModelUpgrade(Entity e)
			: base(e)
		{
			Description = "Asteroid model positioning fixed";
		}

		public override void Upgrade()
		{
			Entity self = Target as Entity;
			var comp = self.Components.Get<ModelComponent>();
			if (comp != null)
				comp.Adjust.Location = new Vector3(0, -312.5f * comp.Adjust.Scale.Y, 0);
			if (LevelUpgrader.GetTemplateVersion(self) < new Version(1, 8, 3, 8))
				self.TemplateVersion = "1.8.3.8";
		}

		public static void Detect(Version v, Entity e, List<UpgradeAction> ret)
		{
			if (v <= new Version(1, 8, 3, 8))
			{
				var comp = e.GetComp<ModelComponent>();
				// The Location.Y == 0 test keeps the upgrade from repeating, since afterwards Y is
				// nonzero unless the scale is zero.
				if (e.Name.Contains("Asteroid") && e.Category == CategoryEnum.Static && comp != null && comp.AssetName == "Resources\\Models\\Doodaddery\\asteroid" && comp.Adjust.Location.Y == 0)
					ret.Add(new AsteroidModelUpgrade(e));
			}
		}
	}
}
