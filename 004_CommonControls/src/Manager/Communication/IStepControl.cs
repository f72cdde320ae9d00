namespace Manager.Communication
{
    /// <summary>
    /// A control that the communication dialog shows for one step of a sequence.
    /// </summary>
    public interface IStepControl
    {
        bool WaitForUser { get; }

        void FillStepData();

        void UpdateCounter(long number, long total, string progressName);

        void StopControlAnimation();
    }
}
