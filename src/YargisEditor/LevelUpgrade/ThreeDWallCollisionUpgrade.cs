using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Yargis;
using Yargis.Components;

namespace YargisEditor.LevelUpgrade
{
	class ThreeDWallCollisionUpgrade : UpgradeAction
	{
		public ThreeDWallCollisionUpgrade(Entity e)
			: base(e)
		{
			// Means it is handled by this generic script
			Description = "Changes well and wall collision";
		}

		public override void Upgrade()
		{
			Entity e = (Target as Entity);

			BuiltInPrimitiveCollisionComponent col = e.GetComp<BuiltInPrimitiveCollisionComponent>();
			// The collision depth is set to 540 on the Z scale.
			col.Adjust.scale.Z = 540;

			// update the version stamp, so this won't happen again
			if (LevelUpgrader.GetTemplateVersion(e) <= new Version(1, 8, 6, 3))
				e.TemplateVersion = "1.8.6.3";
		}

		public static void Detect(Version v, Entity e, List<UpgradeAction> ret)
		{
			if (v <= new Version(1, 8, 6, 3))
			{
				if (e.type == EntityType.Wall && e.TemplateName.EndsWith("EndThinBlock"))
				{
					BuiltInPrimitiveCollisionComponent col = e.GetComp<BuiltInPrimitiveCollisionComponent>();
					if (col != null)
					{
						// check for early modified
						if (col.Adjust.Scale.Z < 540)
							ret.Add(new ThreeDWallCollisionUpgrade(e));
					}
				}
			}
		}
	}
}
