namespace Manager.DevHelper.Interfaces
{
    /// <summary>
    /// Edit state of a control on a form (MyTreeList); no caller reads any member through it.
    /// </summary>
    public interface IFormState
    {
    }
}
