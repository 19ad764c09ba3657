using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Yargis;
using Yargis.Components;

namespace YargisEditor.LevelUpgrade
{
	class ThreeDWallUpgrade : UpgradeAction
	{
		public ThreeDWallUpgrade(Entity e)
			: base(e)
		{
			// Means it is handled by this generic script
			Description = "Changes well and wall collision";
		}

		public override void Upgrade()
		{
			Entity e = (Target as Entity);

			BuiltInPrimitiveCollisionComponent col = e.GetComp<BuiltInPrimitiveCollisionComponent>();
			col.Adjust.scale.Z = 200;

			ModelComponent m = e.GetComp<ModelComponent>();
			// This is an exact float match, so any other X scale, such as 7.4, is left unchanged.
			if (m.Adjust.scale.X == 7.5f)
				m.Adjust.scale.X = 7.0f;

			// update the version stamp, so this won't happen again
			if (LevelUpgrader.GetTemplateVersion(e) <= new Version(1, 8, 5, 8))
				e.TemplateVersion = "1.8.5.8";
		}

		public static void Detect(Version v, Entity e, List<UpgradeAction> ret)
		{
			if (v <= new Version(1, 8, 5, 8))
			{
				if (e.type == EntityType.Wall && e.TemplateName.EndsWith("EndThinBlock"))
				{
					BuiltInPrimitiveCollisionComponent col = e.GetComp<BuiltInPrimitiveCollisionComponent>();
					if (col != null)
					{
						// check for early modified
						if (col.Adjust.Scale.Z > 200)
							ret.Add(new ThreeDWallUpgrade(e));
					}
				}
			}
		}
	}
}
