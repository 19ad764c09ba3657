using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Yargis;
using Yargis.Components;

namespace YargisEditor.LevelUpgrade
{
	class ShipDeathUpgrade : UpgradeAction
	{
		public ShipDeathUpgrade(Entity e)
			: base(e)
		{
			// Means it is handled by this generic script
			Description = "Upgrades ship death code to remove ships that fall off the map";
		}

		public override void Upgrade()
		{
			Entity e = (Target as Entity);

			DeathComponent dc = e.GetComp<DeathComponent>();
			// Any earlier script is replaced whole rather than added to.
			dc.DeathScript = "FallingDeath() Remove()";

			// update the version stamp, so this won't happen again
			if (LevelUpgrader.GetTemplateVersion(e) < new Version(1, 8, 6, 4))
				e.TemplateVersion = "1.8.6.4";
		}

		public static void Detect(Version v, Entity e, List<UpgradeAction> ret)
		{
			if (v < new Version(1, 8, 6, 4))
			{
				DeathComponent dc = e.GetComp<DeathComponent>();
				if (dc != null)
				{
					if (e.type == EntityType.Ship)
						ret.Add(new ShipDeathUpgrade(e));
				}
			}
		}
	}
}
