using Manager.Database.GUIDataHelper;

namespace Manager.Helpers
{
    /// <summary>
    /// What the measurement editors let the user change in each edit mode.
    /// </summary>
    public static class ApplicationAppearence
    {
        /// <summary>
        /// Whether a value of the given category may be edited in the given mode. The read-only
        /// modes allow nothing, Parameters only parameters, WithLimits parameters and limits; every
        /// other mode allows all categories.
        /// </summary>
        public static bool CanBeEdit(FunctionControlEditMode editMode, DataHelper.CategoryIndex categoryIndex)
        {
            switch (editMode)
            {
                case FunctionControlEditMode.ShownMode:
                case FunctionControlEditMode.View:
                case FunctionControlEditMode.ViewOnly:
                case FunctionControlEditMode.Readonly:
                case FunctionControlEditMode.ReadonlySwitching:
                case FunctionControlEditMode.FunctionView:
                    return false;
                case FunctionControlEditMode.Parameters:
                    return categoryIndex == DataHelper.CategoryIndex.Parameters;
                case FunctionControlEditMode.WithLimits:
                    return categoryIndex == DataHelper.CategoryIndex.Parameters || categoryIndex == DataHelper.CategoryIndex.Limits;
                default:
                    return true;
            }
        }
    }
}
