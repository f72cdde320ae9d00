namespace IxvoTro.Legacy.Models.Interfaces
{
    /// <summary>
    /// Checks a project before it is uploaded to a Eurotest XE.
    /// </summary>
    internal interface IEurotestXeObsoleteProjectChecker : IObsoleteProjectChecker
    {
    }
}
