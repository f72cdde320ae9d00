/*
 * Builds the report data for certificates from the structure tree. CreateWizardData walks from
 * each focused item up to the object that owns it and checks that object's type against the chosen
 * certificate. It then hands the object to FillStructureCollection, which recurses through visible
 * structure children and copies parent and object parameters into an Appliances table keyed by
 * object id. fillTableWithMeasurment adds Measurements rows with multi-line results, limits,
 * statuses and a sortable group name. All of them write into the shared applDataSets and one
 * WizardPATObject, which also gathers the instruments.
 */
using Manager.Database;
using System;
using System.Collections.Generic;
using ResourceDealer.Properties;
using System.Data;
using InterLayer.DBParameters.DataSets.StructureObjects;
using Manager.Database.GUIDataHelper;
using Manager.Util;
using System.Text;
using InterLayer.Wizard.WizardParameters;
using static InterLayer.InterLayer;
using InterLayer.Measurements.DataSets.Measurement;
using Manager.Database.DataSets;
using System.Linq;
using DevExpress.XtraSplashScreen;
using IndependentControls;
using InterLayer.Measurements.DataSets.Inspections;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Common.Statuses;
using Manager.AppUtility;
using Manager.WindowsComponents;
using Manager.Database.Interfaces;
using Reports.Components;
using Reports.Interfaces;

namespace Reports.PAT
{
  /// <summary>
  /// Abstract base for these reports. Derived classes must supply the hooks at the end of the class
  /// and may extend FillStructureCollection, fillTables and createDataSet.
  /// </summary>
  public abstract class PAT : ReportPlugin
  {
    /// <summary>
    /// Holds the result of the current CreateWizardData call. It is recreated on each call and
    /// returned even when the certificate name is not supported.
    /// </summary>
    protected WData.WizardData wizard;
    /// <summary>
    /// Dataset shared by every fill method: Appliances rows keyed by object id, and Measurements
    /// rows that point at them. It is recreated for each CreateWizardData call and ends up as the
    /// page object's appliance list.
    /// </summary>
    protected WData.WizardApplianceCollection applDataSets;
    /// <summary>
    /// Target table and last added row for image attachments. table must already be assigned when
    /// AddWizardAttachements runs, because that method adds rows to table.Table.
    /// </summary>
    protected WData.WizardTable table;
    protected DataRow row;

    /// <summary>
    /// Contains is called with a nullable id. A missing parent passes null, which never matches
    /// because the array holds no null.
    /// </summary>
    private int?[] ParentIds
    {
      get
      {
        return new int?[5] { 0, 36, 37, 72, 74 }; // Root, EETR objekt, PAT object, LPS object, PPE object
      }
    }

