/*
 * Turns XML definition elements into translator model objects. ParseFunctionData reads one
 * function element into a MeasurementData: its function and sub-function IDs, its base-type links,
 * and one FunctObject for each Param or SubFunct child. ParsAutoTestTraslatedData reads an
 * auto-test element into an AutoTestTraslatedData that holds measurement linkers and their
 * translator entities. The two methods share no state and can be called in any order. Each checks
 * its required attributes first and throws a plain Exception when they are missing. Malformed
 * numeric text stops parsing with the conversion's own exception.
 */
using InterLayer.BaseClasses.Regions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BaseObjects.TranslatorObjects;
using IxvoTro.StructureTranslator.Helpers;
namespace Ion.Translator.Base
{
    /// <summary>
    /// Abstract base with no fields. Both parse methods are virtual, so a derived parser can
    /// replace one and keep the other.
    /// </summary>
    public abstract class XmlBaseParser
    {
        /// <summary>
        /// Works in three passes: header attributes, then the NewMOLinkedId and NewINSPLinkedId
        /// base links, then the Param and SubFunct children. A function with no base links is
        /// rejected before any child is read. Numbers are read with Convert.ToInt32 or int.Parse,
        /// so non-numeric text throws FormatException instead of being skipped.
        /// </summary>
        public virtual MeasurementData ParseFunctionData(XElement xElement)
        {
            // Both IDs are required. The check runs before any conversion, so a missing attribute
            // fails with a message that names them, not with a NullReferenceException on .Value.
            if (xElement.Attribute("FunctionId").IsObjNullOrEmpty() ||
                xElement.Attribute("SubFunctionId").IsObjNullOrEmpty())
            {
                throw new Exception("xElement.Attribute(\"FunctionId\").IsObjNullOrEmpty() || xElement.Attribute(\"SubFunctionId\").IsObjNullOrEmpty()");
            }

            int measurementId = Convert.ToInt32(xElement.Attribute("FunctionId").Value);
            string subMeasStr = xElement.Attribute("SubFunctionId").Value;
            List<int> subMeasIds = new List<int>();
            // Example: "3,5,7" splits into [3,5,7], while "4" has no comma and becomes [4]. A
            // trailing comma, as in "3,", leaves an empty piece, and int.Parse throws on it.
            if (subMeasStr.Contains(","))
            {
                int[] subMeasArray = Array.ConvertAll(subMeasStr.Split(','), int.Parse);
                subMeasIds.AddRange(subMeasArray);
            }
            else
            {
                subMeasIds.Add(Convert.ToInt32(subMeasStr));
            }

            MeasurementData measData = new MeasurementData(measurementId, subMeasIds);
            // FunctionName is optional. When it is absent the property keeps whatever value
            // MeasurementData gives it.
            if (!xElement.Attribute("FunctionName").IsObjNullOrEmpty())
            {
                measData.FunctionName = xElement.Attribute("FunctionName").Value;
            }

            // Each NewMOLinkedId child becomes a FunctionObject link whose Id is the element text.
            // For example, <NewMOLinkedId conditionIndex="2" conditionValue="A">17</NewMOLinkedId>
            // gives Id 17 with one conditional, IndexId 2 and Value "A".
            foreach (XElement linkedIdXmlElement in xElement.Elements("NewMOLinkedId"))
            {
                LinkedBaseObject singleLinkingBaseObject = new LinkedBaseObject
                {
                    LinkType = LinkedBaseObjectType.FunctionObject,
                    Id = Convert.ToInt32(linkedIdXmlElement.Value),
                };

                // The conditional is attached only when both attributes are present. If just one
                // of them is there, it is ignored.
                if (linkedIdXmlElement.Attribute("conditionIndex") != null && linkedIdXmlElement.Attribute("conditionValue") != null)
                {
                    LinkedBaseObjectConditional linkCondition = new LinkedBaseObjectConditional
                    {
                        IndexId = Convert.ToInt32(linkedIdXmlElement.Attribute("conditionIndex").Value),
                        Value = linkedIdXmlElement.Attribute("conditionValue").Value
                    };
                    singleLinkingBaseObject.Conditionals.Add(linkCondition);
                }

                measData.BaseTypeLinks.Add(singleLinkingBaseObject);
            }

            // Same shape as the loop above, but the links are tagged Instrument. Both loops append
            // to the same BaseTypeLinks list, so all FunctionObject links come before the
            // Instrument ones.
            foreach (XElement linkedIdXmlElement in xElement.Elements("NewINSPLinkedId"))
            {
                LinkedBaseObject singleLinkingBaseObject = new LinkedBaseObject
                {
                    LinkType = LinkedBaseObjectType.Instrument,
                    Id = Convert.ToInt32(linkedIdXmlElement.Value),
                };

                if (linkedIdXmlElement.Attribute("conditionIndex") != null && linkedIdXmlElement.Attribute("conditionValue") != null)
                {
                    LinkedBaseObjectConditional linkCondition = new LinkedBaseObjectConditional
                    {
                        IndexId = Convert.ToInt32(linkedIdXmlElement.Attribute("conditionIndex").Value),
                        Value = linkedIdXmlElement.Attribute("conditionValue").Value
                    };
                    singleLinkingBaseObject.Conditionals.Add(linkCondition);
                }
                measData.BaseTypeLinks.Add(singleLinkingBaseObject);
            }

            // A function needs at least one link of either kind. The check comes before the Param
            // and SubFunct pass, so no function objects are built for a rejected element.
            if (!measData.BaseTypeLinks.Any())
            {
                throw new Exception("measData.BaseTypeLinks when loading from Xml");
            }

            // Only children named Param or SubFunct are processed. Any other name is skipped by
            // the continue, including the NewMOLinkedId and NewINSPLinkedId children already read
            // above.
            foreach (XElement element in xElement.Elements())
            {
                if (!element.IsObjNullOrEmpty())
                {
                    if (element.Name != "Param" && element.Name != "SubFunct")
                    {
                        continue;
                    }

                    // index is mandatory only for Param. SubFunct never reads it and keeps the id
                    // "-1".
                    if (element.Attribute("index").IsObjNullOrEmpty() && element.Name == "Param")
                    {
                        throw new Exception("element.Attribute(\"index\").IsObjNullOrEmpty()");
                    }

                    string funcObjId = "-1";
                    if (element.Name == "Param")
                    {
                        funcObjId = element.Attribute("index").Value;
                    }

                    FunctObject linkingFunctObject = new FunctObject(funcObjId);
                    // Each optional child below sets one property, and only when it is present.
                    // ParamType text is converted with ToEnum to FunctObjectParamType, and the
                    // status handling further down depends on that value.
                    if (!element.Element("ParamType").IsObjNullOrEmpty())
                    {
                        linkingFunctObject.ParamType = element.Element("ParamType").Value.ToEnum<FunctObjectParamType>();
                    }

                    if (!element.Element("ParamCapture").IsObjNullOrEmpty())
                    {
                        linkingFunctObject.ParameterCapture = element.Element("ParamCapture").Value;
                    }

                    if (!element.Element("ParamUnit").IsObjNullOrEmpty())
                    {
                        linkingFunctObject.ParameterUnit = element.Element("ParamUnit").Value;
                    }
                    if (!element.Element("ParamQuantity").IsObjNullOrEmpty())
                    {
                        linkingFunctObject.ParamQuantity = element.Element("ParamQuantity").Value;
                    }

                    // Only the first Condition child is read, because Element returns the first
                    // match. Its Id, type and conditionSign attributes are required, and a missing
                    // one throws NullReferenceException.
                    if (!element.Element("Condition").IsObjNullOrEmpty())
                    {
                        int condTargetId = Convert.ToInt32(element.Element("Condition").Attribute("Id").Value);
                        string conditionValue = element.Element("Condition").Value;
                        string condValueType = element.Element("Condition").Attribute("type").Value;
                        string conditionSign = element.Element("Condition").Attribute("conditionSign").Value;
                        // Short type names get the System prefix: "Int32" becomes "System.Int32",
                        // which Type.GetType resolves to int. A name such as "System.Double" is
                        // kept unchanged.
                        if (!condValueType.StartsWith("System."))
                        {
                            condValueType = "System." + condValueType;
                        }

                        Condition newCondition = new Condition()
                        {
                            ConditionValue = conditionValue,
                            TargetId = condTargetId,
                            ConditionValueType = Type.GetType(condValueType),
                            ConditionSign = conditionSign
                        };

                        // SubId is optional. Without it, SubTargetId is left unset.
                        if (!element.Element("Condition").Attribute("SubId").IsObjNullOrEmpty())
                        {
                            newCondition.SubTargetId = Convert.ToInt32(element.Element("Condition").Attribute("SubId").Value);
                        }

                        linkingFunctObject.Conditions.Add(newCondition);
                    }

                    if (!element.Element("RegionCondition").IsObjNullOrEmpty())
                    {
                        // regionId holds master:mask pairs separated by ';'. For example,
                        // "1:3;2:5" yields two IntRegion entries, (1,3) and (2,5). An item without
                        // ':' throws IndexOutOfRangeException on childrenArray[1], and the empty
                        // item left by a trailing ';' throws FormatException.
                        string[] masterArray = element.Element("RegionCondition").Attribute("regionId").Value.Split(';');
                        foreach (var masterItem in masterArray)
                        {
                            string[] childrenArray = masterItem.Split(':');
                            IntRegion newRunCondRegions = new IntRegion
                            {
                                MasterRegion = Convert.ToInt32(childrenArray[0]),
                                ChildRegionMask = Convert.ToInt32(childrenArray[1])
                            };

                            linkingFunctObject.ConditionRegions.Add(newRunCondRegions);
                        }
                    }

                    if (!element.Element("PatternExtractCondition").IsObjNullOrEmpty())
                    {
                        // The whole ';'-separated text goes into one PatternExtractCondition. Each
                        // element therefore adds exactly one entry, however many pieces the text
                        // holds.
                        var masterArray = element.Element("PatternExtractCondition").Value.Split(';');
                        linkingFunctObject.PatternExtractConditions.Add(new PatternExtractCondition(masterArray));
                    }

                    if (!element.Element("ConditionSplitData").IsObjNullOrEmpty())
                    {
                        // The splitSign, trim and keepSplitingSign attributes and the element
                        // text, which gives the array position, are all required. The four
                        // character-count attributes below are optional and are set only when
                        // present.
                        SplittingCondition splittingCondition = new SplittingCondition
                        {
                            SplittingString = element.Element("ConditionSplitData").Attribute("splitSign").Value,
                            TrimData = Convert.ToBoolean(element.Element("ConditionSplitData").Attribute("trim").Value),
                            KeepSplittingString = Convert.ToBoolean(element.Element("ConditionSplitData").Attribute("keepSplitingSign").Value),
                            ArrayPossitionValue = Convert.ToInt32(element.Element("ConditionSplitData").Value)
                        };

                        if (element.Element("ConditionSplitData").Attribute("useLChars") != null)
                        {
                            splittingCondition.UseOnlyLeftChars = Convert.ToInt32(element.Element("ConditionSplitData").Attribute("useLChars").Value);
                        }

                        if (element.Element("ConditionSplitData").Attribute("useRChars") != null)
                        {
                            splittingCondition.UseOnlyRightChars = Convert.ToInt32(element.Element("ConditionSplitData").Attribute("useRChars").Value);
                        }

                        if (element.Element("ConditionSplitData").Attribute("removeLChars") != null)
                        {
                            splittingCondition.RemoveLeftChars = Convert.ToInt32(element.Element("ConditionSplitData").Attribute("removeLChars").Value);
                        }

                        if (element.Element("ConditionSplitData").Attribute("removeRChars") != null)
                        {
                            splittingCondition.RemoveRightChars = Convert.ToInt32(element.Element("ConditionSplitData").Attribute("removeRChars").Value);
                        }

                        linkingFunctObject.SplittingConditions.Add(splittingCondition);
                    }

                    // Each NewLinkedObjectId child becomes one link in Links. Its options are read
                    // first, and then its type attribute selects the FunctObjectParamType.
                    foreach (XElement linkedIdXmlElement in element.Elements("NewLinkedObjectId"))
                    {
                        // When the attributes are absent, translateValue defaults to false and
                        // decodeValueWithUnit to true.
                        bool translateValue = linkedIdXmlElement.Attribute("translateValue") != null
                        ? Convert.ToBoolean(linkedIdXmlElement.Attribute("translateValue").Value)
                        : false;
                        bool decodeValueWithUnit = linkedIdXmlElement.Attribute("decodeValueWithUnit") != null
                            ? Convert.ToBoolean(linkedIdXmlElement.Attribute("decodeValueWithUnit").Value)
                            : true;

                        int? trimEndChars = null;
                        if (!linkedIdXmlElement.Attribute("trimOnEndNoOfChars").IsObjNullOrEmpty())
                        {
                            trimEndChars = Convert.ToInt32(linkedIdXmlElement.Attribute("trimOnEndNoOfChars").Value);
                        }

                        string trimOnEndString = null;
                        if (!linkedIdXmlElement.Attribute("trimOnEndString").IsObjNullOrEmpty())
                        {
                            trimOnEndString = linkedIdXmlElement.Attribute("trimOnEndString").Value;
                        }

                        LinkWithTypeAndValue link = null;
                        // The type attribute must exist. Its string maps one-to-one onto a
                        // FunctObjectParamType; for example, "result" gives Measurement and
                        // "limit" gives Limit. The match is case-sensitive.
                        switch (linkedIdXmlElement.Attribute("type").Value)
                        {
                            case "parameter":
                                {
                                    link = new LinkWithTypeAndValue(int.Parse(linkedIdXmlElement.Value), FunctObjectParamType.Parameter);
                                    linkingFunctObject.Links.Add(link);
                                    break;
                                }

                            case "limit":
                                {
                                    link = new LinkWithTypeAndValue(int.Parse(linkedIdXmlElement.Value), FunctObjectParamType.Limit);
                                    linkingFunctObject.Links.Add(link);
                                    break;
                                }

                            case "result":
                                {
                                    link = new LinkWithTypeAndValue(int.Parse(linkedIdXmlElement.Value), FunctObjectParamType.Measurement);
                                    linkingFunctObject.Links.Add(link);
                                    break;
                                }

                            case "status":
                                {
                                    link = new LinkWithTypeAndValue(int.Parse(linkedIdXmlElement.Value), FunctObjectParamType.Status);
                                    linkingFunctObject.Links.Add(link);
                                    break;
                                }
                            case "holder":
                                {
                                    link = new LinkWithTypeAndValue(int.Parse(linkedIdXmlElement.Value), FunctObjectParamType.Holder);
                                    linkingFunctObject.Links.Add(link);
                                    break;
                                }
                            case "pointerReference":
                                {
                                    link = new LinkWithTypeAndValue(int.Parse(linkedIdXmlElement.Value), FunctObjectParamType.PointerReference);
                                    linkingFunctObject.Links.Add(link);
                                    break;
                                }
                            case "valuesPointer":
                                {
                                    link = new LinkWithTypeAndValue(int.Parse(linkedIdXmlElement.Value), FunctObjectParamType.ValuesPointer);
                                    linkingFunctObject.Links.Add(link);
                                    break;
                                }
                            case "graph":
                                {
                                    link = new LinkWithTypeAndValue(int.Parse(linkedIdXmlElement.Value), FunctObjectParamType.Graph);
                                    linkingFunctObject.Links.Add(link);
                                    break;
                                }
                            // An unrecognised type leaves link null, and the check below turns
                            // that into an exception.
                            default:
                                {
                                    break;
                                }
                        }

                        if (link == null)
                        {
                            throw new Exception("type in public virtual MeasurementData ParseFunctionData(XElement xElement) not defined!");
                        }

                        // The link is already in Links. Because it is a reference type, the
                        // properties set from here on are visible through that list.
                        link.RawValueNeedsToBeTranslated = translateValue;
                        link.RawValueDecodingValueWithUnit = decodeValueWithUnit;
                        link.TrimOnEndNumberOfChars = trimEndChars;
                        link.TrimOnEndString = trimOnEndString;

                        if (linkedIdXmlElement.Attribute("prefixEnding") != null)
                        {
                            link.PrefixEnding = linkedIdXmlElement.Attribute("prefixEnding").Value;
                        }

                        if (linkedIdXmlElement.Attribute("unitEnding") != null)
                        {
                            link.UnitEnding = linkedIdXmlElement.Attribute("unitEnding").Value;
                        }

                        if (linkedIdXmlElement.Attribute("holderReference") != null)
                        {
                            link.HolderReference = Convert.ToInt32(linkedIdXmlElement.Attribute("holderReference").Value);
                        }

                        if (linkedIdXmlElement.Attribute("structureShemaHolder") != null)
                        {
                            link.StructureShemaHolder = linkedIdXmlElement.Attribute("structureShemaHolder").Value;
                        }

                        if (linkedIdXmlElement.Attribute("holderReferenceLeftOffset") != null)
                        {
                            link.HolderReferenceLeftOffset = Convert.ToInt32(linkedIdXmlElement.Attribute("holderReferenceLeftOffset").Value);
                        }

                        if (linkedIdXmlElement.Attribute("subLinkType") != null)
                        {
                            link.SubLinkedObjectType = linkedIdXmlElement.Attribute("subLinkType").Value.ToEnum<FunctObjectParamType>();
                        }
                    }

                    // A Status parameter that carries a status link is split in two. A clone that
                    // keeps only the status links becomes measData.MeasurementStatus. The original
                    // loses those links and continues as a Measurement parameter. Example: links
                    // [parameter 5, status 9] give a MeasurementStatus with [9] and a Measurement
                    // object with [5].
                    if (linkingFunctObject.ParamType == FunctObjectParamType.Status && measData.MeasurementStatus == null)
                    {
                        // SingleOrDefault throws InvalidOperationException if the object has more
                        // than one status link.
                        if (linkingFunctObject.Links.SingleOrDefault(x => x.LinkedObjectType == FunctObjectParamType.Status) != null)
                        {
                            var statusLinkObj = linkingFunctObject.CloneRaw();
                            statusLinkObj.Links.RemoveAll(x => x.LinkedObjectType != FunctObjectParamType.Status);
                            statusLinkObj.ParamType = FunctObjectParamType.Status;

                            linkingFunctObject.Links.RemoveAll(x => x.LinkedObjectType == FunctObjectParamType.Status);
                            linkingFunctObject.ParamType = FunctObjectParamType.Measurement;

                            measData.MeasurementStatus = statusLinkObj;
                        }
                    }
                    else if (linkingFunctObject.ParamType == FunctObjectParamType.Status && measData.MeasurementStatus != null)
                    {
                        // Once MeasurementStatus is set, any further Status parameter is rejected.
                        // A Status parameter without a status link leaves MeasurementStatus null,
                        // so a later one can still claim it.
                        throw new Exception("Multiple MeasurementStatus Error...");
                    }

                    // Each EnumValue maps its instrumentValue text to the attribute id given in
                    // its element text. All of them share the parent's linkingParameterId. These
                    // mappings are added to linkingFunctObject after any clone for
                    // MeasurementStatus has already been taken.
                    if (element.Element("MapingAttributeValues") != null)
                    {
                        int linkingParameterId = Convert.ToInt32(element.Element("MapingAttributeValues").Attribute("linkingParameterId").Value);
                        foreach (XElement mapElement in element.Element("MapingAttributeValues").Elements("EnumValue"))
                        {
                            EnumToAttributeValue newMap = new EnumToAttributeValue()
                            {
                                OldEnumSource = mapElement.Attribute("instrumentValue").Value,
                                NewAttributeIdTarget = Convert.ToInt32(mapElement.Value),
                                LinkingParameterId = linkingParameterId,
                            };

                            linkingFunctObject.EnumsToAttributes.Add(newMap);
                        }
                    }

                    // Param objects go to FunctionObjects and SubFunct objects to
                    // SubFunctionsLinkingObjects. A Status parameter that was changed to
                    // Measurement above still ends up in FunctionObjects.
                    if (element.Name == "Param")
                    {
                        measData.FunctionObjects.Add(linkingFunctObject);
                    }
                    else if (element.Name == "SubFunct")
                    {
                        measData.SubFunctionsLinkingObjects.Add(linkingFunctObject);
                    }
                }
            }

            return measData;
        }

