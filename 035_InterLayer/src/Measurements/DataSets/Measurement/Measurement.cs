/*
 * Holds a measurement made of ordered results, subresults, parameters, graphs and area groups,
 * plus limit-and-comparer entries for each result and lists of item ids marked obsolete. ToXml
 * writes all of these into one element, and FromXml rebuilds them by resolving each stored id
 * through the InterLayer.IntLayer registries and putting the saved list order back from the pIndex
 * attributes. ToTreeViewNodes builds a display tree with one branch per collection, filtering and
 * colouring items by the region settings and prefixing obsolete ones. The
 * AddResultLimitWithComparer and RemoveLimitWithComparer overloads keep the limit lists free of
 * duplicates. DeepClone and SpecialShalowCopy give two copies of different depth.
 */
using ExceptionHandler;
using InterLayer.AreaGroups;
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.Formulas;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common.Errors;
using InterLayer.Core;
using InterLayer.DataSets.Result;
using InterLayer.GuiRelated;
using static InterLayer.InterLayer;
using InterLayer.Measurements.DataSets.Graphs;
using InterLayer.Measurements.DataSets.Limits;
using InterLayer.Measurements.DataSets.Parameter;
using InterLayer.Measurements.DataSets.Result;
using Serilog;
using SmartHelpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;

namespace InterLayer.Measurements.DataSets.Measurement
{
    [Serializable]
    public class Measurement : CoreEntity<Measurement>, ISpecialShalowCopies<Measurement>
    {
        #region Members

        /// <summary>
        /// Each obsolete list holds item ids, each with an ObsoleteFrom text. FromXml fills these
        /// lists, ToXml writes them back, and ToTreeViewNodes uses them to prefix matching nodes
        /// with "Obs. &gt;&gt; ". The properties are getter-only, so a MemberwiseClone copy shares
        /// these same list instances with its source.
        /// </summary>
        public BaseObsoleteList<ObsoleteItemOnMeasurement> ObsoleteParameters { get; } = new BaseObsoleteList<ObsoleteItemOnMeasurement>();
        public BaseObsoleteList<ObsoleteItemOnMeasurement> ObsoleteResults { get; } = new BaseObsoleteList<ObsoleteItemOnMeasurement>();
        public BaseObsoleteList<ObsoleteItemOnMeasurement> ObsoleteGraphs { get; } = new BaseObsoleteList<ObsoleteItemOnMeasurement>();

        /// <summary>
        /// Its four flags are written to the MeasurementProperties element by ToXml and read back
        /// one by one by FromXml, which skips any flag that is missing.
        /// </summary>
        public MeasurementProperties MeasProperties { get; set; } = new MeasurementProperties();

        /// <summary>
        /// These element names are used by both ToXml and FromXml, partly through ToPlural.
        /// Renaming one changes the XML format, and files saved under the old name will no longer
        /// load.
        /// </summary>
        private const string baseElementResult = "Result";
        private const string baseElementSubResult = "SubResult";
        private const string baseElementParameter = "Parameter";
        private const string baseElementLimit = "Limit";
        private const string baseElementGraph = "Graph";
        private const string baseElementAreaGroups = "AreaGroup";
        private const string baseObsoleteItems = "ObsoleteItems";

        private MeasurementParameters _parameters = new MeasurementParameters();

        public MeasurementParameters Parameters
        {
            get { return _parameters; }
            set
            {
                _parameters = value;
            }
        }

        private MeasurementResults _results = new MeasurementResults();

        public MeasurementResults Results
        {
            get { return _results; }
            set
            {
                _results = value;
            }
        }

        private MeasurementSubResults _subResults = new MeasurementSubResults();

        public MeasurementSubResults SubResults
        {
            get { return _subResults; }
            set
            {
                _subResults = value;
            }
        }

        private List<MeasurementGraph> _measurementGraphs = new List<MeasurementGraph>();

        public List<MeasurementGraph> MeasurementGraphs
        {
            get { return _measurementGraphs; }
            set
            {
                _measurementGraphs = value;
            }
        }

        private AreaGroupsOnCient _areaGroups = new AreaGroupsOnCient();

        public AreaGroupsOnCient AreaGroups
        {
            get
            {
                return _areaGroups;
            }
            set
            {
                _areaGroups = value;
            }
        }

        /// <summary>
        /// Limit entries for the items in Results. Each entry carries its own result, so lookups
        /// filter by Result.Id and not by list position. SubResultLimits plays the same role for
        /// SubResults. Neither list is written in a block of its own: ToXml nests each entry under
        /// the result it belongs to.
        /// </summary>
        public ResultsLimitWithComparers ResultLimits { get; set; }

        public ResultsLimitWithComparers SubResultLimits { get; set; }

        /// <summary>
        /// Null means no importance was set. Every constructor starts it as null, and ToXml writes
        /// the element only when it has a value.
        /// </summary>
        public int? ImportanceIndex
        {
            get;
            set;
        }

        #endregion Members

        #region Constructors

        /// <summary>
        /// All three constructors leave ImportanceIndex null and create empty limit lists. The rest
        /// of the state starts as the field initialisers set it.
        /// </summary>
        public Measurement(int id, string name) : base(id, name)
        {
            ImportanceIndex = null;
            ResultLimits = new ResultsLimitWithComparers();
            SubResultLimits = new ResultsLimitWithComparers();
        }

        /// <summary>
        /// Only the part handled by the base constructor is read here. FromXml calls this
        /// constructor and then fills every collection itself, so use FromXml to load a full
        /// measurement.
        /// </summary>
        public Measurement(XElement xElement) : base(xElement)
        {
            ImportanceIndex = null;
            ResultLimits = new ResultsLimitWithComparers();
            SubResultLimits = new ResultsLimitWithComparers();
        }

