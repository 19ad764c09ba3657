using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Yargis;
using Microsoft.Xna.Framework;
using Yargis.Components;

namespace YargisEditor.LevelUpgrade
{
	class PlanetGraphicsUpgrade : UpgradeAction
	{
		public PlanetGraphicsUpgrade(Entity e)
			: base(e)
		{
			// Means it is handled by this generic script
			Description = "Fixes planet graphics to use both the correct guts both clouds and correct cloud height";
		}

		public override void Upgrade()
		{
			Entity e = (Target as Entity);

			// Sprites already on the entity stay; only models are replaced.
			e.Components.RemoveAll(m=>m is ModelComponent);

			ModelComponent clouds = new ModelComponent("planet1");
			clouds.Adjust = Info3D.FromScale( 0.3f);
			clouds.Adjust.rotationSpeed = (Vector3.Up / 5f);
			clouds.SettingsCustom = clouds.Settings;
			clouds.Settings.Blend = BlendStateEnum.Additive;
			clouds.Alpha = 1.0f;
			clouds.OverrideTextureAssetName = "planet_property_clouds";

			// The two models differ only in rotation speed (Up/5 against Up/8) and texture
			// override.
			ModelComponent guts = new ModelComponent("planet_property_clouds");
			guts.Adjust = Info3D.FromScale(0.3f);
			guts.Adjust.rotationSpeed = (Vector3.Up / 8f);
			guts.SettingsCustom = guts.Settings;
			guts.Settings.Blend = BlendStateEnum.Additive;
			guts.Alpha = 1.0f;
			guts.OverrideTextureAssetName = "planet_property_clouds_guts";

			SpriteComponent sprite = new SpriteComponent();
			sprite.AssetName = "planet_property_halo";
			sprite.Width = sprite.Height = -1;
			sprite.Alpha = .7f;
			sprite.FaceCamera = true;

			sprite.Adjust.Scale = new Vector3(.365f, .365f, .365f);

			e.Components.Add(clouds);
			e.Components.Add(guts);
			// A new SpriteComponent is built from sprite before it is added.
			e.Components.Add(new SpriteComponent(sprite));
			// The owner is set before OnInstance runs, so the new components have their owner when
			// they are instanced.
			e.Components.SetOwner(e);
			e.Components.OnInstance();

			// update the version stamp, so this won't happen again
			if (LevelUpgrader.GetTemplateVersion(e) < new Version(1, 8, 3, 8))
				e.TemplateVersion = "1.8.3.8";
		}

		public static void Detect(Version v, Entity e, List<UpgradeAction> ret)
		{
			if (v <= new Version(1, 8, 3, 8))
			{
				if (e.type == EntityType.Planet)
				{
					ModelComponent t = e.Components.Get<ModelComponent>();
					if (t != null)
					{
						if (string.IsNullOrEmpty(t.OverrideTextureAssetName))
						{
							if (t.AssetName == "planet1" || t.AssetName == "planet_property_clouds")
								ret.Add(new PlanetGraphicsUpgrade(e));
						}
					}
				}
			}
		}
	}
}
