using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Yargis;
using Yargis.Components;

namespace YargisEditor.LevelUpgrade
{
	class PowerBuildingCollisionUpgrade : UpgradeAction
	{
		public PowerBuildingCollisionUpgrade(Entity e)
			: base(e)
		{
			// Means it is handled by this generic script
			Description = "Updates the map to use the new instancing style (See BuildingSpacecraft in PowerPlants.xml";
		}

		public override void Upgrade()
		{
			Entity e = (Target as Entity);

			e.Components.RemoveAll(m=>m is SphereCollisionComponent);

			IEntityComponent copy;
			Entity source = Global.TypesStore.GetByName("BuildingSpacecraft");
			foreach (IEntityComponent item in from s in source.Components where s is SphereCollisionComponent select s)
			{
				copy = item.Copy();
				e.Components.Add(copy);
				copy.Owner = e;
			}

			// update the version stamp, so this won't happen again
			if (LevelUpgrader.GetTemplateVersion(e) < new Version(1, 8, 5, 4))
				e.TemplateVersion = "1.8.5.4";
		}

		public static void Detect(Version v, Entity e, List<UpgradeAction> ret)
		{
			if (v < new Version(1, 8, 5, 4) && e.type == EntityType.PowerBuilding)
			{
				// The entity must have exactly one sphere; an entity that already has several is
				// left alone.
				if(e.Name.Contains("BuildingSpacecraft") && e.Components.GetAll<SphereCollisionComponent>().Count == 1)
					ret.Add(new PowerBuildingCollisionUpgrade(e));
			}
		}
	}
}