    public override WData.WizardData CreateWizardData(RecursiveTreeViewdataCollection recursiveColl, IEnumerable<ITreeViewData> focusedTVD, string certName)
    {
      wizard = new WData.WizardData
      {
        ReportFilter = recursiveColl.ReportFilter,
        RecursiveTVDColl = recursiveColl
      };
      // The string "-1" means nothing of that kind was selected; the fill methods compare against
      // this exact value.
      string measID = "-1", autotstID = "-1", visinpID = "-1";

      try
      {
        // One page object serves every focused item. Instruments therefore accumulate across
        // iterations, and the object is added to the wizard only once, after the loop.
        var pageObject = new WData.WizardPATObject();
        // createDataSet is virtual. The fill methods below expect its result to contain at least
        // the Appliances and Measurements tables with their key columns.
        applDataSets = createDataSet();

        int i = 1;

        // The finally block closes the splash form, so every exit removes it, including the early
        // return for an unknown certificate and any exception.
        SplashScreenManager.ShowForm(null, typeof(WaitProgressForm), true, true, false);

        foreach (ITreeViewData tData in focusedTVD)
        {
          // Progress is i / count * 100 with i starting at 1, so four items report 25, 50, 75 and
          // 100. Count() enumerates focusedTVD again on every pass.
          SplashScreenManager.Default?.SendCommand(WaitFormCommand.SetProgress, Convert.ToInt32((double)i++ / focusedTVD.Count() * 100));

          // The selection ids are reset for each focused item so that one item's selection does
          // not filter the next.
          measID = "-1";
          autotstID = "-1";
          visinpID = "-1";
          RecursiveTreeViewData recursiveData = recursiveColl.FindById(tData.Id);

          // Climbs from a selected measurement or inspection to its parent, and past an enclosing
          // autotest, keeping their ids. For example, a measurement inside an autotest sets measID
          // and autotstID and leaves recursiveData on the object that owns the autotest. Any other
          // node is used as it is.
          if (recursiveData.iTVD is TVDMeasurement)
          {
            measID = recursiveData.Id;
            recursiveData = recursiveData.Parent;
            if (recursiveData.iTVD is TVDAutotest)
            {
              autotstID = recursiveData.Id;
              recursiveData = recursiveData.Parent;
            }
          }
          else if (recursiveData.iTVD is TVDInspection)
          {
            visinpID = recursiveData.Id;
            recursiveData = recursiveData.Parent;
            if (recursiveData.iTVD is TVDAutotest)
            {
              autotstID = recursiveData.Id;
              recursiveData = recursiveData.Parent;
            }
          }
          else if (recursiveData.iTVD is TVDAutotest)
          {
            autotstID = recursiveData.Id;
            recursiveData = recursiveData.Parent;
          }

          FocusedData = recursiveData;

          // The owner's id is added once per focused item.
          wizard.Header.CertificateCreatorId.Add(FocusedData.iTVD.Id);

          // The certificate name decides which object types the owner may be. A mismatch throws
          // WizardDataException carrying the first allowed id. An unknown name shows a warning and
          // returns the wizard before the page object is added to it.
          switch (certName)
          {
            case "EETR_FD_Single_ENG":
            case "EETR_FD_Single_SVK":
            case "EETR_FD_Single_DEU":
            case "EETR_FD_Single_CH":
            case "EETR_FD_Single_NLD":
              if (recursiveData.iTVD.ObjectID != 35 && recursiveData.iTVD.ObjectID != 78 && recursiveData.iTVD.ObjectID != 82)
                throw new WData.Exceptions.WizardDataException(WData.Exceptions.WizardDataErrorType.WrongObjectType, 35, wizard);
              break;
            case "EETR_Single_ENG":
            case "EETR_Single_SVK":
            case "EETR_Single_DEU":
            case "EETR_Single_CH":
            case "EETR_Single_NLD":
              if (recursiveData.iTVD.ObjectID != 42 && recursiveData.iTVD.ObjectID != 76 && recursiveData.iTVD.ObjectID != 80 && recursiveData.iTVD.ObjectID != 118)
                throw new WData.Exceptions.WizardDataException(WData.Exceptions.WizardDataErrorType.WrongObjectType, 42, wizard);
              break;
            case "EETR_PRO_ENG":
            case "EETR_PRO_SVK":
            case "EETR_PRO_DEU":
            case "EETR_PRO_CH":
            case "EETR_PRO_NLD":
            case "EETR_INST":
              break;
            default:
              Prompt.ShowMessageBoxWarning("Selected report is not supported");
              return wizard;
          }

          // groupValue starts at 0 for each focused item and is passed by reference through the
          // recursive fill calls to number the report groups.
          int groupValue = 0;
          FillStructureCollection(recursiveData, pageObject, measID, autotstID, visinpID, true, ref groupValue);
          // Removes Appliances rows that ended up without any Measurements row. After a delete,
          // k-- steps back so the row now at position k is still checked.
          for (int k = 0; k < applDataSets.Tables["Appliances"].Rows.Count; k++)
          {
            DataRow dataRow = applDataSets.Tables["Appliances"].Rows[k];
            if (!applDataSets.Tables["Measurements"].AsEnumerable().Any(x => x.Field<string>("applianceid") == dataRow["applianceid"].ToString()))
            {
              dataRow.Delete();
              k--;
            }
          }

          // Takes the non-virtual instruments from the whole accumulated page object and reduces
          // them to distinct (name, serial) pairs. Tuple compares by value, so entries with the
          // same name and serial collapse into one.
          var differentInstrumentsList = new List<Tuple<string, string>>();
          foreach (Instrument instrument in pageObject.Instruments)
          {
            if (instrument.IsVirtual == false)
            {
              differentInstrumentsList.Add(new Tuple<string, string>(instrument.MIName, instrument.Serial));
            }
          }
          differentInstrumentsList = differentInstrumentsList.Distinct().ToList();
          // The base SetInstruments throws NotSupportedException, so a derived report must
          // override it for this method to complete.
          SetInstruments(pageObject, differentInstrumentsList);
          // After the loop, Id and FocusedData describe the owner of the last focused item.
          pageObject.Id = recursiveData?.Id;
          FocusedData = recursiveData;
        }
        wizard.WizardStructureObjectList.Add(pageObject);
        pageObject.WizardData = wizard;
      }
      catch (Exception e)
      {
        throw e;
      }
      finally
      {
        SplashScreenManager.CloseForm(false);
      }
      return wizard;
    }