        /// <summary>
        /// Formulas are attached only when extraDataHolder is given. With the default null, the
        /// measurement comes back without formulas from this source.
        /// </summary>
        public Measurement(DataRow row, Dictionary<OnInitFinishedParameterEnum, IEnumerable<DataRow>> extraDataHolder = null) : base(row)
        {
            ImportanceIndex = null;
            ResultLimits = new ResultsLimitWithComparers();
            SubResultLimits = new ResultsLimitWithComparers();
            if (extraDataHolder != null)
            {
                OnInitFinished(extraDataHolder);
            }
        }

        /// <summary>
        /// Only the Formulas key is acted on, and rows under any other key are ignored. Each row's
        /// FormulaId column is converted to an int, looked up in the global formula registry, and
        /// the result is added to Formulas as returned.
        /// </summary>
        private void OnInitFinished(Dictionary<OnInitFinishedParameterEnum, IEnumerable<DataRow>> extraDataHolder = null)
        {
            if (extraDataHolder == null)
            {
                return;
            }

            foreach (OnInitFinishedParameterEnum type in extraDataHolder.Keys)
            {
                if (type == OnInitFinishedParameterEnum.Formulas)
                {
                    foreach (DataRow fo in extraDataHolder[type])
                    {
                        int formulaId = Convert.ToInt32(fo["FormulaId"]);

                        Formulas.Add(InterLayer.IntLayer.Formulas.GetById(formulaId));
                    }
                }
            }
        }

        #endregion Constructors

        #region Methods

        public override string ToString()
        {
            return $"{Name} (Id:{Id})";
        }

