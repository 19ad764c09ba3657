using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Yargis;
using Yargis.Components;

namespace YargisEditor.LevelUpgrade
{
	class ShipMassUpgrade : UpgradeAction
	{
		public ShipMassUpgrade(Entity e)
			: base(e)
		{
			// Means it is handled by this generic script
			Description = "Corrects a masses of ships that are wrong";
		}

		public override void Upgrade()
		{
			Entity e = (Target as Entity);

			RecurseFixMass(e);

			// update the version stamp, so this won't happen again
			if (LevelUpgrader.GetTemplateVersion(e) < new Version(1, 8, 6, 2))
				e.TemplateVersion = "1.8.6.2";
		}

		/// <summary>
		/// Copies the mass from the matching template onto this entity and then onto all of its
		/// child objects, recursively.
		/// </summary>
		internal void RecurseFixMass(Entity e)
		{
			// An entity without a MassComponent of its own keeps none, whatever its template has.
			MassComponent m = e.GetComp<MassComponent>();
			Entity template = Global.TypesStore[e.TemplateName];
			if (template != null)
			{
				MassComponent mTemplate = template.GetComp<MassComponent>();
				if (mTemplate != null && m != null)
					m.Value = mTemplate.Value;
			}
			for (int i = 0; i < e.Objects.Count; i++)
				RecurseFixMass(e.Objects[i]);
		}

		public static void Detect(Version v, Entity e, List<UpgradeAction> ret)
		{
			if (v < new Version(1, 8, 6, 2))
			{
				MassComponent m = e.GetComp<MassComponent>();
				if (m != null)
				{
					if (e.Category == CategoryEnum.Cap)
						ret.Add(new ShipMassUpgrade(e));
				}
			}
		}
	}
}
