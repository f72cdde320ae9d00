/*
 * Turns directive strings stored in option keys into a selected fuse table for one parameter, and
 * computes values from that table. Each overload of parseSelectionFromFileObjectSimpleNode scans
 * option KeyStringNames of the form <@Name@>Value and dispatches on Name: Table picks the
 * currently selected option node, List groups the fuses of that node's FuseType by one column,
 * Value and Cond record a column name and parameter ids, and Multiplicator resolves a scaling
 * factor. Entries are handled in list order, so List needs a table set by an earlier entry or an
 * earlier call. GetAutoCalculatedValue later reads that table and multiplier; one parse overload
 * works from a PropertyParameterCollection, the other from an MvvCollection of measurement view
 * values.
 */
namespace Manager.Database.StructureDefinition
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using AppUtility;
    using InterLayer.BaseClasses.Regions;
    using InterLayer.Common.CommonSimpleNodes;
    using InterLayer.Core;
    using InterLayer.Fuses;
    using Interfaces;
    using static Manager.AppUtility.ApplicationSettings;
    using Manager.Database.GUIDataHelper;
    using Manager.Util;

    /// <summary>
    /// Holds the parsed state (selected table, column, grouped fuses, parameter ids and multiplier)
    /// between a parse call and later GetAutoCalculatedValue calls; all of it is mutable through
    /// public setters or the parse methods.
    /// </summary>
    public class SelectionFromFileAttributesObject : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Selected option node; its DataParameterChild is checked for a FuseType before any fuse
        /// lookup. Null until a Table directive resolves, and the parse methods write it directly
        /// rather than through Table.
        /// </summary>
        private SimpleNode table;

        /// <summary>
        /// Key used by the parameterless GetAutoCalculatedValue; this class assigns it only here,
        /// and the copy constructor does not copy it.
        /// </summary>
        private Fuse fuse = new Fuse(-1, null);


        /// <summary>
        /// WorkingRegion decides which options GetByRegion returns in every region-filtered lookup
        /// below; other state starts at defaults, with ConditionalTableIds an empty list and
        /// LookinParameters null.
        /// </summary>
        public SelectionFromFileAttributesObject(SimpleRegion region)
        {
            this.WorkingRegion = region;
        }

        /// <summary>
        /// Copies values from s but keeps the same List, LookinParameters, ConditionalTableIds,
        /// PFuse and Table instances, so changes made through one object to these collections, such
        /// as Cond ids appended by the second parse overload or Dispose clearing List, show in the
        /// other. Only the region differs.
        /// </summary>
        public SelectionFromFileAttributesObject(SelectionFromFileAttributesObject s, SimpleRegion region)
        {
            this.AutoCalculated = s.AutoCalculated;
            this.ColumnName = s.ColumnName;
            this.ConditionalTableIds = s.ConditionalTableIds;
            this.List = s.List;
            this.LookinParameters = s.LookinParameters;
            this.Mulitplicator = s.Mulitplicator;
            this.OutAttribute = s.OutAttribute;
            this.PFuse = s.PFuse;
            this.Table = s.Table;
            this.WorkingRegion = region;
        }

        public SimpleNode Table { get => this.table; set => this.table = value; }

        private Fuse parameterFuse;

        public Fuse PFuse { get => this.parameterFuse; set => this.parameterFuse = value; }

        /// <summary>
        /// Fuses grouped by the value of the column named in a List directive; each key is one
        /// column value and each group keeps the fuses in their source order. Null until a List
        /// directive meets a FuseType table.
        /// </summary>
        private Dictionary<double, List<Fuse>> list;

        public Dictionary<double, List<Fuse>> List { get => this.list; set => this.list = value; }

        /// <summary>
        /// Set to true by any Value directive and never reset by the parse methods.
        /// </summary>
        private bool autoCalculated = false;

        public bool AutoCalculated { get => this.autoCalculated; set => this.autoCalculated = value; }

        /// <summary>
        /// Kept as a field because Enum.TryParse needs an out argument and a property cannot be
        /// passed by out, so the parse methods bypass the ColumnName setter. A failed TryParse
        /// stores default(FuseColumnName) here, not the previous value.
        /// </summary>
        private FuseColumnName columnName;

        public FuseColumnName ColumnName
        {
            get => this.columnName;
            set
            {
                this.columnName = value;
            }
        }

        /// <summary>
        /// Parameter definition ids from the last Value directive; null until one is parsed, and
        /// replaced by each new one.
        /// </summary>
        public List<int> LookinParameters { get; set; }

        /// <summary>
        /// Starts as an empty list so the Cond branch of the second overload can append without
        /// creating it; the first overload replaces the list instead.
        /// </summary>
        private List<int> conditionalTableIds = new List<int>();

        public List<int> ConditionalTableIds { get => this.conditionalTableIds; set => this.conditionalTableIds = value; }

        public string OutAttribute { get; set; }

        /// <summary>
        /// Scale factor used by GetAutoCalculatedValue; 0, the default, means no scaling rather
        /// than a zero result.
        /// </summary>
        public double Mulitplicator { get; set; }

        public SimpleRegion WorkingRegion { get; set; }

        /// <summary>
        /// Reads the directives in values and resolves tables and multipliers against
        /// selectedObject. Any exception, including the one thrown for a missing Table parameter,
        /// is logged and ends processing of the remaining entries; the chain walk under Table can
        /// also return early and likewise skips later entries.
        /// </summary>
        public void parseSelectionFromFileObjectSimpleNode<T>(List<T> values, PropertyParameterCollection selectedObject) where T : InterLayer.Common.CommonSimpleNodes.SimpleNode
        {
            // With IgnorePatternWhitespace the line breaks and indentation are ignored, so this
            // matches <@, a greedy Name, @>, then the rest of the line as Value, anywhere in the
            // key. For <@List@>RatedCurrent, Name is List and Value is RatedCurrent.
            string pattern = @"<@
                    (?<Name>.*)
                    @>
                    (?<Value>.*)";

            Match match = null;

            try
            {
                foreach (var value in values)
                {
                    match = Regex.Match(value.KeyStringName, pattern, RegexOptions.IgnorePatternWhitespace);

                    if (match.Success)
                    {
                        switch (match.Groups["Name"].Value)
                        {
                            case "Table":
                                {

                                    // parseId takes the text after the first equals sign, so a
                                    // Value of Id=42 looks up parameter 42.
                                    var param = selectedObject.GetPropertyParameter(parseId(match.Groups["Value"].Value));
                                    if (param == null)
                                    {
                                        throw new Exception("PropertyParameter is null in parseSelectionFromFileObjectSimpleNode.  Id=" + parseId(match.Groups["Value"].Value));
                                    }
                                    // With no current value, this Table entry leaves table as it
                                    // was.
                                    if (param.Value != null)
                                    {
                                        // This first lookup searches all options of the
                                        // definition, not only those of WorkingRegion.
                                        SimpleNode node = param.ParameterDefinition.Values.FirstOrDefault(x => x.KeyStringName.Equals(param.Value.ToString()));
                                        if (node != null)
                                        {
                                            // Follows database child parameters: a selected option
                                            // may point through DataParameterChildsId to another
                                            // parameter, whose selected option is taken next,
                                            // until an option has no database child or is keyed
                                            // Custom. param ends as the last parameter reached.
                                            while (node.DataParameterChildsId != null && node.DataParameterChildType == ParameterChildType.DataBaseParameter && !node.KeyStringName.Equals("Custom"))
                                            {
                                                param = selectedObject.GetPropertyParameter((int)node.DataParameterChildsId);
                                                // A break in the chain (no such parameter, no value,
                                                // or no options in WorkingRegion) returns from the
                                                // whole method, so later entries are not parsed and
                                                // table keeps its earlier value.
                                                if (param == null || param.Value == null || param.ParameterDefinition.Values.GetByRegion(this.WorkingRegion, !Constants.Nadstandard).Count == 0)
                                                {
                                                    return;
                                                }

                                                // Inside the chain, options are filtered by
                                                // WorkingRegion; a value with no matching option
                                                // there also ends the method.
                                                node = param.ParameterDefinition.Values.GetByRegion(this.WorkingRegion, !Constants.Nadstandard).FirstOrDefault(x => x.KeyStringName.Equals(param.Value.ToString()));
                                                if (node == null)
                                                {
                                                    return;
                                                }
                                            }

                                            // The final lookup filters by WorkingRegion, as the
                                            // chain walk above does.
                                            this.table = this.getSelectedChildParameterTable(param);
                                        }
                                    }



                                    break;
                                }
                            case "List":
                                {

                                    // Without a table whose child is a FuseType, only the column
                                    // name changes here.
                                    Enum.TryParse(match.Groups["Value"].Value, out this.columnName);
                                    if (this.table != null && this.table.DataParameterChild is FuseType)
                                    {
                                        // Column names other than these two leave List unchanged.
                                        switch (this.columnName)
                                        {
                                            case FuseColumnName.DisconnectionTime:
                                                {

                                                    var fuseType = this.table.DataParameterChild as FuseType;
                                                    var fuses = fuseType.Fuses;
                                                    this.List = fuseType.Fuses.GroupBy(x => x.DisconnectionTime).ToDictionary(d => d.Key, d => d.ToList());
                                                    break;
                                                }

                                            case FuseColumnName.RatedCurrent:
                                                {

                                                    var fuseType = this.table.DataParameterChild as FuseType;
                                                    var fuses = fuseType.Fuses;
                                                    // Example: fuses rated 10, 10 and 16 give {10:
                                                    // [first, second], 16: [third]}.
                                                    this.List = fuseType.Fuses.GroupBy(x => x.RatedCurrent).ToDictionary(d => d.Key, d => d.ToList());
                                                    break;
                                                }
                                        }
                                    }

                                    break;
                                }
                            case "Value":
                                {

                                    // Marks this object as auto-calculated even if the rest of the
                                    // directive then fails to parse.
                                    this.autoCalculated = true;

                                    // Format is Column:id&id, e.g. RatedCurrent:12&15 gives column
                                    // RatedCurrent and LookinParameters [12, 15]; ids that are not
                                    // integers are skipped. With nothing after the colon,
                                    // values2[1] throws and the outer catch logs it.
                                    string[] values2 = match.Groups["Value"].Value.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);

                                    Enum.TryParse(values2[0], out this.columnName);
                                    this.LookinParameters = new List<int>();
                                    string[] parameters = values2[1].Split(new string[] { "&" }, StringSplitOptions.RemoveEmptyEntries);
                                    for (int i = 0; i < parameters.Length; i++)
                                    {
                                        int findParameterId;
                                        if (int.TryParse(parameters[i], out findParameterId))
                                        {
                                            this.LookinParameters.Add(findParameterId);
                                        }
                                    }

                                    if (this.table != null)
                                    {
                                        // Once a table is known, each listed parameter in
                                        // selectedObject has its own SelectionFromFileObject
                                        // reparse its options against the same collection; a
                                        // failure there is logged by that nested call and does not
                                        // stop this loop.
                                        foreach (var p in selectedObject.Where(x => x.ParameterDefinition != null && this.LookinParameters.Contains(x.ParameterDefinition.Id)))
                                        {
                                            p.SelectionFromFileObject.parseSelectionFromFileObjectSimpleNode(p.ParameterDefinition.Values, selectedObject);
                                        }
                                    }

                                    break;
                                }
                            case "Cond":
                                {

                                    // Format is Column=id|id, e.g. RatedCurrent=3|7 gives
                                    // ConditionalTableIds [3, 7]; the list is replaced, not
                                    // extended.
                                    string[] values2 = match.Groups["Value"].Value.Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries);
                                    Enum.TryParse(values2[0], out this.columnName);
                                    this.conditionalTableIds = new List<int>();
                                    string[] parameters = values2[1].Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                                    for (int i = 0; i < parameters.Length; i++)
                                    {
                                        int findParameterId;
                                        if (int.TryParse(parameters[i], out findParameterId))
                                        {
                                            this.conditionalTableIds.Add(findParameterId);
                                        }
                                    }

                                    break;
                                }
                            case "Multiplicator":
                                {

                                    // Format is Kind=ids; text that does not split into exactly
                                    // two parts leaves Mulitplicator unchanged.
                                    string[] values2 = match.Groups["Value"].Value.Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries);

                                    if (values2.Length != 2)
                                    {
                                        break;
                                    }

                                    switch (values2[0])
                                    {
                                        case "GMPId":
                                            {

                                                // Ids are tried in order; the first matching global
                                                // parameter ends the search whether or not its value
                                                // parses, because both breaks below leave the for
                                                // loop.
                                                string[] parameters = values2[1].Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                                                for (int i = 0; i < parameters.Length; i++)
                                                {
                                                    int parsedID;

                                                    string parameterId = parameters[i];

                                                    if (int.TryParse(parameterId, out parsedID))
                                                    {
                                                        // Only measurement-parameter global parameters that are valid in
                                                        // Constants.CurrentRegion qualify. Ids are compared
                                                        // as text.
                                                        var globalParameter = ApplicationSettingsPOCO.GlobalParameterColl.FirstOrDefault(x => x.InRegions != null && x.InRegions.ContainsRegion(Constants.CurrentRegion) && x.Type == GlobalParameterType.MeasurementParameter && x.Id.ToString() == parameterId);
                                                        if (globalParameter != null)
                                                        {
                                                            double t2;
                                                            // Parsed with invariant culture, so the decimal
                                                            // separator is a dot: a value of 1.5 sets
                                                            // Mulitplicator to 1.5.
                                                            if (!double.TryParse(globalParameter.Value?.ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo, out t2))
                                                            {
                                                                break;
                                                            }

                                                            this.Mulitplicator = t2;
                                                            break;
                                                        }
                                                    }
                                                }

                                                break;
                                            }

                                        case "GSPId":
                                            {

                                                int parsedID;
                                                // GSPId takes a single id with no list of
                                                // alternatives; a non-numeric id leaves
                                                // Mulitplicator unchanged.
                                                if (!int.TryParse(values2[1], out parsedID))
                                                {
                                                    break;
                                                }

                                                // Unlike GMPId, structure parameters are matched by
                                                // integer id and with no region check.
                                                var globalParameter = ApplicationSettingsPOCO.GlobalParameterColl.FirstOrDefault(x => x.Type == GlobalParameterType.StructureParameter && x.Id == parsedID);
                                                double t;
                                                if (globalParameter == null || !double.TryParse(globalParameter.Value.ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo, out t))
                                                {
                                                    break;
                                                }

                                                this.Mulitplicator = t;
                                                break;
                                            }

                                        case "Id":
                                            {

                                                int parsedID;
                                                PropertyParameter parameter = null;

                                                // Takes the first listed id that names a parameter
                                                // in selectedObject, e.g. Id=8|9 uses 9 only when 8
                                                // is absent.
                                                string[] parameters = values2[1].Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                                                for (int i = 0; i < parameters.Length; i++)
                                                {
                                                    string parameterId = parameters[i];

                                                    if (int.TryParse(parameterId, out parsedID))
                                                    {
                                                        parameter = selectedObject.GetPropertyParameter(parsedID);
                                                        if (parameter != null)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                }

                                                double t;
                                                // Uses NumberStyles.Any with invariant culture; a
                                                // value that does not parse leaves Mulitplicator as
                                                // before.
                                                if (parameter != null && double.TryParse(parameter.Value.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out t))
                                                {
                                                    this.Mulitplicator = t;
                                                }

                                                break;
                                            }
                                    }

                                    break;
                                }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Logs instead of rethrowing, so callers see no failure; table, column and the
                // other state keep whatever was set before the error.
                MLogger.WriteError("parseSelectionFromFileObjectSimpleNode:" + e.InnerException, e, true);
            }
        }

        /// <summary>
        /// Returns the option of param whose key equals its current value, searched among
        /// WorkingRegion options. Returns null when the region has no options, when
        /// nothing matches, or on any error, which is logged.
        /// </summary>
        private SimpleNode getSelectedChildParameterTable(PropertyParameter param)
        {
            try
            {
                var paramSet = param;
                // A region with no options gives null before any key comparison.
                if (paramSet.ParameterDefinition.Values.GetByRegion(this.WorkingRegion, !Constants.Nadstandard).Count != 0)
                {
                    return paramSet.ParameterDefinition.Values.GetByRegion(this.WorkingRegion, !Constants.Nadstandard).FirstOrDefault(x => x.KeyStringName.Equals(param.Value.ToString()));
                }

                return null;
            }
            catch (Exception e)
            {
                // Only the stack trace is logged and null returned, so the Table branch then sets
                // table to null.
                MLogger.WriteError(e.StackTrace, true);
                return null;
            }
        }

        /// <summary>
        /// Takes the text after the first equals sign; with none, IndexOf gives -1 and the whole
        /// string is parsed, so 42 and Id=42 both give 42. Non-integer text throws FormatException
        /// to the caller.
        /// </summary>
        private int parseId(string attributeId)
        {
            return int.Parse(attributeId.Substring(attributeId.IndexOf("=") + 1));
        }

        /// <summary>
        /// Finds the fuse in the table with exactly equal DisconnectionTime and RatedCurrent and
        /// returns its Value as a boxed double, scaled unless Mulitplicator is 0: Value 2.5 with
        /// Mulitplicator 3 gives 7.5, with 0 gives 2.5. Returns null when there is no table, the
        /// table's child is not a FuseType, or no fuse matches.
        /// </summary>
        public object GetAutoCalculatedValue(Fuse fuse)
        {
            double value = 0;

            if (this.table != null)
            {
                var Fuses = this.table.DataParameterChild as FuseType;

                var f = Fuses?.Fuses.FirstOrDefault(x => x.DisconnectionTime == fuse.DisconnectionTime && x.RatedCurrent == fuse.RatedCurrent);

                if (f != null)
                {
                    value = f.Value;
                    if (this.Mulitplicator != 0)
                    {
                        value *= this.Mulitplicator;
                    }
                    return value;
                }
            }
            return null;
        }

        /// <summary>
        /// Same lookup and scaling as the overload above, but the key comes from the private fuse
        /// field instead of an argument.
        /// </summary>
        public object GetAutoCalculatedValue()
        {
            double value = 0;

            if (this.table != null)
            {
                var Fuses = (this.table.DataParameterChild as FuseType);

                var f = Fuses?.Fuses.FirstOrDefault(x => x.DisconnectionTime == fuse.DisconnectionTime && x.RatedCurrent == fuse.RatedCurrent);
                if (f != null)
                {
                    value = f.Value;
                    if (this.Mulitplicator != 0)
                    {
                        value *= this.Mulitplicator;
                    }

                    return value;
                }
            }
            return null;
        }

        /// <summary>
        /// Same directive syntax as the first overload, resolved against measurement view values
        /// instead of property parameters. Table does no chain walk, Value does not reparse other
        /// parameters, Cond appends one id, Multiplicator has no GSPId case, and its GMPId and Id
        /// cases throw when nothing is found; exceptions reach the caller.
        /// </summary>
        public void parseSelectionFromFileObjectSimpleNode<T, T1>(List<T> values, MvvCollection<T1> functionValuesCollection) where T : InterLayer.Common.CommonSimpleNodes.SimpleNode where T1 : IMeasurementViewValue
        {

            string pattern = @"<@
                    (?<Name>.*)
                    @>
                    (?<Value>.*)";

            Match match = null;
            try
            {
                foreach (var value in values)
                {
                    match = Regex.Match(value.KeyStringName, pattern, RegexOptions.IgnorePatternWhitespace);

                    if (match.Success)
                    {
                        switch (match.Groups["Name"].Value)
                        {
                            case "Table":
                                {

                                    // The selected value is TempValue: a CaptionNamePair is
                                    // matched by its Name, anything else by ToString(), against
                                    // the options in WorkingRegion. A missing view value or null
                                    // TempValue leaves table unchanged, while no matching option
                                    // sets it to null.
                                    var fv = functionValuesCollection.GetFunctionViewParameterValue(this.parseId(match.Groups["Value"].Value));
                                    if (fv != null && fv.TempValue != null)
                                    {
                                        var str = fv.TempValue.ToString();
                                        if (fv.TempValue is CaptionNamePair)
                                        {
                                            str = (fv.TempValue as CaptionNamePair).Name;
                                        }
                                        this.table = fv.Values.GetByRegion(this.WorkingRegion, !Constants.Nadstandard).FirstOrDefault(t => t.KeyStringName.Equals(str));
                                    }
                                    break;
                                }

                            case "List":
                                {

                                    // Same grouping as in the first overload, again needing a
                                    // table set before this entry.
                                    Enum.TryParse(match.Groups["Value"].Value, out this.columnName);
                                    if (this.table != null && this.table.DataParameterChild is FuseType)
                                    {
                                        switch (this.columnName)
                                        {
                                            case FuseColumnName.DisconnectionTime:
                                                {

                                                    var fuseType = this.table.DataParameterChild as FuseType;
                                                    var fuses = fuseType.Fuses;
                                                    this.List = fuseType.Fuses.GroupBy(x => x.DisconnectionTime).ToDictionary(d => d.Key, d => d.ToList());
                                                    break;
                                                }

                                            case FuseColumnName.RatedCurrent:
                                                {

                                                    var fuseType = this.table.DataParameterChild as FuseType;
                                                    var fuses = fuseType.Fuses;
                                                    this.List = fuseType.Fuses.GroupBy(x => x.RatedCurrent).ToDictionary(d => d.Key, d => d.ToList());
                                                    break;
                                                }
                                        }
                                    }

                                    break;
                                }
                            case "Value":
                                {

                                    this.autoCalculated = true;

                                    // Same Column:id&id format as the first overload, but the ids
                                    // are only stored here.
                                    string[] values2 = match.Groups["Value"].Value.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);

                                    Enum.TryParse(values2[0], out this.columnName);
                                    this.LookinParameters = new List<int>();
                                    string[] parameters = values2[1].Split(new string[] { "&" }, StringSplitOptions.RemoveEmptyEntries);
                                    for (int i = 0; i < parameters.Length; i++)
                                    {
                                        int findParameterId;
                                        if (int.TryParse(parameters[i], out findParameterId))
                                        {
                                            this.LookinParameters.Add(findParameterId);
                                        }
                                    }

                                    break;
                                }

                            case "Cond":
                                {

                                    // Appends the integer after the first equals sign to the
                                    // existing list without touching the column, so RatedCurrent=4
                                    // adds 4; text such as 3|7 fails int.Parse and the exception
                                    // reaches the caller.
                                    this.ConditionalTableIds.Add(int.Parse(match.Groups["Value"].Value.Substring(match.Groups["Value"].Value.IndexOf("=") + 1)));
                                    break;
                                }
                            case "Multiplicator":
                                {

                                    string[] values2 = match.Groups["Value"].Value.Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries);

                                    if (values2.Length != 2)
                                    {
                                        break;
                                    }

                                    switch (values2[0])
                                    {
                                        case "GMPId":
                                            {

                                                GlobalParameter globalParameter = null;

                                                string[] parameters = values2[1].Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                                                for (int i = 0; i < parameters.Length; i++)
                                                {
                                                    int parsedID;
                                                    string parameterId = parameters[i];

                                                    if (int.TryParse(parameterId, out parsedID))
                                                    {
                                                        // Unlike the first overload, ids are compared as
                                                        // integers and the region is not checked.
                                                        globalParameter = ApplicationSettingsPOCO.GlobalParameterColl.FirstOrDefault(x => x.Type == GlobalParameterType.MeasurementParameter && x.Id == parsedID);
                                                        if (globalParameter != null)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                }


                                                // When no listed id matches a measurement global
                                                // parameter, this overload throws instead of
                                                // skipping the directive.
                                                if (globalParameter == null)
                                                {
                                                    throw new ArgumentNullException("globalParameter");
                                                }

                                                double t;
                                                if (globalParameter.Value == null || !double.TryParse(globalParameter.Value.ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo, out t))
                                                {
                                                    break;
                                                }

                                                this.Mulitplicator = t;
                                                break;
                                            }

                                        case "Id":
                                            {

                                                int parsedID;
                                                MvvParameter value2 = null;

                                                string[] parameters = values2[1].Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                                                for (int i = 0; i < parameters.Length; i++)
                                                {
                                                    string parameterId = parameters[i];

                                                    if (int.TryParse(parameterId, out parsedID))
                                                    {
                                                        value2 = functionValuesCollection.GetFunctionViewParameterValue(parsedID);
                                                        if (value2 != null)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                }

                                                if (value2 == null)
                                                {
                                                    throw new ArgumentNullException("FunctionViewValue");
                                                }

                                                // Links the found view value's ObjFunctionViewData
                                                // back to this object before its TempValue is
                                                // parsed, even when that parse then fails.
                                                value2.ObjFunctionViewData.SelFromFileObj = this;
                                                double t;
                                                if (value2.TempValue != null && double.TryParse(value2.TempValue.ToString(), NumberStyles.Number, CultureInfo.InvariantCulture, out t))
                                                {
                                                    this.Mulitplicator = t;
                                                }

                                                break;
                                            }
                                    }

                                    break;
                                }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Passes every failure to the caller, whereas the first overload only logs.
                throw e;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for propertyName when at least one handler is attached.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Drops event handlers and references; List is cleared in place rather than set to null,
        /// which also empties it for any copy that shares it. Afterwards ConditionalTableIds is
        /// null, so a Cond entry parsed by the second overload throws.
        /// </summary>
        public void Dispose()
        {

            this.PropertyChanged = null;
            this.WorkingRegion = null;
            this.ConditionalTableIds = null;
            this.LookinParameters = null;
            this.List?.Clear();
            this.Table = null;

        }

    }
}
