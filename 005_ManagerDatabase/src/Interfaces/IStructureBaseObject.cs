/*
 * Disposable contract for a structure object that has a path, a name, a property collection, a
 * list of single tests, a tree mask, a status, and loading and new flags.
 */
using Manager.Database.GUIDataHelper;
using System;
using InterLayer.Common.Statuses;

namespace Manager.Database.Interfaces
{
    public interface IStructureBaseObject : IDisposable
    {
        string StructurePath { get; set; }

        string ObjectName { get; set; }

        PropertyParameterCollection Properties { get; set; }

        IBaseObjectBindingList SingleTestCollection { get; set; }

        TreeViewDataMask TvdMask { get; set; }

        string Name { get; }

        GeneralStatusWraper Status { get; set; }

        bool IsLoading { get; set; }

        bool IsNew { get; set; }
    }
}
