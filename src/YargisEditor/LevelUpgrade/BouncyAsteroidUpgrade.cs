using System;
using System.Collections.Generic;
using Yargis;
using Microsoft.Xna.Framework;
using Yargis.Components;
using Yargis.Weapons;
using System.Xml.XPath;

namespace YargisEditor.LevelUpgrade
{
	class BouncyAsteroidUpgrade : UpgradeAction
	{
		public BouncyAsteroidUpgrade(Entity e)
			: base(e)
		{
			Description = "Bouncy asteroid configured for defense";
		}

		public override void Upgrade()
		{
			Entity self = Target as Entity;
			var comp1 = self.Components.Get<HPComponent>();
			if (comp1 != null)
			{
				// Restore is called after raising the maximum so HP fills to the new 500.
				comp1.Max = 500;
				comp1.Restore();
			}
			var comp2 = self.Components.Get<BozoAIComponent>();
			if (comp2 != null)
				comp2.MinSpeed = 150;
			var comp3 = self.Components.Get<MassComponent>();
			if (comp3 != null)
				comp3.Accepts = true;
			var comp4 = self.Components.Get<WorldComponent>();
			if (comp4 != null)
				comp4.UpdateDirectionToVelocity = true;
			if (LevelUpgrader.GetTemplateVersion(self) < new Version(1, 8, 3, 8))
				self.TemplateVersion = "1.8.3.8";
		}

		public static void Detect(Version v, Entity e, List<UpgradeAction> ret)
		{
			if (v <= new Version(1, 8, 3, 8))
			{
				var comp = e.GetComp<HPComponent>();
				if (e.TemplateName == "Ast1" && e.Category == CategoryEnum.Static &&
					e.type == (typeEnum)550 && comp != null && comp.Max > 500)
					ret.Add(new BouncyAsteroidUpgrade(e));
			}
		}
	}
}
