/*
 * Records one object's instrument id next to its translated id, an optional upload id, its region
 * settings and whether it may be uploaded.
 */
using System.Collections.Generic;

namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects
{
    public class TrBaseObjectIdTranslator
    {
        #region Members
        public string Name
        {
            get;
            set;
        }

        public int InstrumentObjectId
        {
            get;
            set;
        }

        public int TranslatedObjectId
        {
            get;
            set;
        }

        /// <summary>
        /// Null means no upload id has been set; the nullable type keeps that apart from an id of
        /// zero.
        /// </summary>
        public int? UploadTranslatedId
        {
            get;
            set;
        }

        public List<IntRegionRep> RegionSettings
        {
            get;
            set;
        }

        public bool IsUploadable
        {
            get;
            set;
        }
        #endregion
        #region Constructor
        public TrBaseObjectIdTranslator()
        {
            RegionSettings = new List<IntRegionRep>();
            // Objects count as uploadable until a caller sets this to false; the region list
            // starts empty.
            this.IsUploadable = true;
        }
        #endregion
    }
}
