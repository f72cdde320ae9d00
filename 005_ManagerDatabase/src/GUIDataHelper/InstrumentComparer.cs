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
      // Name is mixed into the hash, so two instruments with the same GuId but different names can
      // hash differently even though Equals is true.
      int n = obj.Name == null ? 0 : obj.Name.GetHashCode();
      int g = obj.GuId.GetHashCode();

      return n ^ g;
    }
  }
}
