namespace Manager.Autotests
{
    /// <summary>
    /// Ids of the autotest command definitions (AutotestDataDisplay.Commands) that the editor
    /// looks for.
    /// </summary>
    public static class CommandId
    {
        /// <summary>
        /// The single test command that holds a measurement, an inspection or a custom inspection.
        /// </summary>
        public const int Measurement = 10;

        public const int ResultScreen = 12;
    }
}