        /// <summary>
        /// Builds the node for this measurement with five child branches in fixed order: Results,
        /// SubResults, Parameters, Graphs, AreaGroups. Each branch node's Name and Tag is
        /// "MeasurementObjects.&lt;kind&gt;.&lt;Id&gt;", and the items below it are filtered by the
        /// region settings in treeNodeSettings.
        /// </summary>
        public override CTreeNode ToTreeViewNodes(TreeViewNodesSettings treeNodeSettings, int? possitionIndex = null)
        {
            // A non-empty NodePrependix is joined with a dot. For example, prependix "Root" and
            // tree name "M1" give the node name "Root.M1". The node's display text comes from
            // ToTreeViewName and is left unchanged.
            string newNodeName = TreeViewName;
            if (!string.IsNullOrEmpty(treeNodeSettings.NodePrependix))
            {
                newNodeName = treeNodeSettings.NodePrependix + "." + newNodeName;
            }
            CTreeNode mainNode = new CTreeNode(ToTreeViewName(possitionIndex))
            {
                Name = newNodeName,
                Tag = this
            };

            if (treeNodeSettings.Coloring)
            {
                mainNode.ForeColor = Color.DarkGreen;
            }

            // This runs after the Coloring step, so an OverridedColor always replaces the dark
            // green.
            if (treeNodeSettings.OverridedColor != null)
            {
                mainNode.ForeColor = (Color)treeNodeSettings.OverridedColor;
            }

            CTreeNode resultsNode = new CTreeNode("Results")
            {
                Name = $"MeasurementObjects.Res.{Id}",
                Tag = $"MeasurementObjects.Res.{Id}"
            };
            mainNode.Nodes.Add(resultsNode);
            foreach (MeasurementResult res in Results)
            {
                string prependix = null;
                // Membership is checked by result id only. The subresult loop below checks against
                // this same ObsoleteResults list.
                if (ObsoleteResults.Any(a => a.ItemId == res.Id))
                {
                    prependix = "Obs. >> ";
                }
                // Results that have no regions skip all region filtering and are always added, and
                // the node call for them gets null as its region filter.
                if (res.InRegions != null && res.InRegions.Any())
                {
                    // A result tagged with master region -1000 is dropped only when three things
                    // hold: a filter region set is given, RemoveInDevelopmentRegion is on, and the
                    // result carries that region. If any one of them is missing, the result passes
                    // on to the next test.
                    if (treeNodeSettings.Regions == null || !treeNodeSettings.RemoveInDevelopmentRegion || !res.InRegions.ContainsMasterRegion(-1000))
                    {
                        // Strict mode applies when filter regions are set and
                        // RemoveNonMatchedInRegion is on. A result is then added only if
                        // Regions.ContainsRegions accepts its regions, and its node is built with
                        // colouring switched off.
                        if (treeNodeSettings.Regions != null && treeNodeSettings.RemoveNonMatchedInRegion)
                        {
                            if (treeNodeSettings.Regions.ContainsRegions(res.InRegions))
                            {
                                // These are the limit entries for this result. When
                                // RemoveInDevelopmentRegion is on, limits whose own regions
                                // contain master region -1000 are also left out.
                                List<ResultLimitWithComparer> toAdd = ResultLimits.Where(x => x.Result.Id == res.Id).ToList();
                                if (treeNodeSettings.RemoveInDevelopmentRegion)
                                {
                                    toAdd = toAdd.Where(x => !x.ResultLimit.InRegions.ContainsMasterRegion(-1000)).ToList();
                                }
                                CTreeNode resToAdd = res.ToTreeViewNodes(null, mainNode.Name, null, toAdd, false, null, treeNodeSettings.Regions, prependix);
                                resultsNode.Nodes.Add(resToAdd);
                            }
                        }
                        else
                        {
                            // In the lenient branch every result that passed the first test is
                            // added. Instead of being hidden, a result whose regions do not
                            // contain this measurement's InRegions is recoloured with
                            // NotInRegionColor.
                            List<ResultLimitWithComparer> toAdd = ResultLimits.Where(x => x.Result.Id == res.Id).ToList();
                            if (treeNodeSettings.RemoveInDevelopmentRegion)
                            {
                                toAdd = toAdd.Where(x => !x.ResultLimit.InRegions.ContainsMasterRegion(-1000)).ToList();
                            }
                            CTreeNode resToAdd = res.ToTreeViewNodes(null, mainNode.Name, null, toAdd, treeNodeSettings.Coloring, null, treeNodeSettings.Regions, prependix);
                            if (!res.InRegions.ContainsRegions(InRegions))
                            {
                                resToAdd.ForeColor = ColorDefines.NotInRegionColor;
                            }
                            resultsNode.Nodes.Add(resToAdd);
                        }
                    }
                }
                else
                {
                    resultsNode.Nodes.Add(res.ToTreeViewNodes(null, mainNode.Name, null, ResultLimits.Where(x => x.Result.Id == res.Id).ToList(), treeNodeSettings.Coloring, null, null, prependix));
                }
            }

            CTreeNode subResultsNode = new CTreeNode("SubResults")
            {
                Name = $"MeasurementObjects.SubRes.{Id}",
                Tag = $"MeasurementObjects.SubRes.{Id}"
            };
            mainNode.Nodes.Add(subResultsNode);
            // Mirrors the Results loop, but draws on SubResults and SubResultLimits.
            foreach (MeasurementResult subres in SubResults)
            {
                string prependix = null;
                if (ObsoleteResults.Any(a => a.ItemId == subres.Id))
                {
                    prependix = "Obs. >> ";
                }
                if (subres.InRegions != null && subres.InRegions.Any())
                {
                    if (treeNodeSettings.Regions == null || !treeNodeSettings.RemoveInDevelopmentRegion || !subres.InRegions.ContainsMasterRegion(-1000))
                    {
                        if (treeNodeSettings.Regions != null && treeNodeSettings.RemoveNonMatchedInRegion)
                        {
                            if (treeNodeSettings.Regions.ContainsRegions(subres.InRegions))
                            {
                                List<ResultLimitWithComparer> toAdd = SubResultLimits.Where(x => x.Result.Id == subres.Id).ToList();
                                if (treeNodeSettings.RemoveInDevelopmentRegion)
                                {
                                    toAdd = toAdd.Where(x => !x.ResultLimit.InRegions.ContainsMasterRegion(-1000)).ToList();
                                }

                                CTreeNode resToAdd = subres.ToTreeViewNodes(null, mainNode.Name, null, toAdd, false, null, treeNodeSettings.Regions, prependix);

                                subResultsNode.Nodes.Add(resToAdd);
                            }
                        }
                        else
                        {
                            List<ResultLimitWithComparer> toAdd = SubResultLimits.Where(x => x.Result.Id == subres.Id).ToList();
                            if (treeNodeSettings.RemoveInDevelopmentRegion)
                            {
                                toAdd = toAdd.Where(x => !x.ResultLimit.InRegions.ContainsMasterRegion(-1000)).ToList();
                            }
                            CTreeNode resToAdd = subres.ToTreeViewNodes(null, mainNode.Name, null, toAdd, treeNodeSettings.Coloring, null, treeNodeSettings.Regions, prependix);

                            if (!subres.InRegions.ContainsRegions(InRegions))
                            {
                                resToAdd.ForeColor = ColorDefines.NotInRegionColor;
                            }
                            subResultsNode.Nodes.Add(resToAdd);
                        }
                    }
                }
                else
                {
                    subResultsNode.Nodes.Add(subres.ToTreeViewNodes(null, mainNode.Name, null, SubResultLimits.Where(x => x.Result.Id == subres.Id).ToList(), treeNodeSettings.Coloring, null, null, prependix));
                }
            }

            CTreeNode paramNode = new CTreeNode("Parameters")
            {
                Name = $"MeasurementObjects.P.{Id}",
                Tag = $"MeasurementObjects.P.{Id}"
            };
            mainNode.Nodes.Add(paramNode);
            // Parameter nodes are built from fresh settings whose NodePrependix is the Parameters
            // branch name. Only the strict branch passes RemoveNonMatchedInRegion on. In the
            // lenient branch, a parameter outside this measurement's regions is coloured
            // DeepSkyBlue rather than NotInRegionColor.
            foreach (MeasurementParameter param in Parameters)
            {
                string prependix = null;
                if (ObsoleteParameters.Any(a => a.ItemId == param.Id))
                {
                    prependix = "Obs. >> ";
                }
                if (param.InRegions != null && param.InRegions.Any())
                {
                    if (treeNodeSettings.Regions == null || !treeNodeSettings.RemoveInDevelopmentRegion || !param.InRegions.ContainsMasterRegion(-1000))
                    {
                        if (treeNodeSettings.Regions != null && treeNodeSettings.RemoveNonMatchedInRegion)
                        {
                            if (treeNodeSettings.Regions.ContainsRegions(param.InRegions))
                            {
                                CTreeNode parameterNodeToAdd = param.ToTreeViewNodes(new TreeViewNodesSettings() { Regions = treeNodeSettings.Regions, Coloring = treeNodeSettings.Coloring, NodePrependix = paramNode.Name, RemoveNonMatchedInRegion = treeNodeSettings.RemoveNonMatchedInRegion, TextPrependix = prependix });
                                paramNode.Nodes.Add(parameterNodeToAdd);
                            }
                        }
                        else
                        {
                            CTreeNode parameterNodeToAdd = param.ToTreeViewNodes(new TreeViewNodesSettings() { Regions = treeNodeSettings.Regions, Coloring = treeNodeSettings.Coloring, NodePrependix = paramNode.Name, TextPrependix = prependix });
                            if (!param.InRegions.ContainsRegions(InRegions))
                            {
                                parameterNodeToAdd.ForeColor = System.Drawing.Color.DeepSkyBlue;
                            }
                            paramNode.Nodes.Add(parameterNodeToAdd);
                        }
                    }
                }
                else
                {
                    paramNode.Nodes.Add(param.ToTreeViewNodes(new TreeViewNodesSettings() { Regions = treeNodeSettings.Regions, Coloring = treeNodeSettings.Coloring, NodePrependix = paramNode.Name, TextPrependix = prependix }));
                }
            }

            CTreeNode graphsNode = new CTreeNode("Graphs")
            {
                Name = $"MeasurementObjects.Graphs.{Id}",
                Tag = $"MeasurementObjects.Graphs.{Id}"
            };
            mainNode.Nodes.Add(graphsNode);
            // Unlike the three loops above, graphs have no separate no-regions path. The -1000
            // test reads param.InRegions directly, and the strict branch is chosen only when the
            // graph also has regions.
            foreach (MeasurementGraph param in MeasurementGraphs)
            {
                string prependix = null;
                if (ObsoleteGraphs.Any(a => a.ItemId == param.Id))
                {
                    prependix = "Obs. >> ";
                }
                if (treeNodeSettings.Regions == null || !treeNodeSettings.RemoveInDevelopmentRegion || !param.InRegions.ContainsMasterRegion(-1000))
                {
                    if (treeNodeSettings.Regions != null && param.InRegions != null && param.InRegions.Any() && treeNodeSettings.RemoveNonMatchedInRegion)
                    {
                        if (treeNodeSettings.Regions.ContainsRegions(param.InRegions))
                        {
                            CTreeNode graphNodeToAdd = param.ToTreeViewNodes(new TreeViewNodesSettings() { Regions = treeNodeSettings.Regions, Coloring = treeNodeSettings.Coloring, NodePrependix = graphsNode.Name, RemoveNonMatchedInRegion = treeNodeSettings.RemoveNonMatchedInRegion, TextPrependix = prependix });
                            graphsNode.Nodes.Add(graphNodeToAdd);
                        }
                    }
                    else
                    {
                        graphsNode.Nodes.Add(param.ToTreeViewNodes(new TreeViewNodesSettings() { Regions = treeNodeSettings.Regions, Coloring = treeNodeSettings.Coloring, NodePrependix = graphsNode.Name, TextPrependix = prependix }));
                    }
                }
            }

            CTreeNode areaGroupsNode = new CTreeNode("AreaGroups")
            {
                Name = $"MeasurementObjects.AreaGroups.{Id}",
                Tag = $"MeasurementObjects.AreaGroups.{Id}"
            };
            mainNode.Nodes.Add(areaGroupsNode);
            // Area groups get no obsolete prefix. Their child settings use the group's own Name as
            // NodePrependix, not the branch node name.
            foreach (var areagr in AreaGroups)
            {
                if (treeNodeSettings.Regions == null || !treeNodeSettings.RemoveInDevelopmentRegion || !areagr.InRegions.ContainsMasterRegion(-1000))
                {
                    if (treeNodeSettings.Regions != null && areagr?.InRegions != null && areagr.InRegions.Any() && treeNodeSettings.RemoveNonMatchedInRegion)
                    {
                        if (treeNodeSettings.Regions.ContainsRegions(areagr.InRegions))
                        {
                            CTreeNode nodeToAdd = areagr.ToTreeViewNodes(new TreeViewNodesSettings() { Regions = treeNodeSettings.Regions, Coloring = treeNodeSettings.Coloring, NodePrependix = areagr.Name, RemoveNonMatchedInRegion = treeNodeSettings.RemoveNonMatchedInRegion });
                            areaGroupsNode.Nodes.Add(nodeToAdd);
                        }
                    }
                    else
                    {
                        areaGroupsNode.Nodes.Add(areagr.ToTreeViewNodes(new TreeViewNodesSettings() { Regions = treeNodeSettings.Regions, Coloring = treeNodeSettings.Coloring, NodePrependix = areagr.Name }));
                    }
                }
            }

            return mainNode;
        }

