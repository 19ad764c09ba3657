/*
 * Sets up static type-550 Ast1 asteroids whose HP maximum is above 500. The HP cap drops to 500,
 * the AI gets a minimum speed of 150, the mass component is set to accept, and the world component
 * turns the entity toward its velocity. Each step is skipped if its component is missing.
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
			var hp = self.Components.Get<HPComponent>();
			if (hp != null)
			{
				// Max is lowered to 500 first and Restore is called after it, while the old
				// maximum is already gone.
				hp.Max = 500;
				hp.Restore();
			}
			var ai = self.Components.Get<BozoAIComponent>();
			if (ai != null)
				ai.MinSpeed = 150;
			var mass = self.Components.Get<MassComponent>();
			if (mass != null)
				mass.Accepts = true;
			var world = self.Components.Get<WorldComponent>();
			if (world != null)
				world.UpdateDirectionToVelocity = true;
			if (LevelUpgrader.GetTemplateVersion(self) < new Version(1, 8, 3, 8))
				self.TemplateVersion = "1.8.3.8";
		}

		public static void Detect(Version v, Entity e, List<UpgradeAction> ret)
		{
			if (v <= new Version(1, 8, 3, 8))
			{
				var comp = e.GetComp<HPComponent>();
				// The Max > 500 test keeps the upgrade from repeating, since the upgrade sets it
				// to exactly 500.
				if (e.TemplateName == "Ast1" && e.Category == CategoryEnum.Static &&
					e.type == (typeEnum)550 && comp != null && comp.Max > 500)
					ret.Add(new BouncyAsteroidUpgrade(e));
			}
		}
	}
}
