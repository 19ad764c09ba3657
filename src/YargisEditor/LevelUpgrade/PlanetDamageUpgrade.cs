using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Yargis;
using Yargis.Components;

namespace YargisEditor.LevelUpgrade
{
	class PlanetDamageUpgrade : UpgradeAction
	{
		public PlanetDamageUpgrade(Entity e)
			: base(e)
		{
			// Means it is handled by this generic script
			Description = "Uses the new planet damage";
		}

		public override void Upgrade()
		{
			Entity e = (Target as Entity);

			// Every float collision effect is removed before the new damage is added, so the old
			// and new damage never stack.
			e.Components.RemoveAll(m=>m is CollisionEffect<float>);

			// The fixed damage value is 100.
			e.Components.Add(CompFactory.CollisionDamage(100f, true, true, null, null));

			// update the version stamp, so this won't happen again
			if (LevelUpgrader.GetTemplateVersion(e) < new Version(1, 8, 4, 0))
				e.TemplateVersion = "1.8.4.0";
		}

		public static void Detect(Version v, Entity e, List<UpgradeAction> ret)
		{
			if (v < new Version(1, 8, 4, 0))
			{
				if (e.type == EntityType.Planet)
				{
					CollisionEffect<float> ce = e.Components.Get<CollisionEffect<float>>();
					if(ce != null)
						ret.Add(new PlanetDamageUpgrade(e));
				}
			}
		}
	}
}
