/*
 * Base for level upgrades: it keeps the target entity, the template version the entity had when
 * the action was built, and a description.
 */
using System;

namespace YargisEditor.LevelUpgrade
{
	abstract class UpgradeAction
	{
		public UpgradeAction()
		{
		}
		public UpgradeAction(Yargis.Entity e)
		{
			Target = e;
			Version = e.TemplateVersion;
		}

		public abstract void Upgrade();

		public object Target
		{
			get;
			set;
		}

		public string Version
		{
			get;
			set;
		}

		public string Description
		{
			get;
			set;
		}
	}
}
