using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Yargis;
using Yargis.Components;

namespace YargisEditor.LevelUpgrade
{
	//1.8.6.0 will use the same client and server file so we don't need to put a switch there for that file
	class ModelDepthUpgrade : UpgradeAction
	{
		/// <summary>
		/// Puts model depth back to full depth on entities that were set to depth read.
		/// </summary>
		public ModelDepthUpgrade(Entity e)
			: base(e)
		{
			// Means it is handled by this generic script
			Description = "Fix model depth setting in the client file";
		}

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
					// Custom settings are forced to EnableDepth, then dropped when they end up as
					// the type defaults, so the model falls back to SettingsforType.
					if (m.SettingsCustom != null)
						m.SettingsCustom.Depth = DepthStencilEnum.EnableDepth;
					if (m.SettingsCustom == m.SettingsforType)
						m.SettingsCustom = null;
					#endregion
				}
			}

			// update the version stamp, so this won't happen again
			if (LevelUpgrader.GetTemplateVersion(e) < new Version(1, 8, 6, 0))
				e.TemplateVersion = "1.8.6.0";
		}

		public static void Detect(Version v, Entity e, List<UpgradeAction> ret)
		{
			if (v <= new Version(1, 8, 6, 0))
			{
				ModelComponent m;
				for (int i = 0; i < e.Components.Count; i++)
				{
					m = (e.Components[i] as ModelComponent);
					if (m != null)
					{
						//if so, late modified, and depth no longer is used.
						if (m.SettingsCustom != null && m.SettingsCustom.Depth == DepthStencilEnum.EnableDepthRead)
						{
							// One action is added for each matching model component, so an entity
							// with two such models is queued twice.
							ret.Add(new ModelDepthUpgrade(e));
						}
					}
				}
			}
		}
	}
}