    /// <summary>
    /// Fills applDataSets for one structure node and, recursively, for its structure children.
    /// isFirst is true only for the top call from CreateWizardData, and only that call handles the
    /// node itself. The selection ids are passed through unchanged to the recursion and to
    /// fillTableWithMeasurment.
    /// </summary>
    protected virtual void FillStructureCollection(RecursiveTreeViewData recursiveData, WData.WizardPATObject pageObject, string measID, string autotstID, string visinpID, bool isFirst, ref int groupValue)
    {
      ITreeViewData tvdData = null, tvdParent = null;
      try
      {
        // Each recursive call overwrites this value, so after the walk it holds the id of the last
        // structure node entered.
        pageObject.MainWizardStructureObjectId = recursiveData.iTVD.Id;
        foreach (RecursiveTreeViewData child in recursiveData.Children.Where(x => x.VisibleInReport == true)) //setting reference to my selected measurement
        {
          // Replacing Children with only the visible ones changes the shared tree data. Later
          // Children checks and fills then see the report's filtered view.
          tvdData = child.iTVD;
          //creates visible tree model
          tvdData.Children = child.TvdVisibleChildren;
          tvdParent = recursiveData.Parent?.iTVD;

          // isMultiSelected is true only when this report implements IMultiSelectedReport and
          // lists the child's object type. Other reports skip the parameter block below for
          // children.
          bool isMultiSelected = false;
          switch (this)
          {
            case IMultiSelectedReport report:
              isMultiSelected = report.ObjectIds.Contains(tvdData.ObjectID);
              break;
          }

          #region parameters to Datatable      

          // Only structure children that have visible children get a row here. The parent's
          // parameters are written first, and the child's own parameters then replace shared
          // fields, because fillTables writes with overwrite on.
          if (tvdData is TVDStructureObject && isMultiSelected == true && tvdData.Children.Count() != 0)
          {
            tvdParent = child.Parent.iTVD;

            if (ParentIds.Contains(tvdParent?.ObjectID))
            {
              PropertyParameterCollection parParent = ParameterHelper.getParameterCollection(new SelectedObject { TvData = tvdParent, ShownObjectDefinition = IntLayer.StructureObjects.GetById(tvdParent.ObjectID) }, false);
              fillTables(applDataSets, parParent, tvdParent, tvdData.Id);

              var attach = tvdParent.HasAttachments;

              var listWizardCalcPars = CertificateDefinition.WizardParameters.Where(x => x.ValueDataType.Id == 24);
              // Calculated captions normally come from the parent. When both the parent and the
              // child are parent types, the child serves as its own source.
              if (!(ParentIds.Contains(tvdParent.ObjectID) && ParentIds.Contains(tvdData.ObjectID)))
              {
                addWizardCalculatedProperties(listWizardCalcPars, tvdParent, tvdData);
              }
              else
              {
                addWizardCalculatedProperties(listWizardCalcPars, tvdData, tvdData);
              }

            }

            PropertyParameterCollection par = ParameterHelper.getParameterCollection(new SelectedObject { TvData = tvdData, ShownObjectDefinition = IntLayer.StructureObjects.GetById(tvdData.ObjectID) }, false);
            fillTables(applDataSets, par, tvdData, tvdData.Id);
            // Measurement rows are keyed by the child's id. fillTables has just created that id in
            // Appliances, which the relation from createDataSet requires.
            fillTableWithMeasurment(pageObject, child, tvdData, measID, autotstID, visinpID, true, ref groupValue);
            var attachment = tvdData.HasAttachments;
  
          }

          #endregion

          // Recursion goes into every visible structure child, even one that got no row above.
          if (tvdData is TVDStructureObject)
          {
            FillStructureCollection(child, pageObject, measID, autotstID, visinpID, false, ref groupValue);
          }
        }

        // Only the top call handles the focused node. It writes the parent's fields, then its own
        // parameters into the stored data collection and its Appliances row, then calculated
        // properties, and finally its direct inspections and measurements.
        if (isFirst)
        {
          tvdData = recursiveData.iTVD;
          //creates visible tree model
          tvdData.Children = recursiveData.TvdVisibleChildren;
          #region Values to Datatable

          //firstly recordSource should contain Root object properties and then myValues
          if (tvdData is TVDStructureObject)
          {
            tvdParent = recursiveData.Parent?.iTVD;

            if (ParentIds.Contains(tvdParent?.ObjectID))
            {
              PropertyParameterCollection parParent = ParameterHelper.getParameterCollection(new SelectedObject { TvData = tvdParent, ShownObjectDefinition = IntLayer.StructureObjects.GetById(tvdParent.ObjectID) }, false);
              fillTables(applDataSets, parParent, tvdParent, tvdData.Id);

              var listWizardCalcPars = CertificateDefinition.WizardParameters.Where(x => x.ValueDataType.Id == 24);
              addWizardCalculatedProperties(listWizardCalcPars, tvdParent, tvdData);

              var attach = tvdParent.HasAttachments;
            }

            PropertyParameterCollection par = ParameterHelper.getParameterCollection(new SelectedObject { TvData = tvdData, ShownObjectDefinition = IntLayer.StructureObjects.GetById(tvdData.ObjectID) }, false);
            base.addPropertiesToStoredDataCollection(pageObject.WizardObjectData.WizardStoredData, par);
            fillTables(applDataSets, par, tvdData, tvdData.Id);

            var listWizardCalcPars1 = CertificateDefinition.WizardParameters.Where(x => x.ValueDataType.Id == 24);
            // tvdParent is null when the node has no parent; the call then writes nothing.
            addWizardCalculatedProperties(listWizardCalcPars1, tvdParent, tvdData);

            fillTableWithMeasurment(pageObject, recursiveData, tvdData, measID, autotstID, visinpID, true, ref groupValue);

            var attachment = tvdData.HasAttachments;
          }
        }

        // Here tvdData is the node itself after the top call; otherwise it is the last visible
        // child from the loop, or null when there were none. For a parent-type structure object
        // with children, the fill runs again with the object as its own parent. Rows are keyed by
        // tvdData.Id, while inspections and measurements come from the children of recursiveData.
        if (tvdData is TVDStructureObject && ParentIds.Contains(tvdData.ObjectID) && tvdData.Children.Count() != 0)
        {
          PropertyParameterCollection par = ParameterHelper.getParameterCollection(new SelectedObject { TvData = tvdData, ShownObjectDefinition = IntLayer.StructureObjects.GetById(tvdData.ObjectID) }, false);
          base.addPropertiesToStoredDataCollection(pageObject.WizardObjectData.WizardStoredData, par);
          fillTables(applDataSets, par, tvdData, tvdData.Id);

          var listWizardCalcPars1 = CertificateDefinition.WizardParameters.Where(x => x.ValueDataType.Id == 24);
          addWizardCalculatedProperties(listWizardCalcPars1, tvdData, tvdData);

          fillTableWithMeasurment(pageObject, recursiveData, tvdData, measID, autotstID, visinpID, true, ref groupValue);

          // When any item was selected, the appliance list is attached here and the method
          // returns. WizardObjectData must be a WizardObjectDataClassPAT, or the as-cast yields
          // null and the assignment throws.
          if (measID != "-1" || autotstID != "-1" || visinpID != "-1")
          {
            (pageObject.WizardObjectData as WData.WizardObjectDataClassPAT).ApplianceList = applDataSets;
            return;
          }
          var attachment = tvdData.HasAttachments;
        }

        #endregion
        (pageObject.WizardObjectData as WData.WizardObjectDataClassPAT).ApplianceList = applDataSets;
      }
      catch (Exception e)
      {
        throw e;
      }
    }