        /// <summary>
        /// Builds the common element through the base class, then appends ImportanceIndex,
        /// MeasurementProperties, Results, SubResults, Parameters, Graphs and AreaGroups in that
        /// order. ObsoleteItems is appended last and only when it is not empty. FromXml reads back
        /// what this writes.
        /// </summary>
        public XElement ToXml(string baseElement, int possitionIndex, int groupPossitionIndex = -1)
        {
            XElement xElement = base.ToXmlCommon(baseElement, possitionIndex, groupPossitionIndex, true);

            if (ImportanceIndex != null)
            {
                xElement.Add(new XElement("ImportanceIndex", ImportanceIndex.Value));
            }

            var measProps = new XElement("MeasurementProperties");
            measProps.Add(new XElement("TouchPreTest", MeasProperties.TouchPreTest));
            measProps.Add(new XElement("HvStart", MeasProperties.HvStart));
            measProps.Add(new XElement("PasswordLock", MeasProperties.PasswordLock));
            measProps.Add(new XElement("KeyHwRun", MeasProperties.KeyHwRun));
            xElement.Add(measProps);

            // Elements are written sorted by Id, while pIndex records each item's position in the
            // live list. For example, Results [Id 7, Id 3] are written as Id 3 with pIndex 1, then
            // Id 7 with pIndex 0, and FromXml restores the order [7, 3].
            XElement xElementResults = new XElement(baseElementResult.ToPlural());
            foreach (MeasurementResult reportNode in Results.OrderBy(x => x.Id))
            {
                XElement resElement = new XElement(baseElementResult,
                        new XAttribute("Name", reportNode.Name),
                        new XAttribute("Id", reportNode.Id),
                        new XAttribute("pIndex", Results.IndexOf(reportNode))
                        );
                XElement limits = new XElement("Limits");
                // The limits for a result are nested under that result. Each limit stores only its
                // LimitId and Comparer plus the Visible and Editable flags, and FromXml looks up
                // the limit object again by LimitId.
                foreach (ResultLimitWithComparer limitX in ResultLimits.Where(x => x.Result.Id == reportNode.Id))
                {
                    XElement limit = new XElement(baseElementLimit);
                    limits.Add(limit);
                    limit.Add(new XElement("LimitId", limitX.ResultLimitId));
                    limit.Add(new XElement("Comparer", limitX.Comparer));
                    limit.Add(new XElement("Visible", limitX.Visible));
                    limit.Add(new XElement("Editable", limitX.Editable));
                }
                resElement.Add(limits);

                xElementResults.Add(resElement);
            }

            XElement xElementSubResults = new XElement(baseElementSubResult.ToPlural());
            foreach (MeasurementResult reportNode in SubResults.OrderBy(x => x.Id))
            {
                XElement subresElement = new XElement(baseElementSubResult,
                        new XAttribute("Name", reportNode.Name),
                        new XAttribute("Id", reportNode.Id),
                        new XAttribute("pIndex", SubResults.IndexOf(reportNode))
                        );
                XElement limits = new XElement("Limits");
                foreach (ResultLimitWithComparer limitX in SubResultLimits.Where(x => x.Result.Id == reportNode.Id))
                {
                    XElement limit = new XElement(baseElementLimit);
                    limits.Add(limit);
                    limit.Add(new XElement("LimitId", limitX.ResultLimitId));
                    limit.Add(new XElement("Comparer", limitX.Comparer));
                    limit.Add(new XElement("Visible", limitX.Visible));
                    limit.Add(new XElement("Editable", limitX.Editable));
                }
                subresElement.Add(limits);

                xElementSubResults.Add(subresElement);
            }

            // Parameters and graphs store only Name, Id and pIndex, with no limits.
            XElement xElementParams = new XElement(baseElementParameter.ToPlural());
            foreach (MeasurementParameter param in Parameters.OrderBy(x => x.Id))
            {
                XElement paramElement = new XElement(baseElementParameter,
                        new XAttribute("Name", param.Name),
                        new XAttribute("Id", param.Id),
                         new XAttribute("pIndex", Parameters.IndexOf(param))
                        );

                xElementParams.Add(paramElement);
            }

            XElement xElementGraphs = new XElement(baseElementGraph.ToPlural());
            foreach (MeasurementGraph param in MeasurementGraphs.OrderBy(x => x.Id))
            {
                XElement graphElement = new XElement(baseElementGraph,
                        new XAttribute("Name", param.Name),
                        new XAttribute("Id", param.Id),
                             new XAttribute("pIndex", MeasurementGraphs.IndexOf(param))
                        );

                xElementGraphs.Add(graphElement);
            }

            // ObsoleteFrom is written as given, and the element name records which of the three
            // lists the entry belongs to.
            XElement xElementObsItems = new XElement(baseObsoleteItems);
            foreach (ObsoleteItemOnMeasurement item in ObsoleteParameters)
            {
                xElementObsItems.Add(new XElement("ObsoleteParameter", new XAttribute("ItemId", item.ItemId), new XAttribute("ObsoleteFrom", item.ObsoleteFrom)));
            }
            foreach (ObsoleteItemOnMeasurement item in ObsoleteResults)
            {
                xElementObsItems.Add(new XElement("ObsoleteResult", new XAttribute("ItemId", item.ItemId), new XAttribute("ObsoleteFrom", item.ObsoleteFrom)));
            }
            foreach (ObsoleteItemOnMeasurement item in ObsoleteGraphs)
            {
                xElementObsItems.Add(new XElement("ObsoleteGraph", new XAttribute("ItemId", item.ItemId), new XAttribute("ObsoleteFrom", item.ObsoleteFrom)));
            }

            xElement.Add(xElementResults);
            xElement.Add(xElementSubResults);
            xElement.Add(xElementParams);
            xElement.Add(xElementGraphs);
            xElement.Add(AreaGroups.ToXml("AreaGroups", baseElementAreaGroups));
            if (xElementObsItems.Elements().Any())
            {
                xElement.Add(xElementObsItems);
            }
            return xElement;
        }

