using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Yargis;
using Yargis.Components;

namespace YargisEditor.LevelUpgrade
{
	class ShipFireUpgrade : UpgradeAction
	{
		public ShipFireUpgrade(Entity e)
			: base(e)
		{
			// Means it is handled by this generic script
			Description = "Upgrades ship particle system to use new code that responds to the server fire HP";
		}

		public override void Upgrade()
		{
			Entity e = (Target as Entity);

			ParticleTemplate fire = e.GetComp<ParticleTemplate>("shipDamageFire!");
			if (fire != null)
				e.Components.Remove(fire);

			// This cast succeeds only if the target is a Ship.
			ShipTypes.AddShipDamageFire_HPBasedUpdate((Ship)e);

			// update the version stamp, so this won't happen again
			if (LevelUpgrader.GetTemplateVersion(e) < new Version(1, 8, 6, 0))
				e.TemplateVersion = "1.8.6.0";
		}

		public static void Detect(Version v, Entity e, List<UpgradeAction> ret)
		{
			if (v < new Version(1, 8, 6, 0))
			{
				HPComponent hp = e.GetComp<HPComponent>();
				if (hp != null)
				{
					if (e.Category == CategoryEnum.Cap)
						ret.Add(new ShipFireUpgrade(e));
				}
			}
		}
	}
}
