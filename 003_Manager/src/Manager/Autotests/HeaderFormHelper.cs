/*
 * Applies edits from an autotest header form (name, description and header image) to a template as
 * an undoable user action. On OK it compares the header step's old values with the form's values
 * and returns early only when nothing changed. Otherwise it prepares the image's entry path in the
 * template's zip archive, or removes the old image entry when no other item or Search parameter
 * still refers to it. It then builds a do delegate and an undo delegate that share the captured
 * old values and zip path, and hands them to its own user action manager. Both delegates mark the
 * template modified and refresh the view.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Common;
using Manager.Database.Autotests;
using Manager.Util;
using Manager.Util.UndoRedo;
using Manager.WindowsComponents;
using ResourceDealer.Properties;

namespace Manager.Autotests
{
    public class HeaderFormHelper
    {
      

        /// <summary>
        /// View refreshed after every do and undo run.
        /// </summary>
        private readonly ATView aTView;
        private readonly AutotestTemplate autotestTemplate;
        private readonly AutotestHeaderForm headerForm;

        private readonly UserActionManager userActionManager;

        // Initialization
        public HeaderFormHelper(ATView aTView, AutotestTemplate autotestTemplate,
           AutotestHeaderForm headerForm)
        {
            // The OK handler reads from the sending form, not from this field.
            this.aTView = aTView;
            this.autotestTemplate = autotestTemplate;
            this.headerForm = headerForm;
            // The lambda passes the template given here, so each helper always edits the template
            // it was built with.
            headerForm.OkButtonClicked += (sender1, e1) => OnHeaderFormOkButtonClicked(sender1, e1, autotestTemplate);
            userActionManager = new UserActionManager(512);
        }

        // User action OkButton clicked helper
        private void OnHeaderFormOkButtonClicked(object sender, EventArgs e, AutotestTemplate template)
        {
            // The old values read here are captured by undoAction and restored from there.
            var headerForm = sender as AutotestHeaderForm;

            var oldAutotestName = headerForm.HeaderStep.Name;
            var oldAutotestDescription = headerForm.HeaderStep.Description;
            var oldImageName = headerForm.HeaderStep.Image;

            var newImageName = headerForm.CurrentImage;
            FileInfo newImage = null, oldImage = null;
            string zipPath = null, oldZipPath = null;
            try
            {
                // Check if we should do any changes
                if (oldAutotestName == headerForm.AutotestName &&
                    oldAutotestDescription == headerForm.AutotestDescription &&
                    oldImageName != null && headerForm.CurrentImage != null &&
                    oldImageName.ImageFileName == headerForm.CurrentImage.ImageFileName)
                {
                    // The early return needs both images to be non-null, so two empty images with
                    // unchanged text still record an action.
                    return;
                }

                // If the file does not exist, zipPath stays null while newImage keeps its
                // FileInfo, so doAction takes its else branch with a non-null file and leaves the
                // header image unchanged.
                if (!string.IsNullOrEmpty(newImageName?.ImageFileName))
                {
                    // Check if source image exists
                    newImage = new FileInfo(newImageName.ImageFileName);
                    if (newImage.Exists)
                    {
                        // Check if the zip achive contains a file with the same name
                        try
                        {
                            // The entry name is the file name with special characters removed. On
                            // failure, both values are cleared, so doAction then sets the header
                            // image to null.
                            zipPath = template.CreateImageResourcePath(template,
                                MString.RemoveSpecialCharacters(newImage.Name));
                        }
                        catch (Exception E)
                        {
                            zipPath = null;
                            newImage = null;
                            Prompt.ShowMessageBoxError(Messages.ImportedFileIsNotImage);
                            MLogger.WriteError(Messages.ImportedFileIsNotImage, E, true);
                        }
                    }

                    // On else do nothing
                }
                else if (!string.IsNullOrEmpty(oldImageName?.ImageFileName))
                {
                    // remove the previous image info
                    oldImage = new FileInfo(oldImageName.ImageFileName);
                    try
                    {
                        // Rebuilds the old entry path the same way new paths are built, so it can
                        // be compared with item images and parameter values.
                        oldZipPath = Path.Combine(template.ImagePath,
                            MString.RemoveSpecialCharacters(oldImage.Name));
                        // True when any Search parameter in any step of any item refers to the old
                        // image entry.
                        bool isUsed = template
                            .AutotestItems
                            .Any(x => x.Steps.Any(y =>
                                y.Commands.Any(z =>
                                    z.Parameters.Any(p =>
                                        p.TypeId == CommandParameterType.Search &&
                                        p.Value == oldZipPath))));
                        // At most one item may use the path, meaning this header alone. Together
                        // with isUsed, this keeps shared images in the archive.
                        if (template.AutotestItems.Where(x => x.Image != null && x.Image.ImageFileName.Equals(oldZipPath)).Count() <= 1
                            && !isUsed)
                        {
                            template.FileArchiveInfo.ZipArchive.RemoveEntry(oldZipPath);
                        }
                        // With both values null, doAction clears the image and undoAction receives
                        // no path to remove.
                        zipPath = null;
                        newImage = null;
                    }
                    catch (Exception E)
                    {
                        zipPath = null;
                        newImage = null;
                        Prompt.ShowMessageBoxError(Messages.ImportedFileIsNotImage);
                        MLogger.WriteError(Messages.ImportedFileIsNotImage, E, true);
                    }
                }
            }
            catch
            {
                // Any other failure is logged and no action is recorded.
                MLogger.WriteError("Error closing Header form", true);
                return;
            }
            // ************************************************
            // Anonymus methods
            // **** Something that changes
            // *************************
            var doAction = new Func<Tuple<string, FileInfo>, bool>(value =>
            {
                try
                {
                    using (new WaitCursor())
                    {
                        headerForm.Autotest.Name = headerForm.AutotestName;
                        // A null description becomes an empty string. Otherwise carriage returns
                        // are stripped first.
                        headerForm.Autotest.Description = (headerForm.AutotestDescription == null ? null : MXElement.RemoveCarriageReturn(headerForm.AutotestDescription)) ?? "";
                        // If a resource path is given then store the new image
                        if (!string.IsNullOrEmpty(value.Item1))
                        {

                            ImageName tmpImg = new ImageName(value.Item2.FullName);

                            var imagePath = value.Item1;
                            // The image is resized to 410 by 240 and written as JPEG under the
                            // computed path, replacing any entry there.
                            template.FileArchiveInfo.ZipArchive.UpdateEntry(imagePath, MImage.ToStream(MImage.Resize(tmpImg.Image, 410, 240), ImageFormat.Jpeg));
                            headerForm.HeaderStep.Image = new ImageName() { ImageFileName = imagePath, Image = tmpImg.Image };
                        }
                        else
                        {
                            // A non-null file with no path means the source was missing, so the
                            // current image is kept.
                            if (value.Item2 == null)
                            {
                                headerForm.HeaderStep.Image = null;
                            }
                        }
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    MLogger.WriteError("Error saving autotest properties! Reason: " + ex.Message, true);
                    return false;
                }
                finally
                {
                    // Runs on success and on failure alike.
                    template.Modified = true;
                    aTView.Refresh();
                }
            });
            // *** Something that undoes
            // ********************
            var undoAction = new Func<string, bool>(value =>
            {
                try
                {
                    using (new WaitCursor())
                    {
                        headerForm.HeaderStep.Name = oldAutotestName;
                        headerForm.HeaderStep.Description = oldAutotestDescription;

                        if (!string.IsNullOrEmpty(value))
                        {
                            // Removes the entry that doAction wrote for the new image.
                            template.FileArchiveInfo.ZipArchive.RemoveEntry(value);
                        }

                        if (oldImageName != null)
                        {
                            // Writes the old image back. This also restores an entry that was
                            // deleted when the image was removed.
                            template.FileArchiveInfo.ZipArchive.UpdateEntry(oldImageName.ImageFileName, MImage.ToStream(MImage.Resize(oldImageName.Image, 410, 240), ImageFormat.Jpeg));
                            headerForm.HeaderStep.Image = oldImageName;
                        }
                        else
                        {
                            headerForm.HeaderStep.Image = null;
                        }
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    MLogger.WriteError("Error restoring autotest properties! Reason: " + ex.Message, true);
                    return false;
                }
                finally
                {
                    template.Modified = true;
                    aTView.Refresh();
                }
            });

            // The values are fixed at click time: doAction gets the path and file, and undoAction
            // gets only the path.
            var action = new UserActionWithSavedValues<Tuple<string, FileInfo>, string>(
                new Tuple<string, FileInfo>(zipPath, newImage), zipPath, doAction, undoAction);
            userActionManager.Do(action);
        }
    }
}
