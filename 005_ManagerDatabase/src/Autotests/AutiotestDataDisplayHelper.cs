using System.Collections.Generic;
using Manager.Util;

using InterLayer.BaseClasses.Regions;
using static InterLayer.InterLayer;
using InterLayer.Core;

namespace Manager.Database.Autotests
{
    static class AutiotestDataDisplayHelper
    {
        /// <summary>
        /// Возвращает список пар (регион, значение маски) для всех дочерних регионов(первого уровня) заданного региона
        /// </summary>
        /// <param name="region"></param>
        /// <returns></returns>
        public static List<(int regionId, int masteRegionKey)> GetAllSubRegions(int region)
        {
            List<(int, int)> lst = new List<(int, int)>();
            // Only first-level children are listed; their own children are not visited.
            var regions = IntLayer.DbRegions.GetById(region).ChildRegions;
            foreach (var item in regions)
            {
                // The mask value is cast to int, and every pair carries the id that was passed in.
                lst.Add((region, (int)item.MaskValue));
            }
            return lst;
        }
    } 
}
