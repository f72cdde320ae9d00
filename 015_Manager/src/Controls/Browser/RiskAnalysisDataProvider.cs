using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Runtime.Caching;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;

using Ion.Tools.Common;
using DevExpress.Utils.Extensions;

using InterLayer.BaseClasses.Regions;
using static InterLayer.InterLayer;


using Manager.Controls.RiskAnalysis;
using Manager.Database;
using Manager.Database.GUIDataHelper;
using DevExpress.XtraGrid.Views.Grid;
using Manager.Database.Interfaces;
using Manager.DevHelper;
namespace Manager.Controls.Browser
{
    /// <summary>
    /// Класс-обертка для работы с данными анализа рисков
    /// </summary>
    public class RiskAnalysisNodeData
    {
        public int NodeCounter { get; set; }
        public string Name { get; set; }

        public int Total { get; set; }

        public int Tested { get; set; }

        public int Passes { get; set; }

        public int Fails { get; set; }

        /// <summary>
        /// With nothing tested this yields 0, not null. For example, 3 fails out of 12 tested gives
        /// 25.
        /// </summary>
        public double? ErrorRatePercent => Tested > 0 ? Fails / (double)Tested * 100d : 0;

        public DateTime? EvaluationDateStart { get; set; }

        public DateTime? EvaluationDateEnd { get; set; }

        public RiskAnalysisNodeData(IxvoTro.StructureTranslator.Models.RiskAnalysisData data)
        {
            // A single node counts as one. The + operator adds the counters together, so a sum
            // over three nodes carries 3.
            NodeCounter = 1;
            Total = data.Total;
            Tested = data.Tested;
            Passes = data.Passes;
            Fails = data.Fails;
            EvaluationDateStart = data.EvaluationDateStart;
            EvaluationDateEnd = data.EvaluationDateEnd;
        }
        private RiskAnalysisNodeData(){}

        /// <summary>
        /// Сумматор результатов анализа рисков
        /// </summary>
        public static RiskAnalysisNodeData operator +(RiskAnalysisNodeData left, RiskAnalysisNodeData right)
        {
            // The local functions read left and right only when they are called. The null checks
            // below return first, so they never see a null operand.
            DateTime? getMinDate() => new DateTime?[]
            {
                left.EvaluationDateStart,
                left.EvaluationDateEnd,
                right.EvaluationDateStart,
                right.EvaluationDateEnd
            }.Min();
            DateTime? getMaxDate() => new DateTime?[]
            {
                left.EvaluationDateStart,
                left.EvaluationDateEnd,
                right.EvaluationDateStart,
                right.EvaluationDateEnd
            }.Max();

            // A null operand returns the other one unchanged. Starting a running sum from null
            // therefore gives back the first node's own object, not a copy.
            if (left == null) return right;
            if (right == null) return left;
            // Min and Max over nullable dates skip nulls, so the merged range spans every known
            // start and end date. It is null only when all four dates are null.
            return new RiskAnalysisNodeData
            {
                NodeCounter = left.NodeCounter + right.NodeCounter,
                Total = left.Total + right.Total,
                Tested = left.Tested + right.Tested,
                Passes = left.Passes + right.Passes,
                Fails = left.Fails + right.Fails,
                EvaluationDateStart = getMinDate(),
                EvaluationDateEnd = getMaxDate(),
                Name = $"{left.NodeCounter + right.NodeCounter} {RiskAnalysisReport.lblRiskNodeNameMulti_Text}"
            };
        }
    }
    public class RiskAnalysisDataProvider
    {
        MemoryCache Cache { get; set; }
        /// <summary>
        /// Регион базы данных
        /// </summary>
        private static DataBaseRegion Region => IntLayer.DbRegions.GetById(Manager.AppUtility.Constants.CurrentRegion.Id).ChildRegions.First();
        /// <summary>
        /// Текущий набор выбранных данных для вывода в панели режима Риск-Анализ
        /// </summary>
        public RiskAnalysisNodeData CurrentNodeData { get; set; }
        /// <summary>
        /// Временный набор данных. В процессе обработки данных для формирования <see cref="CurrentNodeData"/> также формируется данный набор.
        /// Структура <see cref="ListTreeViewData"/> выбрана для того, чтобы использовать методы расширения по работе с xml-данными
        /// </summary>
        private ListTreeViewData tempDataSource;
        /// <summary>
        /// Блокировщик работы метода <see cref="CalculateDataAsync(IEnumerable{ITreeViewData}, MyTreeList, bool)"/>.
        /// Предназначен для предотвращения параллельного входа в метод из разных потоков. Перед основной логикой
        /// метода блокирует доступ другим потокам.
        /// </summary>
        private readonly object calculateDataLock = new object();
        /// <summary>
        /// Фильтр <see cref="IxvoTro.StructureTranslator.Models.RiskAnalysisFilter"/>
        /// </summary>
        public IxvoTro.StructureTranslator.Models.RiskAnalysisFilter Filter { get; } = new IxvoTro.StructureTranslator.Models.RiskAnalysisFilter();

