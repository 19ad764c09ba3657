using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Yargis;
using YargisEditor.LevelUpgrade;

/// <summary>
/// Finds the upgrades that the entities of a level need. Every upgrade action detects its own
/// cases through its static Detect(Version, Entity, List&lt;UpgradeAction&gt;) method.
/// </summary>
internal static class LevelUpgrader
{
    /// <summary>
    /// The entity's template version; an empty or unreadable one counts as 0.0, older than every
    /// upgrade.
    /// </summary>
    public static Version GetTemplateVersion(Entity entity)
    {
        Version version;
        if (!string.IsNullOrEmpty(entity.TemplateVersion) && Version.TryParse(entity.TemplateVersion, out version))
            return version;
        return new Version(0, 0);
    }

    /// <summary>
    /// Runs the Detect of every upgrade action over the session's objects. The list holds the
    /// actions found, grouped by object in the object list's order and, for each object, in the
    /// order of the upgrade classes' names.
    /// </summary>
    public static List<UpgradeAction> CollectUpgradeActions(GameSession session)
    {
        List<UpgradeAction> actions = new List<UpgradeAction>();
        List<Action<Version, Entity, List<UpgradeAction>>> detectors = GetDetectors();
        foreach (Entity entity in session.Objects)
        {
            Version version = GetTemplateVersion(entity);
            foreach (Action<Version, Entity, List<UpgradeAction>> detect in detectors)
                detect(version, entity, actions);
        }
        return actions;
    }

    private static List<Action<Version, Entity, List<UpgradeAction>>> GetDetectors()
    {
        Type[] parameters = new Type[] { typeof(Version), typeof(Entity), typeof(List<UpgradeAction>) };
        List<Action<Version, Entity, List<UpgradeAction>>> detectors = new List<Action<Version, Entity, List<UpgradeAction>>>();
        foreach (Type type in typeof(UpgradeAction).Assembly.GetTypes()
            .Where(t => t.IsSubclassOf(typeof(UpgradeAction)) && !t.IsAbstract)
            .OrderBy(t => t.Name, StringComparer.Ordinal))
        {
            MethodInfo detect = type.GetMethod("Detect", BindingFlags.Public | BindingFlags.Static, null, parameters, null);
            if (detect != null)
                detectors.Add((Action<Version, Entity, List<UpgradeAction>>)Delegate.CreateDelegate(typeof(Action<Version, Entity, List<UpgradeAction>>), detect));
        }
        return detectors;
    }
}
