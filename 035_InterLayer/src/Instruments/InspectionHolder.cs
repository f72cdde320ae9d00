/*
 * Records which area groups of an inspection were removed or kept relative to the base inspection,
 * as XML. The unlocked form lists the Ids of base groups missing from the modified copy, and
 * loading removes those groups from the modified copy. The locked form writes the whole modified
 * group list, and loading rebuilds that list from the shared AreaGroups collection. FromXml looks
 * up the inspection by Id, logs and returns null when it is not found, and otherwise dispatches to
 * the locked or unlocked reader.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using ExceptionHandler;
using InterLayer.AreaGroups;
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Fuses;
using InterLayer.Measurements.DataSets.Inspections;
using InterLayer.Measurements.DataSets.Parameter;
using Ion.Tools.IonLogger;
using SmartHelpers;

namespace InterLayer.Instruments
{
    /// <inheritdoc />
    /// <summary>
    /// Instrument InspectionHolder for persistent storage of changes over Inspections
    /// </summary>
    [Serializable]
    public class InspectionHolder : BaseHolderBlock<Inspection>
    {
        /// <summary>
        /// TAG for humans ;)
        /// </summary>
        [NonSerialized]
        public new const string TAG = "InspectionHolder : BaseHolderBlock<Inspection>";

        /// <summary>
        /// BaseString for XML root element
        /// </summary>
        public new const string XmlBaseString = "Inspection";

        /// <inheritdoc />
        /// <summary>
        /// Instrument InspectionHolder for persistent storage of changes over Inspections
        /// </summary>
        public InspectionHolder(Inspection baseObject) : base(baseObject)
        {
        }

        /// <inheritdoc />
        public override XElement ToXml(int pIndex, SimpleRegions inRegions)
        {
            return this.ToXmlInternal(XmlBaseString, pIndex, inRegions);
        }

        /// <inheritdoc />
        protected override void ToXmlNotLocked(XElement xElBase, SimpleRegions inRegions)
        {
            // The container is attached only when it holds at least one removal, which is why
            // FromXmlNotLocked checks for it before reading.
            var xEluRef = new XElement("RemovedAreaGroups");

            #region ==== AreaGroups ====

            foreach (var areaGroup in BaseHolderObject.AreaGroups)
            {
                // Only removals are recorded; groups added in the modified copy are not written.
                // For example, base {10,11} with modified {10} writes AreaGroup Id 11.
                if (ModifiedHolderObject.AreaGroups.All(x => x.Id != areaGroup.Id))
                {
                    var xElu = new XElement("AreaGroup");
                    xElu.Add(new XAttribute("Id", areaGroup.Id));
                    xEluRef.Add(xElu);
                }
            }

            if (xEluRef.Elements().Any())
                xElBase.Add(xEluRef);

            #endregion
        }

        /// <inheritdoc />
        protected override void ToXmlLocked(XElement xElBase, SimpleRegions inRegions)
        {
            // Written so that FromXml selects FromXmlLocked when this element is read back.
            xElBase.Add(new XElement("IsLockedForUpdate", IsLockedForUpdate.ToString()));

            XElement aaGroups;
            xElBase.Add(aaGroups = new XElement("AreaGroups"));
            // Every modified group is written, and inRegions plays no part in this form.
            foreach (var areaGroup in ModifiedHolderObject.AreaGroups)
            {
                var xElu = new XElement("AreaGroup");
                xElu.Add(new XAttribute("Id", areaGroup.Id));
                aaGroups.Add(xElu);
            }
        }

        /// <inheritdoc />
        public new static InspectionHolder FromXml(XElement xElement, out int indexOf, string codeForTreeView = null)
        {
            // Stays -1 unless a pIndex attribute is present.
            indexOf = -1;

            var id = Convert.ToInt32(xElement.Attribute("Id").Value);
            if (!xElement.Attribute("pIndex").IsObjNullOrEmpty())
                indexOf = Convert.ToInt32(xElement.Attribute("pIndex").Value);

            // When no inspection has this Id, the method logs and returns null instead of a
            // holder, so callers must handle a null result.
            var inspe = IntLayer.Inspections.GetById(id);
            if (inspe == null)
            {
                ((Serilog.ILogger)ExceptionHandler.Logger.IonLogger).Information($"{nameof(InspectionHolder)} can not load NULL {nameof(Inspection)} (InspeId:{id})!");
                return null;
            }

            var inspeHolder = new InspectionHolder(inspe);

            if (!xElement.Element("IsLockedForUpdate").IsObjNullOrEmpty() && Convert.ToBoolean(xElement.Element("IsLockedForUpdate").Value))
            {
                inspeHolder.FromXmlLocked(xElement);
            }
            else
            {
                inspeHolder.FromXmlNotLocked(xElement);
            }

            return inspeHolder;
        }

        /// <inheritdoc />
        protected override void FromXmlNotLocked(XElement xElement)
        {
            if (!xElement.Element("RemovedAreaGroups").IsObjNullOrEmpty())
            {
                foreach (var xElement_id in xElement.Element("RemovedAreaGroups").Elements("AreaGroup"))
                {
                    var resId = Convert.ToInt32(xElement_id.Attribute("Id").Value);
                    // Removes every group with this Id from the modified copy. An Id that is not
                    // present changes nothing.
                    ModifiedHolderObject.AreaGroups.RemoveAll(x => x.Id == resId);
                }
            }
        }

        /// <inheritdoc />
        protected override void FromXmlLocked(XElement xElement)
        {
            IsLockedForUpdate = true;
            // The list is cleared before it is rebuilt. Ids that the shared AreaGroups lookup does
            // not resolve are dropped, not kept as null entries.
            ModifiedHolderObject.AreaGroups.Clear();
            foreach (var xElement_area in xElement.Element("AreaGroups").Elements())
            {
                var idArea = Convert.ToInt32(xElement_area.Attribute("Id").Value);
                var aaGroup = IntLayer.AreaGroups.GetById(idArea);
                
                if (aaGroup != null)
                    ModifiedHolderObject.AreaGroups.Add(aaGroup);
            } 
        }
    }
}
