/*
 * Records one reference between a wizard parameter and a database parameter, optionally narrowed
 * to an attribute id on each side. Value equality over those four keys lets
 * ReferenceWizardDataList skip duplicates. Equals and the == operator follow the same rules, and
 * GetHashCode mixes the same four keys.
 */
using System.Collections.Generic;
using InterLayer.DBParameters.DataSets.StructureParameters;

namespace InterLayer.Wizard.WizardParameters
{
    public class ReferenceWizardData
    {
        public WizardParameter WizardParameter { get; private set; }

        public StructureParameter DataBaseParameter { get; private set; }
        public int? WizardAttributeId { get; private set; }

        public int? DataBaseAttributeId { get; private set; }

        public ReferenceWizardData(WizardParameter wizParam, StructureParameter dbParam, int? wizAttId, int? dbAttId)
        {
            DataBaseParameter = dbParam;
            WizardParameter = wizParam;
            WizardAttributeId = wizAttId;
            DataBaseAttributeId = dbAttId;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            var p = obj as ReferenceWizardData;
            if ((object)p == null) return false;
            return Equals(p);
        }

        /// <summary>
        /// Compares the parameter ids and the two optional attribute ids. Both parameters must be
        /// non-null on both objects, since their Id is read without a check. Two nullable ids
        /// compare equal when both are null.
        /// </summary>
        public bool Equals(ReferenceWizardData p)
        {
            if ((object)p == null) return false;
            if (p.DataBaseParameter.Id != DataBaseParameter.Id)
            {
                return false;
            }
            if (p.WizardParameter.Id != WizardParameter.Id)
            {
                return false;
            }
            if (p.DataBaseAttributeId != DataBaseAttributeId)
            {
                return false;
            }
            if (p.WizardAttributeId != WizardAttributeId)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// XORs whichever ids are present, so equal objects always hash alike. For example, wizard
        /// id 3 and database id 5 with no attribute ids give 3 ^ 5 = 6, and swapping them gives the
        /// same hash.
        /// </summary>
        public override int GetHashCode()
        {
            int retVal = 0;

            if (WizardParameter != null)
            {
                retVal ^= WizardParameter.Id;
            }

            if (DataBaseParameter != null)
            {
                retVal ^= DataBaseParameter.Id;
            }

            if (DataBaseAttributeId.HasValue)
            {
                retVal ^= DataBaseAttributeId.Value;
            }
            if (WizardAttributeId.HasValue)
            {
                retVal ^= WizardAttributeId.Value;
            }

            return retVal;
        }

        /// <summary>
        /// ReferenceEquals makes two nulls equal; exactly one null is unequal, and otherwise value
        /// Equals decides.
        /// </summary>
        public static bool operator ==(ReferenceWizardData a, ReferenceWizardData b)
        {
            if (ReferenceEquals(a, b))           //similar to (object) a.ReferenceEquals(b) with nice null check...
            {
                return true;
            }
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }
            return a.Equals(b);
        }

        public static bool operator !=(ReferenceWizardData a, ReferenceWizardData b)
        {
            return !(a == b);
        }
    }

    public class ReferenceWizardDataList : List<ReferenceWizardData>
    {
        /// <summary>
        /// List.Contains falls back to the Equals(object) override, which forwards to the four-key
        /// comparison, so a value-equal entry is not added twice. The check scans the whole list on
        /// every call.
        /// </summary>
        public void AddSmart(ReferenceWizardData dataIn)
        {
            if (!Contains(dataIn))
            {
                Add(dataIn);
            }
        }
    }
}
