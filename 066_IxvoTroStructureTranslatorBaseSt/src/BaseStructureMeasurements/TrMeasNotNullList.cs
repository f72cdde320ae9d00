/*
 * A list that ignores null items on Add, Insert and AddRange. These methods hide rather than
 * override the List methods, so the filter applies only to calls made through this type or a
 * subclass.
 */
using System.Collections.Generic;
using System.Linq;
using InterLayer.Common;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureCommon;

namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureMeasurements
{
    public class TrMeasNotNullList<T> : List<T>
    {
        new public void Add(T item)
        {
            if (item == null) return;
            base.Add(item);
        }
        new public void Insert(int index, T item)
        {
            if (item == null) return;
            base.Insert(index, item);
        }
        new public void AddRange(IEnumerable<T> objects)
        {
            base.AddRange(objects.Where(x => x != null));
        }
    }
}
