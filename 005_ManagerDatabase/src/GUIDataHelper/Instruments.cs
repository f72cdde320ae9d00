/*
 * Ordered list of Instrument objects that serializes as one container element holding each entry's
 * ToXML output, and treats an empty list as virtual.
 */
using System.Collections.Generic;
using System.Xml.Linq;

using Manager.Database.Interfaces;
using Manager.Util;

namespace Manager.Database.GUIDataHelper {
  public class Instruments : List<Instrument> {
    #region| Methode |

    public XElement XmlElement { get; set; }

    internal XElement ToXML() {
      XElement instrumentsEle = new XElement(MStructure.Instruments.ToString());
      foreach (Instrument instrument in this) {
        instrumentsEle.Add(instrument.ToXML());
      }
      return instrumentsEle;
    }

    public bool IsVirtual() {
      // With no entries the list counts as virtual. Otherwise only the first entry is checked.
      if (Count == 0) return true;
      return this[0].IsVirtual;
    }

    public Instrument GetFirst() {
      if (Count == 0) return null;
      return this[0];
    }

    #endregion
  }
}