    /// <summary>
    /// Adds one row to table.Table for each attachment ending in .jpg, .png or .bmp, compared
    /// case-insensitively through ToLower; other files are ignored. Each row goes to
    /// addAttachementToTable, which a derived report must override.
    /// </summary>
    private void AddWizardAttachements(ITreeViewData treeViewData)
    {
      foreach (string pdfPath in treeViewData.Attachments.Where(x => x.ToLower().EndsWith(".jpg") || x.ToLower().EndsWith(".png") || x.ToLower().EndsWith(".bmp")))
      {
        row = table.Table.Rows.Add();
        addAttachementToTable(row, treeViewData, pdfPath);
      }
    }

    /// <summary>
    /// The part which fills appropriate tables in applsDataset dataset
    /// </summary>
    private void fillTableWithMeasurment(WData.WizardPATObject srtucturePatObject, RecursiveTreeViewData recursiveData, ITreeViewData applianceObject, string measID, string autotestID, string visualID, bool isFirst, ref int groupValue)
    {
      // This local row hides the field of the same name. Rows made here go only to the
      // Measurements table.
      DataRow row = null;
      StringBuilder sbResults, sbLimits, sbParameters, stbStatus;
      // The chosen caption labels the test date in each inspection description, giving the form
      // "Name   (caption:date)".
      string para = Constants.CurrentRegion.Id == (int)RegionType.US ? InterLayer.InterLayer.IntLayer.MeasurementParameters.GetById(9).Caption : InterLayer.InterLayer.IntLayer.MeasurementParameters.GetById(1).Caption;  //Length parameter
      var treeViewData = recursiveData.iTVD;
      // eventForGroup is local to each call and starts empty, so the first row of a call never
      // bumps groupValue; a switch between inspection and measurement rows does. Example from 0
      // with children inspection, measurement and autotest(measurement): the inspection is in
      // group 0 and the measurement bumps it to 1. The autotest bumps to 2 before recursing, so
      // its measurement is in 2, then bumps to 3 afterwards.
      string eventForGroup = "", user = "";

      foreach (RecursiveTreeViewData child in recursiveData.Children.Where(x => x.VisibleInReport == true))
      {
        sbResults = new StringBuilder();
        sbLimits = new StringBuilder();
        sbParameters = new StringBuilder();
        stbStatus = new StringBuilder();
        string groupName = "";

        //User wizard value
        user = string.IsNullOrEmpty(child.iTVD.GetUserData()?.Name) ? "" : "\r\n" + Resources.User + ": " + child.iTVD.GetUserData().Name.Trim();

        // Inspections are listed only when no measurement was selected. When an autotest was
        // selected, they are skipped at the top level (isFirst) and appear only through the
        // autotest recursion below.
        if (child.iTVD is TVDInspection && measID == "-1" && !(autotestID != "-1" && isFirst == true))
        {

          #region instrument visinp
          //when autotest selected only and current structure object does not contain measurements, it does not pass through else-if's on the top of this method
          // so measurement instrument list does not have any value and in the loop here instListMea is empty (thus no instruments in wizard)
          //here's the  IF solving the InstrumentList by data of inspections
          if (visualID != "-1" && child.iTVD.Id == visualID || visualID == "-1")
          {
            // Because && binds before ||, instruments come only from the selected inspection, or
            // from every inspection when none was selected. The row further down is still added
            // for every inspection that passed the outer check.
            var instListVi = child.iTVD.GetInstrumentInfo();
            var instList = srtucturePatObject.Instruments;

            //if instrument in (selected) inspection does not exists in Object's instrument list, add it
            var differentInstrumentsList = instListVi.Where(i => instList.All(l => l.GuId != i.GuId));
            // Instruments from this item whose GuId is not already on the page object are appended
            // to it.
            srtucturePatObject.Instruments.AddRange(differentInstrumentsList);

            // The calculated parameters are found by the caption of their first value node. The
            // date and serial come from the first instrument of this item and are skipped when it
            // is virtual. So GetInstrumentInfo must return at least one instrument whenever these
            // parameters exist. The writes use overwrite off.
            var instrumentTestingDate = CertificateDefinition.WizardParameters
              .Where(x => x.ValueDataType.Id == 24).FirstOrDefault(x => x.Values[0].Caption.ToString() == "InstrumentTestingDate");
            if (instrumentTestingDate != null && !instListVi[0].IsVirtual)
            {
              addWizardCalculatedPropertyToTable(applDataSets, instrumentTestingDate, instListVi[0].CalibrationDate?.ToString(Constants.DateFormat), applianceObject.Id, false);
            }
            var instrumentSerialNumber = CertificateDefinition.WizardParameters
              .Where(x => x.ValueDataType.Id == 24).FirstOrDefault(x => x.Values[0].Caption.ToString() == "InstrumentSerialNumber");
            if (instrumentSerialNumber != null && !instListVi[0].IsVirtual)
            {
              addWizardCalculatedPropertyToTable(applDataSets, instrumentSerialNumber, instListVi[0].Serial, applianceObject.Id, false);
            }
            var instrumentUserName = CertificateDefinition.WizardParameters
              .Where(x => x.ValueDataType.Id == 24).FirstOrDefault(x => x.Values[0].Caption.ToString() == "InstrumentUserName");
            var userData = child.iTVD.GetUserData();
            // The user name is written whenever the parameter exists, without the virtual check
            // used above.
            if (instrumentUserName != null)
            { //instrument calname will be shown if there was instrument used in some of child
              addWizardCalculatedPropertyToTable(applDataSets, instrumentUserName, userData.Name, applianceObject.Id, false);
            }
          }
          #endregion

          // The values follow the column order from createDataSet: mid, then applianceid.
          row = applDataSets.Tables["Measurements"].Rows.Add(child.iTVD.Id, applianceObject.Id);
          var inspectionDescription = "";
          //for CIDs
          if (child.iTVD is TVDCustomInspection)
          {
            // Custom inspections use the item's own name in the description and get no user
            // suffix. Visual inspections below use the definition caption plus the user line.
            var customInsp = new CustomInspectionBaseObject(child.iTVD);
            inspectionDescription = child.iTVD.Name + "   (" + para + ":" + DatasourceHelper.ValueToCaption(customInsp.TestDate) + ")";
            foreach (var rowObject in customInsp.Values)
            {
              var indentString = "";
              // Each indent level adds six spaces before the row name, so a level-2 row starts
              // with twelve spaces.
              for (var data = 0; data < (rowObject as CIDRowObject).Definition.LevelIndent; ++data)
                indentString += "      ";
              sbResults.AppendLine(indentString + (rowObject as CIDRowObject).Name);
              // One status line per results line keeps the Results and Status columns aligned line
              // by line.
              stbStatus.AppendLine((rowObject as CIDRowObject).Value.GetCaption(MlReport?.Language));
            }
          }
          //for VIs    
          else
          {
            var selectedInspection = new InspectionViewObject(InterLayer.InterLayer.IntLayer.Inspections.FirstOrDefault(f => f.Id == child.iTVD.ObjectID), child.iTVD);
            inspectionDescription = InterLayer.InterLayer.IntLayer.Inspections.GetById(child.iTVD.ObjectID)?.Caption + "   (" + para + ":" + DatasourceHelper.ValueToCaption(selectedInspection.TestDate) + ")" + user;
            selectedInspection.LoadFromXML();
            foreach (InspectionRowObject rowObject in selectedInspection.Values.OfType<InspectionRowObject>())
            {
              var indentString = "";
              for (var data = 0; data < rowObject.LevelIndent; ++data)
                indentString += "      ";
              sbResults.AppendLine(indentString + rowObject.InspectionDefinition.GetCaption(MlReport?.Language, false));

              // A row without a value still gets an empty status line, so the columns stay
              // aligned.
              if (rowObject.Value != null) stbStatus.AppendLine(rowObject.Value.GetCaption(MlReport?.Language));
              else stbStatus.AppendLine("");
            }
          }

          if (eventForGroup == "Mes")
            groupValue++;
          eventForGroup = "Vis";

          fillWizardRowData("mid", row, child.iTVD.Id);
          fillWizardRowData("Name", row, inspectionDescription);
          fillWizardRowData("Results", row, sbResults.ToString());
          // An overall status of NotEvaluated or Unknown is shown as empty.
          fillWizardRowData("StatusAll", row, child.iTVD.Status == GeneralStatus.NotEvaluated || child.iTVD.Status == GeneralStatus.Unknown ? "" : child.iTVD.Status.Caption);
          fillWizardRowData("Status", row, stbStatus.ToString());
          fillWizardRowData("Comment", row, child.iTVD.Comment);

          groupName = "";
          // Pads groupValue to three digits so group names sort as text: 7 becomes "007", 42
          // becomes "042", and 123 stays "123". The literal "?_%" is placed between the number and
          // the label.
          if (groupValue < 10)
            groupName = "00";
          else if (groupValue < 100)
            groupName = "0";

          // Rows inside an autotest carry the autotest name in front of the section label.
          if (treeViewData is TVDAutotest)
            fillWizardRowData("GroupName", row, groupName + groupValue + "?_%" + treeViewData.Name + "  -  " + Resources.VisualInspections);
          else
            fillWizardRowData("GroupName", row, groupName + groupValue + "?_%" + Resources.VisualInspections);
          fillWizardRowData("RowType", row, TableRowType.VisualInspection);
        }
        else if (child.iTVD is TVDMeasurement && visualID == "-1" && !(autotestID != "-1" && isFirst == true))
        {
          #region instrument measuremnt

          // Measurements are listed only when no inspection was selected, with the same top-level
          // autotest rule as inspections. Instruments come only from the selected measurement, or
          // from each one when none was chosen.
          if (measID != "-1" && child.iTVD.Id == measID || measID == "-1")
          {
            var instListMea = child.iTVD.GetInstrumentInfo();
            var instList = srtucturePatObject.Instruments;
            //if instrument in (selected) inspection does not exists in Object's instrument list, add it
            var differentInstrumentsList = instListMea.Where(i => instList.All(l => l.GuId != i.GuId));
            srtucturePatObject.Instruments.AddRange(differentInstrumentsList);

            var instrumentTestingDate = CertificateDefinition.WizardParameters
              .Where(x => x.ValueDataType.Id == 24).FirstOrDefault(x => x.Values[0].Caption.ToString() == "InstrumentTestingDate");
            if (instrumentTestingDate != null && !instListMea[0].IsVirtual)
            {
              addWizardCalculatedPropertyToTable(applDataSets, instrumentTestingDate, instListMea[0].CalibrationDate?.ToString(Constants.DateFormat), applianceObject.Id, false);
            }
            var instrumentSerialNumber = CertificateDefinition.WizardParameters
              .Where(x => x.ValueDataType.Id == 24).FirstOrDefault(x => x.Values[0].Caption.ToString() == "InstrumentSerialNumber");
            if (instrumentSerialNumber != null && !instListMea[0].IsVirtual)
            {
              addWizardCalculatedPropertyToTable(applDataSets, instrumentSerialNumber, instListMea[0].Serial, applianceObject.Id, false);
            }
            var instrumentUserName = CertificateDefinition.WizardParameters
              .Where(x => x.ValueDataType.Id == 24).FirstOrDefault(x => x.Values[0].Caption.ToString() == "InstrumentUserName");
            var userData = child.iTVD.GetUserData();
            if (instrumentUserName != null)
            { //instrument calname will be shown if there was instrument used in some of child
              addWizardCalculatedPropertyToTable(applDataSets, instrumentUserName, userData.Name, applianceObject.Id, false);
            }
          }
          #endregion

          // A measurement already present by mid is skipped, because the same children can be
          // filled more than once for a node.
          if (!applDataSets.Tables["Measurements"].AsEnumerable().Any(x => x.Field<string>("mid") == child.iTVD.Id))
          {
            row = applDataSets.Tables["Measurements"].Rows.Add(child.iTVD.Id, applianceObject.Id);
            // The measurement's XML element is read into view values for the current region and
            // report language. Only visible results, parameters and limits are used.
            var obj = new ObjectFunctionViewData(child.iTVD.ObjectID, Constants.CurrentRegion, MlReport?.Language);
            obj.LoadXMLData(child.iTVD.Element);
            foreach (IMeasurementViewValue mvv in obj.Values.Where(x => x.Visible && (x is MvvResult || x is MvvParameter || x is MvvLimit)))
            {
              switch (mvv.CategoryIndex)
              {
                case DataHelper.CategoryIndex.Results:
                case DataHelper.CategoryIndex.Limits:

                  // Inside the switch, continue moves to the next view value, so empty values add
                  // no lines.
                  if (mvv.Value == null || mvv.Value as string == "") continue;

                  if (mvv.Value is CaptionNamePair && string.IsNullOrEmpty((mvv.Value as CaptionNamePair).Caption)) continue;
                  sbResults.AppendLine(mvv.GetCaption(MlReport?.Language) + ":    " + mvv.Value);
                  stbStatus.AppendLine(mvv.Status == GeneralStatus.NotEvaluated || mvv.Status == GeneralStatus.Unknown ? "" : mvv.Status.GetCaption(MlReport?.Language));

                  // Each limit whose value is not an empty string adds one Limits line. The line
                  // names the limit caption when the result has more than one limit, and a null
                  // limit value gives a blank line.
                  foreach (IMeasurementViewValue limit in (mvv as MvvResult).Limits.Where(x => x.Value as string != ""))
                  {
                    if (limit.Value != null )
                    {
                      if ((mvv as MvvResult).Limits.Count > 1)
                        sbLimits.AppendLine(mvv.GetCaption(MlReport?.Language) + " (" + limit.GetCaption(MlReport?.Language) + ")" + ":    " + limit.Value);
                      else
                        sbLimits.AppendLine(mvv.GetCaption(MlReport?.Language) + ":    " + limit.Value);
                    }
                    else
                      sbLimits.AppendLine("");
                  }
                  // When a result has no limits, one blank Limits line matches its single result
                  // line.
                  if ((mvv as MvvResult).Limits.Where(x => x.Value as string != "").Count() == 0)
                  {
                    sbLimits.AppendLine("");
                    continue;
                  }

                  // Results and Status get one blank line fewer than the limit count, so all three
                  // columns stay aligned. For example, a result with three limits writes one
                  // result line plus two blanks against three limit lines.
                  for (int index = 1; index <= (mvv as MvvResult).Limits.Where(x => x.Value as string != "").Count() - 1; ++index)
                  {
                    sbResults.AppendLine();
                    stbStatus.AppendLine();
                  }
                  break;
                case DataHelper.CategoryIndex.Parameters:
                  if (mvv.Value != null && mvv.Value as string != "")
                  {
                    // Each parameter line is followed by its chain of child values.
                    sbParameters.AppendLine(mvv.GetCaption(MlReport?.Language) + ":    " + mvv.Value);
                    GetChildValue(mvv, sbParameters);
                  }

                  break;
              }
            }

            if (eventForGroup == "Vis")
              groupValue++;
            eventForGroup = "Mes";
            fillWizardRowData("mid", row, child.iTVD.Id);
            // The name is the measurement definition's caption plus the user line.
            fillWizardRowData("Name", row, IntLayer.Measurements.GetById(child.iTVD.ObjectID).Caption + user);
            fillWizardRowData("Results", row, sbResults.ToString());
            fillWizardRowData("Limits", row, sbLimits.ToString());
            fillWizardRowData("StatusAll", row, child.iTVD.Status == GeneralStatus.NotEvaluated || child.iTVD.Status == GeneralStatus.Unknown ? "" : child.iTVD.Status.Caption);
            fillWizardRowData("Status", row, stbStatus.ToString());
            fillWizardRowData("Parameters", row, sbParameters.ToString());
            fillWizardRowData("Comment", row, child.iTVD.Comment);

            groupName = "";
            if (groupValue < 10)
              groupName = "00";
            else if (groupValue < 100)
              groupName = "0";

            if (treeViewData is TVDAutotest)
              fillWizardRowData("GroupName", row, groupName + groupValue + "?_%" + treeViewData.Name + "  -  " + Resources.Singletests);
            else
              fillWizardRowData("GroupName", row, groupName + groupValue + "?_%" + Resources.Singletests);
            fillWizardRowData("RowType", row, TableRowType.Measurement);
          }
        }
        else if (child.iTVD is TVDAutotest)
        {
          // An autotest is entered only when it is the selected one, or when none was selected.
          // groupValue is bumped before and after, so its rows form their own group and the rows
          // that follow start a new one. The recursion passes isFirst false, which lets its
          // inspections and measurements through the checks above, and applianceObject stays the
          // same.
          if ((autotestID != "-1" && child.iTVD.Id == autotestID) || autotestID == "-1")
          {
            groupValue++;
            fillTableWithMeasurment(srtucturePatObject, child, applianceObject, measID, autotestID, visualID, false, ref groupValue);
            groupValue++;
          }
        }
      }
    }

