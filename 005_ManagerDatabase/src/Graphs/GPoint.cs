/*
 * Holds one point's values as an untyped Array that is replaced as a whole.
 */
using System;

namespace Manager.Database.Graphs
{
    public class GPoint
    {
        #region attributes
        private Array values;
        #endregion
        #region properties
        public Array Values
        {
            get { return values; }
            set { values = value; }
        }
        #endregion
    }
}
