/*
 * Wraps a core entity as a pair: the original object and a working copy made from it at
 * construction, so edits can go to ModifiedHolderObject while BaseHolderObject keeps the source.
 * Subclasses supply XML writing and reading in locked and unlocked forms, and ToXmlInternal builds
 * the shared element with the Id and then picks one writer by IsLockedForUpdate. Id and ToString
 * read the original object.
 */
using InterLayer.Core;
using InterLayer.LanguageSupport;
using System;
using System.Xml.Linq;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common;

namespace InterLayer.BaseClasses
{
    [Serializable]
    public abstract class BaseHolderBlock<T> where T : CoreEntity<T>, ISpecialShalowCopies<T>
    {
        private bool _isLockedForUpdate;

        public abstract XElement ToXml(int pIndex, SimpleRegions inRegions);
        protected abstract void ToXmlNotLocked(XElement xElBase, SimpleRegions inRegions);
        protected abstract void ToXmlLocked(XElement xElBase, SimpleRegions inRegions);
        protected abstract void FromXmlNotLocked(XElement xElement);
        protected abstract void FromXmlLocked(XElement xElement);

        public int Id
        {
            get { return BaseHolderObject.Id; }
        }

        public bool IsLockedForUpdate
        {
            get { return _isLockedForUpdate; }
            set
            {
                _isLockedForUpdate = value;
            }
        }

        public DedicatedList<T> ParrentList { get; set; }

        public T BaseHolderObject { get; private set; }
        public T ModifiedHolderObject { get; private set; }

        protected BaseHolderBlock(T baseObject)
        {
            // A null entity returns early and leaves both objects null, so Id, ToString and
            // ToXmlInternal then throw NullReferenceException.
            if (baseObject == null) return;
            BaseHolderObject = baseObject;
            ModifiedHolderObject = baseObject.SpecialShalowCopy();
        }

        protected XElement ToXmlInternal(string xmlBaseString, int pIndex, SimpleRegions inRegions)
        {
            var xElBase = new XElement(xmlBaseString);

            xElBase.Add(new XAttribute("Id", BaseHolderObject.Id));
            
            // A negative pIndex, such as -1, leaves the pIndex attribute out, while 0 and above
            // are written.
            if (pIndex >= 0)
                xElBase.Add(new XAttribute("pIndex", pIndex));

            if (!IsLockedForUpdate)
            {
                ToXmlNotLocked(xElBase, inRegions);
            }
            else
            {
                ToXmlLocked(xElBase, inRegions);
            }
            return xElBase;
        }


        public override String ToString()
        {
            return BaseHolderObject.Name;
        }
    }
}
