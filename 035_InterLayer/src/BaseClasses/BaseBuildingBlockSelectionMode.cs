namespace InterLayer.BaseClasses
{
    /// <summary>
    /// This stores the current selection mode
    /// - Single: Simple single selection items, like an operator, a component...
    /// - Multiple: Multiple selection element, a list like item: a note...everything marked with [AttributeClassType(TypeOfListItems = typeof].
    /// A combination of single elements in one object. 
    /// </summary>
    public enum BaseBuildingBlockSelectionMode
    {
        Single,
        Multiple
    }
}
