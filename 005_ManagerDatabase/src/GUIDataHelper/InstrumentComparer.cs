using System.Collections.Generic;

namespace Manager.Database.GUIDataHelper {
  /// <summary>
  /// Instruments are equal when their GuIds are equal; Name does not affect equality.
  /// </summary>
  public class InstrumentComparer : IEqualityComparer<Instrument> {
    public bool Equals(Instrument x, Instrument y) {
      if (x == y) return true;
      if (x == null || y == null) return false;
      return x.GuId.Equals(y.GuId);
    }

    public int GetHashCode(Instrument obj) {
      // Only GuId contributes to the hash, so instruments that are Equal
      // always hash the same regardless of Name.
      int g = obj.GuId.GetHashCode();

      return g;
    }
  }
}
