using System;
using System.Collections.Generic;
using Yargis;
using Microsoft.Xna.Framework;
using Yargis.Components;
using Yargis.Weapons;
using System.Xml.XPath;

namespace YargisEditor.LevelUpgrade
{
	class DestroyableWallFriendlyFireUpgrade : UpgradeAction
	{
		public DestroyableWallFriendlyFireUpgrade(Entity e)
			: base(e)
		{
			Description = "DestroyableWall explicit friendly fire disabled";
		}

		public override void Upgrade()
		{
			Entity self = Target as Entity;
			HPComponent comp = self.GetComp<HPComponent>();
			comp.ForceFriendlyFireOn = true;

			if (LevelUpgrader.GetTemplateVersion(self) < new Version(1, 8, 5, 1))
				self.TemplateVersion = "1.8.5.1";
		}

		public static void Detect(Version v, Entity e, List<UpgradeAction> ret)
		{
			if (v < new Version(1, 8, 5, 1) && e.type == (typeEnum)575)
			{
				var comp = e.GetComp<HPComponent>();
				// Detect queues only entities whose HP component exists and still has the flag
				// off. Once the flag is set, the entity stops matching.
				if (comp != null && !comp.ForceFriendlyFireOn)
					ret.Add(new DestroyableWallFriendlyFireUpgrade(e));
			}
		}
	}
}
