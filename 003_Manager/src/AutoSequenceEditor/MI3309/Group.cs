namespace AutoSequenceEditor.MI3309
{
    /// <summary>
    /// Which list of a measurement a grid property row comes from.
    /// </summary>
    public enum Group
    {
        Parameters,
        Limits
    }
}
