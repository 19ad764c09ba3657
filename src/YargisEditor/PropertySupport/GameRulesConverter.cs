/*
 * Rebuilds a GameRules object from the child property values that an expandable grid row collects.
 * Because creating an instance is reported as supported, an edit to any of those fields can
 * produce a new GameRules.
 */
using System;
using System.ComponentModel;
using Yargis;
using System.Collections;

namespace YargisEditor.PropertySupport
{
    /// <summary>
    /// Game Rules Converter.
    /// </summary>
    public class GameRulesConverter : ExpandableObjectConverter
    {
        public GameRulesConverter()
            : base()
        {
        }

        /// <summary>
        /// Each key must be present and hold a boxed value of exactly the cast type, e.g. a float
        /// for DamageRatio; a null or a different numeric type throws. ScorePerRound and TimeLimit
        /// are nullable, so null is accepted for those two.
        /// </summary>
        public override object CreateInstance(ITypeDescriptorContext context,
                                              IDictionary propertyValues)
        {
            GameRules rules = new GameRules();
            rules.AbsoluteRounds = (bool)propertyValues["AbsoluteRounds"];
            rules.DamageRatio = (float)propertyValues["DamageRatio"];
            rules.FriendlyFire = (bool)propertyValues["FriendlyFire"];
            rules.MassRatio = (float)propertyValues["MassRatio"];
            rules.RoundsPerGame = (int)propertyValues["RoundsPerGame"];
            rules.ResetAfterRound = (bool)propertyValues["ResetAfterRound"];
            rules.RoundTimeLimit = (bool)propertyValues["RoundTimeLimit"];
            rules.ScaleFactor = (float)propertyValues["ScaleFactor"];
            rules.ForbidScaling = (bool)propertyValues["ForbidScaling"];
            rules.ScorePerRound = (int?)propertyValues["ScorePerRound"];
            rules.TimeLimit = (TimeSpan?)propertyValues["TimeLimit"];

            return rules;
        }

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }
}
