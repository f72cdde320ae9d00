/*
 * Internal output states; Empty is set to 5, so the values 3 and 4 have no name.
 */
namespace Manager.Database.uBasic
{
    internal enum PassFailOutput
    {
        None,
        Pass,
        Fail,

        Empty = 5
    }
}