    /// <summary>
    /// Follows the child-value chain of a view value and appends "caption:    value" for each level
    /// until GetChildViewValue returns null. Each child is read as an MvvParameter.
    /// </summary>
    private void GetChildValue(IMeasurementViewValue item, StringBuilder parameters)
    {
      var obj = item.GetChildViewValue();
      if (obj != null)
      {
        parameters.AppendLine((item.GetChildViewValue() as MvvParameter).GetCaption(MlReport?.Language) + ":    " + (item.GetChildViewValue() as MvvParameter).Value);
        GetChildValue(obj as MvvParameter, parameters);
      }
    }

    /// <summary>
    /// Writes calculated captions into the Appliances row keyed by treeViewData.Id. Nothing is
    /// written when the parent is null.
    /// </summary>
    private void addWizardCalculatedProperties(IEnumerable<WizardParameter> listWizardCalcPars, ITreeViewData treeViewDataParent, ITreeViewData treeViewData)
    {
      if (treeViewDataParent is null) { return; };

      foreach (WizardParameter objWizardCalcPar in listWizardCalcPars)
      {
        foreach (WizardSimpleNode wizardSimpleNode in (System.Collections.Generic.List<WizardSimpleNode>)objWizardCalcPar.Values)
        {
          switch (wizardSimpleNode.Caption)
          {
            case "BaseObject_Name":
              // BaseObject_Name becomes the caption of the parent's structure-object definition,
              // in upper case with a trailing colon; for example, "Cabinet" gives "CABINET:".
              addWizardCalculatedPropertyToTable(applDataSets, objWizardCalcPar, IntLayer.StructureObjects.GetById(treeViewDataParent.ObjectID).GetCaption(MlReport?.Language).ToUpper() + ":", treeViewData.Id);
              break;
            case "Root_Caption":
              // Root_Caption is filled only when the parent's ObjectID is 0, and it uses the
              // parent's name.
              if (treeViewDataParent.ObjectID == 0)
                addWizardCalculatedPropertyToTable(applDataSets, objWizardCalcPar, treeViewDataParent.Name, treeViewData.Id);
              break;
          }
        }
      }
    }

