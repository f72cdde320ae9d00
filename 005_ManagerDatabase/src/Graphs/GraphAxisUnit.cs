/*
 * Wraps the unit and prefix of one stream column. The XML constructor only keeps the element, so
 * the unit must be assigned through UnitAndPrefixes.
 */
using System.Xml.Linq;
using System.Windows.Forms;
using Manager.Util;
using InterLayer.BaseClasses;
using InterLayer.Measurements.DataSets.Graphs;
using InterLayer.Measurements.DataSets.Result;
using InterLayer.Measurements.DataSets.Parameter;
using InterLayer.Common.UnitsAndPrefixes;
using static InterLayer.InterLayer;

namespace Manager.Database.Graphs
{
    public class GraphAxisUnit
    {
        #region attributes
        private XElement unitXML;
        private UnitAndPrefix unitAndPrefixes;

        #endregion

        public GraphAxisUnit()
        {
        }

        public GraphAxisUnit(XElement unitXML)
        {
            this.unitXML = unitXML;
        }
        public UnitAndPrefix UnitAndPrefixes
        {
            get { return unitAndPrefixes; }
            set { unitAndPrefixes = value; }
        }
    }
}
