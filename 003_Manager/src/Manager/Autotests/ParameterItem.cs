using System.Linq;

namespace Manager.Autotests
{
    /// <summary>
    /// The parameter value types that the measurement editor hides when it edits a measurement of
    /// an autotest step, found in the catalogue by name; a name the catalogue lacks hides nothing.
    /// </summary>
    public static class ParameterItem
    {
        public static int Skaliranje => IdOf(nameof(Skaliranje));

        public static int WaitingTime => IdOf(nameof(WaitingTime));

        public static int Time2 => IdOf(nameof(Time2));

        private static int IdOf(string name) =>
            InterLayer.InterLayer.IntLayer.ParameterDataTypes.FirstOrDefault(x => x.Name == name)?.Id ?? -1;
    }
}
