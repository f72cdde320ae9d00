/*
 * Contract a form implements to answer whether it may close, plus a hard-close flag.
 */
namespace Manager.Database.Interfaces
{
    public interface IManagedForm
    {
        bool CanIBeClosed(object someParams);
        bool HardClose { get; set; }
    }
}
