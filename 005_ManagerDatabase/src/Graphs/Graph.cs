/*
 * Parses a graph element. The definition is looked up by the integer in the GraphID child. When
 * asked, the streams are parsed too. Streams that share a definition Id are reduced to the first
 * one. A null element leaves everything null. Any error during parsing is logged, not thrown. The
 * object then keeps whatever was set before the failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Manager.Util;
using static InterLayer.InterLayer;
using InterLayer.Measurements.DataSets.Graphs;
using InterLayer.Measurements.DataSets.Result;
using InterLayer.Measurements.DataSets.Parameter;

namespace Manager.Database.Graphs
{
    public class Graph
    {
        #region attributes
        private List<GStream> gStreams;
        private MeasurementGraph graphDefintion;
        private XElement graphXML;
        #endregion

        #region properties
        public List<GStream> GraphStreams
        {
            get { return gStreams; }
            set { gStreams = value; }
        }
        #endregion

        #region contructor
        public Graph(XElement graphXML, bool parseStreams)
        {
            // With null XML, both GraphDefinition and GraphStreams stay null.
            if (graphXML == null)
            {
                return;
            }
            this.graphXML = graphXML;
            try
            {
                //Get Graph defintion
                GraphDefinition = IntLayer.MeasurementGraphs.GetById(int.Parse(graphXML.Element(MStructure.GraphID.StringValue).Value));

                //Parse Streams only if wanted
                if (parseStreams)
                {
                    // Streams are only created on request, so GraphStreams is null when
                    // parseStreams is false.
                    gStreams = new List<GStream>();

                    //Create streams from XML element
                    var strms = graphXML.Element(MStructure.Streams.StringValue).Elements().Select(a => new GStream(a)).DistinctBy(a => (a.StreamDefinition).Id);

                    // The query is lazy, so each GStream is built during AddRange. Any parse error
                    // it throws is caught below. DistinctBy keeps the first stream for each
                    // definition Id.
                    gStreams.AddRange(strms);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are swallowed here, so callers must allow for a null GraphDefinition
                // or a partial stream list.
                MLogger.WriteError("Error parsing Graph", ex,true);
            }
        }
        #endregion

        #region properties
        public MeasurementGraph GraphDefinition
        {
            get { return graphDefintion; }
            set { graphDefintion = value; }
        }
        #endregion
    }
}