        /// <summary>
        /// Builds the result in this order: three required header attributes, then one
        /// AutoTestMeasurementLinker per Measurement child, each holding one translator entity per
        /// LinkedObject child. Unlike ParseFunctionData, this method does not reject an element
        /// with no Measurement children; it just adds no linkers.
        /// </summary>
        public virtual AutoTestTraslatedData ParsAutoTestTraslatedData(System.Xml.Linq.XElement xElement)
        {
            if (xElement.Attribute("AutoTestType").IsObjNullOrEmpty() ||
                xElement.Attribute("NewMeasurementId").IsObjNullOrEmpty() ||
                xElement.Attribute("AutoTestIdNumber").IsObjNullOrEmpty())
            {
                throw new Exception("xElement.Attribute(\"AutoTestType\").IsObjNullOrEmpty() || xElement.Attribute(\"NewMeasurementId\").IsObjNullOrEmpty() || xElement.Attribute(\"AutoTestIdNumber\").IsObjNullOrEmpty()");
            }

            AutoTestTraslatedData autoTestData = new AutoTestTraslatedData
            {
                Type = xElement.Attribute("AutoTestType").Value,
                AutoTestIdNumber = Convert.ToInt32(xElement.Attribute("AutoTestIdNumber").Value),
                NewLinkingMeasurementId = Convert.ToInt32(xElement.Attribute("NewMeasurementId").Value)
            };

            foreach (System.Xml.Linq.XElement measurementElement in xElement.Elements("Measurement"))
            {
                AutoTestMeasurementLinker linker = new AutoTestMeasurementLinker()
                {
                    LinkingMeasurementId = Convert.ToInt32(measurementElement.Attribute("Id").Value)
                };

                // IsOptional is set only when the attribute has a value. Otherwise the linker
                // keeps its default.
                if (!measurementElement.Attribute("IsOptional").IsObjNullOrEmpty())
                {
                    linker.IsOptional = Convert.ToBoolean(measurementElement.Attribute("IsOptional").Value);
                }

                foreach (System.Xml.Linq.XElement measurementObjectElemet in measurementElement.Elements("LinkedObject"))
                {
                    // type is parsed with Enum.Parse, so it must match a FunctObjectParamType
                    // member name exactly, such as "Measurement" rather than the lowercase
                    // "result" that ParseFunctionData uses. The oldId attribute gives the source
                    // id, and the element text gives the target id.
                    AutoTestMeasurementTranslatorEntity entity = new AutoTestMeasurementTranslatorEntity()
                    {
                        LinkingType = (FunctObjectParamType)Enum.Parse(typeof(FunctObjectParamType), measurementObjectElemet.Attribute("type").Value),
                        SourceEntityId = Convert.ToInt32(measurementObjectElemet.Attribute("oldId").Value),
                        TargetEntityId = Convert.ToInt32(measurementObjectElemet.Value)
                    };

                    if (!measurementObjectElemet.Attribute("regionId").IsObjNullOrEmpty())
                    {
                        // Here regionId is a single master:mask pair, not a ';'-separated list.
                        // For example, "2:12" gives SimpleRegion(2, 12). The mask is parsed as a
                        // long, while RegionCondition parses it as an int.
                        string[] masterArray = measurementObjectElemet.Attribute("regionId").Value.Split(':');
                        int masterRegion = Convert.ToInt32(masterArray[0]);
                        long childRegionMask = Convert.ToInt64(masterArray[1]);

                        entity.SimpleRegionFilter
                            = new SimpleRegion(masterRegion, childRegionMask);
                    }

                    linker.TranslatorEntities.Add(entity);
                }

                autoTestData.MeasurementLinkers.Add(linker);
            }

            return autoTestData;
        }

    }
}
