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
	class CivBuildingCollisionUpgrade : UpgradeAction
	{
		public CivBuildingCollisionUpgrade(Entity e)
			: base(e)
		{
			Description = "Civilisation building collision top-layer co-active sphere removed";
		}

		public override void Upgrade()
		{
			Entity self = Target as Entity;
			self.Components.RemoveAll(s => s is SphereCollisionComponent);

			IEntityComponent copy;
			// Each library sphere goes through Copy before it is added, and the copy's Owner is
			// then set to this entity.
			var lib = Global.TypesStore.GetByName("CoactiveBaseCSphere");
			foreach (var comp in lib.Components.Where(s => s is SphereCollisionComponent))
			{
				copy = comp.Copy();
				self.Components.Add(copy);
				copy.Owner = self;
			}

			if (LevelUpgrader.GetTemplateVersion(self) < new Version(1, 8, 5, 4))
			{
				self.TemplateVersion = "1.8.5.4";
				self.TemplateName = "CoactiveBaseCSphere";
			}
		}

		public static void Detect(Version v, Entity e, List<UpgradeAction> ret)
		{
			// The Count == 1 test skips an entity that no longer has exactly one sphere, for
			// example one that already holds several copied spheres.
			if (v < new Version(1, 8, 5, 4) && e.type == (typeEnum)501 && e.Name.Contains("Civilisation Base") &&
				e.Components.GetAll<SphereCollisionComponent>().Count == 1)
				ret.Add(new CivBuildingCollisionUpgrade(e));
		}
	}
}
