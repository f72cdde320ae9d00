using System;
using System.Collections.Generic;
using System.Linq;
using static SmartHelpers.Randomizer;

namespace InterLayer.BaseClasses.GenericGroups
{
    #region  Generic grops

    /// <summary>Generic Named groups</summary>
    /// <typeparam name="T"></typeparam>
    /// <seealso cref="System.Collections.Generic.List{InterLayer.BaseClasses.GenericGroups.GenericNamedGroup{T}}"/>
    [Serializable]
    public class GenericNamedGroups<T> : List<GenericNamedGroup<T>>
    {
        /// <summary>Adds the specified item.</summary>
        /// <param name="item">The item.</param>
        public new bool Add(GenericNamedGroup<T> item)
        {
            //Have same name
            if (this.Any(x => String.Compare(x.GroupName, item.GroupName, StringComparison.OrdinalIgnoreCase) == 0))
                return false;

            // Rejects a group whose name (case-insensitive, checked above) or identifier
            // (case-insensitive) already exists, and returns false instead of throwing. Callers
            // that ignore the result lose the group silently.
            if (this.Any(x => String.Compare(x.GroupGuId, item.GroupGuId, StringComparison.OrdinalIgnoreCase) == 0))
                return false;

            base.Add(item);
            return true;
        }

        /// <summary>Creates the new group.</summary>
        /// <param name="Name">The name.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="description">The description.</param>
        public GenericNamedGroup<T> CreateNewGroup(String Name, String caption, String description)
        {
            string newGrGui = StringRandomizer.RandomStringUpperLower(32, true);
            // Draws again until the identifier differs case-insensitively from every existing one,
            // the same test Add uses.
            while (this.Any(x => String.Compare(x.GroupGuId, newGrGui, StringComparison.OrdinalIgnoreCase) == 0))
            {
                newGrGui = StringRandomizer.RandomStringUpperLower(32, true);
            }

            GenericNamedGroup<T> newGroup = new GenericNamedGroup<T>(newGrGui)
            {
                GroupName = Name,
                GroupCaption = caption,
                GroupDescription = description
            };
            // Add can still reject on a duplicate name. In that case null is returned, since
            // the group was not added to the list.
            if (!Add(newGroup))
                return null;
            return newGroup;
        }

        /// <summary>Creates the new group.</summary>
        /// <param name="baseGroup">The base group.</param>
        /// <returns></returns>
        public GenericNamedGroup<T> CreateNewGroup(GenericNamedGroup<T> baseGroup)
        {
            // The generated name repeats within the same second, so a second call in that second
            // may be rejected by Add for the name.
            return CreateNewGroup("NewGroup" + DateTime.Now.Second + baseGroup.GroupName, baseGroup.GroupCaption, baseGroup.GroupDescription);
        }
    }
    #endregion
}
