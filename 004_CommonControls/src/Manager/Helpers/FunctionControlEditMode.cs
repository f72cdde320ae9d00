namespace Manager.Helpers
{
    /// <summary>
    /// How a measurement, inspection or autotest command editor opens: which values may be changed
    /// and what the caller does after the editor closes.
    /// </summary>
    public enum FunctionControlEditMode
    {
        /// <summary>Parameters, limits and results may all be changed.</summary>
        EditMode,
        /// <summary>Everything is shown, nothing may be changed.</summary>
        ShownMode,
        /// <summary>Only parameters may be changed.</summary>
        Parameters,
        /// <summary>Parameters and limits may be changed.</summary>
        WithLimits,
        /// <summary>Every value may be changed (older editor).</summary>
        Full,
        /// <summary>Read only.</summary>
        View,
        /// <summary>Read only; the editor offers no way to switch to editing.</summary>
        ViewOnly,
        /// <summary>Read only, opened from a step that is locked.</summary>
        Readonly,
        /// <summary>Read only, but the user may switch the editor to editing.</summary>
        ReadonlySwitching,
        /// <summary>An existing item is edited.</summary>
        Edit,
        /// <summary>A new item is added.</summary>
        Add,
        /// <summary>An existing autotest command is changed.</summary>
        Change,
        /// <summary>A measurement is shown from the results grid.</summary>
        FunctionView,
        /// <summary>A measurement is edited from the results grid, which is refreshed afterwards.</summary>
        UpdateTableViewAfterEdit,
        /// <summary>As UpdateTableViewAfterEdit, for a measurement that holds graphs.</summary>
        UpdateTableViewAfterEditWithGraphs
    }
}
