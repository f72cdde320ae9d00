/*
 * A list of report plugins with region filtering; FindAll is redeclared so that filtering through
 * this type returns another ReportPluginCollection.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using InterLayer.BaseClasses.Regions;

using Reports.Interfaces;

namespace Reports
{
    public class ReportPluginCollection : List<IReportPlugin>
    {
        public ReportPluginCollection() : base() { }

        public ReportPluginCollection(IEnumerable<IReportPlugin> plugins) : base()
        {
            this.AddRange(plugins);
        }

        /// <summary>
        /// Hides List.FindAll with new instead of overriding it, so a call made through a
        /// List&lt;IReportPlugin&gt; reference still returns a plain List.
        /// </summary>
        public new ReportPluginCollection FindAll(Predicate<IReportPlugin> match)
        {
            return new ReportPluginCollection(base.FindAll(match));
        }

        /// <summary>
        /// Keeps plugins whose certificate regions contain the given region's id as a master
        /// region. With excludeDevelopmentRegion, those that also contain master region -1000 are
        /// removed from the result.
        /// </summary>
        public IEnumerable<IReportPlugin> GetByRegion(SimpleRegion dataBaseRegion, bool excludeDevelopmentRegion)
        {
            var items = this.Where(x => x.CertificateDefinition.InRegions.ContainsMasterRegion(dataBaseRegion.Id)).ToList();

            if (excludeDevelopmentRegion)
            {
                var devCerts = items.Where(x => x.CertificateDefinition.InRegions.ContainsMasterRegion(-1000));
                items.RemoveAll(x => devCerts.Contains(x));
            }

            return items;
        }


    }
}
