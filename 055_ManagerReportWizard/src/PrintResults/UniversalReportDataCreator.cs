/*
 * Builds a UniversalReportData model for a printable report from a tree of structure objects and
 * measurements. CreateReportData picks a start node and climbs to a structure object if the start
 * holds instrument data. It then walks the visible subtree through fillData and
 * FillWithMeasurements, raising Progress as items are added. Instrument and user pairs gathered
 * during the walk are grouped by serial into instrument rows at the end. ReportDataSelector turns
 * a single measurement, inspection or other node into a ReportMeasurement with its values, limits
 * and test date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using InterLayer.Common;
using InterLayer.Measurements.DataSets.Result;
using ResourceDealer.Properties;
using Manager.AppUtility;
using Manager.Database;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.Database.Reports;
using Manager.Util;
using DataHelper = Manager.Database.GUIDataHelper.DataHelper;

namespace Manager.ReportWizard.PrintResults
{
    public class UniversalReportDataCreator : IDisposable
    {
        /// <summary>
        /// Raised with the report data as sender and a percentage computed from objectProgress and
        /// objectCount.
        /// </summary>
        public event EventHandler<ProgressAreguments>      Progress;
        public event EventHandler                   SetMaxCount;

        /// <summary>
        /// Owned by this creator: Dispose disposes it.
        /// </summary>
        private RecursiveTreeViewdataCollection     recursiveTreeViewdataCollection;
        private ITreeViewData           selectedElement;
        /// <summary>
        /// Number of visible descendants of the start node, used as the denominator of the progress
        /// percentage.
        /// </summary>
        private int                     objectCount;
        private int                     objectProgress;

        public UniversalReportData      UniversalReportData { get; set; }

        public bool IncludeLimits { get; set; }

        public bool IncludeSubresults { get; set; }


        /// <summary>
        /// One entry per user and non-virtual instrument of each reported measurement, filled while
        /// walking the tree and grouped by serial at the end of CreateReportData.
        /// </summary>
        private List<Tuple<UserData, Instrument>>   _userInstrumenTuples = new List<Tuple<UserData, Instrument>>();

        public UniversalReportDataCreator(RecursiveTreeViewdataCollection recursiveTreeViewdataCollection)
        {
            this.recursiveTreeViewdataCollection = recursiveTreeViewdataCollection;
        }

        public UniversalReportDataCreator(RecursiveTreeViewdataCollection recursiveTreeViewdataCollection, ITreeViewData selectedElement)
        {
            this.recursiveTreeViewdataCollection = recursiveTreeViewdataCollection;
            this.selectedElement = selectedElement;
        }
        
        public void CreateReportData()
        {
            // A new report model replaces any earlier one on each call.
            UniversalReportData = new UniversalReportData();

            RecursiveTreeViewData node;
            if (selectedElement != null)
            {
                node = recursiveTreeViewdataCollection.List.Find(x => x.Id.Equals(selectedElement.Id));
            }
            else
            {
                // Without a selection the walk starts from the first entry of the collection.
                node = recursiveTreeViewdataCollection.List[0];
            }

            if (node.iTVD.HavingInstrumentData) //measurement will be printed
            {
                // Steps to the parent at least once and keeps climbing until it reaches a
                // structure object, so a selected measurement reports its whole owning object.
                do node = node.Parent; while (!(node.iTVD is TVDStructureObject));
            }

            objectCount = node.GetAllDescendants().Count(x => x.VisibleInReport);

            fillData(node);
            
            // Each group becomes one instrument row that takes its name, serial and calibration
            // date from the first tuple in the group.
            var g = _userInstrumenTuples.GroupBy(x => x.Item2.Serial);
            foreach (var x in g)
            {
                string dateOfCalibration = "";
                // The "d" format gives the short date pattern of the current culture; a missing
                // date leaves an empty string.
                if (x.First().Item2.CalibrationDate != null) dateOfCalibration = x.First().Item2.CalibrationDate.Value.ToString("d", System.Globalization.CultureInfo.CurrentCulture);
                UniversalReportData.Instruments.Add(new InstrumentReport(x.First().Item2.MIName,
                                                              x.First().Item2.Serial,
                                                              string.Join(",", x.DistinctBy(y =>
                                                                  {
                                                                      // An empty user name is filled in place from the
                                                                      // instrument's XML user-name element, so the
                                                                      // UserData object itself is changed. DistinctBy
                                                                      // keeps the first tuple for each name, empty names
                                                                      // are dropped afterwards, and the rest are joined
                                                                      // with commas.
                                                                      if (string.IsNullOrEmpty(y.Item1.Name)) y.Item1.Name = y.Item2.XmlElement.Element(MStructure.InstrumentUserName.StringValue)?.Value;
                                                                      return y.Item1.Name;
                                                                  }).Where(z => !string.IsNullOrEmpty(z.Item1.Name)).Select(x => x.Item1.Name)),
                                                              dateOfCalibration));
            }

        }


        /// <summary>
        /// fills recursively data into UniversalReportData
        /// </summary>
        /// <param name="node"></param>
        private void fillData(RecursiveTreeViewData node)
        {

            ReportStructureObjectData item = null; 
            // An item is added only for a visible structure object that has at least one visible
            // child with instrument data. Objects without such children add nothing but are still
            // descended into.
            if (node.iTVD is TVDStructureObject && node.VisibleInReport)
                if (node.Children.Any(x => x.iTVD.HavingInstrumentData && x.VisibleInReport))
                {
                    item = new ReportStructureObjectData();
                    // Joins the node names of ThisAndParents in reversed order with "//".
                    item.Path = string.Join("//", node.ThisAndParents.Select(x => x.iTVD.Name).Reverse());
                    item.TreeViewData = node.iTVD;
                    FillWithMeasurements(item, node);
                    UniversalReportData.ObjectDatas.Add(item);

                    objectProgress++;
                    // Example: objectProgress 3 and objectCount 12 give 3 / 12 * 100 = 25.
                    OnProgress(UniversalReportData, new ProgressAreguments(Convert.ToInt32((double)objectProgress / (double)objectCount * 100)));
                }

            // Hidden children are skipped together with their whole subtree.
            foreach (var c in node.Children.Where(x => x.VisibleInReport)) fillData(c);

        }


        private void OnProgress(UniversalReportData data, ProgressAreguments e)
        {
            Progress?.Invoke(data, e);
        }

        private void OnSetMaxCount(UniversalReportData data, ProgressAreguments e)
        {
            SetMaxCount?.Invoke(data, e);
        }

        /// <summary>
        /// fills the item with the measurements of the node's children
        /// </summary>
        /// <param name="item"></param>
        /// <param name="node"></param>
        private void FillWithMeasurements(ReportStructureObjectData item, RecursiveTreeViewData node)
        {

            // Shared element that collects every non-autotest measurement of this node; it is
            // created lazily and added once after the loop.
            ReportStructureObjectDataElement singles = null;

            ReportDataSelector rds = null;

            foreach (var ch in node.Children.Where(x=>x.iTVD.HavingInstrumentData && x.VisibleInReport))
            {

                objectProgress++;

                rds = new ReportDataSelector(item, ch, IncludeSubresults, IncludeLimits);
                

                // Serials are added for every measurement, virtual instruments included as the
                // virtual-instrument text.
                item.SerialNumbers.AddRange(GetInstrumentSerialColl(ch));
                
                // User and instrument pairs are only recorded when the instrument info is not
                // virtual.
                if (!ch.iTVD.GetInstrumentInfo().IsVirtual())
                {
                    foreach (Instrument i in ch.iTVD.GetInstrumentInfo())
                    {
                        _userInstrumenTuples.Add(new Tuple<UserData, Instrument>(ch.iTVD.GetUserData(), i));
                    }
                }
                
                if (ch.iTVD is TVDAutotest)
                {
                    ReportStructureObjectDataElement e = new ReportStructureObjectDataElement();
                    e.TreeViewData = ch.iTVD;
                    e.Name = ch.iTVD.Name;
                    e.Comment = ch.iTVD.Comment;
                    // Each child of an autotest becomes one measurement. TestDate is overwritten
                    // on every pass, so the element keeps the date of the last child.
                    foreach (var g in ch.Children)
                    {
                        objectProgress++;
                        rds = new ReportDataSelector(item, g, IncludeSubresults, IncludeLimits);
                        e.TestDate = rds.GetDateTime();
                        e.ReportMeasurements.Add(rds.CreateReportMeasurementObject());
                    }
                    // Autotest elements are added in loop order, ahead of the singles element that
                    // is added after the loop.
                    item.ChildElements.Add(e);


                }
                else
                {
                    if (singles == null) singles = new ReportStructureObjectDataElement();

                    // Comment and TestDate are overwritten by each single measurement, so the last
                    // one processed wins.
                    singles.Name = Resources.Singletests;
                    singles.Comment = ch.iTVD.Comment;
                    singles.TestDate = rds.GetDateTime();
                    singles.ReportMeasurements.Add(rds.CreateReportMeasurementObject());
                }

            }

            if (singles != null) item.ChildElements.Add(singles);

        }

        /// <summary>
        /// Lazy sequence that AddRange consumes in FillWithMeasurements: one entry per instrument,
        /// the virtual-instrument resource text for virtual instruments and the serial otherwise.
        /// </summary>
        private static IEnumerable<string> GetInstrumentSerialColl(RecursiveTreeViewData measNode)
        {
            foreach (Instrument inst in measNode.iTVD.GetInstrumentInfo())
            {
                if (inst.IsVirtual)
                    yield return Resources.VirtualInstrument;
                else
                    yield return inst.Serial;
            }
        }


        public void Dispose()
        {
            recursiveTreeViewdataCollection.Dispose();
        }

    }

    /// <summary>
    /// Wraps a single tree node and the include flags, and builds its report measurement and test
    /// date.
    /// </summary>
    class ReportDataSelector
    {

        private RecursiveTreeViewData recData;
        private bool includeSubResults, includeLimits;

        public ReportDataSelector(ReportStructureObjectData repData, RecursiveTreeViewData recData, bool _includeSubResults, bool _includeLimits)
        {
            this.recData = recData;
            includeSubResults = _includeSubResults;
            includeLimits     = _includeLimits;
        }

        /// <summary>
        /// Measurements get values and status through ObjectFunctionViewData; inspections and
        /// custom inspections get name, status, comment and date. Any other node yields only its
        /// name. Names are cut with MSubString to the configured length.
        /// </summary>
        public ReportMeasurement CreateReportMeasurementObject()
        {
            if (recData.iTVD is TVDMeasurement) return CreateMeasReportMeasurementObject();
            else if (recData.iTVD is TVDInspection || recData.iTVD is TVDCustomInspection)
                return new ReportMeasurement
                {
                    Name = recData.iTVD.Name.MSubString(0, ApplicationSettings.ApplicationSettingsPOCO.BasicReportCuttedMeasurement),
                    Status = recData.iTVD.Status,
                    Comment = recData.iTVD.Comment,
                    TestDate = GetDateTime()
                };
            else
                return new ReportMeasurement { Name = recData.iTVD.Name.MSubString(0, ApplicationSettings.ApplicationSettingsPOCO.BasicReportCuttedMeasurement) };
        }

        /// <summary>
        /// A measurement takes its date from the first MeasurementParameter descendant whose Id
        /// attribute is "1"; an inspection takes it from its IT_DateTime element. A missing element
        /// or any other node type gives null.
        /// </summary>
        public DateTime? GetDateTime()
        {
            if (recData.iTVD is TVDMeasurement)
                return recData.iTVD.Element.Descendants(MStructure.MeasurementParameter.StringValue).FirstOrDefault(x => x.Attribute(MStructure.Id.StringValue).Value.Equals("1"))?.Value.TryParseSOLRERELDateTime();
            else if (recData.iTVD is TVDInspection || recData.iTVD is TVDCustomInspection)
                return recData.iTVD.Element.Element(MStructure.IT_DateTime.StringValue)?.Value.TryParseSOLRERELDateTime();
            return null;
        }


        private ReportMeasurement CreateMeasReportMeasurementObject()
        {
            ReportMeasurement measurement = new ReportMeasurement { Name = recData.iTVD.Name.MSubString(0, ApplicationSettings.ApplicationSettingsPOCO.BasicReportCuttedMeasurement) };
            // View data is built for the current region and language and then loaded from the
            // node's XML before its values are read.
            ObjectFunctionViewData ofvData = new ObjectFunctionViewData(recData.iTVD.ObjectID, Constants.CurrentRegion, Constants.CurrentLanguage);

            ofvData.LoadXMLData(recData.iTVD);

            measurement.Values.AddRange(getValues(ofvData));
            measurement.Status = ofvData.Status;
            
            measurement.Comment = recData.iTVD.Comment;
            
            // The value presented as "P1" supplies the test date; getValues leaves it out of the
            // value list.
            measurement.TestDate = ofvData.Values.FirstOrDefault(x => x.ObjectPresenter.Equals("P1"))?.Value?.ValueToString(null).TryParseSOLRERELDateTime();

            return measurement;
        }

        private IEnumerable<NameValuePair> getValues(ObjectFunctionViewData ofvData)
        {
            NameValuePair nvp = null;

            List<NameValuePair> l = new List<NameValuePair>();

            // Only visible values whose text is not empty are considered.
            foreach (IMeasurementViewValue v in ofvData.Values.Where(y => (y.Visible && y.Value != null) && DatasourceHelper.ValueToString(y.Value, y.ValueType) != ""))
            {
                // Sub-results are dropped unless IncludeSubresults is set, and limits are dropped
                // unless IncludeLimits is set.
                if (!includeSubResults && v is MvvResult && (v as MvvResult).CategoryIndex == DataHelper.CategoryIndex.SubResults) continue;
                if (!includeLimits && v is MvvLimit) continue; 
                if (v.ObjectPresenter.Equals("P1")) continue;
                if (v is MvvLimit)
                {
                    string s = string.Empty;

                    List<ResultLimitWithComparer> mvvLimits = new List<ResultLimitWithComparer>();
                    // Result limits and sub-result limits whose ResultLimitId matches the limit's
                    // definition id are both collected.
                    mvvLimits.AddRange(ofvData.FunctionDefinition.ResultLimits.Where(x => x.ResultLimitId == v.ObjectDefinitionId).ToList());
                    mvvLimits.AddRange(ofvData.FunctionDefinition.SubResultLimits.Where(x => x.ResultLimitId == v.ObjectDefinitionId).ToList());

                    if (mvvLimits.Any())
                    {
                        foreach (ResultLimitWithComparer mlim in mvvLimits)
                        {
                            if (s.Length == 0)
                                s = mlim.Result.Caption;
                            else
                                s = s + ", " + mlim.Result.Caption;
                        }
                    }
                    // The matching result captions are appended in parentheses, for example a
                    // limit "Max" on results "U" and "I" becomes "Max(U, I)". With no match it
                    // becomes "Max()".
                    nvp = new NameValuePair(v.Caption + "(" + s + ")", DatasourceHelper.ValueToCaption(v.Value));
                }
                else
                {
                    nvp = new NameValuePair(v.Caption, DatasourceHelper.ValueToCaption(v.Value));
                }


                l.Add(nvp);


            }

            return l;
        }

    }


    /// <summary>
    /// Carries a progress percentage from the Progress event.
    /// </summary>
    public class ProgressAreguments : EventArgs
    {
        public int          Progresss  { get; set; }
        public ProgressAreguments(int progress)
        {
            Progresss = progress;
        }

    }

}
