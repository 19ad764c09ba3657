using System;
using System.Collections.Generic;
using Yargis;
using Microsoft.Xna.Framework;
using Yargis.Components;
using Yargis.Weapons;
using System.Xml.XPath;

namespace YargisEditor.LevelUpgrade
{
	class BackgroundStarsUpgrade : UpgradeAction
	{
		public BackgroundStarsUpgrade(Entity e)
			: base(e)
		{
			Description = "Background stars have been converted into a custom particle system";
		}

		public override void Upgrade()
		{
			Entity self = Target as Entity;

            var options = new DPSF.ParticleSystems.StarFieldOptions();
            // Needs a level loaded in Global.Session. The box is 1000 larger than the borders in
            // width and height and keeps its default depth, so a 4000 by 3000 level gives 5000 by
            // 4000.
            options.BoxSize = new Vector3(Global.Session.Level.Borders.Width + 1000, Global.Session.Level.Borders.Height + 1000, options.BoxSize.Z);
            options.NumberOfParticlesDensity = 0.035f;
            var ps = new ParticleTemplate(typeof(DPSF.ParticleSystems.StarFieldPS), options)
            {
                Adjust = Info3D.FromLocation(0, 0, 225)
            };

            self.Components.Add(ps);
			self.Components.SetOwner(self);
			self.Components.OnInstance();

			self.type = (typeEnum)733;
			self.Category = (CategoryEnum)512;

			if (LevelUpgrader.GetTemplateVersion(self) < new Version(1, 8, 6, 3))
				self.TemplateVersion = "1.8.6.3";
		}

		public static void Detect(Version v, Entity e, List<UpgradeAction> ret)
		{
			// Requires the exact template name, unlike the background graphics upgrade's Contains
			// test.
			if (v < new Version(1, 8, 6, 3) && e.TemplateName == "BackgroundA")
				ret.Add(new BackgroundStarsUpgrade(e));
		}
	}
}
