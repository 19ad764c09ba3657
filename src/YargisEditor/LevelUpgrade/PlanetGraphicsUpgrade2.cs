/*
 * Replaces a planet's drawable components with copies of the drawables in its named template.
 * Detect queues every planet below 1.8.6.3. Upgrade looks the template up in Global.TypesStore
 * and, if it is found, drops the models and sprites, copies each IDrawableEntityComponent across,
 * gives them their owner, instances them and stamps 1.8.6.3.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Yargis;
using Yargis.Components;

namespace YargisEditor.LevelUpgrade
{
	class PlanetGraphicsUpgrade2 : UpgradeAction
	{
		public PlanetGraphicsUpgrade2(Entity e)
			: base(e)
		{
			// Means it is handled by this generic script
			Description = "Fixes planet put a switch so its cloud parallax effect is from the server";
		}

		public override void Upgrade()
		{
			Entity e = (Target as Entity);

			// A leading "./" is cut off the template name.
			if (e.TemplateName.StartsWith("./"))
				e.TemplateName = e.TemplateName.Substring(2);

			Entity template = Global.TypesStore.GetByName(e.TemplateName);
			// If no template is found, nothing changes, including the stamp, so the planet is
			// detected again on the next pass.
			if(template != null)
			{
				e.Components.RemoveAll(m => m is ModelComponent);
				e.Components.RemoveAll(m => m is SpriteComponent);

				foreach (IEntityComponent item in template.Components)
				{
					if (item is IDrawableEntityComponent)
						e.Components.Add(item.Copy());
				}

				e.Components.SetOwner(e);
				e.Components.OnInstance();

				// update the version stamp, so this won't happen again
				if (LevelUpgrader.GetTemplateVersion(e) < new Version(1, 8, 6, 3))
					e.TemplateVersion = "1.8.6.3";
			}
		}

		public static void Detect(Version v, Entity e, List<UpgradeAction> ret)
		{
			if (v < new Version(1, 8, 6, 3))
			{
				if (e.type == EntityType.Planet)
					ret.Add(new PlanetGraphicsUpgrade2(e));
			}
		}
	}
}
