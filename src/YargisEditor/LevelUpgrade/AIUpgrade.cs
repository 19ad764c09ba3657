/*
 * Swaps an entity's AIComponent for a new EnhancedAIComponent when the level is at or below
 * 1.8.5.7. The upgrade then raises the template version, and never lowers it.
 */
using System;
using System.Collections.Generic;
using Yargis;
using Microsoft.Xna.Framework;
using Yargis.Components;
using Yargis.Weapons;
using System.Xml.XPath;

namespace YargisEditor.LevelUpgrade
{
	class AIUpgrade : UpgradeAction
	{
		public AIUpgrade(Entity e)
			: base(e)
		{
			Description = "Replaced with new EnhancedAIComponent";
		}

		public override void Upgrade()
		{
			Entity self = Target as Entity;
			self.Components.Remove(self.GetComp<AIComponent>());
			// The new component is built with its defaults and only its owner set, so no settings
			// carry over from the removed AI.
			self.Components.Add(new EnhancedAIComponent() { Owner = self });
			if(LevelUpgrader.GetTemplateVersion(self) < new Version(1, 8, 5, 8))
				self.TemplateVersion = "1.8.5.8";
		}

		public static void Detect(Version v, Entity e, List<UpgradeAction> ret)
		{
			if (v <= new Version(1, 8, 5, 7))
			{
				AIComponent comp = e.GetComp<AIComponent>();
				if (comp != null)
					ret.Add(new AIUpgrade(e));
			}
		}
	}
}