        /// <summary>
        /// Reads the structure that ToXml writes. Every referenced result, parameter, graph, limit
        /// and formula is fetched by id from InterLayer.IntLayer, so those registries must be
        /// loaded before this is called. Convert.ToInt32 and Convert.ToBoolean throw on text that
        /// is not numeric or boolean.
        /// </summary>
        public static Measurement FromXml(XElement element)
        {
            Measurement meas = new Measurement(element);
            if (element.Element("ImportanceIndex") != null)
            {
                meas.ImportanceIndex = Convert.ToInt32(element.Element("ImportanceIndex").Value);
            }

            // A missing MeasurementProperties element, or a missing flag inside it, leaves the
            // default from the MeasurementProperties constructor in place.
            if (element.Element("MeasurementProperties") != null)
            {
                if (element.Element("MeasurementProperties").Element("TouchPreTest") != null)
                {
                    meas.MeasProperties.TouchPreTest = Convert.ToBoolean(element.Element("MeasurementProperties").Element("TouchPreTest").Value);
                }
                if (element.Element("MeasurementProperties").Element("HvStart") != null)
                {
                    meas.MeasProperties.HvStart = Convert.ToBoolean(element.Element("MeasurementProperties").Element("HvStart").Value);
                }
                if (element.Element("MeasurementProperties").Element("PasswordLock") != null)
                {
                    meas.MeasProperties.PasswordLock = Convert.ToBoolean(element.Element("MeasurementProperties").Element("PasswordLock").Value);
                }
                if (element.Element("MeasurementProperties").Element("KeyHwRun") != null)
                {
                    meas.MeasProperties.KeyHwRun = Convert.ToBoolean(element.Element("MeasurementProperties").Element("KeyHwRun").Value);
                }
            }

            // FormulaIds is a '|'-separated list of ids, for example "4|9". An id whose lookup
            // returns null is skipped.
            if (!element.Element("FormulaIds").IsObjNullOrEmpty())
            {
                foreach (var formulaid in element.Element("FormulaIds").Value.Split('|'))
                {
                    DataDisplayFormula form = InterLayer.IntLayer.Formulas.GetById(Convert.ToInt32(formulaid));
                    if (form != null)
                    {
                        meas.Formulas.Add(form);
                    }
                }
            }

            var tempResList = new List<Tuple<int, MeasurementResult>>();
            // The Results element is read without a null check, so it must be present, and each
            // Result element must carry an Id attribute. Results that are found are gathered with
            // their pIndex, and those without a pIndex get -1, before anything is added to
            // meas.Results.
            foreach (XElement el in element.Element(baseElementResult.ToPlural()).Elements(baseElementResult))
            {
                MeasurementResult res = InterLayer.IntLayer.MeasurementResults.GetById(Convert.ToInt32(el.Attribute("Id").Value));
                int outIndex = -1;
                if (!el.Attribute("pIndex").IsObjNullOrEmpty())
                {
                    outIndex = Convert.ToInt32(el.Attribute("pIndex").Value);
                }
                // A result id missing from the registry is reported through
                // ExceptionHelper.ThrowException. It is not skipped with a log entry the way
                // parameters and graphs are below.
                if (res == null)
                {
                    ExceptionHelper.ThrowException("Measurement", "FromXML", "Res == null");
                }
                else
                {
                    XElement limitsEl = el.Element("Limits");
                    if (el.Element("Editable") != null)
                    {
                        res.AllowCustomValues = Convert.ToBoolean(el.Element("Editable").Value);
                    }
                    foreach (XElement elLimitId in limitsEl.Elements(baseElementLimit))
                    {
                        // Limits are added through the int overload. It looks up both the result
                        // and the limit again and ignores an entry equal to one already in
                        // ResultLimits.
                        meas.AddResultLimitWithComparer(res.Id, Convert.ToInt32(elLimitId.Element("LimitId").Value), elLimitId.Element("Comparer").Value, meas.ResultLimits, Convert.ToBoolean(elLimitId.Element("Visible").Value), Convert.ToBoolean(elLimitId.Element("Editable").Value));
                    }
                    tempResList.Add(new Tuple<int, MeasurementResult>(outIndex, res));
                }
            }

            // Two passes rebuild the order. First come entries with pIndex 0 or more, sorted by
            // pIndex, then entries at -1 or below, sorted by Id. For example, A(Id 5, pIndex 1),
            // B(Id 2, pIndex 0), C(Id 9, none) and D(Id 4, none) load as B, A, D, C.
            foreach (Tuple<int, MeasurementResult> tic in tempResList.Where(x => x.Item1 > -1).OrderBy(x => x.Item1))
            {
                meas.Results.Add(tic.Item2);
            }
            foreach (Tuple<int, MeasurementResult> tic in tempResList.Where(x => x.Item1 <= -1).OrderBy(x => x.Item2.Id))
            {
                meas.Results.Add(tic.Item2);
            }

            var tempSubResList = new List<Tuple<int, MeasurementResult>>();
            // Same procedure as for Results, but the limits go into SubResultLimits.
            foreach (XElement el in element.Element(baseElementSubResult.ToPlural()).Elements(baseElementSubResult))
            {
                MeasurementResult subres = InterLayer.IntLayer.MeasurementResults.GetById(Convert.ToInt32(el.Attribute("Id").Value));
                int outIndex = -1;
                if (!el.Attribute("pIndex").IsObjNullOrEmpty())
                {
                    outIndex = Convert.ToInt32(el.Attribute("pIndex").Value);
                }
                if (subres == null)
                {
                    ExceptionHandler.ExceptionHelper.ThrowException("Measurement", "FromXML", "SubRes == null");
                }
                else
                {
                    XElement limitsEl = el.Element("Limits");
                    if (el.Element("Editable") != null)
                    {
                        subres.AllowCustomValues = Convert.ToBoolean(el.Element("Editable").Value);
                    }
                    foreach (XElement elLimitId in limitsEl.Elements(baseElementLimit))
                    {
                        meas.AddResultLimitWithComparer(subres.Id, Convert.ToInt32(elLimitId.Element("LimitId").Value), elLimitId.Element("Comparer").Value, meas.SubResultLimits, Convert.ToBoolean(elLimitId.Element("Visible").Value), Convert.ToBoolean(elLimitId.Element("Editable").Value));
                    }
                    tempSubResList.Add(new Tuple<int, MeasurementResult>(outIndex, subres));
                }
            }

            foreach (Tuple<int, MeasurementResult> tic in tempSubResList.Where(x => x.Item1 > -1).OrderBy(x => x.Item1))
            {
                meas.SubResults.Add(tic.Item2);
            }
            foreach (Tuple<int, MeasurementResult> tic in tempSubResList.Where(x => x.Item1 <= -1).OrderBy(x => x.Item2.Id))
            {
                meas.SubResults.Add(tic.Item2);
            }

            var tempParamList = new List<Tuple<int, MeasurementParameter>>();
            foreach (XElement el in element.Element(baseElementParameter.ToPlural()).Elements(baseElementParameter))
            {
                MeasurementParameter param = InterLayer.IntLayer.MeasurementParameters.GetById(Convert.ToInt32(el.Attribute("Id").Value));
                // An unknown parameter id is logged with the measurement id and skipped, so
                // loading continues without it.
                if (param == null)
                {
                    ExceptionHandler.Logger.IonLogger.Information("Measurement: {0}; Missing Parameter: {1}", meas.Id, Convert.ToInt32(el.Attribute("Id").Value));
                    continue;
                }
                int outIndex = -1;
                if (!el.Attribute("pIndex").IsObjNullOrEmpty())
                {
                    outIndex = Convert.ToInt32(el.Attribute("pIndex").Value);
                }
                tempParamList.Add(new Tuple<int, MeasurementParameter>(outIndex, param));
            }

            foreach (Tuple<int, MeasurementParameter> tic in tempParamList.Where(x => x.Item1 > -1).OrderBy(x => x.Item1))
            {
                meas.Parameters.Add(tic.Item2);
            }
            foreach (Tuple<int, MeasurementParameter> tic in tempParamList.Where(x => x.Item1 <= -1).OrderBy(x => x.Item2.Id))
            {
                meas.Parameters.Add(tic.Item2);
            }
            var tempGraphList = new List<Tuple<int, MeasurementGraph>>();
            // Graphs follow the parameter rule: unknown ids are logged and skipped, and the order
            // comes from the same two-pass pIndex-then-Id sort.
            foreach (XElement el in element.Element(baseElementGraph.ToPlural()).Elements(baseElementGraph))
            {
                MeasurementGraph graph = InterLayer.IntLayer.MeasurementGraphs.GetById(Convert.ToInt32(el.Attribute("Id").Value));
                if (graph == null)
                {
                    ExceptionHandler.Logger.IonLogger.Information("Measurement: {0}; Missing Graph: {1}", meas.Id, Convert.ToInt32(el.Attribute("Id").Value));
                    continue;
                }
                int outIndex = -1;
                if (!el.Attribute("pIndex").IsObjNullOrEmpty())
                {
                    outIndex = Convert.ToInt32(el.Attribute("pIndex").Value);
                }

                tempGraphList.Add(new Tuple<int, MeasurementGraph>(outIndex, graph));
            }

            foreach (Tuple<int, MeasurementGraph> tic in tempGraphList.Where(x => x.Item1 > -1).OrderBy(x => x.Item1))
            {
                meas.MeasurementGraphs.Add(tic.Item2);
            }
            foreach (Tuple<int, MeasurementGraph> tic in tempGraphList.Where(x => x.Item1 <= -1).OrderBy(x => x.Item2.Id))
            {
                meas.MeasurementGraphs.Add(tic.Item2);
            }

            // Area groups are parsed by AreaGroupsOnCient from the whole measurement element and
            // appended to the list created by the field initialiser.
            meas.AreaGroups.AddRange(AreaGroupsOnCient.FromXml(element));

            // Children whose names match none of the three obsolete kinds are ignored.
            // ObsoleteFrom is kept as the raw attribute text.
            if (!element.Element(baseObsoleteItems).IsObjNullOrEmpty())
            {
                foreach (XElement el in element.Element(baseObsoleteItems).Elements())
                {
                    if (el.Name == "ObsoleteParameter")
                    {
                        int id = Convert.ToInt32(el.Attribute("ItemId").Value);
                        string from = el.Attribute("ObsoleteFrom").Value;

                        meas.ObsoleteParameters.Add(new ObsoleteItemOnMeasurement(id, from));
                    }
                    else if (el.Name == "ObsoleteResult")
                    {
                        int id = Convert.ToInt32(el.Attribute("ItemId").Value);
                        string from = el.Attribute("ObsoleteFrom").Value;

                        meas.ObsoleteResults.Add(new ObsoleteItemOnMeasurement(id, from));
                    }
                    else if (el.Name == "ObsoleteGraph")
                    {
                        int id = Convert.ToInt32(el.Attribute("ItemId").Value);
                        string from = el.Attribute("ObsoleteFrom").Value;

                        meas.ObsoleteGraphs.Add(new ObsoleteItemOnMeasurement(id, from));
                    }
                }
            }

            return meas;
        }