        #region external service methods

        public RiskAnalysisDataProvider(ListTreeViewData dataSource)
        {
            // The provider keeps its own list, so later adds and removes do not change the list
            // the caller passed in.
            tempDataSource = new ListTreeViewData();
            tempDataSource.AddRange(dataSource);
            InitCache();
        }

        /// <summary>
        /// Применяет настройки фильтра
        /// </summary>
        public void Apply(IxvoTro.StructureTranslator.Models.RiskAnalysisFilter filter)
        {
            Filter.Disabled = filter.Disabled;
            Filter.FromDate = filter.FromDate;
            Filter.ToDate = filter.ToDate;
        }

        /// <summary>
        /// Добавляет новый элемент во временное хранилище <see cref="tempDataSource"/>
        /// </summary>
        /// <param name="newNodes"></param>
        public void DataSourceAddNode(IEnumerable<ITreeViewData> newNodes)
        {
            newNodes.ForEach(newNode =>
            {
                // Only structure objects are added, and a node whose Id is already present is
                // skipped, so Ids in the list stay unique.
                if (newNode is TVDStructureObject && tempDataSource.All(existingNode => existingNode.Id != newNode.Id))
                    tempDataSource.Add(newNode);
            });
        }

        /// <summary>
        /// Удаляет узел из временного хранилища <see cref="tempDataSource"/>
        /// </summary>
        /// <param name="nodes"></param>
        public void DataSourceRemoveNode(IEnumerable<ITreeViewData> nodes)
        {
            nodes.ForEach(a =>
            {
                if (a is TVDStructureObject)
                    tempDataSource.Remove(a);
            });
        }

