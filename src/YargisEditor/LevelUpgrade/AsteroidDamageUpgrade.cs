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
	class AsteroidDamageUpgrade : UpgradeAction
	{
		public AsteroidDamageUpgrade(Entity e)
			: base(e)
		{
			Description = "Asteroid damage fixed";
		}

		public override void Upgrade()
		{
			Entity self = Target as Entity;
			var comp = self.Components.Get<DamageComponent>();
			// Detection skips entities already at 75, so this runs only where the value differs.
			if (comp != null)
				comp.Value = 75;
			if (LevelUpgrader.GetTemplateVersion(self) < new Version(1, 8, 3, 8))
				self.TemplateVersion = "1.8.3.8";
		}

		public static void Detect(Version v, Entity e, List<UpgradeAction> ret)
		{
			if (v <= new Version(1, 8, 3, 8))
			{
				var comp = e.Components.Get<DamageComponent>();
				if (e.Name.Contains("Asteroid") && e.Category == CategoryEnum.Static &&
					e.type == (typeEnum)500 && comp != null && comp.Value != 75)
					ret.Add(new AsteroidDamageUpgrade(e));
			}
		}
	}
}
