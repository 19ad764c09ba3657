using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Yargis;
using Yargis.Components;

namespace YargisEditor.LevelUpgrade
{
	class WorldZFix : UpgradeAction
	{
		public WorldZFix(Entity e)
			: base(e)
		{
			// Means it is handled by this generic script
			Description = "Fixes the Z coordinate of world components so they cannot float.";
		}

		public override void Upgrade()
		{
			Entity e = (Target as Entity);

			WorldComponent wc = e.GetComp<WorldComponent>();
			wc.Location = new Microsoft.Xna.Framework.Vector3(wc.Location.X, wc.Location.Y, 0);

			// update the version stamp, so this won't happen again
			if (LevelUpgrader.GetTemplateVersion(e) < new Version(1, 8, 6, 1))
				e.TemplateVersion = "1.8.6.1";
		}

		public static void Detect(Version v, Entity e, List<UpgradeAction> ret)
		{
			if (v <= new Version(1, 8, 6, 1))
			{
				WorldComponent wc = e.GetComp<WorldComponent>();
				if (wc != null)
				{
					// Only a positive Z counts; a location such as (10, 5, -3) is not queued.
					if (wc.Location.Z > 0)
						ret.Add(new WorldZFix(e));
				}
			}
		}
	}
}
