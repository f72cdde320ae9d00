using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Manager.AppUtility;
using Manager.Database;
using Manager.Database.GUIDataHelper;
using Manager.Util;
using IxvoTro.StructureTranslator.Models.StorageBlocks;
using IxvoTro.StructureTranslator.SdkAggregator;
using RenreNex;
using ResourceDealer.Properties;
using static InterLayer.InterLayer;

namespace Manager.Main.Communication
{
    /// <summary>
    /// Downloads the projects kept in the instrument's memory that the user picks. With no
    /// project given they become a new project; given the open project, the user may merge them
    /// into it, after which AfterTreeListDataMerged is raised.
    /// </summary>
    public class DownloadSequence : StepSequence
    {
        private readonly ListTreeViewData targetTreeViewData;

        private List<ProjectStorageBlock> projects = new List<ProjectStorageBlock>();

        public event EventHandler AfterTreeListDataMerged;

        public DownloadSequence() : this(null)
        {
        }

        public DownloadSequence(ListTreeViewData targetTreeViewData)
        {
            this.targetTreeViewData = targetTreeViewData;
            SequenceName = Resources.DownloadData;
            MergeType = MergeType.None;

            this.steps.Add(this.IsInstrumentReady, Resources.InstrumentChecking, StepControlType.Description, string.Empty);
            this.steps.Add(this.ReadInstrumentData, Resources.ReadingInstrumentData, StepControlType.Description, string.Empty);
            this.steps.Add(this.CheckInstrumentCompatibility, StepActionType.BackgroundAction, string.Empty);
            this.steps.Add(this.SelectProjects, Resources.ReadingProjectList, StepControlType.ProjectListSelector, string.Empty);
            this.steps.Add(this.DownloadData, Resources.DownloadingProject, StepControlType.DescriptionWithProgressBar, string.Empty);
            this.steps.Add(this.wantMerge, StepActionType.BackgroundAction, string.Empty);
            this.steps.Add(this.MergeData, StepActionType.BackgroundAction, string.Empty);
        }

        /// <summary>
        /// A newer firmware found while the instrument was read, else null.
        /// </summary>
        public IUpdate FoundUpdate => UpdateFwNeeded?.Update;

        /// <summary>
        /// Reads the instrument's project list. Where it holds more than one project, the list of
        /// their names goes out (OutputData) to the dialog's project list, which keeps the names
        /// the user checks and returns once the user has chosen; those projects are downloaded.
        /// </summary>
        private StepState SelectProjects(IStep step)
        {
            try
            {
                using (var aggregator = new SdkInstrumentAggregatorFactory(CommunicationHelper.GetConnectionHelper(null).LoadConnection(), true))
                {
                    var blocks = aggregator.GetProjectsAndBackupFilesFromInstrument();
                    if (blocks.IsFailed)
                    {
                        MLogger.WriteError("Communication error --> Status: " + blocks, true);
                        step.StepState = StepState.DownloadError;
                        return step.StepState;
                    }
                    this.projects = blocks.Value.OfType<ProjectStorageBlock>().ToList();
                }

                Func<ProjectStorageBlock, string> name = project => Path.GetFileNameWithoutExtension(project.FullName.Replace('\\', '/'));
                var names = this.projects.Select(name).ToList();
                if (names.Count > 1)
                    OnOutputData(step, names);
                this.projects = this.projects.Where(project => names.Contains(name(project))).ToList();
                step.StepState = this.cancelPending ? StepState.Cancelled : StepState.FinishedOK;
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error reading the project list", ex, true);
                step.StepState = StepState.DownloadError;
            }
            return step.StepState;
        }

        /// <summary>
        /// Each picked project is downloaded as a project file and opened; the first is the
        /// downloaded data, the others are merged into it.
        /// </summary>
        private StepState DownloadData(IStep step)
        {
            try
            {
                using (var aggregator = new SdkInstrumentAggregatorFactory(CommunicationHelper.GetConnectionHelper(null).LoadConnection(), true))
                {
                    ListTreeViewData downloaded = null;
                    foreach (var project in this.projects)
                    {
                        var file = aggregator.DownloadProject(Constants.CurrentLanguage?.Id ?? -1, project);
                        if (file.IsFailed)
                        {
                            MLogger.WriteError("Communication error --> Status: " + file, true);
                            step.StepState = StepState.DownloadError;
                            return step.StepState;
                        }

                        var projectData = new ListTreeViewData(new ZipFileInfo(file.Value));
                        if (downloaded == null)
                            downloaded = projectData;
                        else
                            downloaded.MergeRange(null, projectData, new RecursiveTreeViewData().FlatObjectsToRecursiveParentObjects(projectData), true);
                    }

                    if (downloaded == null)
                    {
                        step.StepState = StepState.NoDownloadedData;
                        return step.StepState;
                    }

                    downloaded.Name = MString.RemoveSpecialCharacters(InstrumentData?.MiName ?? Resources.NewDocument);
                    downloaded.FileArchiveInfo.IsVirtual = true;
                    this.DatasourceTV = downloaded;
                    // Without an open project the download is new data; with one, the user is
                    // asked whether to merge.
                    this.IsNewData = this.targetTreeViewData == null;
                }

                step.StepState = StepState.FinishedOK;
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error downloading data", ex, true);
                step.StepState = StepState.DownloadError;
            }
            return step.StepState;
        }

        protected override StepState wantMerge(IStep step)
        {
            // New data needs no answer; otherwise the dialog asks how to merge.
            step.StepState = this.IsNewData ? StepState.FinishedOK : StepState.IsMergeNeeded;
            return step.StepState;
        }

        /// <summary>
        /// Merges the download into the open project unless the user chose not to; then the
        /// download opens as new data. Objects and measurements that both hold (the same Id) take
        /// the instrument's data, or with MergeUsignDest keep the open project's.
        /// </summary>
        private StepState MergeData(IStep step)
        {
            if (this.IsNewData)
            {
                step.StepState = StepState.FinishedOK;
                return step.StepState;
            }

            if (this.MergeType == MergeType.None)
            {
                this.IsNewData = true;
                step.StepState = StepState.FinishedOK;
                return step.StepState;
            }

            var source = this.DatasourceTV;
            this.targetTreeViewData.MergeRange(null, source, new RecursiveTreeViewData().FlatObjectsToRecursiveParentObjects(source), true, this.MergeType == MergeType.MergeUsignDest);
            this.targetTreeViewData.Modified = true;
            this.DatasourceTV = this.targetTreeViewData;
            AfterTreeListDataMerged?.Invoke(this, EventArgs.Empty);

            step.StepState = StepState.FinishedOK;
            return step.StepState;
        }
    }
}
