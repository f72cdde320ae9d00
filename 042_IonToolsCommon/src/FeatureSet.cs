/*
 * Indexes features by name, ignoring case, and answers availability by name alone, so any IFeature
 * whose name matches counts as present.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Ion.Tools.Common
{
    public class FeatureSet : IEnumerable<IFeature>, IEnumerable, IFeatureSet
    {
        public string Name { get; }

        public FeatureSet() : this(string.Empty)
        {
        }

        /// <summary>
        /// Case-insensitive, so "Export" and "export" collide as one key.
        /// </summary>
        protected readonly Dictionary<string, IFeature> index = new Dictionary<string, IFeature>(StringComparer.OrdinalIgnoreCase);

        public FeatureSet(string name)
        {
            Name = name ?? throw new ArgumentNullException("name");
        }

        public void Add(IFeature feature)
        {
            // Duplicates by name are rejected instead of overwriting the first entry.
            if (index.ContainsKey(feature.Name))
            {
                throw new ArgumentException("Duplicate feature name (" + feature.Name + ").", "feature");
            }

            index.Add(feature.Name, feature);
        }

        public FeatureSet From(string[] features)
        {
            // Replaces the whole set; a duplicate or null name throws midway, leaving the names
            // added before it.
            index.Clear();
            foreach (string feature in features)
            {
                Add(new Feature(feature));
            }

            return this;
        }

        /// <summary>
        /// Explicit implementation, reached through IFeatureSet or the string extension.
        /// </summary>
        bool IFeatureSet.IsAvailable(IFeature feature)
        {
            return index.ContainsKey(feature.Name);
        }

        IEnumerator<IFeature> IEnumerable<IFeature>.GetEnumerator()
        {
            return index.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return index.Values.GetEnumerator();
        }
    }
}
