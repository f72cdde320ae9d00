/*
 * Defines a report plugin for one certificate, built on VELDEZAClass. It registers the certificate
 * definition and display settings, builds the ordered list of wizard pages for a wizard object,
 * and computes overall and per-row results from instrument data. GetWizardPageAndData picks a
 * fixed page sequence from the object's ObjectID. The three private helpers then append page
 * chains for tables 1, 2 or 3 by calling FillTable until it returns null. CertificateDefinition,
 * looked up once in the constructor, is the shared state handed to every page and to every
 * WizardParameters lookup. The two overrides gather RowDataValueObject lists through
 * WizardDataHelper and reduce them into stored data or into table columns named by wizard
 * parameter ids.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data.Linq;
using DevExpress.Data.Linq.Helpers;
using DevExpress.XtraBars.Alerter;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraLayout;
using InterLayer;
using InterLayer.Wizard.WizardClasses;
using InterLayer.Wizard.WizardValues;
using InterLayer.Tasks;
using InterLayer.ProtocolSearch;
using InterLayer.VELDEZAObjects;
using InterLayer.Wizard.WizardParameters;
using InterLayer.VELDEZAObjects.VELDEZA;
using InterLayer.Tasks.TaskObjects;
using InterLayer.Tasks.TaskObjects.ExternalDocuments;
using Manager.GUI.CRUDComponent;
using Manager.Util;
using Manager.WindowsFormsUtilities;
using ResourceDealer;
using ResourceDealer.Properties;
using Reports;
using WData;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraPrinting;
using Manager.GUI.CRUDComponent.Popups;
using Manager.GUI.ResultAndInstrumentViewUtils;
using Manager.GUI.ResultAndInstrumentViewUtils.CustomWizardComponent;
using Manager.GUI.ResultsAndInstrumentView;
using InterLayer.VELDEZAObjects.Loop;
using Manager.Database;
using Manager.Database.GUIDataHelper;
using Manager.Database.Rules;
using InterLayer.Wizard;
using InterLayer.Core;

#endregion

namespace RalteRel.DRAVADOR
{
    /// <summary>
    /// Declares no fields of its own; all state is the certificate settings set on the base class
    /// in the constructor, and every other member works from its arguments.
    /// </summary>
    public class DRAVADOR : VELDEZAClass
	{
		
		#region Private Functions
		
		public DRAVADOR()
		{
			// The definition is fetched by its fixed name, and every page and every
			// WizardParameters lookup in this class uses this object.
			this.CertificateDefinition = InterLayer.InterLayer.IntLayer.Certificates.GetByName("LPS_MPE_EXZONE", false);
			// The name is derived from the runtime type through MAssembly, not from a literal, so
			// it follows the assembly that holds the actual class.
			this.CertificateName = Manager.Util.MAssembly.GetAssemblyName(this.GetType());
			this.CertificateCaption = " LPS_MPE_EXZONE - ENG";
			this.CertificateGroup = Resources.LightningInstallationReports;
			// These flags are only stored here; what they change is decided by the base class and
			// the report pipeline.
			this.IsPreprintedReady = false;
            this.IsAddLogoReady = true;
            this.IsFixedLogoReady = false;
            // EditControlBackColor is passed to every FillAndModifyPageControls call in this
            // class, so Transparent applies to all pages it builds.
            this.EditControlBackColor = Color.Transparent;
            this.IsTextPositionConsider = true;
			this.IsMultiLanguageSupported = true;
		}
		
		
		
		/// <summary>
		/// Create CertificatePage in report plugin.
		/// </summary>
		/// <param name="wizardStructureObject">Wizard object (user info)</param>
		/// <param name="wizardData">Wizard structure data</param>
		/// <returns>Certificate page</returns>
		public override List<Control> GetWizardPageAndData( WData.Interfaces.IWizardObject wizardStructureObject, WData.WizardData wizardData )
		{
			// An ObjectID that matches no case leaves this list empty, so the caller gets no pages
			// rather than an error.
			List<Control> ctrl = new List<Control>();
			// One variable is reused for every page; each page is fully set up and added to the
			// list before the variable is overwritten.
			CertificatePage page = null;
            switch(wizardStructureObject.ObjectID)
            {
			//First preview...
            	case 1: 
					// Object type 1 produces the two fixed pages, DRAVADOR_1 and DRAVADOR_2, and no table
					// pages.
					page = new DRAVADOR_1(wizardStructureObject);
					// Each page gets its definition, its title from the object name and its filled
					// controls before it is added, so the list holds only prepared pages.
					page.Cert = this.CertificateDefinition;
		            page.Text = wizardStructureObject.Name;
		            ReportUtils.FillAndModifyPageControls(page, wizardStructureObject, this.CertificateDefinition, this.EditControlBackColor, this);
		            ctrl.Add(page);

					page = new DRAVADOR_2(wizardStructureObject);
					page.Cert = this.CertificateDefinition;
		            page.Text = wizardStructureObject.Name;
		            ReportUtils.FillAndModifyPageControls(page, wizardStructureObject, this.CertificateDefinition, this.EditControlBackColor, this);
		            ctrl.Add(page);
            		break;
            //Second preview...			
            	case 2:
            	// IDs 2, 11 and 13 fall through to one block and produce the same page sequence.
            	case 11:
            	case 13:
            		page = new DRAVADOR_3(wizardStructureObject);
					page.Cert = this.CertificateDefinition;
	            	page.Text = wizardStructureObject.Name;
	            	ReportUtils.FillAndModifyPageControls(page, wizardStructureObject, this.CertificateDefinition, this.EditControlBackColor, this);
	            	ctrl.Add(page);
            		
	       			// After this assignment page holds DRAVADOR_4 and is passed to the helpers
	       			// below, but each helper replaces it at once, so it does not seed their
	       			// chains.
	       			page = new DRAVADOR_4(wizardStructureObject);
					page.Cert = this.CertificateDefinition;
	            	page.Text = wizardStructureObject.Name;
	            	ReportUtils.FillAndModifyPageControls(page, wizardStructureObject, this.CertificateDefinition, this.EditControlBackColor, this);
	            	ctrl.Add(page);
	            	
	            	// Page order in the returned list follows call order, so the DRAVADOR_5 tables come
	            	// before the DRAVADOR_6 tables for object types 2, 11 and 13.
	            	createPage5((WizardStructureObject)wizardStructureObject, ctrl, page);
	            	createPage6((WizardStructureObject)wizardStructureObject, ctrl, page);
	            	break;
            //Third preview...		
            	case 14:
            		// Same two fixed pages as the other table-bearing cases; only the table pages
            		// that follow differ.
            		page = new DRAVADOR_3(wizardStructureObject);
					page.Cert = this.CertificateDefinition;
	            	page.Text = wizardStructureObject.Name;
	            	ReportUtils.FillAndModifyPageControls(page, wizardStructureObject, this.CertificateDefinition, this.EditControlBackColor, this);
	            	ctrl.Add(page);
	        		
	       			page = new DRAVADOR_4(wizardStructureObject);
					page.Cert = this.CertificateDefinition;
	            	page.Text = wizardStructureObject.Name;
	            	ReportUtils.FillAndModifyPageControls(page, wizardStructureObject, this.CertificateDefinition, this.EditControlBackColor, this);
	            	ctrl.Add(page);
	            	
	            	// Object type 14 gets the DRAVADOR_7 table pages (table 3) in place of DRAVADOR_5 (table
	            	// 1); the DRAVADOR_6 pages still follow.
	            	createPage7((WizardStructureObject)wizardStructureObject, ctrl, page);
					createPage6((WizardStructureObject)wizardStructureObject, ctrl, page);
            		break;
            //Fourth preview...			
            	case 31:
            		// Produces exactly the same sequence as IDs 2, 11 and 13 (pages 3 and 4, then
            		// table 1 pages, then table 2 pages).
            		page = new DRAVADOR_3(wizardStructureObject);
					page.Cert = this.CertificateDefinition;
	            	page.Text = wizardStructureObject.Name;
	            	ReportUtils.FillAndModifyPageControls(page, wizardStructureObject, this.CertificateDefinition, this.EditControlBackColor, this);
	            	ctrl.Add(page);
        		
	           		page = new DRAVADOR_4(wizardStructureObject);
					page.Cert = this.CertificateDefinition;
	            	page.Text = wizardStructureObject.Name;
	            	ReportUtils.FillAndModifyPageControls(page, wizardStructureObject, this.CertificateDefinition, this.EditControlBackColor, this);
	            	ctrl.Add(page);
	            	
	            	createPage5((WizardStructureObject)wizardStructureObject, ctrl, page);
            		createPage6((WizardStructureObject)wizardStructureObject, ctrl, page);
				break;
            }

            // The list order is the page order: fixed pages first, then each chain in the order
            // its helper was called.
            return ctrl;
		}
		/// <summary>
		/// Builds the DRAVADOR_5 pages for table 1. The page argument is overwritten at once, so what
		/// the caller passes has no effect. Nothing is built when the object has no wizard tables.
		/// </summary>
		private void createPage5(WizardStructureObject wizardStructureObject, List<Control> controls, CertificatePage page){
			// The guard checks for any wizard table, not table 1 in particular, so an object with
			// only other tables still builds and fills a first DRAVADOR_5 page.
			if (wizardStructureObject.WizardObjectData.WizardTables.Count > 0) {
				page = new DRAVADOR_5(wizardStructureObject, this.CertificateDefinition);
				page.Text = wizardStructureObject.Name;
				// Each pass fills the current page's controls first, then FillTable(1, controls)
				// gets the shared list and returns the next page to prepare, or null to stop. For
				// example, if FillTable returns one more page and then null, the body runs twice.
				// This method never adds to the list itself, so whether and where pages land is
				// decided inside FillTable.
				for ( ; page != null ; page = page.FillTable(1, controls)) {
					page.Text = wizardStructureObject.Name;
					ReportUtils.FillAndModifyPageControls(page, wizardStructureObject, this.CertificateDefinition, this.EditControlBackColor, this);
				}
			}
		}
		/// <summary>
		/// Same pattern as createPage5, but for DRAVADOR_6 and table 2.
		/// </summary>
		private void createPage6(WizardStructureObject wizardStructureObject, List<Control> controls, CertificatePage page){
			// Pages from this chain go into the same list, so they follow whatever the earlier
			// helper or fixed pages already put there.
			if (wizardStructureObject.WizardObjectData.WizardTables.Count > 0) {
				page = new DRAVADOR_6(wizardStructureObject, this.CertificateDefinition);
				page.Text = wizardStructureObject.Name;
				// Table index 2 selects the data for this chain; the loop ends only when FillTable
				// returns null.
				for ( ; page != null ; page = page.FillTable(2, controls)) {
					page.Text = wizardStructureObject.Name;
					ReportUtils.FillAndModifyPageControls(page, wizardStructureObject, this.CertificateDefinition, this.EditControlBackColor, this);
				}
			}
		}
		/// <summary>
		/// Same pattern as createPage5, but for DRAVADOR_7 and table 3.
		/// </summary>
		private void createPage7(WizardStructureObject wizardStructureObject, List<Control> controls, CertificatePage page){
			if (wizardStructureObject.WizardObjectData.WizardTables.Count > 0) {
				page = new DRAVADOR_7(wizardStructureObject, this.CertificateDefinition);
				page.Text = wizardStructureObject.Name;
				// Table index 3; in the case that calls this, the chain runs before the table 2
				// chain, so its pages come first.
				for ( ; page != null ; page = page.FillTable(3, controls)) {
					page.Text = wizardStructureObject.Name;
					ReportUtils.FillAndModifyPageControls(page, wizardStructureObject, this.CertificateDefinition, this.EditControlBackColor, this);
				}
			}
		}


		/// <summary>
		/// Adds calculated overall results of instruments to StoredData collection of wanted TV/TVDs
		/// </summary>
		protected override void addResultsToStoredDataCollection(WData.Interfaces.IWizardObject objekt, RecursiveTreeViewData data)
		{
			WData.StoredData storedData = null;
			List<RowDataValueObject> kwarrList = new List<RowDataValueObject>();
			
			// Only TVD object IDs 15 and 30 are handled; any other id leaves the stored data
			// unchanged.
			int tvdId = data.iTVD.ObjectID;

            //Overall results
            switch (tvdId)
            {
            	case 15:
            	case 30:
            		kwarrList.Clear();
            		//Check Used
            		WData.StoredData storedDataUsed = objekt.WizardObjectData.WizardStoredData.FirstOrDefault(x => x.WizardParameterId == 140);
					if(storedDataUsed != null){
            			// The stored value is wrapped with only ResultValue set, so it can be
            			// compared alongside the measured row values.
            			RowDataValueObject algeb_1 = new RowDataValueObject();
						algeb_1.ResultValue = storedDataUsed.Value;
	            		kwarrList.Add(algeb_1);
					}
					
					// Unlike fillStructureObjectWithResults, these calls pass no instrument list.
					kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(data, 114, null, 253));
					kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(data, 20, null, 43));
					kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(data, 21, null, 43));
					kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(data, 22, null, 43));
					// With no stored value and no row values nothing is written, so parameter 140
					// keeps whatever it had.
					if (kwarrList.Count > 0){	
						// CompareResults reduces the whole list under BelowLimitStatusRule to one
						// entry, and only its ResultValue is stored as parameter 140.
						storedData = new WData.StoredData(140, WizardDataHelper.CompareResults(kwarrList,new BelowLimitStatusRule()).ResultValue);
		                objekt.WizardObjectData.WizardStoredData.AddEvenIfExists(storedData);
					}
					break;
            }
		}

        /// <summary>
        /// Adds calculated results of instruments as columns of the given table row
        /// </summary>
        /// <param name="row">Table row to fill</param>
        /// <param name="viewdata">Tree view data of the object</param>
        /// <param name="listInstr">Instruments used</param>
        protected override void fillStructureObjectWithResults(DataRow row, RecursiveTreeViewData viewdata, Instruments listInstr)
        {
        	// Reused for each column that is written by name below.
        	InterLayer.Wizard.WizardParameters.WizardParameter wizardParam = null;
			List<RowDataValueObject> kwarrList = new List<RowDataValueObject>();
			List<RowDataValueObject> kwarrList2 = new List<RowDataValueObject>();
			List<RowDataValueObject> kwarrList3 = new List<RowDataValueObject>();
			
			#region Group 3
			// Table names are compared exactly and case-sensitively; a row from a table with any
			// other name gets no columns. Each block collects values, reduces them with a
			// ReportUtils helper and writes into the column for one wizard parameter id.
			if(row.Table.TableName == "table_EB"){
				kwarrList.Clear();
				// First set, nine id groups, reduced to their worst result in parameter 280.
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 7, null, 21, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 8, null, 21, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 15, null, 205, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 16, null, 205, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 17, null, 205, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 20, null, 43, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 21, null, 43, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 22, null, 43, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 114, null, 253, listInstr));
				ReportUtils.AddWorstResult(row, InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(280), kwarrList);
				
				// Clear is needed because the list is reused; without it the 280 inputs would also
				// count toward 281.
				kwarrList.Clear();
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 4, null, 9, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 171, null, 11, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 171, null, 12, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 171, null, 13, listInstr));
				ReportUtils.AddWorstResult(row, InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(281), kwarrList);
				
				// The union of both sets above, so the pass/fail status in 282 covers every value
				// that fed 280 and 281.
				kwarrList.Clear();
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 7, null, 21, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 8, null, 21, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 15, null, 205, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 16, null, 205, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 17, null, 205, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 20, null, 43, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 21, null, 43, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 22, null, 43, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 114, null, 253, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 4, null, 9, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 171, null, 11, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 171, null, 12, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 171, null, 13, listInstr));
				ReportUtils.AddPFStatusToTableColumn(row, InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(282), kwarrList);
				
				wizardParam = InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(278);
				// The column is added on demand because writing row[name] to a missing column
				// throws ArgumentException; Contains also keeps later rows of the same table from
				// adding it twice.
				if(!row.Table.Columns.Contains(wizardParam.Id.ToString())){
					row.Table.Columns.Add(wizardParam.Id.ToString());	
				}
				// The value comes from the table's current row count, so it changes with how many
				// rows the table already holds when this runs.
				row[wizardParam.Id.ToString()] = ReportUtils.ConvertStoredValue(wizardParam, row.Table.Rows.Count);
			}
			#endregion			
			#region Group 6
			if(row.Table.TableName == "table_SA"){
				kwarrList2.Clear();
				// This call puts 268 in the other id position and leaves the last one null,
				// opposite to the calls around it, and it uses a separate list so the later sets
				// are not mixed in.
				kwarrList2.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 6, 268, null, listInstr));
				wizardParam = InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(289);
				if(!row.Table.Columns.Contains(wizardParam.Id.ToString())){
					row.Table.Columns.Add(wizardParam.Id.ToString());	
				}
				// Only entries for 268 with a ParameterValue other than the empty string are
				// passed on; a null ParameterValue is not equal to "" and still passes.
				ReportUtils.AddRowParameterValue(row, wizardParam, kwarrList2.Where(x => x.ParameterId == 268 && x.ParameterValue != ""));
				
				kwarrList.Clear();
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 6, null, 138, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 4, null, 10, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 171, null, 14, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 171, null, 15, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 171, null, 16, listInstr));
				// The same list feeds both the best result in 291 and the pass/fail status in 293;
				// this group takes the best value where the other groups take the worst.
				ReportUtils.AddBestResult(row, InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(291), kwarrList);
				ReportUtils.AddPFStatusToTableColumn(row, InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(293), kwarrList);
				
				kwarrList3.Clear();
				// These calls pass no instrument list and add limit id 11 as a trailing argument;
				// the Where then keeps only limit 11 entries with a LimitValue other than "".
				kwarrList3.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 6, null, 138, null, null, 11));
				wizardParam = InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(290);
				if(!row.Table.Columns.Contains(wizardParam.Id.ToString())){
					row.Table.Columns.Add(wizardParam.Id.ToString());	
				}
				ReportUtils.AddWorstLimitValue(row, wizardParam, kwarrList3.Where(x => x.LimitId == 11 && x.LimitValue != ""));
				
				kwarrList3.Clear();
				// Same pattern for limit 12, written to parameter 292; the list is cleared first
				// so limit 11 entries cannot reach this column.
				kwarrList3.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 6, null, 138, null, null, 12));
				wizardParam = InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(292);
				if(!row.Table.Columns.Contains(wizardParam.Id.ToString())){
					row.Table.Columns.Add(wizardParam.Id.ToString());	
				}
				ReportUtils.AddWorstLimitValue(row, wizardParam, kwarrList3.Where(x => x.LimitId == 12 && x.LimitValue != ""));
				
				wizardParam = InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(285);
				if(!row.Table.Columns.Contains(wizardParam.Id.ToString())){
					row.Table.Columns.Add(wizardParam.Id.ToString());	
				}
				// Row-count value for parameter 285, derived the same way as in the table_EB
				// block.
				row[wizardParam.Id.ToString()] = ReportUtils.ConvertStoredValue(wizardParam, row.Table.Rows.Count);
			}
			#endregion
			#region Group 7
			if(row.Table.TableName == "table_LP"){
				kwarrList.Clear();
				// Like the first table_EB set but without ids 20 and 22, which get their own
				// columns below.
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 7, null, 21, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 8, null, 21, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 15, null, 205, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 16, null, 205, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 17, null, 205, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 21, null, 43, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 114, null, 253, listInstr));
				ReportUtils.AddWorstResult(row, InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(298), kwarrList);
				
				kwarrList.Clear();
				// Same set as table_EB uses for 281, here written to parameter 299.
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 4, null, 9, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 171, null, 11, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 171, null, 12, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 171, null, 13, listInstr));
				ReportUtils.AddWorstResult(row, InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(299), kwarrList);
				
				kwarrList.Clear();
				// Id 22 alone gives its own worst result in parameter 300.
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 22, null, 43, listInstr));
				ReportUtils.AddWorstResult(row, InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(300), kwarrList);
				
				kwarrList.Clear();
				// Id 20 alone gives its own worst result in parameter 301.
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 20, null, 43, listInstr));
				ReportUtils.AddWorstResult(row, InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(301), kwarrList);

				kwarrList.Clear();
				// Every id used in this block is collected again, so the pass/fail status in 302
				// covers all of the 298 to 301 inputs together.
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 7, null, 21, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 8, null, 21, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 15, null, 205, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 16, null, 205, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 17, null, 205, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 21, null, 43, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 114, null, 253, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 4, null, 9, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 171, null, 11, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 171, null, 12, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 171, null, 13, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 22, null, 43, listInstr));
				kwarrList.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 20, null, 43, listInstr));
				ReportUtils.AddPFStatusToTableColumn(row, InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(302), kwarrList);
				
				wizardParam = InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(296);
				if(!row.Table.Columns.Contains(wizardParam.Id.ToString())){
					row.Table.Columns.Add(wizardParam.Id.ToString());	
				}
				// Row-count value for parameter 296, taken from how many rows the table holds at
				// call time.
				row[wizardParam.Id.ToString()] = ReportUtils.ConvertStoredValue(wizardParam, row.Table.Rows.Count);
			}
			#endregion

		}
		#endregion
	}
}
