/*
 * Chooses the table browser control for a tree-view data set. Items whose Id is duplicated are
 * first given new keys, and then the region id decides between the PAT table view and the general
 * table view.
 */
using DevExpress.XtraTreeList.Nodes;
using InterLayer.Measurements.DataSets.Inspections;
using InterLayer.Measurements.DataSets.Measurement;
using Manager.AppUtility;
using Manager.Controls.Browser;
using Manager.Database;
using Manager.Database.DataSets;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.InspectionControls;
using Manager.ReportWizard;
using Manager.Util;
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using Ion.Tools.Results;
using CommonControls.ExtendedControls;
using CommonControls.Medical;

namespace Manager.Helpers
{
    public static class MyControlHelper
    {
		public static BaseBrowser GetTableControl(ListTreeViewData dsTV)
		{
			// Every item in a duplicated group is re-keyed, including the first one. For example,
			// ids 1, 5 and 5 give one group, id 5 with a count of 2, so both items with id 5 get
			// new keys from GetUniqueKey and item 1 keeps its id.
			var groups = dsTV.GroupBy(data => data.Id).Where(data => data.Count() > 1).ToList();
			if (groups.Any())
				foreach (var data in groups.SelectMany(q => q))
					data.Id = DatabaseUtils.GetUniqueKey();
			// Region id 2000 or the medical region id selects PATTableViewControl. Any other
			// region gets TableViewControl.
			BaseBrowser control = null;
			//PAT
			if (dsTV.Header.DatabaseRegion.Id == 2000 || dsTV.Header.DatabaseRegion.Id == MoUtils.MedicalRegionId)
				control = new PATTableViewControl(dsTV);
			else //alles außer PAT
				control = new TableViewControl(dsTV);
			return control;
		}
	}
}
