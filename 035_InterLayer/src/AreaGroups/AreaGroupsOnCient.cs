/*
 * A list of area groups that refuses a second entry with an Id it already holds and can round-trip
 * its order through XML. ToXml writes the elements sorted by Id and stores each item's list
 * position in pIndex. FromXml resolves each Id against the global AreaGroups collection and
 * rebuilds the order from pIndex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SmartHelpers;

namespace InterLayer.AreaGroups
{
    [Serializable]
    public class AreaGroupsOnCient : List<AreaGroup>
    {
        private const string BaseElement = "AreaGroups";
        private const string ChildElement = "AreaGroup";

        /// <summary>
        /// This hides List.Add rather than overriding it, so the Id check applies only when the
        /// call goes through an AreaGroupsOnCient reference.
        /// </summary>
        public void Add(AreaGroup item)
        {
            if (this.Any(x => x.Id == item.Id))
                return;

            base.Add(item);
        }

        public void AddRange(IEnumerable<AreaGroup> collection)
        {
            foreach (var item in collection)
            {
                // Checking against the growing list also drops duplicates within the input: Ids 4,
                // 4, 9 add the first 4 and then 9.
                if (this.Any(x => x.Id == item.Id))
                    continue;

                base.Add(item);
            }
        }

        public XElement ToXml(string baseElement = BaseElement, string childElement = ChildElement)
        {
            var allTests = new XElement(baseElement);

            foreach (var item in this.OrderBy(x => x.Id))
            {
                var testGroupXml = new XElement(childElement,
                    new XAttribute("Name", item.Name),
                    new XAttribute("Id", item.Id),
                    new XAttribute("pIndex", IndexOf(item)));
                allTests.Add(testGroupXml);
            }

            return allTests;
        }

        public static List<AreaGroup> FromXml(XElement baseElement)
        {
            var list = new List<Tuple<int, AreaGroup>>();
            List<AreaGroup> areaGroups = new List<AreaGroup>();

            if (!baseElement.Element(BaseElement).IsObjNullOrEmpty())
            {
                foreach (var item in baseElement.Element(BaseElement).Elements(ChildElement))
                {
                    var areaGroup =
                        InterLayer.IntLayer.AreaGroups.GetById(Convert.ToInt32(item.Attribute("Id").Value));

                    var predIndex = -1;
                    // Elements without pIndex get -1 and are left out of the result.
                    if (!item.Attribute("pIndex").IsObjNullOrEmpty())
                        predIndex = Convert.ToInt32(item.Attribute("pIndex").Value);

                    list.Add(new Tuple<int, AreaGroup>(predIndex, areaGroup));
                }

                // For example, a list [Id 7, Id 3] is written as Id 3 with pIndex 1 and Id 7 with
                // pIndex 0, and it comes back as [7, 3].
                foreach (var areaSet in list.Where(x => x.Item1 > -1).OrderBy(x => x.Item1))
                {
                    areaGroups.Add(areaSet.Item2);
                }
            }

            return areaGroups;
        }
    }
}