    /// <summary>
    /// Finds or creates the Appliances row by primary key; Rows.Contains and Rows.Find work because
    /// createDataSet makes applianceid the key. A null property is not equal to "", so it is still
    /// written.
    /// </summary>
    private void addWizardCalculatedPropertyToTable(DataSet appsDataset, WizardParameter wParam, string property, string rowKeyString, bool overwrite = false)
    {
      //add it only if there is some value, otherwise just create dummy row
      // to not show main table empty when bound report to dataset
      DataRow drParent = null;
      if (!appsDataset.Tables["Appliances"].Rows.Contains(rowKeyString))
      {
        drParent = appsDataset.Tables["Appliances"].Rows.Add(rowKeyString);
      }
      else
      {
        drParent = appsDataset.Tables["Appliances"].Rows.Find(rowKeyString);
      }
      //fill table
      if (property != "")
        this.fillWizardRowData(wParam, drParent, property, overwrite);
    }

    /// <summary>
    /// Copies a parameter collection into the Appliances row for rowKeyString, creating the row
    /// first if needed. Every write uses overwrite on, so a later call for the same key replaces
    /// earlier values of the same wizard parameter. FillStructureCollection relies on this to let a
    /// child's values win over its parent's.
    /// </summary>
    protected virtual void fillTables(DataSet appsDataset, PropertyParameterCollection coll, ITreeViewData treeViewData, string rowKeyString)
    {
      DataRow drChild = null;

      //add it only if there is some value, otherwise just create dummy row
      // to not show main table empty when bound report to dataset
      if (!appsDataset.Tables["Appliances"].Rows.Contains(rowKeyString))
      {
        drChild = appsDataset.Tables["Appliances"].Rows.Add(rowKeyString);
      }
      else
      {
        drChild = appsDataset.Tables["Appliances"].Rows.Find(rowKeyString);
      }

      //fill wizardTable data from measurement or inspection parameters
      List<InterLayer.Wizard.WizardParameters.ReferenceWizardData> refW = null;
      foreach (PropertyParameter par in coll)
      {
        // Parameters with no wizard reference are skipped.
        refW = CertificateDefinition.WizardParameters.GetWizardTParameterReferenceById(par.ParameterDefinition.Id);
        if (refW == null || refW.Count == 0)
          continue;

        foreach (InterLayer.Wizard.WizardParameters.ReferenceWizardData wizardData in refW)
        {
          //on if x they found value via reference
          if (wizardData.DataBaseAttributeId != null && par.Value != null)
          {
            //search for the value
            var item = par.ParameterDefinition.Values.GetByName((par.Value).ToString());
            // The definition value named by par.Value is looked up. When it is found, every
            // reference bound to that value's Id receives the raw value; otherwise this reference
            // writes nothing.
            if (item == null) continue;


            foreach (InterLayer.Wizard.WizardParameters.ReferenceWizardData t in refW.Where(f => f.DataBaseAttributeId == item?.Id).ToList())
              if (t != null)
                fillWizardRowData(t.WizardParameter, drChild, par.Value, true);//true - it overwrites existing (not precisely system) values
          }
          else
          {
            // Without an attribute reference, or with a null value, the display caption is written
            // instead.
            fillWizardRowData(wizardData.WizardParameter, drChild, par.ValueCaption, true);//true - it overwrites existing (not precisely system) values
            continue;
          }        
        }
      }
    }

