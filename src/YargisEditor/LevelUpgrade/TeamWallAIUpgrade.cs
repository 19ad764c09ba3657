using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Yargis;
using Yargis.Components;

namespace YargisEditor.LevelUpgrade
{
	class TeamWallAIUpgrade : UpgradeAction
	{
		public TeamWallAIUpgrade(Entity e)
			: base(e)
		{
			// Means it is handled by this generic script
			Description = "Add the AI system hints to make team walls playable";
		}

		public override void Upgrade()
		{
			Entity e = (Target as Entity);

			// Added some code in ForceComponent for mixing with walls, if they don't have a CanWalk value, then we don't know if we
			// should care still, so
			ForceComponent force = e.GetComp<ForceComponent>();
			// Detect does not check for a ForceComponent; a team wall without one still gets the hint.
			if (force != null)
				force.CanWalk = true;
			// Don't just call add, because then it won't set the Owner and then it may not be saved after instancing
			AIWalkHintComponent walkHint;
			e.Components.Add(walkHint = new AIWalkHintComponent()
			{
				CanWalkFilter = new EntitySelector(new PropertyEqualCriteria<Entity>()
				{
					PropertyName = "Team",
					ObjectPropertyName = "Team",
					UseObject = true
				})
			});
			walkHint.Owner = e;

			// update the version stamp, so this won't happen again
			if (LevelUpgrader.GetTemplateVersion(e) < new Version(1, 8, 5, 8))
				e.TemplateVersion = "1.8.5.8";
		}

		public static void Detect(Version v, Entity e, List<UpgradeAction> ret)
		{
			if (v < new Version(1, 8, 5, 8))
			{
				// Team walls are matched by template name, and only those without a walk hint are
				// upgraded.
				if (e.TemplateName.Contains("TeamWall"))
				{
					AIWalkHintComponent walkHint = e.GetComp<AIWalkHintComponent>();
					if (walkHint == null)
						ret.Add(new TeamWallAIUpgrade(e));
				}
			}
		}
	}
}
