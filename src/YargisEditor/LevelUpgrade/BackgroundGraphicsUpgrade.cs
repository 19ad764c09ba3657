/*
 * Strips a BackgroundA entity down to its world component, then adds a fixed tiled sky sprite, an
 * editor overlay and a sphere that neither collides nor culls. It also resets the entity's type
 * and category and, on older templates, its template name and version.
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
	class BackgroundGraphicsUpgrade : UpgradeAction
	{
		public BackgroundGraphicsUpgrade(Entity e)
			: base(e)
		{
			Description = "Background graphics have been version-locked";
		}

		public override void Upgrade()
		{
			Entity self = Target as Entity;

			//remove all comps except the world comp
			self.Components.RemoveAll(m => !(m is WorldComponent));

			var background = new TiledSpriteComponent()
			{
				Alpha = 0.9f,
				AssetName = "Dynamic\\Graphics\\Earth\\Clouds\\Starry Sky Background A",
				Width = 2048,
				Height = 2048
			};

			self.Components.Add(background);
			self.Components.Add(new EditorOverlayComponent());
			self.Components.Add(new SphereCollisionComponent(200)
			{
				PerformCollisions = false,
				PerformCulling = false
			});

			self.Components.SetOwner(self);
			self.Components.OnInstance();

			self.type = (typeEnum)733;
			self.Category = (CategoryEnum)512;

			// The name is normalized to exactly BackgroundA, while Detect matches any name that
			// contains it; the star-field upgrade then matches on the exact name.
			if (LevelUpgrader.GetTemplateVersion(self) < new Version(1, 8, 5, 3))
			{
				self.TemplateName = "BackgroundA";
				self.TemplateVersion = "1.8.5.3";
			}
		}

		public static void Detect(Version v, Entity e, List<UpgradeAction> ret)
		{
			if (v < new Version(1, 8, 5, 3) && e.TemplateName.Contains("BackgroundA"))
				ret.Add(new BackgroundGraphicsUpgrade(e));
		}
	}
}