        /// <summary>
        /// Builds an entry from a result id and a limit id, both looked up in the global
        /// registries. It returns the new entry when no equal entry, judged by
        /// ResultLimitWithComparerEqualityComparer, is in the list yet, and it adds the entry only
        /// if addToList is true. A null return means an equal entry already exists.
        /// </summary>
        public ResultLimitWithComparer AddResultLimitWithComparer(int resultId, int resultLimitId, string sign, List<ResultLimitWithComparer> list, bool visible = true, bool editable = false, bool addToList = true)
        {
            MeasurementResultLimit limit = InterLayer.IntLayer.MeasurementResultLimits.GetById(resultLimitId);
            var resultLimitWC =
                new ResultLimitWithComparer(InterLayer.IntLayer.MeasurementResults.GetById(resultId), limit, sign, visible, editable);
            if (!list.Contains(resultLimitWC, new ResultLimitWithComparerEqualityComparer()))
            {
                if (addToList)
                {
                    list.Add(resultLimitWC);
                }
                return resultLimitWC;
            }
            return null;
        }

        /// <summary>
        /// Same duplicate rule as the id overload, but takes the result and limit objects directly
        /// with no registry lookup. Passing addToList as false lets a caller get the entry without
        /// changing the list.
        /// </summary>
        public ResultLimitWithComparer AddResultLimitWithComparer(MeasurementResult result,
            MeasurementResultLimit limit, string sign, List<ResultLimitWithComparer> list, bool visible = true, bool editable = false, bool addToList = true)
        {
            var resultLimitWC = new ResultLimitWithComparer(result, limit, sign, visible, editable);
            if (!list.Contains(resultLimitWC, new ResultLimitWithComparerEqualityComparer()))
            {
                if (addToList)
                {
                    list.Add(resultLimitWC);
                }
                return resultLimitWC;
            }
            return null;
        }

