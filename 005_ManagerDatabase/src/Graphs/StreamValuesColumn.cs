/*
 * Describes one stream column: its unit wrapper, its position in each row, and an optional caption
 * and name. The constructor stores the unit inside a GraphAxisUnit created by the field
 * initializer. UnitAndPrefixes is therefore non-null unless it is replaced. Caption and Name stay
 * null until they are assigned.
 */
using InterLayer.Common.UnitsAndPrefixes;

namespace Manager.Database.Graphs
{
    public class StreamValuesColumn
    {
        private string caption;
        private string name;
        private int columnIndex;

        private GraphAxisUnit unitAndPrefixes=new GraphAxisUnit();

        public GraphAxisUnit UnitAndPrefixes
        {
            get { return unitAndPrefixes; }
            set { unitAndPrefixes = value; }
        }

        #region properties
        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        #endregion

        #region contructor
       
        
        public StreamValuesColumn( UnitAndPrefix unitAndPrefixes,int index)
        {
            // GStream later reads this unit back through
            // Columns[i].UnitAndPrefixes.UnitAndPrefixes to convert stored values.
            this.unitAndPrefixes.UnitAndPrefixes = unitAndPrefixes;
            columnIndex = index;
        }
        #endregion

        public int ColumnIndex
        {
            get { return columnIndex; }
            set { columnIndex = value; }
        }
    }
}
