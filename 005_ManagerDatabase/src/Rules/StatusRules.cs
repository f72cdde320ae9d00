/*
 * Maps a comparer string to a rule. ">" gives the above-limit rule, "<" gives the below-limit
 * rule, and any other string, including "none" (which also logs an error), falls back to
 * above-limit. Each call returns a new instance, unlike the two shared static fields.
 */
using Manager.Util;

namespace Manager.Database.Rules
{
    public static class StatusRules
    {
        public static StatusRule AboveLimit = new AboveLimitStatusRule();
        public static StatusRule BelowLimit = new BelowLimitStatusRule();

        public static IStatusRule ParseComparer(string comparer)
        {
            switch (comparer)
            {
                case ">":
                    return new AboveLimitStatusRule();
                case "<":
                    return new BelowLimitStatusRule();
                case "none":
                    MLogger.WriteError("Not implementet \\none\\ comparer", true);
                    return new AboveLimitStatusRule();
                default:
                    return new AboveLimitStatusRule();
            }
        }
    }
}
