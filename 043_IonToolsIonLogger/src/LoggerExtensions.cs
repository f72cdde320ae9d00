/*
 * Adds ForContext variants that set Serilog's SourceContext property to a type's full name plus
 * the calling member's name.
 */
using Serilog;

using System;
using System.Runtime.CompilerServices;

namespace Ion.Tools.IonLogger
{
    public static class LoggerExtensions
    {
        public static ILogger ForContextMember<TSource>(this ILogger logger, [CallerMemberName] string memberName = "")
        {
            // Example: type App.Worker called from Run gives "App.Worker.Run".
            return logger.ForContext("SourceContext", typeof(TSource).FullName + "." + memberName);
        }

        public static ILogger ForContextMember(this ILogger logger, Type type, [CallerMemberName] string memberName = "")
        {
            return logger.ForContext("SourceContext", type.FullName + "." + memberName);
        }
    }
}
