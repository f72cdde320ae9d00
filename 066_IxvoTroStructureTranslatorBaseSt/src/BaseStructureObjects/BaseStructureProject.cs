using System.Collections.Generic;
using System.Linq;
using IxvoTro.BaseStructures;
using IxvoTro.StructureTranslator.Helpers;

namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects
{
    /// <summary>
    /// A structure translated from an instrument or a file: its top-level objects (each with its
    /// children), the instruments that made it, the names read for the positions and the errors
    /// met on the way.
    /// </summary>
    public class BaseStructureProject
    {
        public string Name { get; set; }

        public List<TrStructureObject> StructureObjects { get; } = new List<TrStructureObject>();

        public List<StructureInstrument> StructureInstruments { get; } = new List<StructureInstrument>();

        public List<StructureObjectName> StructureObjectNames { get; } = new List<StructureObjectName>();

        public List<PossitionError> PositionErrorList { get; } = new List<PossitionError>();

        public List<GeneralError> GeneralErrorsList { get; } = new List<GeneralError>();

        /// <summary>
        /// An instrument already in the list is not added again.
        /// </summary>
        public void AddInstrument(StructureInstrument instrument)
        {
            if (instrument != null && !StructureInstruments.Contains(instrument))
                StructureInstruments.Add(instrument);
        }

        public StructureInstrument GetLastInstrument()
        {
            return StructureInstruments.LastOrDefault();
        }

        public void AddObject(TrStructureObject structureObject)
        {
            StructureObjects.Add(structureObject);
        }

        public void AddObjects(IEnumerable<TrStructureObject> structureObjects)
        {
            StructureObjects.AddRange(structureObjects);
        }

        /// <summary>
        /// Every object of the tree, each parent before its children.
        /// </summary>
        public IEnumerable<TrStructureObject> EnumerateAllObjectsInProject()
        {
            return StructureObjects.SelectMany(Enumerate);
        }

        private static IEnumerable<TrStructureObject> Enumerate(TrStructureObject structureObject)
        {
            yield return structureObject;
            foreach (var child in structureObject.ChildList.SelectMany(Enumerate))
                yield return child;
        }

        /// <summary>
        /// True when the tree is deeper than maximumDepth levels (top-level objects are level 1).
        /// </summary>
        public bool ProjectMaximumDepth(int maximumDepth)
        {
            return StructureObjects.Any(o => Depth(o) > maximumDepth);
        }

        private static int Depth(TrStructureObject structureObject)
        {
            return 1 + (structureObject.ChildList.Any() ? structureObject.ChildList.Max(Depth) : 0);
        }

        /// <summary>
        /// Gives each object the path the instrument files it under: one entry a level from the
        /// top (Level 0-based), with the 1-based position among its siblings, e.g. the second child
        /// of the first top-level object gets (0, 1) and (1, 2).
        /// </summary>
        public void CreateUploadTree()
        {
            SetUploadLevels(StructureObjects, new List<LevelIndexAndType>());
        }

        private static void SetUploadLevels(List<TrStructureObject> siblings, List<LevelIndexAndType> parentLevels)
        {
            for (int i = 0; i < siblings.Count; i++)
            {
                var levels = parentLevels.ToList();
                levels.Add(new LevelIndexAndType { Level = parentLevels.Count, LevelIndex = i + 1 });
                siblings[i].UploadIndexLevelsAndTypes = levels;
                SetUploadLevels(siblings[i].ChildList, levels);
            }
        }

        /// <summary>
        /// Links the objects read one by one into a tree by their level paths: an object's parent
        /// is the object at its path less the last level. A parent no record holds is made from the
        /// level's instrument object type (through the id translators) when createMissingParents
        /// is set, else the object stays at the top. The names read for the positions are then
        /// given to the objects at those paths, and only the top-level objects stay in
        /// StructureObjects.
        /// </summary>
        public void CreateStructureElementTree(List<TrBaseObjectIdTranslator> baseObjectIdTranslators, bool createMissingParents)
        {
            var objects = StructureObjects.ToList();
            foreach (var structureObject in objects.OrderBy(o => o.IndexLevelsAndTypes.Count).ToList())
            {
                var path = structureObject.IndexLevelsAndTypes;
                if (path.Count < 2 || structureObject.Parrent != null)
                    continue;
                var parent = FindOrCreate(objects, path.Take(path.Count - 1).ToList(), baseObjectIdTranslators, createMissingParents);
                if (parent == null)
                    continue;
                parent.ChildList.Add(structureObject);
                structureObject.Parrent = parent;
            }

            foreach (var name in StructureObjectNames)
            {
                var named = objects.FirstOrDefault(o => SamePath(o.IndexLevelsAndTypes, name.IndexLevelsAndTypes));
                if (named == null)
                    continue;
                named.Name = name.Name;
                named.GuIds.OriginalGuId = name.OriginalId;
            }

            StructureObjects.Clear();
            StructureObjects.AddRange(objects.Where(o => o.Parrent == null).OrderBy(o => o.Possition));
        }

        private TrStructureObject FindOrCreate(List<TrStructureObject> objects, List<LevelIndexAndType> path,
            List<TrBaseObjectIdTranslator> baseObjectIdTranslators, bool createMissingParents)
        {
            var existing = objects.FirstOrDefault(o => SamePath(o.IndexLevelsAndTypes, path));
            if (existing != null || !createMissingParents)
                return existing;

            var translator = baseObjectIdTranslators?.FirstOrDefault(t => t.InstrumentObjectId == path.Last().LevelType);
            if (translator == null)
                return null;

            var created = new TrStructureObject(GetLastInstrument(), RandomGenerator.Generate(16)) { IndexLevelsAndTypes = path };
            created.SetBaseObjectId(translator.TranslatedObjectId);
            created.Possition = objects.Count + 1;
            objects.Add(created);
            if (path.Count > 1)
            {
                var parent = FindOrCreate(objects, path.Take(path.Count - 1).ToList(), baseObjectIdTranslators, true);
                if (parent != null)
                {
                    parent.ChildList.Add(created);
                    created.Parrent = parent;
                }
            }
            return created;
        }

        private static bool SamePath(List<LevelIndexAndType> a, List<LevelIndexAndType> b)
        {
            return a.Count == b.Count && a.Zip(b, (x, y) => x.Level == y.Level && x.LevelIndex == y.LevelIndex && x.LevelType == y.LevelType).All(s => s);
        }
    }

    /// <summary>
    /// The structure translated from a Eurotest-family instrument.
    /// </summary>
    public class EurotestStructureProject : BaseStructureProject
    {
    }
}
