/*
 * Holds a bindable list of table rows and offers filtered views of it by runtime row type:
 * results, limits, parameters and graphs. Each view is a lazy OfType query, so it reflects the
 * list's contents at the time it is enumerated.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Manager.Database.GUIDataHelper;

namespace Manager.Database.Interfaces {
    public class ListTableRowData : BindingList<ITableRowData> {
        public IEnumerable<ITableRowData> Results {
            get {
                return this.OfType<ResultTableRowData>();
            }
        }

        public IEnumerable<ITableRowData> Limits {
            get {
                return this.OfType<LimitTableRowData>();
            }
        }

        public IEnumerable<ITableRowData> Parameters {
            get {
                return this.OfType<ParameterTableRowData>();
            }
        }

        public IEnumerable<ITableRowData> Graphs {
            get {
                return this.OfType<GraphTableRowData>();
            }
        }
    }
}
