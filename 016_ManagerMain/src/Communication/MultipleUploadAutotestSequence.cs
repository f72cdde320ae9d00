/*
 * Builds one step sequence that uploads several autotest project files to the instrument in a
 * single run. The constructor adds the shared instrument checks once, then five steps for each
 * file that exists (open, region check, compatibility check, send, close), and ends with a
 * finishing step. filesByStep links each per-file step to its file, so the handlers and error
 * reporting can find it. OpenFile loads the file into the inherited autotestTemplate, which that
 * file's region, compatibility and send steps read, and CloseFile disposes its archive, so the
 * steps depend on running in the order they were added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JetBrains.Annotations;
using DevExpress.LookAndFeel;
using Manager.AppUtility;
using Manager.Database.Autotests;
using Manager.Database.GUIDataHelper;
using Manager.Main.Autotest;
using Manager.Util;
using IxvoTro.StructureTranslator.Models.Enums;
using ResourceDealer.Properties;



namespace Manager.Main.Communication
{
    public class MultipleUploadAutotestSequence : UploadAutotestSequence, IStepSequenceErrorInfo
    {

        /// <summary>
        /// A private copy of the caller's files, so later changes to the caller's collection do not
        /// alter the sequence.
        /// </summary>
        private readonly List<ProjectFile> files;

        /// <summary>
        /// Keyed by step instance; the shared opening steps and Finish have no entry.
        /// </summary>
        private readonly Dictionary<IStep, ProjectFile> filesByStep = new Dictionary<IStep, ProjectFile>();

        public MultipleUploadAutotestSequence([NotNull] IEnumerable<ProjectFile> files)
        {
            if (files == null)
            {
                throw new ArgumentNullException(nameof(files));
            }

            this.files = new List<ProjectFile>(files);
            // An empty collection throws, but a non-empty one whose files are all missing still
            // builds a sequence with only the shared steps and Finish.
            if (!this.files.Any())
            {
                throw new ArgumentOutOfRangeException("files", "Sequence does not define any files");
            }

            // Steps the base class may have added are dropped, so only the steps listed here run.
            this.steps.Clear();
            this.steps.Add(this.IsInstrumentReady, Resources.InstrumentChecking, StepControlType.Description, string.Empty);
            this.steps.Add(this.ReadInstrumentData, Resources.ReadingInstrumentData, StepControlType.Description, string.Empty);
            this.steps.Add(this.checkUploadSupport, StepActionType.BackgroundAction, string.Empty);
            this.steps.Add(this.PreveriDovoljenja, StepActionType.BackgroundAction, string.Empty);

            foreach (ProjectFile projectFile in this.files)
            {
                // Files missing when the sequence is built get no steps at all.
                if (!projectFile.Exists()) 
                    continue;
                string path = projectFile.FilenameWithPath;

                this.steps.Add(this.OpenFile, StepActionType.BackgroundAction, path);
                // Last() is the step just added, which ties that step to this file.
                this.filesByStep[this.steps.Last()] = projectFile;

                this.steps.Add(this.CheckRegion, StepActionType.BackgroundAction, path);
                this.filesByStep[this.steps.Last()] = projectFile;

                this.steps.Add(this.CheckInstrumentCompatibility, StepActionType.BackgroundAction, path);
                this.filesByStep[this.steps.Last()] = projectFile;

                this.steps.Add(this.SendList, Resources.SendingDataToInstrument, StepControlType.DescriptionWithProgressBar, path);
                this.filesByStep[this.steps.Last()] = projectFile;

                this.steps.Add(this.CloseFile, StepActionType.BackgroundAction, string.Empty);
                this.filesByStep[this.steps.Last()] = projectFile;
            }

            this.steps.Add(this.Finish, StepActionType.BackgroundAction, string.Empty);
        }

        protected override StepState CheckRegion(IStep step)
        {
            if (this.autotestTemplate == null)
            {
                // A null template means OpenFile found the file gone, so this step passes without
                // comparing regions.
                step.StepState = StepState.FinishedOK;
            }
            else if (!RegionHelper.Equal(InterlayerUtils.GetInstrumentRegion(this.InstrumentData), this.autotestTemplate.Header.DatabaseRegion))
            {
                step.StepState = StepState.WrongRegion;
            }
            else
            {
                step.StepState = StepState.FinishedOK;
            }
            return step.StepState;
        }

        protected override StepState CheckInstrumentCompatibility(IStep step)
        {
            if (this.autotestTemplate == null)
            {
                step.StepState = StepState.FinishedOK;
                return step.StepState;
            }
            return base.CheckInstrumentCompatibility(step);
        }
        protected override StepState SendList(IStep step)
        {
            if (this.autotestTemplate == null)
            {
                step.StepState = StepState.FinishedOK;
                return step.StepState;
            }

            return base.SendList(step);
        }

        private StepState OpenFile(IStep step)
        {
            ProjectFile projectFile = this.filesByStep[step];
            // The file can disappear after construction; clearing the template lets this file's
            // later steps pass instead of acting on the previous file's template.
            if (!projectFile.Exists())
            {
                this.autotestTemplate = null;
                step.StepState = StepState.FinishedOK;
                return step.StepState;
            }

            // A project name with illegal characters stops here with IllegalCharacters, and no
            // template is loaded for it.
            if (!MString.AllCharactersAreLegal(projectFile.ProjectName))
            {
                step.StepState = StepState.IllegalCharacters;
                return step.StepState;
            }

            this.MessageText = $"{Resources.UploadingProject}: {projectFile.ProjectName}";

            // The path is wrapped in a ZipFileInfo, and its resolved full file name is what the
            // template is built from.
            AutotestTemplate template = new AutotestTemplate(new ZipFileInfo(new FileInfo(projectFile.FilenameWithPath)).FileInfo.FullName);
            this.autotestTemplate = template;
            step.StepState = StepState.FinishedOK;
            return step.StepState;
        }

        private StepState CloseFile(IStep step)
        {
            // Null-conditional access lets a file that was skipped at open close without throwing.
            this.autotestTemplate?.FileArchiveInfo?.Dispose();
            step.StepState = StepState.FinishedOK;
            return step.StepState;
        }

        private StepState Finish(IStep step)
        {
            // Falls back to an empty message when the resource string is null.
            this.MessageText = Resources.UploadComplete ?? string.Empty;
            step.StepState = StepState.FinishedOK;
            return step.StepState;
        }

        void IStepSequenceErrorInfo.SetErrorText(IStep step, string error)
        {
            // Errors from the shared steps or Finish have no file to attach to and are dropped;
            // the others are set on that file's ProjectName.
            if (this.filesByStep.ContainsKey(step))
            {
                this.filesByStep[step].SetError(nameof(ProjectFile.ProjectName), error);
            }
        }
    }
}
