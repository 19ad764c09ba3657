using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Yargis;
using Microsoft.Xna.Framework;
using Yargis.Components;

namespace YargisEditor.LevelUpgrade
{
	/// <summary>
	/// Server-side fix for entities whose weapon fires a bullet carrying a "flyingSparks" collision
	/// effect.
	/// </summary>
	class FlyingSparksServerUpgrade : UpgradeAction
	{
		public FlyingSparksServerUpgrade(Entity e)
			: base(e)
		{
			// Means it is handled by this generic script
			Description = "Does some upgrades required for Flying Sparks weapon";
		}

		public override void Upgrade()
		{
			Entity e = (Target as Entity);

			WeaponFire wf = e.Components.Get<WeaponFire>();

			//Bullet effect should be managed on the server, like any other bullet effect
			if (wf != null)
			{
				CollisionEffect<int> bulletEffect = wf.Bullet.GetComp<CollisionEffect<int>>("flyingSparks");
				// Each script line is trimmed, and any line starting with mySphere.Radius is
				// swapped for a marker comment line, so the effect keeps its line count.
				string[] lines = bulletEffect.Effect.Code.Split('\n');
				for (int i = 0; i < lines.Length; i++)
				{
					//We need to remove the insta kill ball so the script wouldn't insta kill
					if (lines[i].Trim().StartsWith("mySphere.Radius"))
						lines[i] = "--removed by update";
					else
						lines[i] = lines[i].Trim();
				}
				bulletEffect.Effect = string.Join("\n", lines);
			}

			// update the version stamp, so this won't happen again
			if (LevelUpgrader.GetTemplateVersion(e) < new Version(1, 8, 4, 3))
				e.TemplateVersion = "1.8.4.3";

			//Some examples use this in the server only, so we'll make sure we update the server file as well
			if (e.Parent != null && LevelUpgrader.GetTemplateVersion(e.Parent) < new Version(1, 8, 4, 3))
				e.Parent.TemplateVersion = "1.8.4.3";
		}

		/// <summary>
		/// Checks the children in e.Objects, not e itself, and queues one action per child whose
		/// bullet has the effect.
		/// </summary>
		public static void Detect(Version v, Entity e, List<UpgradeAction> ret)
		{
			if (v < new Version(1, 8, 4, 3))
			{
				WeaponFire wf;
				//Client side upgrading will be done by the build in clients. This only updates server side entities
				foreach (Entity item in e.Objects)
				{
					wf = item.Components.Get<WeaponFire>();
					if (wf != null && wf.Bullet.GetComp<CollisionEffect<int>>("flyingSparks") != null)
						ret.Add(new FlyingSparksServerUpgrade(item));
				}
			}
		}
	}
}
