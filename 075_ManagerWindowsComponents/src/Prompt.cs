/*
 * Static helpers that build and show modal input prompts, DevExpress message boxes and briefly
 * shown, auto-closing notice forms. Most message helpers follow the same path: they replace the
 * literal two-character sequence backslash-r with Environment.NewLine, close any open DevExpress
 * splash form, then call XtraMessageBox.Show. When no owner is given, that call gets a new
 * topmost, taskbar-hidden owner form. Captions are built from the application name cached in a
 * static field plus a resource caption. The checkbox variant records suppressed messages in
 * KilledMessages. The status and result overloads turn error lists into text through
 * ErrorHandlerHelper and route it to the error or warning box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using ResourceDealer.Properties;

namespace Manager.WindowsComponents
{
    public static class Prompt
    {
        /// <summary>
        /// Read once when the class is first initialized, so a later change to AppName does not
        /// reach the captions built here.
        /// </summary>
        private static string applicationName = Manager.AppUtility.ApplicationInfoBase.Current.AppName;

        /// <summary>
        /// Shows a fixed 500x150 topmost form with a label, a text box and an OK button, and blocks
        /// until the form closes. With ControlBox off there is no title-bar close button, so OK is
        /// the on-screen way out. Returns whatever is in the text box, with no cancel state.
        /// </summary>
        public static string ShowDialog(string text, string caption)
        {
            var prompt = new XtraForm();
            prompt.Width = 500;
            prompt.Height = 150;
            prompt.TopMost = true;
            prompt.Text = caption;
            prompt.ControlBox = false;

            // The pattern is a verbatim string, so it matches a backslash followed by the letter r
            // in the text, not a carriage-return character; callers can pass escaped line breaks
            // from resource strings.
            var txt = text.Replace(@"\r", Environment.NewLine);
            var textLabel = new LabelControl() { Left = 50, Top = 20, Text = txt };
            var textBox = new TextEdit() { Left = 50, Top = 50, Width = 400 };
            var confirmation = new SimpleButton() { Text = Resources.OK, Left = 350, Width = 100, Top = 70 };
            // Only closes the form; the text is read from textBox after ShowDialog returns.
            confirmation.Click += (sender, e) => { prompt.Close(); };
            prompt.Controls.Add(confirmation);
            prompt.Controls.Add(textLabel);
            prompt.Controls.Add(textBox);
            prompt.ShowDialog();
            return textBox.Text;
        }

        /// <summary>
        /// Lets the user pick a name from items or type one, starting from defaultFileName. Returns
        /// the edited text together with OK or Cancel, depending on which button closed the form.
        /// </summary>
        public static Tuple<string, DialogResult> ShowDialog(List<string> items, string text, string caption, string defaultFileName)
        {
            var prompt = new XtraForm();
            prompt.TopMost = true;
            prompt.ControlBox = false;
            // Starts as OK, so the form reports OK unless the Cancel button's handler sets Cancel
            // before closing.
            var dialogResult = DialogResult.OK;
            var simpleButton1 = new SimpleButton();
            simpleButton1.Location = new System.Drawing.Point(12, 322);
            simpleButton1.Name = "simpleButton1";
            simpleButton1.Size = new System.Drawing.Size(75, 23);
            simpleButton1.TabIndex = 3;
            simpleButton1.Text = Resources.OK;
            simpleButton1.Click += (sender, e) =>
            {
                dialogResult = DialogResult.OK;
                prompt.Close();
            };
            var simpleButton2 = new SimpleButton();
            simpleButton2.Location = new System.Drawing.Point(100, 322);
            simpleButton2.Name = "simpleButton2";
            simpleButton2.Size = new System.Drawing.Size(75, 23);
            simpleButton2.TabIndex = 3;
            simpleButton2.Text = Resources.Cancel;
            simpleButton2.Click += (sender, e) =>
            {
                dialogResult = DialogResult.Cancel;
                prompt.Close();
            };
            var labelControl1 = new LabelControl();
            labelControl1.Location = new System.Drawing.Point(13, 276);
            labelControl1.Name = "statusControl";
            labelControl1.Size = new System.Drawing.Size(63, 13);
            labelControl1.TabIndex = 2;
            labelControl1.Text = "";
            var textEdit1 = new TextEdit();
            textEdit1.Location = new System.Drawing.Point(12, 246);
            textEdit1.Name = "textEdit1";
            textEdit1.Size = new System.Drawing.Size(587, 20);
            textEdit1.TabIndex = 1;
            textEdit1.EditValue = defaultFileName;
            var listBoxControl1 = new ListBoxControl();
            listBoxControl1.Location = new System.Drawing.Point(12, 13);
            listBoxControl1.Name = "listBoxControl1";
            listBoxControl1.Size = new System.Drawing.Size(587, 202);
            listBoxControl1.TabIndex = 0;
            // Binding the list to items shows each string as an entry; the selected value is that
            // string.
            listBoxControl1.DataSource = items;
            listBoxControl1.SelectedIndex = 0;
            // The handler is attached after the initial selection, so selecting index 0 does not
            // overwrite defaultFileName. Only a later selection change copies the chosen item into
            // the text box.
            listBoxControl1.SelectedIndexChanged += (sender, e) => { textEdit1.EditValue = listBoxControl1.SelectedValue; };
            var txt = text.Replace(@"\r", Environment.NewLine);
            var labelControl2 = new LabelControl();
            labelControl2.Location = new System.Drawing.Point(13, 226);
            labelControl2.Name = "labelControl1";
            labelControl2.Size = new System.Drawing.Size(63, 13);
            labelControl2.TabIndex = 2;
            labelControl2.Text = txt;
            prompt.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            prompt.AutoScaleMode = AutoScaleMode.Font;
            prompt.ClientSize = new System.Drawing.Size(611, 356);
            prompt.Controls.Add(simpleButton1);
            prompt.Controls.Add(simpleButton2);
            prompt.Controls.Add(labelControl2);
            prompt.Controls.Add(textEdit1);
            prompt.Controls.Add(listBoxControl1);
            prompt.Name = "XtraForm1";
            prompt.Text = caption;
            prompt.ShowDialog();
            // The text box text is returned even on Cancel, so callers must check the
            // DialogResult.
            return new Tuple<string, DialogResult>(textEdit1.Text, dialogResult);
        }

        /// <summary>
        /// Shows an information dialog with a "don't show again" style checkbox, unless property is
        /// already recorded as suppressed. A suppressed message returns true without showing
        /// anything. Otherwise, anything but OK returns false. OK returns true and, if the box was
        /// checked, records property so later calls skip the dialog.
        /// </summary>
        public static bool ShowMessageBoxCheck(string property, string message, string caption, bool showCancelButton)
        {
            // Yes is the starting value, so the skipped-dialog path falls through to return true.
            var result = DialogResult.Yes;

            try
            {
                if (!ContainsProperty(property))
                {
                    // The cancel-button flag goes both to the constructor and, below, to
                    // ShowCancelButton.
                    using (var dlg = new MessageBoxCheck(message.Replace(@"\r", Environment.NewLine), caption, MessageBoxIcon.Information, showCancelButton))
                    {
                        dlg.ShowCancelButton(showCancelButton);

                        dlg.ShowInTaskbar = false;
                        dlg.TopMost = true;
                        dlg.ShowDialog();
                        result = dlg.DialogResult;
                        if (result != DialogResult.OK)
                        {
                            dlg.Dispose();
                            return false;
                        }

                        // The check state is read only after an OK close, so a cancelled dialog
                        // never suppresses future showings.
                        if (dlg.GetCheckStatus())
                        {
                            KilledMessages.SaveMessage(property);
                        }

                        dlg.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while showing or saving counts as a yes, so the caller continues as
                // if the user confirmed; the error is logged.
                result = DialogResult.Yes;
                Manager.Util.MLogger.WriteError("Error on ShowMessageBox with checkBox!", ex, true);
            }

            // Yes comes from the skipped or failed paths, OK from a confirmed dialog; only these
            // two give true.
            if (result == DialogResult.Yes || result == DialogResult.OK)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Any exception while reading the suppressed list counts as "not suppressed", so the
        /// dialog is shown rather than skipped.
        /// </summary>
        private static bool ContainsProperty(string property)
        {
            try
            {
                return KilledMessages.Messages.Contains(property);
            }
            catch
            {
                return false;
            }
        }

        public static void ShowMessageBoxInfo(string infoText)
        {
            var text = infoText.Replace(@"\r", Environment.NewLine);

            // Passing false keeps the call from throwing when no splash form is open.
            SplashScreenManager.CloseForm(false);
            // The owner is a new topmost form that is never shown, so the box stays above other
            // windows without a visible parent.
            XtraMessageBox.Show(new Form { TopMost = true, ShowInTaskbar = false }, text, applicationName + " - " + Resources.InfoCaption,
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ShowMessageBoxError(string errorText)
        {
            var text = errorText.Replace(@"\r", Environment.NewLine);

            SplashScreenManager.CloseForm(false);
            XtraMessageBox.Show(new Form { TopMost = true, ShowInTaskbar = false }, text, applicationName + " - " + Resources.ErrorCaption,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// If owner is null, a temporary topmost owner is made.
        /// </summary>
        public static void ShowMessageBoxError(string errorText, Form owner)
        {
            var text = errorText.Replace(@"\r", Environment.NewLine);

            SplashScreenManager.CloseForm(false);
            XtraMessageBox.Show(owner ?? new Form { TopMost = true, ShowInTaskbar = false }, text, applicationName + " - " + Resources.ErrorCaption,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Returns true only when the user picks Yes; a null owner is replaced by a temporary
        /// topmost, taskbar-hidden form.
        /// </summary>
        public static bool ShowMessageBoxQuestion(string questionText, Form owner = null)
        {
            var text = questionText.Replace(@"\r", Environment.NewLine);

            SplashScreenManager.CloseForm(false);
            var parent = owner;
            if (owner == null)
            {
                parent = new Form();
                parent.TopMost = true;
                parent.ShowInTaskbar = false;
            }
            return XtraMessageBox.Show(parent, text, applicationName + " - " + Resources.InfoCaption,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        /// <summary>
        /// Yes/No box whose buttons carry custom labels and share one width. The caption is used as
        /// given, without the application-name prefix. Returns true only for the first (Yes)
        /// button.
        /// </summary>
        public static bool ShowMessageBoxQuestion(string questionText, string caption, string okText, string cancelText)
        {
            var text = questionText.Replace(@"\r", Environment.NewLine);

            SplashScreenManager.CloseForm(false);

            // No owner, no icon, and default button index 0 (Yes).
            var args = new DevExpress.XtraEditors.XtraMessageBoxArgs(
                null, text, caption, new[] { DialogResult.Yes, DialogResult.No }, null, 0);

            args.Showing += (sender, e) =>
            {
                // Removes the title-bar control box once the form appears, so only the two buttons
                // answer the question.
                e.Form.Shown += (o, s) =>
                {
                    var form = o as Form;

                    if (form == null)
                        return;

                    form.ControlBox = false;
                };

                var buttons = e.Buttons;

                buttons[DialogResult.Yes].Text = okText;
                buttons[DialogResult.No].Text = cancelText;

                var bts = new List<SimpleButton>() { buttons[DialogResult.Yes], buttons[DialogResult.No] };
                // Each button is first auto-sized to measure its new label, then both are fixed to
                // the wider width. For example, labels measuring 60 and 90 pixels give two
                // 90-pixel buttons.
                bts.ForEach(b => b.AutoSize = true);
                var maxWidth = bts.Max(bb => bb.Width);
                bts.ForEach(b => b.AutoSize = false);
                bts.ForEach(b => b.Width = maxWidth);
            };

            return XtraMessageBox.Show(args) == DialogResult.Yes;
        }

        public static bool ShowMessageBoxOKCancel(string questionText)
        {
            var text = questionText.Replace(@"\r", Environment.NewLine);

            SplashScreenManager.CloseForm(false);
            return XtraMessageBox.Show(new Form { TopMost = true, ShowInTaskbar = false }, text, applicationName + " - " + Resources.InfoCaption,
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
        }

        /// <summary>
        /// The caption follows the application name and a dash, in place of the information
        /// resource caption.
        /// </summary>
        public static bool ShowMessageBoxOKCancel(string questionText, string caption)
        {
            var text = questionText.Replace(@"\r", Environment.NewLine);

            SplashScreenManager.CloseForm(false);
            return XtraMessageBox.Show(new Form { TopMost = true, ShowInTaskbar = false }, text, applicationName + " - " + caption,
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
        }

        /// <summary>
        /// Returns the raw result (Yes, No or Cancel) rather than a bool.
        /// </summary>
        public static DialogResult ShowMessageBoxQuestionYesNoCancel(string questionText, Form owner = null)
        {
            var text = questionText.Replace(@"\r", Environment.NewLine);

            SplashScreenManager.CloseForm(false);
            var parent = owner;
            if (owner == null)
            {
                parent = new Form();
                parent.TopMost = true;
                parent.ShowInTaskbar = false;
            }
            return XtraMessageBox.Show(parent, text, applicationName + " - " + Resources.InfoCaption,
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }

        /// <summary>
        /// If owner is null, a temporary topmost owner is made. Returns Yes or No.
        /// </summary>
        public static DialogResult ShowMessageBoxQuestionYesNo(string questionText, Form owner = null)
        {
            var text = questionText.Replace(@"\r", Environment.NewLine);

            SplashScreenManager.CloseForm(false);
            return XtraMessageBox.Show(owner ?? new Form { TopMost = true, ShowInTaskbar = false }, text, applicationName + " - " + Resources.QuestionCaption,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        public static void ShowMessageBoxWarning(string warningText)
        {
            var text = warningText.Replace(@"\r", Environment.NewLine);

            SplashScreenManager.CloseForm(false);
            XtraMessageBox.Show(new Form { TopMost = true, ShowInTaskbar = false }, text, applicationName + " - " + Resources.WarningCaption,
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Each entry becomes its own line; an empty list shows an empty warning box.
        /// </summary>
        public static void ShowMessageBoxWarning(List<string> warningText)
        {
            var sb = new StringBuilder();

            foreach (var woText in warningText)
            {
                sb.AppendLine(woText);
            }

            ShowMessageBoxWarning(sb.ToString());
        }

        /// <summary>
        /// Shows a modeless notice for timeout milliseconds and then closes it, blocking the
        /// calling thread for that whole time.
        /// </summary>
        public static void AutoCloseMessageBox(string message, int timeout)
        {
            var text = message.Replace(@"\r", Environment.NewLine);

            SplashScreenManager.CloseForm(false);

            var autoCloseDlg = new XtraForm();

            autoCloseDlg.ControlBox = false;
            autoCloseDlg.Width = 100;
            autoCloseDlg.Height = 60;
            autoCloseDlg.TopMost = true;
            autoCloseDlg.StartPosition = FormStartPosition.CenterScreen;

            var textLabel = new LabelControl() { Left = 40, Top = 20, Text = text };
            var size = textLabel.CalcBestSize();
            textLabel.Size = size;

            // Widens the form so the label keeps a 40-pixel right margin. For example, a 200-pixel
            // label ends at 240, past 100-40=60, so the width becomes 240+40=280.
            if (textLabel.Left + textLabel.Width > autoCloseDlg.Width - 40)
            {
                autoCloseDlg.Width = textLabel.Left + textLabel.Width + 40;
            }

            autoCloseDlg.Controls.Add(textLabel);
            // Grows the 60-pixel base height by the label height.
            autoCloseDlg.Height = autoCloseDlg.Height + textLabel.Height;

            autoCloseDlg.Show();
            // Refresh paints the form at once, because the thread sleeps next and cannot process
            // paint messages.
            autoCloseDlg.Refresh();

            // The form stays visible but unresponsive during the sleep; it is closed and disposed
            // on the same thread afterwards.
            System.Threading.Thread.Sleep(timeout);
            autoCloseDlg.Close();
            autoCloseDlg.Dispose();
        }

        /// <summary>
        /// Returns at once. The form is shown on the calling thread, the action runs on a
        /// thread-pool thread, and the form is then closed back on the calling thread.
        /// </summary>
        public static void AutoCloseMessageBox(string message, Action action)
        {
            var text = message.Replace(@"\r", Environment.NewLine);

            var prompt = new XtraForm();

            prompt.ControlBox = false;
            prompt.Width = 100;
            prompt.Height = 60;
            prompt.TopMost = true;
            prompt.StartPosition = FormStartPosition.CenterScreen;

            var textLabel = new LabelControl() { Left = 40, Top = 20, Text = text };
            var size = textLabel.CalcBestSize();
            textLabel.Size = size;

            if (textLabel.Left + textLabel.Width > prompt.Width - 40)
            {
                prompt.Width = textLabel.Left + textLabel.Width + 40;
            }

            prompt.Controls.Add(textLabel);
            prompt.Height = prompt.Height + textLabel.Height;

            prompt.Show();
            prompt.Refresh();

            // The action runs off the calling thread, so the form is not blocked while it works.
            // Exceptions are caught and logged, so the close step in finally still runs.
            ThreadPool.QueueUserWorkItem(b =>
            {
                try
                {
                    action.Invoke();
                }
                catch (Exception ex)
                {
                    Manager.Util.MLogger.WriteError("Error on AutoCloseMessageBox action!", ex, true);
                }
                finally
                {
                    // The form was created on the calling thread, so closing and disposing are
                    // marshalled back to it through BeginInvoke.
                    prompt.BeginInvoke(new Action(() =>
                    {
                        prompt.Close();
                        prompt.Dispose();
                    }));
                }
            });
        }

        /// <summary>
        /// Shows a notice, starts action on a thread-pool thread, and closes the notice on the
        /// calling thread after at least minShowingTime milliseconds.
        /// </summary>
        public static void AutoCloseMessageBox(string message, int minShowingTime, Action action)
        {
            AutoResetEvent autoReset = new AutoResetEvent(false);

            var prompt = new XtraForm();

            prompt.ControlBox = false;
            prompt.Width = 100;
            prompt.Height = 60;
            prompt.TopMost = true;
            prompt.StartPosition = FormStartPosition.CenterScreen;

            var text = message.Replace(@"\r", Environment.NewLine);

            var textLabel = new LabelControl() { Left = 40, Top = 20, Text = text };
            var size = textLabel.CalcBestSize();
            textLabel.Size = size;

            if (textLabel.Left + textLabel.Width > prompt.Width - 40)
            {
                prompt.Width = textLabel.Left + textLabel.Width + 40;
            }

            prompt.Controls.Add(textLabel);
            prompt.Height = prompt.Height + textLabel.Height;

            prompt.Refresh();

            ThreadPool.QueueUserWorkItem(b =>
            {
                // The event is set as the work item starts, before the action runs, so the WaitOne
                // below returns once the worker has begun.
                autoReset.Set();
                action.Invoke();
            });

            prompt.Show();
            prompt.Refresh();

            // Blocks the calling thread for the minimum display time; the form was refreshed just
            // before, so it stays painted.
            System.Threading.Thread.Sleep(minShowingTime);
            autoReset.WaitOne();

            prompt.Close();
        }

        /// <summary>
        /// Two buttons are displayed in the dialog window
        /// </summary>
        /// <param name="dialogText">Dialog text</param>
        /// <param name="firstButtonText">First button text</param>
        /// <param name="secondButtonText">Second button text</param>
        /// <returns>
        /// Button.First - if the first button is pressed
        /// Button.Second - if the second button is pressed
        /// Button.Cancel - if dialog closed
        /// </returns>
        public static Button ShowDoubleDialog(string dialogText, string firstButtonText, string secondButtonText)
        {
            using (DoubleButtonDialog dlg = new DoubleButtonDialog(dialogText.Replace(@"\r", Environment.NewLine), firstButtonText, secondButtonText))
            {
                dlg.ShowDialog();
                // ButtonPressed is read before the using block disposes the dialog.
                return dlg.ButtonPressed;
            }
        }

        /// <summary>
        /// Cancel is the first member, so it is also the default value of a Button.
        /// </summary>
        public enum Button
        {
            Cancel,
            First,
            Second
        }

        public static void ShowMessageBox(Ion.Tools.Status.IonOperationStatusList statusList)
        {
            var errorsHelper = new Common.ErrorHandlerHelper(statusList);

            // Only Error and Warning general statuses show a box; any other status shows nothing.
            switch (statusList.GeneralStatus)
            {
                case Ion.Tools.Status.OperationResult.Error:
                    ShowMessageBoxError(errorsHelper.ErrorBuilder.ToString());
                    break;
                case Ion.Tools.Status.OperationResult.Warning:
                    ShowMessageBoxWarning(errorsHelper.ErrorBuilder.ToString());
                    break;
            }
        }

        /// <summary>
        /// A failed result shows its reasons as an error, a result with warnings as a warning.
        /// </summary>
        public static void ShowMessageBox(Ion.Tools.Results.ResultBase result)
        {
            // A result that has neither failed nor has any warning shows nothing; the predicate
            // passed to HasWarning accepts every warning.
            var errorsHelper = new Common.ErrorHandlerHelper(result.Reasons);

            if (result.IsFailed)
            {
                ShowMessageBoxError(errorsHelper.ErrorBuilder.ToString());
            }
            else if (result.HasWarning(w => true))
            {
                ShowMessageBoxWarning(errorsHelper.ErrorBuilder.ToString());
            }
        }

        public static void ShowMessageBox(Ion.Tools.Status.IonOperationStatusList statusList, string messageText)
        {
            // An empty message falls back to the plain status overload.
            if (string.IsNullOrEmpty(messageText))
            {
                ShowMessageBox(statusList);
                return;
            }

            // With no statuses at all, the message alone is shown as an error.
            if (!statusList.Any())
            {
                ShowMessageBoxError(messageText);
                return;
            }

            var errorsHelper = new Common.ErrorHandlerHelper(statusList);

            switch (statusList.GeneralStatus)
            {
                case Ion.Tools.Status.OperationResult.Error:
                    // The message is added as a new line after the status text; other general
                    // statuses show nothing.
                    ShowMessageBoxError(errorsHelper.ErrorBuilder.AppendLine(messageText).ToString());
                    break;
                case Ion.Tools.Status.OperationResult.Warning:
                    ShowMessageBoxWarning(errorsHelper.ErrorBuilder.AppendLine(messageText).ToString());
                    break;
            }
        }

        public static void ShowMessageBoxWithButtonLink(string dialogCaption, string dialogText, string buttonText, Action method)
        {
            // The caller's action is wired to a button inside the control, and the form takes the
            // Skip resource as its other text. The form is disposed when the using block ends.
            using (PromptControlForm form = new PromptControlForm(new TextWithDelegateBtnControl(dialogText, buttonText, method), dialogCaption, Resources.Skip))
            {
                form.TopMost = true;
                form.BringToFront();
                form.StartPosition = FormStartPosition.CenterScreen;
                form.ShowDialog();
            }
        }
    }
}