    /// <summary>
    /// Builds the two-table dataset: Appliances keyed by applianceid, and Measurements holding mid
    /// and applianceid.
    /// </summary>
    protected virtual WData.WizardApplianceCollection createDataSet()
    {
      WData.WizardApplianceCollection appsDataset = new WData.WizardApplianceCollection();
      DataTable dataTable1 = new DataTable("Appliances");
      appsDataset.Tables.Add(dataTable1);
      dataTable1.Columns.Add("applianceid", typeof(string));
      dataTable1.PrimaryKey = new DataColumn[1]
      {
        dataTable1.Columns["applianceid"]
      };
      DataTable dataTable2 = new DataTable("Measurements");
      appsDataset.Tables.Add(dataTable2);
      dataTable2.Columns.Add("mid", typeof(string));
      dataTable2.Columns.Add("applianceid", typeof(string));
      // Adding the relation also adds a foreign-key constraint by default. A Measurements row can
      // therefore be added only once its applianceid exists in Appliances, so the fill methods
      // create the Appliances row first.
      appsDataset.Relations.Add("SingleAutoVisualCollection", appsDataset.Tables["Appliances"].Columns["applianceid"], appsDataset.Tables["Measurements"].Columns["applianceid"]);
      return appsDataset;
    }

    /// <summary>
    /// These are hooks for derived reports; the base versions throw NotSupportedException.
    /// </summary>
    protected virtual void addResultsToStoredDataCollection(WData.WizardPATObject objekt, RecursiveTreeViewData data)
    {
      throw new NotSupportedException();
    }

    protected virtual void fillStructureObjectWithResults(DataRow row, RecursiveTreeViewData viewdata)
    {
      throw new NotSupportedException();
    }

    protected virtual void addResultsToTable(DataRow dataRow, ITreeViewData meas)
    {
      throw new NotSupportedException();
    }

    protected virtual void SetInstruments(WData.WizardPATObject objekt, List<Tuple<string, string>> differentInstrumentsList)
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// AddWizardAttachements calls this once per image attachment row.
    /// </summary>
    protected virtual void addAttachementToTable(DataRow dataRow, ITreeViewData meas, string attachement)
    {
      throw new NotSupportedException();
    }


  }
}
