/*
 * Names of action commands an autotest can hold, numbered 0 to 5.
 */
namespace Manager.Database.StructureDefinition.Autotests
{
    public enum AutotestActionCommandName
    {
        PIN,
        Comment,
        Warning,
        Picture,
        Info,
        Ext_Command
    }
}
