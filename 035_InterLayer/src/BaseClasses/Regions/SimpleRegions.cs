/*
 * SimpleRegion is a compact reference to a master Id plus a bitmask of selected children; its own
 * master mask is looked up from the repository when it is built from Ids. SimpleRegions keeps one
 * entry per master Id and ORs the child masks of duplicates. It offers overlap and subset checks
 * and reads and writes XML and "id-mask;" strings. SimpleRegionRepository is a lazily built,
 * process-wide cache taken from IntLayer.DbRegions, and it converts between simple and full
 * DataBaseRegion forms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace InterLayer.BaseClasses.Regions
{
    [Serializable]
    public class SimpleRegion
    {
        private long _childMaskValue;

        public long MaskValue { get; private set; }

        public int Id { get; set; }

        public long ChildMaskValue
        {
            get { return _childMaskValue; }
            private set { _childMaskValue = value; }
        }

        #region Constructors


        /// <summary>
        /// The master Id must already be in the repository's dictionary, or GetMaskByMasterId
        /// throws KeyNotFoundException.
        /// </summary>
        public SimpleRegion(int masterRegion, long childMaskValue)
        {
            this.Id = masterRegion;
            this.ChildMaskValue = childMaskValue;
            this.MaskValue = SimpleRegionRepository.RegionRepository.GetMaskByMasterId(masterRegion);
        }
        /// <summary>
        /// Copies MaskValue directly, so this constructor does not touch the repository.
        /// </summary>
        public SimpleRegion(SimpleRegion simpleRegion)
        {
            this.Id = simpleRegion.Id;
            this._childMaskValue = simpleRegion.ChildMaskValue;
            this.MaskValue = simpleRegion.MaskValue;
        }
        #endregion


        /// <summary>
        /// Used by UniteRegion to merge a duplicate entry's child bits.
        /// </summary>
        public void SetChildMaskValue(long mask)
        {
            _childMaskValue = mask;
        }
        public override string ToString()
        {
            // Example: "3 - 5".
            return string.Format("{0} - {1}", Id, ChildMaskValue);
        }

        public SimpleRegion Clone()
        {
            return new SimpleRegion(this);
        }
    }



    [Serializable]
    public class SimpleRegions : List<SimpleRegion>
    {
    
        public SimpleRegions() : base() { }
        /// <summary>
        /// Parses the format written by ToRegionXml; repeated master Ids are merged by Add.
        /// </summary>
        public SimpleRegions(XElement xElement)
        {
            foreach (XElement masterElement in xElement.Elements("childRegionMask"))
            {
                var masterCode = Convert.ToInt32(masterElement.Attribute("masterRegionId").Value);
                // The child mask is read as a long, matching the mask type.
                var masterChildMaskValue = Convert.ToInt64(masterElement.Value);

                Add(new SimpleRegion(masterCode, masterChildMaskValue));
            }
        }

        /// <summary>
        /// A null argument fails the count test. With equal counts and unique Ids per list, each
        /// master must exist on the other side with an identical child mask.
        /// </summary>
        public bool AreSameRegions(SimpleRegions regions)
        {
            if (this.Count != regions?.Count)
            {
                return false;
            }

            foreach (var masterRegion in this)
            {
                var certMasterRegion = regions.SingleOrDefault(x => x.Id == masterRegion.Id);
                if (masterRegion.ChildMaskValue != certMasterRegion?.ChildMaskValue)
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// True when the master exists here and shares at least one child bit. Example: local {1:
        /// 0b110} contains {1: 0b011}, though ContainsExcactRegion would reject it.
        /// </summary>
        public bool ContainsRegion(SimpleRegion region)
        {
            var containing = this.SingleOrDefault(x => x.Id == region.Id);

            if (containing == null)
            {
                return false;
            }

            if ((containing.ChildMaskValue & region.ChildMaskValue) == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each region given must share at least one child bit with a local master, not every bit.
        /// An empty argument gives true.
        /// </summary>
        public bool ContainsRegions(SimpleRegions regions)
        {
            foreach (var mask in regions)
            {
                var containing = this.SingleOrDefault(x => x.Id == mask.Id);

                if (containing == null)
                {
                    return false;
                }

                if ((containing.ChildMaskValue & mask.ChildMaskValue) == 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// An empty argument gives false.
        /// </summary>
        public bool ContainsAnyOfRegions(SimpleRegions regions)
        {
            return regions.Any(mask => this.ContainsRegion(mask));
        }

        public bool ContainsMasterRegion(int masterRegionId)
        {
            if (this.Any(x => x.Id == masterRegionId))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Requires every child bit of region to be set locally.
        /// </summary>
        public bool ContainsExcactRegion(SimpleRegion region)
        {
            var tmp = this.SingleOrDefault(x => x.Id == region.Id);
            if (tmp == null)
            {
                return false;
            }

            if ((tmp.ChildMaskValue & region.ChildMaskValue) != region.ChildMaskValue)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Keeps Ids unique: an existing entry absorbs the new child bits instead of a second entry
        /// being added.
        /// </summary>
        public new void Add(SimpleRegion item)
        {
            var exist = this.SingleOrDefault(a => a.Id == item.Id);
            if (exist == null)
            {
                base.Add(item);
            }
            else
            {
                UniteRegion(exist, item);
            }
        }

        /// <summary>
        /// When merging, the index is ignored and the existing entry stays where it is.
        /// </summary>
        public new void Insert(int index, SimpleRegion item)
        {
            var exist = this.SingleOrDefault(a => a.Id == item.Id);
            if (exist == null)
            {
                base.Insert(index, item);
            }
            else
            {
                UniteRegion(exist, item);
            }
        }
        /// <summary>
        /// Routed through Add so that duplicates merge.
        /// </summary>
        public new void AddRange(IEnumerable<SimpleRegion> items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }

        private void UniteRegion(SimpleRegion currReg, SimpleRegion newReg)
        {
            var unitedMask = currReg.ChildMaskValue | newReg.ChildMaskValue;
            currReg.SetChildMaskValue(unitedMask);
        }

        /// <summary>
        /// Writes one childRegionMask element per entry, with the child mask as text and the master
        /// Id as an attribute.
        /// </summary>
        internal XElement ToRegionXml(string naming)
        {
            var element = new XElement(naming);
            foreach (var dataBaseRegion in this)
            {
                var path = new XElement("childRegionMask", dataBaseRegion.ChildMaskValue);
                path.Add(new XAttribute("masterRegionId", dataBaseRegion.Id));
                element.Add(path);
            }
            return element;
        }

        /// <summary>
        /// Rebuilds each entry from Ids, so MaskValue is read again from the repository rather than
        /// copied.
        /// </summary>
        public SimpleRegions Clone()
        {
            var ret = new SimpleRegions();
            foreach (var local in this)
            {
                ret.Add(new SimpleRegion(local.Id, local.ChildMaskValue));
            }
            return ret;
        }

        /// <summary>
        /// Entries look like "master-childMask" separated by ';'; a leading '-' negates the master
        /// Id. Example: "3-5;-2-1;" gives (3, 5) and (-2, 1), and the empty last segment is
        /// skipped.
        /// </summary>
        internal static SimpleRegions GetRegionsFromStringLine(string dataIn)
        {
            var regions = new SimpleRegions();

            foreach (var region in dataIn.Split(';'))
            {
                if (string.IsNullOrEmpty(region))
                {
                    continue;
                }

                int multiple = 1;
                var actualTag = region;
                if (actualTag.StartsWith("-"))
                {
                    multiple = -1;
                    actualTag = actualTag.TrimStart('-');
                }

                var splitedTag = actualTag.Split('-');
                var masterRegion = Convert.ToInt32(splitedTag[0]) * multiple;
                var childRegion = Convert.ToInt64(splitedTag[1]);

                regions.Add(new SimpleRegion(masterRegion, childRegion));
            }

            return regions;
        }


        public SimpleRegion GetById(int id)
        {
            return this.SingleOrDefault(x => x.Id == id);
        }
    }

    public class SimpleRegionRepository
    {
     
        private SimpleRegions _simpleRegions;

        private static SimpleRegionRepository _regionRepository;
        /// <summary>
        /// Builds the cache on first access.
        /// </summary>
        public static SimpleRegionRepository RegionRepository
        {
            get
            {
                if (!_isRepositoryFilled)
                {
                    CreateSimpleRegionRepository();
                }

                return _regionRepository;
            }
          
        }
        private static readonly object LockingObject = new object();
        /// <summary>
        /// Read outside the lock as a fast path, hence volatile.
        /// </summary>
        private static volatile bool _isRepositoryFilled;

        public static void CreateSimpleRegionRepository()
        {

            if (!_isRepositoryFilled)
            {

                lock (LockingObject)
                {
                    // Second check inside the lock so two threads racing here build the cache only
                    // once; another thread waits here until it is filled.
                    if (_regionRepository == null)
                    {

                        // The instance is published before it is filled, because each new
                        // SimpleRegion reads its master's mask from it on this same thread.
                        _regionRepository = new SimpleRegionRepository { _simpleRegions = new SimpleRegions() };

                        foreach (var dbRegion in IntLayer.DbRegions)
                        {
                            // The dictionary entry has to exist before the next line, because that
                            // SimpleRegion's constructor reads this master's mask from it.
                            _regionRepository._idMaskValues.Add(dbRegion.Id, dbRegion.MaskValue);
                            _regionRepository._simpleRegions.Add(new SimpleRegion(dbRegion.Id, dbRegion.ChildRegions.CalculateRegionMask()));
                        }

                        _isRepositoryFilled = true;
                    }
                }

            }

        }

        public SimpleRegion GetById(int id)
        {
            return this._simpleRegions.SingleOrDefault(x => x.Id == id);
        }

        private readonly Dictionary<int, long> _idMaskValues = new Dictionary<int, long>();
        /// <summary>
        /// Clones the master from DbRegions and adds clones of the children whose mask overlaps
        /// region's child mask. Example: child mask 5 keeps the children with masks 1 and 4.
        /// </summary>
        public static DataBaseRegion GetRegion(SimpleRegion region)
        {
            var localRegion = IntLayer.DbRegions.GetById(region.Id);
            var retRegion = localRegion.Clone(true);

            foreach (var child in localRegion.ChildRegions)
            {
                if ((child.MaskValue & region.ChildMaskValue) <= 0)
                {
                    continue;
                }
                retRegion.ChildRegions.Add(child.Clone(true));
            }

            return retRegion;
        }
        /// <summary>
        /// Uses DataRegions.Add, so the result's max-mask and max-id tracking is updated.
        /// </summary>
        public static DataRegions GetRegions(SimpleRegions regions)
        {
            var retRegions = new DataRegions();
            foreach (var region in regions)
            {
                retRegions.Add(GetRegion(region));
            }

            return retRegions;
        }

        /// <summary>
        /// A master becomes its Id with the OR of all its children; a child becomes its parent's Id
        /// with only its own bit.
        /// </summary>
        public static SimpleRegion GetSimpleRegion(DataBaseRegion region)
        {
            if (region.IsMasterRegion)
            {
                return new SimpleRegion(region.Id, region.ChildRegions.CalculateRegionMask());
            }
            else
            {
               return new SimpleRegion(region.Parrent.Id, region.MaskValue);
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for an Id that was not in DbRegions when the cache was
        /// built.
        /// </summary>
        public long GetMaskByMasterId(int id)
        {
            return _idMaskValues[id];
        }

    }


}
