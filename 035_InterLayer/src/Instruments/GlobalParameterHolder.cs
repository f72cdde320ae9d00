/*
 * Records how the working copy of a measurement parameter differs from its base copy, and writes
 * or reads that record as XML. The unlocked form writes only differences: base values missing from
 * the modified copy, changes to default membership, cleared child references, and values removed
 * inside nested child parameters. Reading it applies the removals and default changes to the
 * modified copy. The locked form writes the whole modified value list with default flags and child
 * pointers, and reading rebuilds that list from base values matched by key name. FromXml builds
 * the holder from the parameter looked up by Id, then picks the reader from the IsLockedForUpdate
 * element.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Measurements.DataSets.Parameter;
using SmartHelpers;

namespace InterLayer.Instruments
{
    /// <inheritdoc />
    /// <summary>
    /// Instrument GlobalParameterHolder for persistent storage of changes over MeasurementParameters
    /// </summary>
    [Serializable]
    public class GlobalParameterHolder : BaseHolderBlock<MeasurementParameter>
    {
        /// <summary>
        /// TAG for humans ;)
        /// </summary>
        [NonSerialized]
        public new const string TAG = "ProfileParameterHolder : CoreEntity<Dealer>";

        /// <summary>
        /// BaseString for XML root element
        /// </summary>
        public new const string XmlBaseString = "GlobalMeasurementParameter";

        /// <inheritdoc />
        /// <summary>
        /// Instrument GlobalParameterHolder for persistent storage of changes over MeasurementParameters
        /// </summary>
        public GlobalParameterHolder(MeasurementParameter parameter) : base(parameter)
        {
        }

        /// <inheritdoc />
        public override XElement ToXml(int pIndex, SimpleRegions inRegions)
        {
            // The root element name, the list index and the regions all go to the inherited
            // ToXmlInternal, which builds the element.
            return this.ToXmlInternal(XmlBaseString, pIndex, inRegions);
        }

        /// <inheritdoc />
        protected override void ToXmlNotLocked(XElement xElBase, SimpleRegions inRegions)
        {
            // Both containers are attached before the loop, so they appear even when empty.
            // FromXmlNotLocked reads both through Element(...) with no presence check, so it
            // relies on them being written.
            var xEluRef = new XElement("RemovedMeasurementParameterValues");
            xElBase.Add(xEluRef);

            var xEluu = new XElement("MeasurementParameterModifiedValues");
            xElBase.Add(xEluu);

            #region ==== Values ====

            // Only base values are walked, so a value that exists only in the modified copy
            // produces no output here.
            foreach (var value in BaseHolderObject.Values)
            {
                // A base value counts as removed when no modified value shares its Id. For
                // example, base Ids {1,2,3} and modified Ids {1,3} write one
                // RemovedMeasurementParameterValue with Id 2.
                if (ModifiedHolderObject.Values.All(x => x.Id != value.Id))
                {
                    // REMOVED
                    var xElu = new XElement("RemovedMeasurementParameterValue");
                    xElu.Add(new XAttribute("Id", value.Id));
                    xEluRef.Add(xElu);
                }
                else
                {
                    // The All check above failed, so at least one modified value carries this Id
                    // and the lookup has something to find.
                    SimpleNode mvalue = ModifiedHolderObject.Values.GetById(value.Id);

                    // MODIFY DEF
                    if (BaseHolderObject.DefaultValues.Any(x => x.Id == value.Id) && ModifiedHolderObject.DefaultValues.All(x => x.Id != value.Id))
                    {
                        // Remove from default
                        var xElu = new XElement("MeasurementParameterValueDefault");
                        // Reached when the value is a default in the base but not in the modified
                        // copy. Operation -1 makes FromXmlNotLocked drop this Id from the modified
                        // defaults.
                        xElu.Add(new XAttribute("Id", value.Id));
                        xElu.Add(new XAttribute("Operation", "-1"));
                        xEluu.Add(xElu);
                    }
                    else if (ModifiedHolderObject.DefaultValues.Any(x => x.Id == value.Id) && BaseHolderObject.DefaultValues.All(x => x.Id != value.Id))
                    {
                        // Add to default
                        var xElu = new XElement("MeasurementParameterValueDefault");
                        // Reached in the opposite case, where the value is a default only in the
                        // modified copy. Operation 1 makes the reader add the matching modified
                        // value to the defaults. When both copies agree on default status, nothing
                        // is written.
                        xElu.Add(new XAttribute("Id", value.Id));
                        xElu.Add(new XAttribute("Operation", "1"));
                        xEluu.Add(xElu);
                    }

                    // A child reference that exists in the base value but is null in the modified
                    // value is written to the removal container as a
                    // MeasurementParameterValueReference.
                    if (value.DataParameterChild != null && mvalue.DataParameterChild == null)
                    {
                        var xElu = new XElement("MeasurementParameterValueReference");
                        xElu.Add(new XAttribute("Id", value.Id));
                        xEluRef.Add(xElu);
                    }

                    // MODIFY PARAMETER
                    if (value.DataParameterChild != null && mvalue.DataParameterChild != null && value.DataParameterChild is MeasurementParameter && mvalue.DataParameterChild is MeasurementParameter)
                    {
                        // The nested comparison runs only when both the base and the modified
                        // value point to a MeasurementParameter child. FuseType children, or a
                        // base and a modified child of different kinds, are not compared.
                        var bparam = value.DataParameterChild as MeasurementParameter;
                        var mparam = mvalue.DataParameterChild as MeasurementParameter;

                        foreach (var valueInt in bparam.Values)
                        {
                            // Each value of the base child that is absent from the modified child
                            // becomes one entry. The entry holds the outer value Id, the modified
                            // child's Id and the removed inner value Id. For example, outer value
                            // 5 with child 40, where inner value 8 was dropped, writes Id=5,
                            // refParamId=40, remValueId=8.
                            if (mparam.Values.All(x => x.Id != valueInt.Id))
                            {
                                // REMOVED
                                var xElu = new XElement("MeasurementParameterReference");
                                xElu.Add(new XAttribute("Id", value.Id));
                                xElu.Add(new XAttribute("refParamId", mparam.Id));
                                xElu.Add(new XAttribute("remValueId", valueInt.Id));
                                xEluu.Add(xElu);
                            }
                        }
                    }
                }
            }

            #endregion
        }

        /// <inheritdoc />
        protected override void ToXmlLocked(XElement xElBase, SimpleRegions inRegions)
        {
            // The flag lets FromXml choose FromXmlLocked on load. bool.ToString gives "True",
            // which Convert.ToBoolean parses back.
            xElBase.Add(new XElement("IsLockedForUpdate", IsLockedForUpdate.ToString()));

            var xEluValues = new XElement("ModifiedHolderObjectValues");
            xElBase.Add(xEluValues);
            foreach (var simpleNode in ModifiedHolderObject.Values)
            {
                // Only values for which ContainsRegions(inRegions) is true are written, so the
                // output for one region set can leave out values that are in the modified copy.
                if (simpleNode.InRegions.ContainsRegions(inRegions))
                {
                    // The element text is the key name, which FromXmlLocked uses to match against
                    // base values. FromXmlLocked does not read the Id attribute.
                    var xEluKeyN = new XElement("keyN", simpleNode.KeyStringName);
                    xEluKeyN.Add(new XAttribute("Id", simpleNode.Id));
                    if (ModifiedHolderObject.DefaultValues.Any(a => a.Id == simpleNode.Id))
                    {
                        // The reader compares this attribute with the string "1" to restore
                        // default membership.
                        xEluKeyN.Add(new XAttribute("def", 1));
                    }
                    xEluValues.Add(xEluKeyN);

                    if (simpleNode.DataParameterChild != null)
                    {
                        // A child is stored as a ParameterChildType code plus its Id. FuseType is
                        // tested first, then MeasurementParameter. Any other child kind throws,
                        // and the whole write is abandoned.
                        var mFuseType = simpleNode.DataParameterChild as Fuses.FuseType;
                        if (mFuseType != null)
                        {
                            xEluKeyN.Add(new XAttribute("PointerType", (int)ParameterChildType.FuseType));
                            xEluKeyN.Add(new XAttribute("PointerId", mFuseType.Id));
                        }
                        else
                        {
                            var measParam = simpleNode.DataParameterChild as MeasurementParameter;
                            if (measParam != null)
                            {
                                xEluKeyN.Add(new XAttribute("PointerType", (int)ParameterChildType.MeasurementParameter));
                                xEluKeyN.Add(new XAttribute("PointerId", measParam.Id));
                            }
                            else
                            {
                                throw new Exception("ToXmlLocked :: simpleNode.DataParameterChild");
                            }
                        }
                    }
                }
            }

        }

        /// <inheritdoc />
        public static GlobalParameterHolder FromXml(XElement xElement, out int indexOf)
        {
            // Stays -1 when the element carries no pIndex attribute.
            indexOf = -1;

            // The base parameter is looked up by the Id attribute in the shared
            // MeasurementParameters list. A missing Id attribute makes .Value throw.
            var globalParam = new GlobalParameterHolder(IntLayer.MeasurementParameters.GetById(Convert.ToInt32(xElement.Attribute("Id").Value)));
            if (!xElement.Attribute("pIndex").IsObjNullOrEmpty())
                indexOf = Convert.ToInt32(xElement.Attribute("pIndex").Value);

            // globalParam has just been constructed, so this check in effect asks whether the base
            // class produced a modified copy. Both readers write into that copy.
            if (globalParam?.ModifiedHolderObject == null)
                throw new Exception("Exception => HookedOn :: globalParam == null || measHolder.ModifiedHolderObject == null");

            // The locked reader is used only when IsLockedForUpdate exists, is non-empty and
            // parses as true. Text that is not a boolean makes Convert.ToBoolean throw.
            if (!xElement.Element("IsLockedForUpdate").IsObjNullOrEmpty() && Convert.ToBoolean(xElement.Element("IsLockedForUpdate").Value))
            {
                globalParam.FromXmlLocked(xElement);
            }
            else
            {
                globalParam.FromXmlNotLocked(xElement);
            }

            return globalParam;
        }

        /// <inheritdoc />
        protected override void FromXmlNotLocked(XElement xElement)
        {
            IsLockedForUpdate = false;

            // REMOVED
            foreach (var xElVal in xElement.Element("RemovedMeasurementParameterValues").Elements("RemovedMeasurementParameterValue"))
            {
                // Removes every modified value with this Id. An Id that is not present changes
                // nothing.
                var removedId = Convert.ToInt32(xElVal.Attribute("Id").Value);
                ModifiedHolderObject.Values.RemoveAll(x => x.Id == removedId); 
            }

            // Default changes run after the removals, so an add for an Id removed above finds no
            // node and is skipped.
            foreach (var eluuValue in xElement.Element("MeasurementParameterModifiedValues").Elements("MeasurementParameterValueDefault"))
            {
                var uId = Convert.ToInt32(eluuValue.Attribute("Id").Value);
                var op = Convert.ToInt32(eluuValue.Attribute("Operation").Value);

                if (op > 0) // ADD TO DEF
                {
                    // SingleOrDefault throws if two modified values share the Id. It returns null
                    // when none does, and that entry is ignored.
                    var node = ModifiedHolderObject.Values.SingleOrDefault(x => x.Id == uId);
                    if (node != null)
                    {
                        ModifiedHolderObject.DefaultValues.Add(node);
                    }
                    continue;
                }

                // A negative operation removes every default entry with the Id. An operation of 0
                // matches neither branch and does nothing.
                if (op < 0) // Remove From DEF
                {
                    ModifiedHolderObject.DefaultValues.RemoveAll(x => x.Id == uId);
                }
            }
        }

        /// <inheritdoc />
        protected override void FromXmlLocked(XElement xElement)
        {
            IsLockedForUpdate = true;
            // Content is replaced only when the container is present and non-empty. Otherwise the
            // modified copy keeps its current values while the holder is still marked locked.
            if (!xElement.Element("ModifiedHolderObjectValues").IsObjNullOrEmpty())
            {
                ModifiedHolderObject?.Values.Clear();
                ModifiedHolderObject?.DefaultValues.Clear();
                foreach (var element in xElement.Element("ModifiedHolderObjectValues").Elements("keyN"))
                {
                    // Nodes are matched by KeyStringName against base values, not by Id. Unknown
                    // keys are skipped, and two base values with the same key make SingleOrDefault
                    // throw. The node added is the base value object itself, so setting
                    // DataParameterChild below changes that base value as well.
                    var newSimpleNode = BaseHolderObject.Values.SingleOrDefault(a => a.KeyStringName == element.Value);
                    if (newSimpleNode == null)
                    {
                        continue;
                    }
                    ModifiedHolderObject?.Values.Add(newSimpleNode);

                    if (element.Attribute("def")?.Value == "1")
                    {
                        ModifiedHolderObject?.DefaultValues.Add(newSimpleNode);
                    }

                    if (!element.Attribute("PointerType").IsObjNullOrEmpty())
                    {
                        // The type codes match those written by ToXmlLocked. A code outside the
                        // two cases leaves the child as it was.
                        var pType = Convert.ToInt32(element.Attribute("PointerType").Value);
                        var pId = Convert.ToInt32(element.Attribute("PointerId").Value);
                        switch ((ParameterChildType)pType)
                        {
                            case ParameterChildType.MeasurementParameter:
                                newSimpleNode.DataParameterChild = IntLayer.MeasurementParameters.GetById(pId);
                                break;
                            case ParameterChildType.FuseType:
                                newSimpleNode.DataParameterChild = IntLayer.FuseTypes.GetById(pId);
                                break;
                        }
                    }
                }
            }
        }
    }
}
