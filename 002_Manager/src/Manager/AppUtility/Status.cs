using System;

namespace Manager.AppUtility
{
    /// <summary>
    /// Serializable pass/fail outcome with explicit values 0, 1 and 2.
    /// </summary>
    [Serializable]
    public enum Status
    {
        Nothing=0,
        Pass=1,
        Fail=2,
    }
}
