/*
 * Helpers for building per-property validation rule lists fluently, each rule pairing an error
 * text with a check delegate.
 */
using System;
using System.Collections.Generic;

namespace Ion.Tools.Common
{
    public static class ValidationRulesExtensions
    {
        /// <summary>
        /// Gets or creates the property's list, so rules.ForProperty("Name").Add(...).Add(...)
        /// chains onto one shared list.
        /// </summary>
        public static List<(string, Func<bool>)> ForProperty(this Dictionary<string, List<(string, Func<bool>)>> validationRules, string propertyName)
        {
            if (!validationRules.ContainsKey(propertyName))
            {
                validationRules[propertyName] = new List<(string, Func<bool>)>();
            }
            return validationRules[propertyName];
        }

        public static List<(string, Func<bool>)> Add(this List<(string, Func<bool>)> rules, string errorText, Func<bool> isValid)
        {
            rules.Add((errorText, isValid));
            return rules;
        }
    }
}
