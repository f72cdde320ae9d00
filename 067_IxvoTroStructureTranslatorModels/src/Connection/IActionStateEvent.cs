/*
 * Declares an event and its delegate, which pass an action name from FactoryEnumActions and that
 * action's state.
 */
using IxvoTro.StructureTranslator.Models.Enums;

namespace IxvoTro.StructureTranslator.Models.Connection
{
    public interface IActionStateEvent
    {
        event ActionStateHandler ActionStateEvent;
    }

    public delegate void ActionStateHandler(FactoryEnumActions actionName, ActionStateEnum actionState);
}