        /// <summary>
        /// Расчет данных по анализу рисков.
        ///     Расчет идет по выбору совокупных данных <paramref name="allNodes"/> (как правило, выбираются все PDT текущей ветви, в случае
        ///     с PAT-кривыми, может быть меньше, т.к. PAT-кривые оперируют только определенными выгрузками дефектов).
        ///   Результаты расчета в дальнейшем помещаются в словарь cache, то есть обработка будет вестись с позиций соответствующего узла <see cref="ITreeViewData"/>.
        /// </summary>
        /// <param name="allNodes">Выбранные на дереве узлы. Выборка через атрибут <see cref="TreeList.Selection"/> имеет концептуальные проблемы:
        /// присутствует факт наличия в выборке узлов с разных деревьев. Для конкретного источника в коллекции <see cref="TreeList.Selection"/>
        /// находятся лишь узлы, развернутые в течение сессии. Поэтому принято принудительно собирать выборку всех узлов для каждого конкретного случая.</param>
        /// <param name="treeChanged">имеются ли изменения в текущей иерархии, если есть - удаляется соответствующий кэш результатов обработки элемента
        /// и производится его расчет повторно.</param>
        /// <returns>Суммарные данные собранные в рамках выбранных узлов <paramref name="allNodes"/>. В случае ошибки - возвращает null.</returns>
        public async Task<RiskAnalysisNodeData> CalculateDataAsync(IEnumerable<ITreeViewData> allNodes, MyTreeList treeList, bool treeChanged)
        {
            List<ITreeViewData> nodes;
            RiskAnalysisNodeData tempSumCurrentSelectionData = null;
            IList<XElement> riskAnalysisSource = new List<XElement>();

            lock (calculateDataLock)
            {
                #region manage nodes collection
                
                // The node sequence is turned into a list once, inside the lock, so later steps
                // work on a fixed snapshot.
                nodes = allNodes.ToList();
                TreeListHelper.ReSortXMLElements(tempDataSource, treeList);

                CurrentNodeData = null;
                // A mixed or non-structure selection is replaced by one owner node. An autotest
                // owner is raised one more level. With an empty selection nodeTag is null, and the
                // list holds a single null.
                if (!nodes.All(tvdNode => tvdNode is TVDStructureObject))
                {
                    var nodeTag = nodes.FirstOrDefault()?.ObjectOwner;
                    nodes = nodeTag switch
                    {
                        TVDAutotest _ => new List<ITreeViewData>(1) { nodeTag.ObjectOwner },
                        _ => new List<ITreeViewData>(1) { nodeTag }
                    };
                }
                // When the tree has changed, the cached result for each node and for all of its
                // ancestors is dropped, because a parent's total includes its children.
                if (treeChanged) nodes.ForEach(tvdNode => RemoveItemFromCache(tvdNode.Id));
                #endregion
            }

            foreach (var tvdNode in nodes)
            {
                // Cache entries are keyed by node Id. If the cache is null, every node is
                // recalculated.
                var tempResult = Cache?.Get(tvdNode.Id) as RiskAnalysisNodeData;
                if (tempResult == null)
                {
                    riskAnalysisSource = tempDataSource.GetStructureObjectsSubTreeXData(tvdNode.Id).ToList();
                    // A node with no subtree data ends the whole calculation with null, even if
                    // other nodes already produced results.
                    if (!riskAnalysisSource.Any()) return null;

                    using (var sdkMisc = new IxvoTro.StructureTranslator.SdkAggregator.SdkMiscellaneousFactory())
                    {
                        // The SDK call runs on a worker thread. The factory is disposed only after
                        // it finishes, because the await sits inside the using block.
                        var calcData = await Task.Factory.StartNew(() =>
                            sdkMisc.GetRiskAnalysisData(riskAnalysisSource, Region, Filter));
                        tempResult = new RiskAnalysisNodeData(calcData) { Name = tvdNode.Name };
                    }

                    // Entries never expire by time. They leave only through RemoveItemFromCache or
                    // ClearCache.
                    Cache?.Set(tvdNode.Id, tempResult, DateTimeOffset.MaxValue);
                }

                //Calc summary results
                tempSumCurrentSelectionData += tempResult;
            }

            CurrentNodeData = tempSumCurrentSelectionData;
            return CurrentNodeData;
        }
        public void RemoveItemFromCache(string elementId)
        {
            // Recursion stops at an empty Id or at "-1", which the code treats as the root
            // sentinel. A parent missing from the list also gives null and ends the recursion.
            if (string.IsNullOrEmpty(elementId) || elementId == "-1")
                return;
            // Unlike the calls elsewhere, this one has no null check on Cache.
            if (Cache.Contains(elementId))
                Cache.Remove(elementId);
            RemoveItemFromCache(tempDataSource.FirstOrDefault(item => item.Id == elementId)?.ParentID);
        }
        public void ClearCache()
        {
            // The old cache is disposed and a new uniquely named one is created, so no earlier
            // entries survive.
            Cache?.Dispose();
            InitCache();
        }
        #endregion

        #region internal service methods

        public void InitCache()
        {
            // A fresh GUID in the name keeps each instance separate from other provider caches.
            var name = $"RiskAnalysisCache_{Guid.NewGuid():N}";
            var cacheSettings = new NameValueCollection
            {
                { "cacheMemoryLimitMegabytes", "0" }, //runtime memory limit (default 0) 
                { "physicalMemoryLimitPercentage", "0" },   //physical memory limit (default 0)
                { "pollingInterval", "00:02:00" }
            };
            // Limits of 0 leave the memory caps at the runtime defaults. The cache checks memory
            // use every two minutes.
            Cache = new MemoryCache(name, cacheSettings);
        }

        public void Dispose()
        {
            Cache?.Dispose();
        }
        #endregion
    }
    /// <summary>
    /// Both overrides are empty, so data controller errors are neither checked nor shown in an
    /// error panel.
    /// </summary>
    public class SilentGridView : GridView
    {
        protected override void CheckDataControllerError()
        {
        }

        protected override void ShowDataControllerErrorPanel(string error)
        {
        }
    }
}