        /// <summary>
        /// Returns true only if the equality comparer finds a match in the list given, and false
        /// when nothing matches.
        /// </summary>
        public bool RemoveLimitWithComparer(ResultLimitWithComparer limitWithComparer,
            List<ResultLimitWithComparer> list)
        {
            if (list.Contains(limitWithComparer, new ResultLimitWithComparerEqualityComparer()))
            {
                list.Remove(limitWithComparer);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks ResultLimits first and then SubResultLimits, stopping at the first list that
        /// holds a match, so at most one list is changed per call.
        /// </summary>
        public bool RemoveLimitWithComparer(ResultLimitWithComparer limitWithComparer)
        {
            if (ResultLimits.Contains(limitWithComparer, new ResultLimitWithComparerEqualityComparer()))
            {
                ResultLimits.Remove(limitWithComparer);
                return true;
            }
            if (SubResultLimits.Contains(limitWithComparer, new ResultLimitWithComparerEqualityComparer()))
            {
                SubResultLimits.Remove(limitWithComparer);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns a new list with this result's main limits followed by its sub-limits. An unknown
        /// id gives an empty list.
        /// </summary>
        public List<ResultLimitWithComparer> GetLimitsWithResultId(int resId)
        {
            List<ResultLimitWithComparer> allReslimits = new List<ResultLimitWithComparer>();
            allReslimits.AddRange(ResultLimits.Where(x => x.Result.Id == resId));
            allReslimits.AddRange(SubResultLimits.Where(x => x.Result.Id == resId));
            return allReslimits;
        }

        /// <summary>
        /// Only the name is checked. An empty SavableErrors means the measurement can be saved, and
        /// one WrongValue error is added when the name fails the ANSI character test.
        /// </summary>
        public override SavableErrors IsSavable()
        {
            SavableErrors serrs = new SavableErrors();

            if (!RegexMatch.TextContainsOnlyAnsiCcharachters(Name))
            {
                serrs.Add(new ClasicSavableError("Measurement", "Measurement", Id, -1, SavableErrorEnum.WrongValue, "Text (Name) contains illegal chars!"));
            }

            return serrs;
        }

        #endregion Methods

        #region SpecialCopy

        /// <summary>
        /// Produces a fully separate copy by serializing the object graph and deserializing it,
        /// which is why the class is marked Serializable.
        /// </summary>
        public Measurement DeepClone()
        {
            var oldObject = (Measurement)CloningHack.DeserializeFromStream(CloningHack.SerializeToStream(this));
            // The copy takes the next id after the highest registered measurement id. For example,
            // ids 3 and 7 give 8, and an empty registry gives 0.
            var maxId = -1;
            if (InterLayer.IntLayer.Measurements.Any())
            {
                maxId = InterLayer.IntLayer.Measurements.Max(x => x.Id);
            }
            oldObject.ResetId(maxId + 1);
            // The name gets the prefix "NewMeas", a random string from RandomGen.RandomString(4)
            // and "__", so the copy's name differs from the source's.
            oldObject.Name = "NewMeas" + RandomGen.RandomString(4) + "__" + oldObject.Name;
            return oldObject;
        }

        /// <summary>
        /// MemberwiseClone shares every reference field with the source, including MeasProperties
        /// and the three obsolete lists. The tree view name is then cleared, and each list of
        /// results, subresults, parameters and limits is replaced by a new list filled with that
        /// item's own SpecialShalowCopy.
        /// </summary>
        public Measurement SpecialShalowCopy()
        {
            var newObject = (Measurement)MemberwiseClone();
            newObject.ClearTreeViewName();
            newObject.Parameters = new MeasurementParameters();
            foreach (MeasurementParameter param in Parameters)
            {
                newObject.Parameters.Add(param.SpecialShalowCopy());
            }
            newObject.Results = new MeasurementResults();
            foreach (MeasurementResult param in Results)
            {
                newObject.Results.Add(param.SpecialShalowCopy());
            }
            newObject.SubResults = new MeasurementSubResults();
            foreach (MeasurementResult param in SubResults)
            {
                newObject.SubResults.Add(param.SpecialShalowCopy());
            }
            newObject.ResultLimits = new ResultsLimitWithComparers();
            foreach (ResultLimitWithComparer limit in ResultLimits)
            {
                newObject.ResultLimits.Add(limit.SpecialShalowCopy());
            }
            newObject.SubResultLimits = new ResultsLimitWithComparers();
            foreach (ResultLimitWithComparer limit in SubResultLimits)
            {
                newObject.SubResultLimits.Add(limit.SpecialShalowCopy());
            }

            // Graphs and area groups get new lists, but those lists hold the same item objects as
            // the source, so editing an item changes it in both measurements.
            newObject.MeasurementGraphs = new List<MeasurementGraph>();
            foreach (MeasurementGraph graph in MeasurementGraphs)
            {
                //this does not make a anew copy of graph!!!
                newObject.MeasurementGraphs.Add(graph);
            }
            newObject.AreaGroups = new AreaGroupsOnCient();
            foreach (var graph in AreaGroups)
            {
                newObject.AreaGroups.Add(graph);
            }
            return newObject;
        }

        #endregion SpecialCopy
    }
}
