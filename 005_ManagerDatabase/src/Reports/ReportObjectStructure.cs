/*
 * Defines the report data model. UniversalReportData collects instruments and object entries, each
 * entry holds child elements, and each element holds measurements with name/value results. An
 * entry's Html property renders all of its elements into one HTML string. For each element it
 * shows the name, the latest measurement date, the comment and a combined status, followed by the
 * measurement details.
 */
using Manager.Database.Interfaces;
using Manager.Util;
using System.Collections.Generic;
using System;
using System.Linq;
using Manager.Database.GUIDataHelper;
using Manager.Database.Reports;
using InterLayer.Common.Statuses;

namespace Manager.Database.Reports
{    
    public class UniversalReportData
    {
        public List<InstrumentReport> Instruments { get; } = new List<InstrumentReport>();

        public List<ReportStructureObjectData> ObjectDatas { get; } = new List<ReportStructureObjectData>();
    }

    /// <summary>
    /// Html reads only Name, Comment and ReportMeasurements; the element's own TestDate and
    /// TreeViewData are not used there.
    /// </summary>
    public class ReportStructureObjectDataElement
    {
        public ITreeViewData TreeViewData { get; set; }
        public DateTime? TestDate { get; set; }
        public string Name { get; set; }
        public string Comment { get; set; }

        public List<ReportMeasurement> ReportMeasurements { get; } = new List<ReportMeasurement>();
    }

    //elemnts which have mesurements(statuses and values results)
    public class ReportStructureObjectData
    {
        public string Path { get; set; }
        public ITreeViewData TreeViewData { get; set; }

        /// <summary>
        /// Distinct keeps the order of first occurrence, so ["A","B","A"] gives "A, B".
        /// </summary>
        public string DistinctSerialNumbers
        {
            get {
                            return string.Join(", ", SerialNumbers.Distinct());
                }
        }

        /// <summary>
        /// Each element is separated from the previous one by &lt;br/&gt;, and "//" separates the
        /// parts inside it. The measurement text is built in sb before the element header, because
        /// the header needs the combined status and date that only the measurement loop produces.
        /// </summary>
        public string Html
        {
            get {

                var html = new System.Text.StringBuilder();

                
                // Reset for each element. The status shown for an element therefore combines
                // only its own measurements.
                var currentStatus = new GeneralStatusWraper(GeneralStatus.NotAvailable);
                var testDateTime = new DateTime?();
                var sb = new System.Text.StringBuilder();
                foreach (var elem in ChildElements)
                {

                    if (html.Length > 0)
                        html.Append("<br/>");

                    sb.Clear();
                    currentStatus = new GeneralStatusWraper(GeneralStatus.NotAvailable);

                    foreach (var m in elem.ReportMeasurements)
                    {
                        // A failed measurement has its whole entry wrapped in red, not only its
                        // status letter.
                        if (m.Status == GeneralStatus.Failed)
                            sb.Append("<font color=\"" + GetStatusColor(m.Status) + "\">");

                        sb.Append("<u>" + m.Name + "</u> , ");

                        foreach (NameValuePair resultValue in m.Values)

                            sb.Append(resultValue.Name + ": " + resultValue.Value + ", ");

                        // Combines the statuses in order, starting from NotAvailable, so an
                        // element with no measurements shows NotAvailable.
                        currentStatus = Manager.AppUtility.MStatus.CalculateStatus(m.Status, currentStatus);

                        // Only the first character of the caption is shown as a short status mark.
                        // A null Status appends nothing after the font tag.
                        sb.Append("<font color=\"" + GetStatusColor(m.Status) + "\">" + m.Status?.Caption.Substring(0, 1) + "</font>");

                        if (m.Status == GeneralStatus.Failed)
                            sb.Append("</font>");

                        // Keeps the latest date seen. For dates d1 then d2 with d1 < d2, d2 wins;
                        // a null date never replaces a set one.
                        if (!testDateTime.HasValue) 
                        {
                            testDateTime = m.TestDate;
                        }
                        else if (testDateTime.HasValue)
                        {
                            if (m.TestDate.HasValue)
                            {
                                if (DateTime.Compare(testDateTime.Value, m.TestDate.Value) < 0) 
                                {
                                    testDateTime = m.TestDate;
                                }
                            }
                        }

                        if (!string.IsNullOrWhiteSpace(m.Comment))
                        {
                            sb.Append($", <font color =\" #808B96 \">Comment: {m.Comment} </font>//");    // gray: #808B96   
                        }
                        else
                        {
                            sb.Append("//");
                        } 
                        
                    }
                    sb.AppendLine();
                    html.Append($"<font color =\" #5dade2 \">{elem.Name}//");
                    // Still null here when no measurement of the element had a date.
                    string dateSkip = DatasourceHelper.ValueToString(testDateTime, null);
                    html.Append($"{dateSkip } </font> //");

                    if (!string.IsNullOrWhiteSpace(elem.Comment))
                    {
                        html.Append($"<font color =\" #808B96 \">Comment: {elem.Comment} </font>//");
                    }   

                    html.Append("<font color=\"" + GetStatusColor(currentStatus) + "\">" + currentStatus.Caption + " </font>//");
                    html.Append(sb);

                    // The date is reset per element, like currentStatus.
                    testDateTime = null;
                }

                // TreeViewData must be set, because its comment is read even when empty. The
                // comment is appended once, after all elements.
                if (!string.IsNullOrWhiteSpace(TreeViewData.Comment))
                {
                    html.Append("<br/>");
                    html.Append($"<font color =\" #808B96 \">Comment: {TreeViewData.Comment} </font>");
                }
                
                return html.ToString();
            }
        }

        /// <summary>
        /// A null status matches no case and gives black.
        /// </summary>
        private string GetStatusColor(GeneralStatusWraper status)
        {
            switch(status?.Value)
            {
                case GeneralStatus.Passed: return "green";
                case GeneralStatus.Warning:
                case GeneralStatus.Postponed: return "orange";
                case GeneralStatus.Failed: return "red";
                case GeneralStatus.NotAvailable:
                case GeneralStatus.None: return "blue";
                default: return "black";
            }
        }

        public List<string> SerialNumbers { get; } = new List<string>();

        public List<ReportStructureObjectDataElement> ChildElements { get; } = new List<ReportStructureObjectDataElement>();
    }

    public class ReportMeasurement
    {
        public string Name { get; set; }
        public GeneralStatusWraper Status { get; set; }
        public DateTime? TestDate { get; set; }
        public string Comment { get; set; }

        public List<NameValuePair> Values { get; set; } = new List<NameValuePair>();
    }
}
