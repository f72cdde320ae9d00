namespace IxvoTro.StructureTranslator.Models.Connection
{
    /// <summary>
    /// A physical link to an instrument (serial port or Ethernet).
    /// </summary>
    public interface IPhyConnection
    {
        /// <summary>
        /// One summary line of the link's settings.
        /// </summary>
        string SettingsStr();
    }
}
