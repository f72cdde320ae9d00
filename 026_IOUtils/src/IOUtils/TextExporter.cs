/*
 * Turns flat tree-view data, in which each item points to its parent through ParentID, into a tree
 * of StructureItem nodes and renders that tree as line-based text. Open loads the data from a zip
 * file and applies formula conversion when needed. The constructor builds the tree once, and
 * ExportTo or ToTextStructure render it on demand. StructureItem.Create picks the node subclass
 * from the exact runtime type of each data item, and each subclass overrides the rendering. Every
 * output line is a dotted path of bracketed segments such as
 * SO[Id=0003].M[Id=0007].MR[Id=0002].V=[1.5], with ids padded to four digits.
 */
namespace IOUtils
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using Manager.Database;
    using Manager.Database.DataSets;
    using Manager.Database.GUIDataHelper;
    using Manager.Database.Interfaces;
    using InterLayer.Common;
    using InterLayer.Measurements.DataSets.Inspections;
    using InterLayer.Measurements.DataSets.Result;

    using Manager.Util;

    public sealed class TextExporter : IToTextStructure
    {
        /// <summary>
        /// Keys are compared with the exact runtime type of a data item, so a subclass of a listed
        /// type gets no entry. Two source types share the plain StructureItem rendering. Each
        /// mapped type is created through Activator, so it needs a public parameterless
        /// constructor.
        /// </summary>
        private static readonly Dictionary<Type, Type> TypeMappings = new Dictionary<Type, Type>
        {
            { typeof(TVDStructureObject), typeof(StructureItem) },
            { typeof(TVDMeasurement), typeof(MeasurementItem) },
            { typeof(TVDInspection), typeof(InspectionItem) },
            { typeof(TVDAutotest), typeof(StructureItem) },
            { typeof(TVDCustomInspection), typeof(CustomInspectionItem) }
        };
        /// <summary>
        /// Root nodes of the tree, built once in the constructor and read on every render.
        /// </summary>
        private readonly List<StructureItem> exportStructure;
        /// <summary>
        /// The source collection as passed in, kept after the tree is built.
        /// </summary>
        public ListTreeViewData Data { get; }

        /// <summary>
        /// The tree keeps references to the source items, so rendering reads their values at export
        /// time, not at construction.
        /// </summary>
        public TextExporter(ListTreeViewData data)
        {
            this.Data = data;
            this.exportStructure = this.BuildExportStructure(data);
        }

        /// <summary>
        /// Rejects both null and empty paths with ArgumentNullException. With exportEmpty set, the
        /// values that are empty are written as well, and the per-item Id lines are left out.
        /// </summary>
        public void ExportTo(string filenameWithPath, bool exportEmpty = false)
        {
            if (string.IsNullOrEmpty(filenameWithPath))
            {
                throw new ArgumentNullException(nameof(filenameWithPath));
            }

            // A bare file name has an empty directory part, which Directory.Exists reports as
            // missing, so the path must name an existing directory.
            if (!Directory.Exists(Path.GetDirectoryName(filenameWithPath)))
            {
                throw new DirectoryNotFoundException(Path.GetDirectoryName(filenameWithPath));
            }

            var text = this.ToTextStructure(exportEmpty);
            // Strips every trailing carriage return and line feed, so the file does not end with
            // the newline left by the last AppendLine.
            File.WriteAllText(filenameWithPath, text.TrimEnd(Environment.NewLine.ToCharArray()));
        }

        /// <summary>
        /// Concatenates the text of each root in tree-building order, which follows the order of
        /// the source data.
        /// </summary>
        public string ToTextStructure(bool exportEmpty = false)
        {
            var toStringOutput = new StringBuilder();
            foreach (var root in this.exportStructure)
            {
                toStringOutput.Append(root.ToTextStructure(exportEmpty));
            }

            return toStringOutput.ToString();
        }

        /// <summary>
        /// Only items whose ParentID is "0" or "-1" become roots. An item with an empty ParentID is
        /// neither a root nor anyone's child, so it is left out, and so is any item whose parent id
        /// matches no item reached from a root.
        /// </summary>
        private List<StructureItem> BuildExportStructure(ListTreeViewData dataCollection)
        {
            var roots = new[] { "0", "-1" };
            var childIndex = this.BuildChildIndex(dataCollection);
            // The lazy recursive generator is run to completion here, so each node is created once
            // and not rebuilt on each enumeration.
            return new List<StructureItem>(
                this.GenerateStructureItems(
                    dataCollection.Where(item => roots.Contains(item.ParentID)),
                    childIndex));
        }

        /// <summary>
        /// Depth-first and recursive: each item's children are looked up by its Id in the index,
        /// turned into nodes, and linked both ways before the item itself is yielded. Recursion
        /// depth equals tree depth.
        /// </summary>
        private IEnumerable<StructureItem> GenerateStructureItems(
            IEnumerable<ITreeViewData> treeViewDataItems,
            Dictionary<string, List<ITreeViewData>> childIndex)
        {
            foreach (var item in treeViewDataItems)
            {
                var structureItem = StructureItem.Create(item);
                // Leaf items have no key in the index, so they get no children.
                if (childIndex.ContainsKey(item.Id))
                {
                    foreach (var child in this.GenerateStructureItems(childIndex[item.Id], childIndex))
                    {
                        structureItem.Children.Add(child);
                        // The back link lets a node put its parent's path segment in front of its
                        // own lines when rendering.
                        child.Parent = structureItem;
                    }
                }

                yield return structureItem;
            }
        }

        /// <summary>
        /// Maps each ParentID to its children in source order, so lookups by parent Id take no
        /// rescans of the data. Items with a null or empty ParentID are skipped.
        /// </summary>
        private Dictionary<string, List<ITreeViewData>> BuildChildIndex(ListTreeViewData data)
        {
            var childCollection = new Dictionary<string, List<ITreeViewData>>();
            foreach (var item in data)
            {
                if (!string.IsNullOrEmpty(item.ParentID))
                {
                    // Make sure the dictionary contains an entry for this parent
                    if (!childCollection.ContainsKey(item.ParentID))
                    {
                        childCollection.Add(item.ParentID, new List<ITreeViewData>());
                    }

                    // Add ourselves to the parent's children
                    childCollection[item.ParentID].Add(item);
                }
            }

            return childCollection;
        }

        /// <summary>
        /// Checks that the file exists before the data layer reads it as a zip archive.
        /// </summary>
        public static TextExporter Open(string file)
        {
            if (!File.Exists(file))
            {
                throw new FileNotFoundException("File not found.", file);
            }

            var data = new ListTreeViewData(new ZipFileInfo(new FileInfo(file)));
            // The conversion runs before the exporter is built, so the rendering reads the
            // converted values.
            if (data.ShouldConvertFileUsingFormulas())
            {
                data.ConvertFileUsingFormulas();
            }

            return new TextExporter(data);
        }

        /// <summary>
        /// Generic tree node, also used for the autotest type. Its text is its own SO line, a
        /// Parent line, its parameters and then the text of all its children.
        /// </summary>
        public class StructureItem : IToTextStructure
        {
            public int ObjectId { get; set; }

            public string Guid { get; set; }

            public StructureItem Parent { get; set; }

            public ITreeViewData TreeViewData { get; private set; }

            public readonly List<StructureItem> Children = new List<StructureItem>();

            /// <summary>
            /// For ObjectId 3 under parent 1 with parameter 12 set to abc, this yields SO[Id=0003],
            /// then SO[Id=0003].Parent[Id=0001], then SO[Id=0003].SP[Id=0012].V=[abc], followed by
            /// the children in ascending ObjectId order.
            /// </summary>
            public virtual string ToTextStructure(bool exportEmpty = false)
            {
                var basicStructure = this.GetBasicTextStructure();
                var toStringOutput = new StringBuilder();
                toStringOutput.AppendLine(basicStructure ?? string.Empty);

                if (this.Parent != null)
                {
                    var parentText = $"Parent[Id={this.Parent.ObjectId:0000}]";
                    toStringOutput.AppendLine($"{basicStructure}.{parentText}");
                }

                // Parameters come from a mask over the tree data and are written in ascending
                // definition id, so the output is stable whatever their stored order.
                var parameters = new TreeViewDataMask(this.TreeViewData).GetParameterCollection();
                foreach (var parameter in parameters.OrderBy(x => x.ParameterDefinition.Id))
                {
                    var valueString = parameter.ValueCaption;
                    // An empty parameter is skipped here even when exportEmpty is set. The flag
                    // only reaches the children.
                    if (string.IsNullOrEmpty(valueString))
                    {
                        continue;
                    }

                    var parameterTextStructure = $"SP[Id={parameter.ParameterDefinition.Id:0000}]";
                    toStringOutput.AppendLine($"{basicStructure}.{parameterTextStructure}.V=[{valueString}]");
                }

                var toStringAllChildOutput = new StringBuilder();
                if (this.Children.Any())
                {
                    // exportEmpty is passed on, so the measurement-type children apply it to their
                    // own values.
                    foreach (var child in this.Children.OrderBy(item => item.ObjectId))
                    {
                        toStringAllChildOutput.Append(child.ToTextStructure(exportEmpty));
                    }
                }

                if (toStringAllChildOutput.Length > 0)
                {
                    toStringOutput.Append(toStringAllChildOutput);
                }

                return toStringOutput.ToString();
            }

            public override string ToString()
            {
                return $"{this.TreeViewData?.Name}; Id = {this.ObjectId}";
            }

            /// <summary>
            /// The path segment this node contributes. Subclasses replace it, and children call it
            /// on their parent to build their prefix.
            /// </summary>
            public virtual string GetBasicTextStructure()
            {
                return $"SO[Id={this.ObjectId:0000}]";
            }

            /// <summary>
            /// Copies the numeric ObjectID used in the output and the string Id used for child
            /// lookup onto the new node. An unmapped type yields null.
            /// </summary>
            public static StructureItem Create(ITreeViewData treeViewData)
            {
                if (TypeMappings.ContainsKey(treeViewData.GetType()))
                {
                    var mappedType = TypeMappings[treeViewData.GetType()];
                    // The mapping values are all StructureItem or subclasses of it, so the cast
                    // holds for every entry.
                    var instance = (StructureItem)Activator.CreateInstance(mappedType);
                    instance.TreeViewData = treeViewData;
                    instance.ObjectId = treeViewData.ObjectID;
                    instance.Guid = treeViewData.Id;
                    return instance;
                }

                return null;
            }
        }

        /// <summary>
        /// Leaf node for a measurement. Its path is only the parent's segment plus its own, so
        /// nesting deeper than one level does not grow the prefix. It does not render Children.
        /// </summary>
        public class MeasurementItem : StructureItem
        {
            /// <summary>
            /// Writes in this order: Id line unless exportEmpty, status line, parameters MP,
            /// results MR each followed by their ML limits, remaining ML limits, sub-results SMR
            /// each followed by their SML limits, the sub-result limit pairs, and last the
            /// standalone limits.
            /// </summary>
            public override string ToTextStructure(bool exportEmpty = false)
            {
                var mi = new MeasurementInterlayerObject(this.TreeViewData);

                var parentFullStructure = string.Empty;
                if (this.Parent != null)
                {
                    parentFullStructure = this.Parent.GetBasicTextStructure() + ".";
                }

                // For measurement 7 under SO 3 the prefix is SO[Id=0003].M[Id=0007].
                var basicStructure = parentFullStructure + this.GetBasicTextStructure();
                var toStringMeasurementOutput = new StringBuilder();

                // Get all limit (only pure limits are at this time)
                var orderedLimits = mi.RowDataSets.OfType<LimitTableRowData>().OrderBy(limit => limit.ObjectId);
                // Collects the standalone limits, whose definition id is bound neither to a result
                // nor to a sub-result in the object definition. They are written last, with no RId
                // part.
                var orderedLimitsList = new List<LimitTableRowData>();
                foreach (var lim in orderedLimits)
                {
                    if (
                        !mi.BaseInterlayerObjectDefinition.ResultLimits.Any(x => x.ResultLimitId == lim.Definition.Id)
                        && !mi.BaseInterlayerObjectDefinition.SubResultLimits.Any(x => x.ResultLimitId == lim.Definition.Id))
                    {
                        orderedLimitsList.Add(lim);
                    }
                }

                // Make LimitResult groups
                var limitResults = orderedLimits != null ? orderedLimits.Join(
              mi.BaseInterlayerObjectDefinition.ResultLimits,
              limit => limit.Definition.Id,
              resu => resu.ResultLimitId,
              (limit, resu) => new { Limit = limit, Result = resu })
            .Where(LimitResult => LimitResult.Limit.Definition.Id == LimitResult.Result.ResultLimitId).ToList() : null;

                // Both groupings join the limits with the definition's result or sub-result limit
                // entries on the limit definition id. Each pair carries the limit value and the id
                // of the result it belongs to.
                var limitResultsSecondaryWhat = orderedLimits != null ? orderedLimits.Join(
                                         mi.BaseInterlayerObjectDefinition.SubResultLimits,
                                         limit => limit.Definition.Id,
                                         resu => resu.ResultLimitId,
                                         (limit, resu) => new { Limit = limit, Result = resu })
                                     .Where(LimitResult => LimitResult.Limit.Definition.Id == LimitResult.Result.ResultLimitId).ToList() : null;

                // Paramters
                foreach (var item in mi.RowDataSets.OfType<ParameterTableRowData>().OrderBy(item => item.ObjectId))
                {
                    // A null value becomes an empty string, which is written only when exportEmpty
                    // is set.
                    var value = item.Value;
                    var valueString = value?.ValueToString(item.Definition.ValueDataType) ?? string.Empty;
                    if (!string.IsNullOrEmpty(valueString) || exportEmpty)
                    {
                        toStringMeasurementOutput.AppendLine($"{basicStructure}.MP[Id={item.ObjectId:0000}].V=[{valueString}]");
                    }
                }

                // Results
                foreach (var result in mi.RowDataSets.OfType<ResultTableRowData>().Where(item => item.CategoryIndex == DataHelper.CategoryIndex.Results).OrderBy(item => item.ObjectId))
                {
                    // Only rows in the Results category are taken here. Sub-results are handled by
                    // the later loop.
                    var value = result.Value;
                    var valueString = value?.ValueToString(result.Definition.ValueDataType) ?? string.Empty;
                    if (!string.IsNullOrEmpty(valueString) || exportEmpty)
                    {
                        toStringMeasurementOutput.AppendLine($"{basicStructure}.MR[Id={result.ObjectId:0000}].V=[{valueString}]");
                    }

                    // The pair list shrinks as pairs are written, so once every limit has been
                    // placed this check skips the lookup.
                    if (limitResults.Count != 0)
                    {
                        ////Add limits to first level
                        foreach (var item in limitResults.ToList().Where(x => x.Result.Result.Id == result.Definition.Id))
                        {
                            // For limit 21 bound to result 5 with value 10, this writes
                            // SO[Id=0003].M[Id=0007].ML[Id=0021|RId=0005].V=[10].
                            toStringMeasurementOutput.Append($"{basicStructure}.ML[Id={item.Result.ResultLimitId:0000}");
                            toStringMeasurementOutput.Append($"|RId={item.Result.Result.Id:0000}");
                            toStringMeasurementOutput.AppendLine($"].V=[{item.Limit.Value.ValueToString(item.Limit.Definition.ValueDataType)}]");
                            // Removing from the list being filtered is allowed because the loop
                            // runs over a ToList copy. A removed pair is not written again by the
                            // pass after the loop.
                            limitResults.Remove(item);
                        }
                    }
                }

                // What remains are pairs whose result definition matched no result row, so they
                // still get written, just after all the results.
                if (limitResults.Count != 0)
                {
                    //// Add remaining limit (limits in between primary results root returuned before)
                    foreach (var item in limitResults)
                    {
                        // Same line format as the limits written inline after their results.
                        toStringMeasurementOutput.Append($"{basicStructure}.ML[Id={item.Result.ResultLimitId:0000}");
                        toStringMeasurementOutput.Append($"|RId={item.Result.Result.Id:0000}");
                        toStringMeasurementOutput.AppendLine($"].V=[{item.Limit.Value.ValueToString(item.Limit.Definition.ValueDataType)}]");
                    }
                }

                // Rows in the SubResults category, ordered by ObjectId like the results above.
                foreach (var subResult in mi.RowDataSets.OfType<ResultTableRowData>().Where(item => item.CategoryIndex == DataHelper.CategoryIndex.SubResults).OrderBy(item => item.ObjectId))
                {
                    var value = subResult.Value;
                    var valueString = value?.ValueToString(subResult.Definition.ValueDataType) ?? string.Empty;
                    if (!string.IsNullOrEmpty(valueString) || exportEmpty)
                    {
                        toStringMeasurementOutput.AppendLine($"{basicStructure}.SMR[Id={subResult.ObjectId:0000}].V=[{valueString}]");
                    }

                    // Pairs written here stay in the list, because this loop does not remove them.
                    if (limitResultsSecondaryWhat.Count != 0)
                    {
                        ////Add limits to first level
                        foreach (var item in limitResultsSecondaryWhat.Where(x => x.Result.Result.Id == subResult.Definition.Id))
                        {
                            // Uses the SML tag, so these limits are set apart from the ML limits
                            // of the main results.
                            toStringMeasurementOutput.Append($"{basicStructure}.SML[Id={item.Result.ResultLimitId:0000}");
                            toStringMeasurementOutput.Append($"|RId={item.Result.Result.Id:0000}");
                            toStringMeasurementOutput.AppendLine($"].V=[{item.Limit.Value.ValueToString(item.Limit.Definition.ValueDataType)}]");
                        }
                    }
                }

                // Writes each pair left in the sub-result list, with the ML tag.
                if (limitResultsSecondaryWhat.Count != 0)
                {
                    //// Add remaining limit (limits in between primary results root returuned before)
                    foreach (var item in limitResultsSecondaryWhat)
                    {
                        // The format is the same as the ML lines above, with the limit id and the
                        // result id.
                        toStringMeasurementOutput.Append($"{basicStructure}.ML[Id={item.Result.ResultLimitId:0000}");
                        toStringMeasurementOutput.Append($"|RId={item.Result.Result.Id:0000}");
                        toStringMeasurementOutput.AppendLine($"].V=[{item.Limit.Value.ValueToString(item.Limit.Definition.ValueDataType)}]");
                    }
                }

                // These limits have no result to point to, so their lines carry only the limit
                // definition id.
                foreach (var item in orderedLimitsList)
                {
                    toStringMeasurementOutput.Append($"{basicStructure}.ML[Id={item.Definition.Id:0000}");
                    toStringMeasurementOutput.AppendLine($"].V=[{item.Value.ValueToString(item.Definition.ValueDataType)}]");
                }

                var toStringOutput = new StringBuilder();
                // The string Id line is written only when exportEmpty is off, so a full export
                // carries no item identifiers.
                if (!exportEmpty)
                {
                    toStringOutput.AppendLine(basicStructure + ".Id=[" + this.TreeViewData.Id + "]");
                }

                // The status line is always written and is placed before the value lines.
                toStringOutput.AppendLine(basicStructure + ".S=[" + this.TreeViewData.Status.Value.ToString() + "]");
                toStringOutput.Append(toStringMeasurementOutput);

                return toStringOutput.ToString();
            }

            /// <summary>
            /// Used both in this node's own prefix and by any node that renders below it.
            /// </summary>
            public override string GetBasicTextStructure()
            {
                return $"M[Id={this.ObjectId:0000}]";
            }
        }

        /// <summary>
        /// Node for an inspection. It reuses the measurement prefix logic but writes inspection
        /// rows instead of parameters, results and limits.
        /// </summary>
        public sealed class InspectionItem : MeasurementItem
        {
            /// <summary>
            /// The output is an optional Id line, then the status, then one MI line per inspection
            /// row in ascending definition id.
            /// </summary>
            public override string ToTextStructure(bool exportEmpty = false)
            {
                // Finds the inspection definition in the shared interlayer list by matching its Id
                // with this item's ObjectID. The first match wins, and no match passes null.
                var ii = new InspectionViewObject(InterLayer.InterLayer.IntLayer.Inspections.FirstOrDefault(item => item.Id == this.TreeViewData.ObjectID), this.TreeViewData);
                // Loads the row values from their XML form, which must happen before Values is
                // read below.
                ii.LoadFromXML();
                var parentFullStructure = string.Empty;
                if (this.Parent != null)
                {
                    parentFullStructure = this.Parent.GetBasicTextStructure() + ".";
                }

                var basicStructure = parentFullStructure + this.GetBasicTextStructure();
                var toStringMeasurementOutput = new StringBuilder();
                // Rows are ordered by definition id, so the export order does not depend on stored
                // row order.
                foreach (var item in ii.Values.OfType<InspectionRowObject>().OrderBy(item => item.InspectionDefinition.Id))
                {
                    var valueString = string.Empty;
                    var value = item.Value;
                    if (value != null)
                    {
                        // A null format is passed, so each value uses the default text form of its
                        // own type.
                        valueString = value.ValueToString(null);
                    }

                    // As in the base class, an empty row value is written only when exportEmpty is
                    // set.
                    if (!string.IsNullOrEmpty(valueString) || exportEmpty)
                    {
                        toStringMeasurementOutput.AppendLine(string.Format("{0}.MI[Id={1:0000}].S=[{2}]", basicStructure, item.InspectionDefinition.Id, valueString));
                    }
                }

                var toStringOutput = new StringBuilder();
                if (!exportEmpty)
                {
                    toStringOutput.AppendLine(basicStructure + ".Id=[" + this.TreeViewData.Id + "]");
                }

                toStringOutput.AppendLine(string.Format("{0}.S=[{1}]", basicStructure, this.TreeViewData.Status.Value));
                toStringOutput.Append(toStringMeasurementOutput);
                return toStringOutput.ToString();
            }

            /// <summary>
            /// Shares the MI tag with its rows, so the path of a row under inspection 4 reads
            /// MI[Id=0004].MI[Id=0009].
            /// </summary>
            public override string GetBasicTextStructure()
            {
                return $"MI[Id={this.ObjectId:0000}]";
            }
        }

        /// <summary>
        /// Node for a custom inspection. Its rows are named rather than numbered, so names rather
        /// than padded ids appear in its paths.
        /// </summary>
        public sealed class CustomInspectionItem : MeasurementItem
        {
            /// <summary>
            /// The same layout as InspectionItem: optional Id line, status line, then one MCI line
            /// per row.
            /// </summary>
            public override string ToTextStructure(bool exportEmpty = false)
            {
                // Builds the row set straight from the tree data, with no separate definition
                // lookup and no load step.
                var cii = new CustomInspectionBaseObject(this.TreeViewData);
                var parentFullStructure = string.Empty;
                if (this.Parent != null)
                {
                    parentFullStructure = this.Parent.GetBasicTextStructure() + ".";
                }

                // For a custom inspection named Check under SO 3 the prefix is
                // SO[Id=0003].MCI[Check].
                var basicStructure = parentFullStructure + this.GetBasicTextStructure();
                var toStringMeasurementOutput = new StringBuilder();
                // Ordered by row name with the default string comparer, because the rows have no
                // numeric id here.
                foreach (var item in cii.Values.OfType<CIDRowObject>().OrderBy(item => item.Name))
                {
                    var valueString = string.Empty;
                    var value = item.Value;
                    if (value != null)
                    {
                        valueString = value.ValueToString(null);
                    }

                    if (!string.IsNullOrEmpty(valueString) || exportEmpty)
                    {
                        // The row name goes into the brackets unchanged, so a name with brackets
                        // or dots will show those characters inside the path.
                        toStringMeasurementOutput.AppendLine(basicStructure + ".MCI[" + item.Name + "].S=[" + valueString + "]");
                    }
                }

                var toStringOutput = new StringBuilder();
                if (!exportEmpty)
                {
                    toStringOutput.AppendLine(basicStructure + ".Id=[" + this.TreeViewData.Id + "]");
                }

                toStringOutput.AppendLine(string.Format("{0}.S=[{1}]", basicStructure, this.TreeViewData.Status.Value));

                toStringOutput.Append(toStringMeasurementOutput);
                return toStringOutput.ToString();
            }

            public override string GetBasicTextStructure()
            {
                // Uses the data item's Name, so two custom inspections with the same name get the
                // same path segment.
                return "MCI[" + this.TreeViewData.Name + "]";
            }
        }
    }
}
