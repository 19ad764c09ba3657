/*
 * For static type-550 asteroids, stops the world component turning the entity toward its velocity
 * and sets the AI to accelerate regardless of rotation. Either step is skipped if its component is
 * missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Yargis;
using Microsoft.Xna.Framework;
using Yargis.Components;
using Yargis.Weapons;
using System.Xml.XPath;

namespace YargisEditor.LevelUpgrade
{
	class AsteroidDirectionUpgrade : UpgradeAction
	{
		public AsteroidDirectionUpgrade(Entity e)
			: base(e)
		{
			Description = "Asteroid direction and accelerate settings fixed";
		}

		public override void Upgrade()
		{
			Entity self = Target as Entity;
			var world = self.Components.Get<WorldComponent>();
			if(world!=null)
				world.UpdateDirectionToVelocity = false;
			var ai = self.Components.Get<BozoAIComponent>();
			if (ai != null)
				ai.AccelerateIgnoreRotation = true;
			if (LevelUpgrader.GetTemplateVersion(self) < new Version(1, 8, 3, 8))
				self.TemplateVersion = "1.8.3.8";
		}

		public static void Detect(Version v, Entity e, List<UpgradeAction> ret)
		{
			if (v <= new Version(1, 8, 3, 8))
			{
				var comp = e.GetComp<WorldComponent>();
				// Matches on the template name, not the entity name, and only while
				// UpdateDirectionToVelocity is still true. The upgrade clears that flag, so a
				// second Detect finds nothing.
				if (e.TemplateName.Contains("Asteroid") && e.Category == CategoryEnum.Static &&
					e.type == (typeEnum)550 && comp != null && comp.UpdateDirectionToVelocity)
					ret.Add(new AsteroidDirectionUpgrade(e));
			}
		}
	}
}
