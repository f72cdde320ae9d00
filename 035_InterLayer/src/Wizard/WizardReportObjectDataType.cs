/*
 * Names one report data type by an integer id and a text value. Equality and hashing use only the
 * id, so (1,"Number") and (1,"Text") count as equal. The == and != operators follow the same rule
 * and treat two nulls as equal.
 */
using System;
using static InterLayer.InterLayer;

namespace InterLayer.Wizard
{
    [Serializable]
    public class WizardReportObjectDataType
    {
        #region Properties

        public int Id { get; }
        public string Value { get; }
        public string GuId { get; private set; }

        #endregion

        #region constructor(s)

        public WizardReportObjectDataType(int id, string val)
        {
            Id = id;
            Value = val;
        }

        #endregion

        #region operators ovverrides

        public override bool Equals(System.Object obj)
        {
            if (obj == null) return false;
            var p = obj as WizardReportObjectDataType;
            if ((object)p == null) return false;
            return p.Id == Id;
        }

        public bool Equals(WizardReportObjectDataType p)
        {
            if ((object)p == null) return false;
            return p.Id == Id;
        }

        /// <summary>
        /// Returning the id directly keeps the hash consistent with the id-only equality.
        /// </summary>
        public override int GetHashCode()
        {
            return Id;
        }

        public static bool operator ==(WizardReportObjectDataType a, WizardReportObjectDataType b)
        {
            if (ReferenceEquals(a, b))           //similar to (object) a.ReferenceEquals(b) with nice null check...
            {
                return true;
            }
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }
            return a.Id == b.Id;
        }

        public static bool operator !=(WizardReportObjectDataType a, WizardReportObjectDataType b)
        {
            return !(a == b);
        }

        #endregion

    }
}
