/*
 * Names of flow command properties, numbered from 0 (Warning) to 10 (Command) in declaration
 * order.
 */
namespace Manager.Database.StructureDefinition.Autotests
{
    public enum FlowCommandPropertyName
    {
        Warning,
        Comment,
        Picture,
        Duration,
        Output,
        OnPass,
        OnFail,
        OnEndWithoutStatus,
        WasAborted,
        PINNumber,
        Command
    }
}
