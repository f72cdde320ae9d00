/*
 * List of IStep items that forwards each added step's StateChanged event as one collection-level
 * event. Every Add overload builds a Step and passes it to Add(IStep), which attaches the
 * forwarding handler. The indexer also accepts negative indexes counted from the end, which
 * Add(IStep) uses to reach the step it has just appended.
 */
using System;
using System.Collections.Generic;
using Manager.Main.Communication;

[Serializable]
public class StepCollection : List<IStep>
{
    #region Public Events

    /// <summary>
    /// Raised with the collection as sender whenever any step added through Add(IStep) changes
    /// state.
    /// </summary>
    public event StateChangedEventHandler StateChanged;

    #endregion // Public Events

    #region Public Methods

    //step
    public new void Add(IStep step)
    {
        // Add hides List.Add instead of overriding it, so a step added through a List<IStep>
        // reference is stored without the handler.
        base.Add(step);
        // Index -1 is the last element, which is the step just appended.
        this[-1].StateChanged += StepCollection_StateChanged;
     }

    //doWork, description, controlType
    public void Add(DoWorkDelegate doWork, string description, StepControlType controlType, string groupName = "")
    {
        // The description-only overload passes no StepActionType to Step; the other overloads pass
        // null for the description.
        Add(new Step(doWork, description, controlType) { GroupName = groupName });
    }

    //doWork, StepActionType, controlType
    public void Add(DoWorkDelegate doWork, StepActionType stepActionType, StepControlType controlType, string groupName = "")
    {
        Add(new Step(doWork, null, stepActionType, controlType) { GroupName = groupName });
    }

    //doWork, StepActionType
    public void Add(DoWorkDelegate doWork, StepActionType stepActionType, string groupName = "")
    {
        Add(new Step(doWork, null, stepActionType, StepControlType.None) { GroupName = groupName});
    }

    //doWork, description, StepActionType, controlType
    public void Add(DoWorkDelegate doWork, string description, StepActionType stepActionType, StepControlType controlType, string groupName = "")
    {
        Add(new Step(doWork, description, stepActionType, controlType) { GroupName = groupName });
    }

    #endregion // Public Methods

    #region Public Properties

    /// <summary>
    /// Negative indexes count from the end: with Count 3, index -1 maps to 2 and -3 maps to 0,
    /// while -4 gives -1, which the base indexer rejects with ArgumentOutOfRangeException.
    /// </summary>
    public new IStep this[int index]
    {
        get
        {
            if (index >= 0)
            {
                return base[index];
            }
            else
            {
                return base[this.Count + index];
            }
        }
        set
        {
            if (index >= 0)
            {
                base[index] = value;
            }
            else
            {
                base[this.Count + index] = value;
            }
        }
    }

    #endregion // Public Properties

    #region Private Methods

    /// <summary>
    /// Copies args unchanged but replaces the step as sender with this collection.
    /// </summary>
    private void StepCollection_StateChanged(object sender, StateChangedEventArgs args)
    {
        if (StateChanged != null)
        {
            StateChanged(this, args);
        }
    }

    #endregion // Private Methods
}
