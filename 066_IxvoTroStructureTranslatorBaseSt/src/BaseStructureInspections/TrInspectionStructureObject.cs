/*
 * Wraps one inspection fetched by id through InterLayer.IntLayer.Inspections and writes it as an
 * IT element. The constructor loads the inspection and sets the defaults. ToXml writes the ids,
 * the linked instrument, the test time, the comment and the status, and appends the instrument to
 * the list shared by every structure being written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using InterLayer.Common.Statuses;
using InterLayer.Measurements.DataSets.Inspections;
using IxvoTro.BaseStructures;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.Common;
using IxvoTro.StructureTranslator.Helpers;

namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureInspections
{
    public class TrInspectionStructureObject : TrMeasStructureObjectCommon<Inspection>
    {
        public List<TrInspectionValue> CustomValues { get; set; }

        public TrInspectionCustomValue<DateTime> TestDateTime { get; set; }
        
        public TrInspectionCustomValue<string> Comment { get; set; }
        
        public TrInspectionStructureObject(string guid, int baseObjectId)
        {
            CustomValues = new List<TrInspectionValue>();
            // Starts at a fixed default date, so a DT element is written even when no test time is
            // set.
            TestDateTime =  new TrInspectionCustomValue<DateTime>(){Value = new DateTime(1800,1,1)};

            // The id must exist; otherwise construction fails with an exception.
            var dataBaseBaseObject = InterLayer.InterLayer.IntLayer.Inspections.GetById(baseObjectId);
            if (dataBaseBaseObject == null)
            {
                throw new Exception("Implementation Exception: inspection in TrInspectionStructureObject : StructureBaseCommon<Inspection>  NotFound");
            }
            BaseObject = dataBaseBaseObject;
            Status = new GeneralStatusWraper(GeneralStatus.NoStatus);
            GuId = guid;
        }

        
        public override XElement ToXml(List<StructureInstrument> instruments)
        {
            
            XElement result = new XElement("IT");
            result.Add(new XAttribute("Id", GuId));

            // <Type>1</Type>
            result.Add(new XElement("Type", "0"));

            // <IID>1</IID>
            result.Add(new XElement("IID", BaseObject.Id));


            // <IGuId>{A2A54465-5F09-489A-A565-FC00C86CBA89}</IGuId>
            if (Instrument != null)
            {
                // instruments belongs to the caller and is shared with the other structures, so
                // this method can change it.
                result.Add(new XElement("IGuId", Instrument.GuId));
                // If instrument exists in other structure it will not be added so only one instrument can be written
                if (instruments.All(x => x.GuId != Instrument.GuId))
                {
                    instruments.Add(Instrument);
                }
            }

            // <DT>2008-05-07T11:12:00</DT>
            if (TestDateTime != null)
            {
                result.Add(new XElement("DT", ElsalixDateTimeHelper.ToElsalixDateTime(TestDateTime.Value)));
            }

            // Comment starts as null, so no C element appears until a caller assigns one.
            if (Comment != null)
            {
                result.Add(new XElement("C", Comment.Value));
            }

            // <S>3</S>
            result.Add(new XElement("S", ((int)Status.Value).ToString()));    
            return result;
        }
    }
}
