using Ion.Sdk.Ddr.Models.FuseModels;
using System.Collections.Generic;
using InterLayer.DdrLoader.Extensions;
using InterLayer.DdrLoader.Interfaces;
using System.Globalization;
using InterLayer.Fuses;

namespace InterLayer.DdrLoader.Repositories.Fuse
{
    /// <summary>
    /// Repository for access to internal layer TFuseData
    /// </summary>
    public class FuseInfo : IBaseInterLaylerRepository<Ion.Sdk.Ddr.Models.FuseModels.FuseInfo>
    {
        /// <summary>
        /// Converts internal layer data to a list of Fuse
        /// </summary>
        /// <param name="items">A list of Fuse</param>
        public void LoadList(List<Ion.Sdk.Ddr.Models.FuseModels.FuseInfo> items)
        {
            //Loads fuse data from the internal layer
            foreach (var fuseType in IntLayer.FuseTypes)
            {
                // A fuse type with no fuses adds nothing.
                if (fuseType.Fuses == null)
                    continue;
                // Each fuse is converted together with its owning type, so the type's id and
                // regions go into the model.
                foreach (var fuse in fuseType.Fuses)
                    //Adds data to the list
                    items.Add(ConvertToModel(fuseType, fuse));
            }
        }

        /// <summary>
        /// Converts internal layer data to TFuseData
        /// </summary>
        /// <param name="id">Id TFuseData</param>
        /// <returns>TFuseData</returns>
        public Ion.Sdk.Ddr.Models.FuseModels.FuseInfo GetModel(int id)
        {
            // Stops at the first fuse with a matching id across all types. Returns null if none
            // matches.
            foreach (var fuseType in IntLayer.FuseTypes)
            {
                if (fuseType.Fuses == null)
                    continue;
                foreach (var fuse in fuseType.Fuses)
                    if (fuse.Id == id)
                        return ConvertToModel(fuseType, fuse); // Loads the fuse by its ID
            }
            return null; // No fuse record was found
        }

        /// <summary>
        /// Converts internal layer data to List TFuseData
        /// </summary>
        /// <param name="ids">List of IDs of TFuseData</param>
        /// <returns>List TFuseData</returns>
        public List<Ion.Sdk.Ddr.Models.FuseModels.FuseInfo> GetListFromIds(List<int> ids)
        {
            // The order follows the internal layer, not the order of ids. Ids with no match are
            // skipped.
            var models = new List<Ion.Sdk.Ddr.Models.FuseModels.FuseInfo>();
            foreach (var fuseType in IntLayer.FuseTypes)
            {
                if (fuseType.Fuses == null)
                    continue;
                foreach (var fuse in fuseType.Fuses)
                {
                    //Check if the internal Fuse.Id is contained in the parameter ID list
                    if (ids.Contains(fuse.Id))
                        //Convert the internal layer data and add it to list
                        models.Add(ConvertToModel(fuseType, fuse));
                    // The early exit assumes the ids are distinct. With ids {3, 3}, a single match
                    // gives Count 1 and the loop runs to the end.
                    if (models.Count == ids.Count) // Have we loaded all of them? Break the loop and return what we have
                        return models;
                }
            }
            return models;
        }

        /// <summary>
        /// Converts internal layer data to TFuseData
        /// </summary>
        /// <param name="fuseType">Internal layer fuse type of the fuse</param>
        /// <param name="fuse">Internal layer data to convert</param>
        /// <returns>Transformed data</returns>
        private Ion.Sdk.Ddr.Models.FuseModels.FuseInfo ConvertToModel(FuseType fuseType, global::InterLayer.Fuses.Fuse fuse)
        {
            Ion.Sdk.Ddr.Models.FuseModels.FuseInfo fuseInfo = new Ion.Sdk.Ddr.Models.FuseModels.FuseInfo();
            //Copy the attributes
            fuseInfo.Id = fuse.Id;
            fuseInfo.Name = fuse.Name;
            // The invariant culture keeps "0.5" from becoming "0,5" on a machine with a different
            // locale.
            fuseInfo.RatedCurrent = fuse.RatedCurrent.ToString(CultureInfo.InvariantCulture);
            fuseInfo.DisconnectionTime= fuse.DisconnectionTime.ToString(CultureInfo.InvariantCulture);
            fuseInfo.FuseTypeId = fuseType.Id;
            fuseInfo.Value = fuse.Value.ToString(CultureInfo.InvariantCulture);
            fuseInfo.IsObsolete = fuse.IsObsolete;
            // Each fuse gets the regions of its type, not regions of its own.
            fuseInfo.RegionInfoList.AddRange(fuseType.InRegions.ConvertToSimpleRegions());

            return fuseInfo;
        }

    }
}
