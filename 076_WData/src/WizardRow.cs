/*
 * Reads one row from XML. The Id attribute becomes StructureObjectId, and every RowData element
 * beneath the row, at any depth, becomes a WizardRowData entry. The collection class below is a
 * plain list of such rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using InterLayer.Wizard.WizardParameters;
using InterLayer.Measurements.DataSets.Measurement;
using InterLayer.Measurements.DataSets.Result;
using Manager.Database;
using Manager.Database.Rules;
using static Manager.Util.MStructure;
using Manager.Util;

namespace WData
{
    public class WizardRow
    {
        public string StructureObjectId { get; set; }

        public WizardRow(XElement xElt)
        {
            if (xElt != null)
            {
                if(xElt.Attribute(MStructure.Id.StringValue) != null)
                    StructureObjectId = xElt.Attribute(MStructure.Id.StringValue).Value;
                // AddRange appends to the collection created by the field initializer, so
                // RowDataColl is never null after construction unless it is later set to null.
                RowDataColl.AddRange(xElt.Descendants("RowData").Select(r => new WizardRowData(r)));
            }
        }

        public WizardRow()
        { }

        public WizardRowDataCollection RowDataColl
        {
            get { return rowDataColl; }
            set { rowDataColl = value; }
        }
        WizardRowDataCollection rowDataColl = new WizardRowDataCollection();
    }

    public class WizardRowCollection : List<WizardRow>
    {
    }
}
