/*
 * Builds one graph stream from its XML element. The stream definition is looked up by the numeric
 * Id attribute. One column is made per axis, using that axis's default unit. Each child of the
 * Points element is a ';'-separated row. Every value in a row is converted to its column's unit
 * prefix before the row is added to Values. Rows therefore always have exactly one slot per
 * column.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Manager.Util;
using InterLayer.Measurements.DataSets.Graphs;
using static InterLayer.InterLayer;

namespace Manager.Database.Graphs
{
    public class GStream
    {
        #region attributes
        private MeasurementGraphStream streamDefintion;
        private XElement streamXML;
        #endregion

        #region properties
        public MeasurementGraphStream StreamDefinition
        {
            get { return streamDefintion; }
            set { streamDefintion = value; }
        }
        #endregion

        private StreamValues values = new StreamValues();

        public StreamValues Values
        {
            get { return values; }
            set { values = value; }
        }
        #region constructor
        public GStream(XElement streamXML)
        {
            this.streamXML = streamXML;
            // int.Parse throws when the Id attribute is not numeric. A missing attribute throws a
            // NullReferenceException before that.
            this.StreamDefinition =IntLayer.MeasurementGraphStreams.GetById(int.Parse( streamXML.Attribute(MStructure.Id.StringValue).Value));

            #region Create Values Header

            #region Create Columns
            for (int i = 0; i < StreamDefinition.StreamAxes.Count; i++)
            {
                // Column i takes axis i's unit and keeps i as its index, so row slot i lines up
                // with axis i.
                StreamValuesColumn column = new StreamValuesColumn(StreamDefinition.StreamAxes[i].GetAsociatedDefaultUnitAndPrefix(),i);
                Values.Columns.Add(column);
            }
            #endregion
            #endregion

            #region Add values e.g. rows

            #region add points to current stream
            var pValue = "";

            // A missing Points element makes Element return null, and calling Elements on it
            // throws.
            foreach (var item in streamXML.Element(MStructure.Points.StringValue).Elements())
            {

                // With three columns, "1.5;2" fills slots 0 and 1 with converted values and leaves
                // slot 2 null.
                string[] sPoints = item.Value.Split(';');
                object[] oStoredValues = new object[Values.Columns.Count];
                //Create new Point from string elements
                for (int i = 0; i < Values.Columns.Count; i++)
                {
                    // ElementAtOrDefault gives null past the end of the split array. Values beyond
                    // the column count are ignored.
                    pValue = sPoints.ElementAtOrDefault(i);
                    if (pValue != null)
                    {
                        oStoredValues[i] = new StoredValue(pValue).ConvertToNewPrefix(Values.Columns[i].UnitAndPrefixes.UnitAndPrefixes);
                    }
                    else
                    {
                        oStoredValues[i] = null;
                    }
                }
                Values.Add(oStoredValues);
            }
             #endregion
            #endregion
        }

        #endregion
    }
}
