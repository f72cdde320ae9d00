/*
 * Emulates a switch on an object's runtime type. Case and Default build CaseInfo entries, each
 * holding a target type and an Action<object>, and Do runs the first entry that matches.
 */
using System;
using System.Collections.Generic;

namespace SmartHelpers
{
    public static class TypeSwitch
    {
        public static void Do(object source, params CaseInfo[] cases)
        {
            // source must not be null, because GetType is called on it.
            var type = source.GetType();
            foreach (var entry in cases)
            {
                // Entries are checked in order and only the first hit runs, so a Default placed
                // early shadows the cases after it. Matching uses exact type equality, so a
                // derived type does not match a case for its base type.
                if (entry.IsDefault || type == entry.Target)
                {
                    entry.Action(source);
                    break;
                }
            }
        }

        public static CaseInfo Case<T>(System.Action action)
        {
            return new CaseInfo()
            {
                Action = x => action(),
                Target = typeof(T)
            };
        }

        public static List<CaseInfo> Case<T>(params System.Action[] actions)
        {
            var listCaseInfos = new List<CaseInfo>();

            foreach (var action in actions)
            {
                listCaseInfos.Add(new CaseInfo()
                {
                    Action = x => action(),
                    Target = typeof(T)
                });
            }

            return listCaseInfos;
        }

        public static CaseInfo Case<T>(System.Action<T> action)
        {
            // The cast inside the wrapper holds whenever the wrapper is reached through Do, since
            // Do runs it only for an exact match on T.
            return new CaseInfo()
            {
                Action = x => action((T)x),
                Target = typeof(T)
            };
        }

        public static CaseInfo Default(System.Action action)
        {
            return new CaseInfo()
            {
                Action = x => action(),
                IsDefault = true
            };
        }

        public class CaseInfo
        {
            public bool IsDefault { get; set; }
            public Type Target { get; set; }
            public Action<object> Action { get; set; }
        }
    }
}
