using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Yargis;
using Yargis.Components;

namespace YargisEditor.LevelUpgrade
{
	class PlanetDepthUpgrade : UpgradeAction
	{
		public PlanetDepthUpgrade(Entity e)
			: base(e)
		{
			// Means it is handled by this generic script
			Description = "Changes the model to use depth read_only, so we don't see the borders of the model, as well as planet atmosphere";
		}

		/// <summary>
		/// Sets each model on a planet to depth read only.
		/// </summary>
		public override void Upgrade()
		{
			Entity e = (Target as Entity);

			ModelComponent m;
			for (int i = 0; i < e.Components.Count; i++)
			{
				m = (e.Components[i] as ModelComponent);
				if (m != null)
				{
					#region Set Defaults
					// When there are no custom settings, the type settings are used as the
					// starting point, and then they are set back to null when they match the type
					// settings again.
					if (m.SettingsCustom == null)
						m.SettingsCustom = m.SettingsforType;
					m.SettingsCustom.Depth = Yargis.DepthStencilEnum.EnableDepthRead;
					if (m.SettingsCustom == m.SettingsforType)
						m.SettingsCustom = null;
					#endregion
				}
			}

			// update the version stamp, so this won't happen again
			if (LevelUpgrader.GetTemplateVersion(e) < new Version(1, 8, 6, 1))
				e.TemplateVersion = "1.8.6.1";
		}

		public static void Detect(Version v, Entity e, List<UpgradeAction> ret)
		{
			if (v < new Version(1, 8, 6, 1))
			{
				if (e.type == EntityType.Planet)
				{
					//count the number of model component that have to be early modified
					int count = 0;
					ModelComponent m;
					for (int i = 0; i < e.Components.Count; i++)
					{
						m = (e.Components[i] as ModelComponent);
						if (m != null)
						{
							//if so
							if (m.SettingsCustom != null && m.SettingsCustom.Depth == Yargis.DepthStencilEnum.EnableDepth)
								count++;
						}
					}
					//if more than 1, correct
					if (count > 1)
						ret.Add(new PlanetDepthUpgrade(e));
				}
			}
		}
	}
}
