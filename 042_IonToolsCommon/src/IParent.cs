/*
 * Describes parent-child links: a child exposes its parent untyped or typed, and a parent exposes
 * its children untyped or, when typed, as an observable collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Ion.Tools.Common
{
    public interface IChild
    {
        object Parent { get; }
    }

    public interface IChild<out TParent> : IChild
    {
        new TParent Parent { get; }
    }

    public interface IParent
    {
        IEnumerable<object> Children { get; }
    }

    public interface IParent<TChild> : IParent
    {
        new ObservableCollection<TChild> Children { get; }
    }
}
