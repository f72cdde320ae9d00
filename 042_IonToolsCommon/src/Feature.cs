/*
 * A named feature whose name is required and also serves as its string form.
 */
using System;

namespace Ion.Tools.Common
{
    public class Feature : IFeature
    {
        public string Name { get; }

        public Feature(string name)
        {
            Name = name ?? throw new ArgumentNullException("name");
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
