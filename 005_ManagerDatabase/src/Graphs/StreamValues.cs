/*
 * Table of stream rows stored as Arrays, with a column list that describes each slot. Helpers
 * check a row and format one column as strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Manager.Util;

namespace Manager.Database.Graphs
{
    public class StreamValues : List<Array>
    {
        private List<StreamValuesColumn> columns=new List<StreamValuesColumn>();

        public List<StreamValuesColumn> Columns
        {
            get { return columns; }
            set { columns = value; }
        }

        /// <summary>
        /// Checks if value on row number and column 0 and 1 are not null 
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public bool IsValidValue(int row)
        {
            // A row with fewer than two slots throws here, as does a row index out of range.
            if (this[row].GetValue(0) == null || this[row].GetValue(1) == null)
                return false;
            return true;
        }

        /// <summary>
        /// id is used as the slot position in each row. StoredValue entries are formatted without
        /// prefix and unit, nulls become empty strings, and other values use ToString. The result
        /// has one entry per row.
        /// </summary>
        public string[] GetColumnValues(int id)
        {
            List<string> values = new List<string>();
            foreach (var item in this)
            {
                if (item.GetValue(id) is StoredValue)
                    values.Add((item.GetValue(id) as StoredValue).ToStringWithoutPrefUnit(true));
                else if(item.GetValue(id)==null)
                    values.Add(string.Empty);
                else
                    values.Add(item.GetValue(id)?.ToString());
            }
            return values.ToArray();
        }
    }
}
