/*
 * Named list type for NodesItemId entries, adding no members of its own.
 */
using System.Collections.Generic;

namespace Manager.Main
{
    public class NodesItemIds : List<NodesItemId>
    {

    }
}
