/*
 * Adds a disposable to a caller-owned collection so it can later be disposed together with that
 * collection's other items.
 */
using System;
using System.Collections.Generic;

namespace Ion.Tools.Common
{
    public static class DisposableExtensions
    {
        public static void DisposeWith<T>(this T source, ICollection<T> target) where T : IDisposable
        {
            target.Add(source);
        }
    }
}
