using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Yargis;
using Yargis.Components;

namespace YargisEditor.LevelUpgrade
{
	class RepulsionUpgrade : UpgradeAction
	{
		public RepulsionUpgrade(Entity e)
			: base(e)
		{
			// Means it is handled by this generic script
			Description = "Replaces the repulsion vector with the new repulsor object to support tractors";
		}

		public override void Upgrade()
		{
			Entity e = (Target as Entity);

			ForceComponent fc = e.Components.Get<ForceComponent>();
			if (fc != null)
				e.Components.Remove(fc);

			e.Components.Add(new RepulserComponent());

			// update the version stamp, so this won't happen again
			if (LevelUpgrader.GetTemplateVersion(e) < new Version(1, 8, 3, 7))
				e.TemplateVersion = "1.8.3.7";
		}

		public static void Detect(Version v, Entity e, List<UpgradeAction> ret)
		{
			if (v < new Version(1, 8, 3, 7))
			{
				if (e.type == EntityType.Ship || e.type == EntityType.Capsule)
				{
					// Once the RepulserComponent has been added, this check fails, so the entity
					// is not queued a second time.
					if (e.Components.Get<RepulserComponent>() == null)
						ret.Add(new RepulsionUpgrade(e));
				}
			}
		}
	}
}
