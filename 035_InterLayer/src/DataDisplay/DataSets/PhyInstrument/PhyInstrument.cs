/*
 * Defines an instrument entity, built from an id and a name and optionally a parent, that displays
 * as its Name and reports save errors; PhyInstruments is the matching collection type.
 */
using InterLayer;
using InterLayer.Common.Errors;
using InterLayer.Core;

namespace DataDisplay.DataSets.PhyInstrument
{
    public class PhyInstrument : CoreEntity<PhyInstrument>
    {
        public PhyInstrument(int id, string name) : base(id, name)
        {
        }

        public PhyInstrument(int id, string name, PhyInstrument parrent) : base(id, name, parrent)
        {
        }

        public override string ToString() => Name;

        public override SavableErrors IsSavable()
        {
            SavableErrors errors = new SavableErrors();

            // This is the only check: a Name that fails TextContainsOnlyAnsiCcharachters adds one
            // WrongValue error, and otherwise the returned collection is empty.
            if (!SmartHelpers.RegexMatch.TextContainsOnlyAnsiCcharachters(Name))
                errors.Add(new InterLayer.Common.Errors.ClasicSavableError("ParameterBase", "ParameterBase", Id, -1, SavableErrorEnum.WrongValue, "Text (Name) contains illegal chars!"));

            return errors;
        }
    }


    public class PhyInstruments : CoreEntities<PhyInstrument, PhyInstruments>
    {
    }
}
