/*
 * Ties a unit from the global unit list to a default prefix, a display flag and a list of allowed
 * prefixes, and converts this to and from XML. The constructors and Create* factories resolve the
 * unit and prefix by coded value or id through IntLayer.Units and IntLayer.UnitPrefixes, so those
 * lists must be loaded first. Create reads two XML layouts, a bare Unit element or a
 * UnitAndPrefixes block; ToXml writes the block layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SmartHelpers;
using InterLayer.Core;

namespace InterLayer.Common.UnitsAndPrefixes
{
    /// <summary>
    /// wrapper for unit and prefix
    /// </summary>
    [Serializable]
    public class UnitAndPrefix
    {
        public Unit Unit { get; set; }
        /// <summary>
        /// default prefix
        /// </summary>
        public UnitPrefix DefaultPrefix { get; set; }

        public bool DisplayUnitAndPrefix { get; set; }

        // a collection of prefixes
        private List<UnitPrefix> _allowedPrefixes = new List<UnitPrefix>();
        /// <summary>
        /// The setter replaces the list instance, so a reference held to the old list no longer
        /// reflects this object.
        /// </summary>
        public List<UnitPrefix> AllowedPrefixes
        {
            get
            {
                return _allowedPrefixes;
            }
            set
            {
                _allowedPrefixes = value;
            }
        }

        #region <constructor>

        public UnitAndPrefix(string unitName, string prefix = "", bool display = false)
        {
            // A null or empty name is looked up as "N/A", and a name with no match throws. An
            // unknown prefix code yields whatever GetById(-1) returns from the prefix list.
            Unit = IntLayer.Units.GetByCodedValue(string.IsNullOrEmpty(unitName) ? "N/A" : unitName);
            if (Unit == null) throw new Exception("Unit null > CreateFromUnitName");
            DefaultPrefix = IntLayer.UnitPrefixes.GetByCodedValue(prefix);
            DisplayUnitAndPrefix = display;
            _allowedPrefixes.Clear();
        }
        
        public UnitAndPrefix(int unitId, string prefix = "", bool display = false)
        {
            Unit = IntLayer.Units.GetById(unitId);
            if (Unit == null) throw new Exception("Unit null > CreateFromUnitName");
            DefaultPrefix = IntLayer.UnitPrefixes.GetByCodedValue(prefix);
            DisplayUnitAndPrefix = display;
            _allowedPrefixes.Clear();
        }

        /// <summary>
        /// The prefix is resolved with GetById, which returns null for an unknown id instead of the
        /// id -1 fallback used for codes.
        /// </summary>
        public UnitAndPrefix(int unitId, int prefixId, bool display = false)
        {
            Unit = IntLayer.Units.GetById(unitId);
            if (Unit == null) throw new Exception("Unit null > CreateFromUnitName");
            DefaultPrefix = IntLayer.UnitPrefixes.GetById(prefixId);
            DisplayUnitAndPrefix = display;
            _allowedPrefixes.Clear();
        }

        /// <summary>
        /// Takes the objects as given. A null prefix is allowed and is written by ToXml as an empty
        /// UnitPrefix.
        /// </summary>
        public UnitAndPrefix(Unit unit, UnitPrefix prefix, bool display = false)
        {
            Unit = unit;
            if (Unit == null) throw new Exception("Unit null > CreateFromUnitName");
            DisplayUnitAndPrefix = display;
            DefaultPrefix = prefix;
            _allowedPrefixes.Clear();
        }

        #endregion

        #region <create>
        /// <summary>
        /// strat using string
        /// </summary>
        /// <param name="unitName"></param>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public static UnitAndPrefix CreateFromUnitName(string unitName, string prefix = "", bool display = false)
        {
            return new UnitAndPrefix(unitName, prefix, display);
        }

        public static UnitAndPrefix CreateFromUnitId(int unitId, string prefix = "", bool display = false)
        {
            return new UnitAndPrefix(unitId, prefix, display);
        }

        /// <summary>
        /// The display default is true here, unlike the string-prefix factories where it is false.
        /// </summary>
        public static UnitAndPrefix CreateFromUnitId(int unitId, int prefixId, bool display = true)
        {
            return new UnitAndPrefix(unitId, prefixId, display);
        }

       
        #endregion

        /// <summary>
        /// Create unit and prefix from xml
        /// </summary>
        /// <param name="xElement"></param>
        /// <returns></returns>
        internal static UnitAndPrefix Create(XElement xElement)
        {
            // The layout is chosen by which of the Unit and UnitAndPrefixes children
            // IsObjNullOrEmpty reports as empty. Only Unit filled gives a unit without prefix;
            // only the block filled gives unit, default prefix and allowed prefixes; both or
            // neither throw. The display flag is read only from the block, so the bare layout
            // keeps false.
            bool display = false;
            if (!xElement.Element("UnitAndPrefixes").IsObjNullOrEmpty() && !xElement.Element("UnitAndPrefixes").Element("DisplayUnitAndPrefix").IsObjNullOrEmpty())
            {
                display = Convert.ToBoolean(xElement.Element("UnitAndPrefixes").Element("DisplayUnitAndPrefix").Value);
            }
            // old format
            if (!xElement.Element("Unit").IsObjNullOrEmpty() && xElement.Element("UnitAndPrefixes").IsObjNullOrEmpty())
            {
                // without prefix

                return CreateFromUnitName(xElement.Element("Unit").Value, string.Empty, display);
            }
            else if (!xElement.Element("UnitAndPrefixes").IsObjNullOrEmpty() && xElement.Element("Unit").IsObjNullOrEmpty())
            { 
                // with prefix!
                var uap = CreateFromUnitName(xElement.Element("UnitAndPrefixes").Element("Unit").Value,
                    xElement.Element("UnitAndPrefixes").Element("UnitPrefix").Value, display);

                // extract all of the allowed prefixes!
                foreach (var el in xElement.Element("UnitAndPrefixes").Element("AllowedPrefixes").Elements("AllowedPrefix"))
                {
                    // Each code goes through GetByCodedValue, so an unknown code adds the
                    // GetById(-1) result instead of failing.
                    uap._allowedPrefixes.Add(IntLayer.UnitPrefixes.GetByCodedValue(el.Value));
                }

                return uap;
            }
            else throw new Exception("error state > UnitAndPrefixes Create");
        }

        internal static UnitAndPrefix CreateFromSql(int unitId, int prefixId)
        {
            // Units and prefixes built from database ids always get the display flag set to true.
            return CreateFromUnitId(unitId, prefixId, true);
        }

        /// <summary>
        /// A null unit or prefix is written as an empty string. Unit coded "V" with prefix "m"
        /// gives Unit "V" and UnitPrefix "m". Placed under a parent element, the output reads back
        /// through Create's block branch, where an empty unit becomes "N/A".
        /// </summary>
        internal XElement ToXml()
        {
            XElement xElement = new XElement("UnitAndPrefixes");

            // add unit
            string sUnitId = string.Empty;
            string sPrefixID = string.Empty;
            if (Unit != null) sUnitId = Unit.CodedValue;
            xElement.Add(new XElement("Unit", sUnitId));

            if (DefaultPrefix != null) sPrefixID = DefaultPrefix.CodedValue;
            xElement.Add(new XElement("UnitPrefix", sPrefixID));
            xElement.Add(new XElement("DisplayUnitAndPrefix", DisplayUnitAndPrefix));

            // add allowed prefixes
            XElement xAllowedPrefixes = new XElement("AllowedPrefixes");

            foreach (var p in _allowedPrefixes)
            {
                xAllowedPrefixes.Add(new XElement("AllowedPrefix", p.CodedValue));
            }

            xElement.Add(xAllowedPrefixes);

            return xElement;
        }
    }
}
