/*
 * Shortcuts that forward to the Context of an IContextualObject; the set and unset helpers hand
 * back the object passed in, not the context, so a value can be created, registered and kept in
 * one expression.
 */
using System.Collections.Generic;

namespace Ion.Tools.Common
{
    public static class ContextExtensions
    {
        public static TContext SetContext<TContext>(this IContextualObject source, TContext context) where TContext : class
        {
            source.Context.Set(context);
            return context;
        }

        public static IEnumerable<TContext> GetContext<TContext>(this IContextualObject source)
        {
            return source.Context.Get<TContext>();
        }

        public static TContext UnSetContext<TContext>(this IContextualObject source, TContext context) where TContext : class
        {
            source.Context.UnSet(context);
            return context;
        }
    }
}
