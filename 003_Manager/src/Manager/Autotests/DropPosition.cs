namespace Manager.Autotests
{
    /// <summary>
    /// Where a command dropped on a step goes: before its commands (the header), after them, or at the drop point.
    /// </summary>
    public enum DropPosition
    {
        First,
        Last,
        Insert
    }
}
