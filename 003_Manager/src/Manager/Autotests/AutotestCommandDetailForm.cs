/*
 * Builds a modal dialog for editing the parameters of one autotest command. The constructor walks
 * the command's details and creates a typed editor for each parameter that has a definition. It
 * adds that editor to the layout group and stores the parameter in the item's Tag. Later
 * visibility, disabling and commit steps all find items again through that Tag and the parameter
 * Id. Change handlers on the state, pause-type and checkbox editors show, hide or resize items and
 * refit the form. CommitValues copies editor values back into the parameters and, for image
 * parameters, writes or removes entries in the template's zip archive.
 */
using Common;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using InterLayer.DBParameters.DataSets.StructureObjects;
using Manager.Database.Autotests;
using Manager.Util;
using Manager.WindowsComponents;
using ResourceDealer;
using ResourceDealer.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Manager.Autotests
{
    /// <summary>
    /// The form never calls CommitValues itself, so edits reach the parameters only when the owner
    /// calls it after showing the dialog.
    /// </summary>
    public class AutotestCommandDetailForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Source of the parameters through GetDetails(); comboState_EditValueChanging reads it
        /// again to find the parameters that depend on a state value.
        /// </summary>
        private IATCommand command;
        /// <summary>
        /// Owning template: it supplies the database region for the structure lookup, and the zip
        /// archive and image path used when image parameters are committed.
        /// </summary>
        AutotestTemplate ATTemplate;
        /// <summary>
        /// Image the Search parameter pointed to when the form opened. CommitValues uses it to
        /// remove that archive entry once the field has been cleared.
        /// </summary>
        private FileInfo commandImage;
        /// <summary>
        /// File picked in the open dialog during this session. It stays null until a file is chosen
        /// and is reset by the Plus button; only this file is written to the archive on commit.
        /// </summary>
        private FileInfo currentImage;
        /// <summary>
        /// Drives which items enableControls shows. It is overwritten by a parsable stored
        /// PauseTypeDropDown value and by later selections in that lookup.
        /// </summary>
        PauseType pauseType = PauseType.ShowTextAndOrWarning;
        private readonly Font _pauseTextFont = new Font("Arial Black", 12f, FontStyle.Regular);
        /// <summary>
        /// Equal minimum and maximum sizes pin the ScreenText memo to this size.
        /// </summary>
        private readonly Size _pauseTextSize = new Size(400, 230);
        /// <summary>
        /// Same height as _pauseTextSize but 74 pixels narrower; check_EditValueChanging applies it
        /// when a checkbox turns on.
        /// </summary>
        private readonly Size _pauseTextSizeSmall = new Size(326, 230);
        /// <summary>
        /// Only Height is read: it is added to the layout's height whenever the form's height is
        /// recomputed.
        /// </summary>
        private readonly Size _startSize = new Size(488, 79);
        /// <summary>
        /// When this is Edit, disableControl turns off every BaseEdit editor after it is created.
        /// </summary>
        Manager.Helpers.FunctionControlEditMode mode;
        /// <summary>
        /// Builds only the designer controls, with no command or parameter items.
        /// </summary>
        private AutotestCommandDetailForm()
        {
            InitializeComponent();
        }

        public AutotestCommandDetailForm(AutotestTemplate ATtemplate, IATCommand command, Helpers.FunctionControlEditMode mode = Helpers.FunctionControlEditMode.Add)
        {
            InitializeComponent();
            this.command = command;
            this.ATTemplate = ATtemplate;
            this.mode = mode;
            // Each detail gets a layout item only if it is a CommandParameter with a
            // ParameterDefinition. Items are then added in the order GetDetails returns them.
            foreach (var p in command.GetDetails())
            {
                if ((p as CommandParameter)?.ParameterDefinition != null)
                {
                    CommandParameter parameter = p as CommandParameter;
                    Control control = createParameterControl(parameter);
                    LayoutControlItem item = layoutControlGroup1.AddItem();
                    item.TextAlignMode = TextAlignModeItem.CustomSize;
                    item.Name = parameter.ParameterDefinition.Caption;
                    // The caption's text area is as wide as the measured caption and as tall as
                    // the editor. For example, an 80-pixel caption beside a 230-pixel-high memo
                    // gets an 80×230 area.
                    Size textSize = TextRenderer.MeasureText(item.Name, item.AppearanceItemCaption.Font);
                    item.TextSize = new Size(textSize.Width, control.Size.Height);
                    item.Control = control;
                    // This is only a starting width: minimum sizes set in createParameterControl
                    // and the BestFit at the end of the constructor can change it.
                    item.Control.Width = 70;
                    item.TextVisible = true;
                    // The parameter lives in Tag. enableControls, showControl, disableControl,
                    // check_EditValueChanging and CommitValues all read it back from here and cast
                    // it to CommandParameter.
                    item.Tag = p;
                    item.BestFitWeight = 1;
                    item.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                    item.Height = control.Height;
                }

                // A parameter with a HiddenDependsOn value is hidden while the parameter whose Id
                // equals the pair's Key holds that value, compared as strings. For example, with
                // Key 4 and Value "X", it is hidden when parameter 4 reads X and shown otherwise.
                if ((p as CommandParameter)?.HiddenDependsOn.Value != null)
                {
                    // The controlling parameter is searched among all details by Id, not only
                    // among those that already have layout items.
                    object dependantParameter = command.GetDetails().FirstOrDefault(x => (x is CommandParameter) && ((x as CommandParameter).Id == (p as CommandParameter).HiddenDependsOn.Key));
                    if (dependantParameter != null)
                    {
                        // When nothing is stored yet, DefaultValue decides the initial visibility.
                        object value = (dependantParameter as CommandParameter).Value ?? (dependantParameter as CommandParameter).DefaultValue;
                        bool show = !(p as CommandParameter).HiddenDependsOn.Value.Equals(value.ToString());
                        // This parameter's own item was added just above, so showControl can find
                        // it by Id.
                        showControl(show, (p as CommandParameter).Id);
                    }
                }
                //disable control when mode is edit
                disableControl(mode, (p as CommandParameter).Id);
            }
            // Runs after the dependency checks. For items with Id 1, 2 or 3, the pause type
            // therefore decides the final visibility.
            enableControls(pauseType);
            // Width is the items' width plus 20, and height adds _startSize.Height to the items'
            // height. For example, items of 468×300 give a 488×379 form.
            Size = new Size(layoutControl1.Items.ItemsBounds.Width + 20, _startSize.Height + layoutControl1.Items.ItemsBounds.Height);
            Invalidate();
            layoutControl1.BestFit();
        }

        /// <summary>
        /// Maps the definition's type to a configured editor seeded from the parameter's stored
        /// string Value. Any type not handled here throws. CommitValues later reads the editor
        /// back, choosing the conversion by the parameter's TypeId.
        /// </summary>
        private Control createParameterControl(CommandParameter parameter)
        {
            CommandParameterType type = parameter.ParameterDefinition.TypeId;
            switch (type)
            {
                case CommandParameterType.StoredValueInSeconds:
                    // The regex mask accepts digits with an optional decimal point, then
                    // whitespace and "s", such as "2.5 s". An empty value shows the Infinite
                    // prompt instead of a number.
                    TextEdit timeEdit = new TextEdit
                    {
                        Properties =
                        {
                            Mask =
                            {
                               EditMask = @"[0-9]*[\.]?[0-9]*\ss",
                               MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx,
                               AutoComplete = DevExpress.XtraEditors.Mask.AutoCompleteType.Optimistic,
                               ShowPlaceHolders = false,
                               UseMaskAsDisplayFormat = true
                            },
                            AllowNullInput = DevExpress.Utils.DefaultBoolean.True,
                            NullValuePromptShowForEmptyValue = true,
                            NullValuePrompt = Resources.Infinite
                        },
                        EditValue = parameter.Value
                    };
                    return timeEdit;

                case CommandParameterType.ScreenText:
                    // Limited to 240 characters. Its size is later forced to _pauseTextSize, so
                    // the 190×170 size set here is overridden.
                    var memoEdit = new DevExpress.XtraEditors.MemoEdit();
                    memoEdit.Properties.MaxLength = 240;
                    memoEdit.Size = new Size(190, 170);
                    if (parameter.Value != null)
                    {
                        // Stored text passes through AddCarriageReturnNearLF for display;
                        // CommitValues reverses it with RemoveCarriageReturn.
                        memoEdit.EditValue = MXElement.AddCarriageReturnNearLF(parameter.Value);
                    }
                    memoEdit.Font = _pauseTextFont;
                    memoEdit.MinimumSize = _pauseTextSize;
                    memoEdit.MaximumSize = _pauseTextSize;
                    return memoEdit;

                case CommandParameterType.CheckBox:
                    CheckEdit checkEdit = new CheckEdit();
                    checkEdit.Text = string.Empty;
                    bool checkValue = false;
                    // Every checkbox gets the handler that resizes the item with Id 1, whichever
                    // parameter the checkbox belongs to.
                    checkEdit.EditValueChanging += check_EditValueChanging;
                    // Only text that Boolean.TryParse accepts, such as "True", sets the box. Any
                    // other text, including null, leaves the editor's initial value.
                    if (Boolean.TryParse(parameter.Value, out checkValue))
                    {
                        checkEdit.EditValue = checkValue;
                    }
                    return checkEdit;

                case CommandParameterType.MultiSelectCheckBox:
                    // Items are the definition's raw Values. The stored Value is a ';'-separated
                    // list of item strings, so "A;C" checks the first and third of A, B, C.
                    CheckedListBoxControl listState = new CheckedListBoxControl();
                    listState.DataSource = (List<object>)parameter.ParameterDefinition.Values;
                    listState.CheckOnClick = true;
                    string[] valuesState = null;
                    if (!string.IsNullOrEmpty(parameter.Value))
                    {
                        try
                        {
                            valuesState = parameter.Value.Split(';');
                            List<Tuple<object, int>> listStateItems = new List<Tuple<object, int>>();
                            // Pairs each item with its index so that each stored entry can be
                            // turned into the index SetItemChecked needs.
                            for (int i = 0; i < ((List<object>)parameter.ParameterDefinition.Values).Count; i++)
                            {
                                listStateItems.Add(new Tuple<object, int>(listState.GetItem(i), i));
                            }
                            foreach (string value in valuesState)
                            {
                                // First throws when an entry matches no item. The catch logs the
                                // error, and entries after it are skipped while earlier ones stay
                                // checked.
                                listState.SetItemChecked(listStateItems.First(x => x.Item1.Equals(value)).Item2, true);
                            }
                        }
                        catch (Exception e)
                        {
                            MLogger.WriteError("Error on setting checbox in autotest command", e, true);
                        }
                    }
                    // The minimum size is set to the list's computed best size, so the layout
                    // cannot shrink it below that.
                    listState.MinimumSize = listState.CalcBestSize();
                    return listState;

                case CommandParameterType.OperationAfterTestMode:
                    // The lookup over OperationAfterTestMode shows HumanReadable and binds Value.
                    // A stored enum name selects that member; otherwise DefaultValue is used.
                    LookUpEdit alStateEdit = new LookUpEdit();
                    alStateEdit.Properties.DataSource = ResourceDealerClass.GetHumanReadablePreparedDatasource(typeof(OperationAfterTestMode));
                    alStateEdit.Properties.DisplayMember = "HumanReadable";
                    alStateEdit.Properties.ValueMember = "Value";
                    alStateEdit.Properties.ShowHeader = false;
                    alStateEdit.Properties.NullText = "";
                    alStateEdit.Properties.OwnerEdit.Width = 50;
                    alStateEdit.Properties.Columns.Add(new LookUpColumnInfo("HumanReadable", 0));
                    OperationAfterTestMode alParam;
                    if (Enum.TryParse(parameter.Value, out alParam))
                        alStateEdit.EditValue = alParam;
                    else
                        alStateEdit.EditValue = parameter.DefaultValue;
                    return alStateEdit;

                case CommandParameterType.State:
                    // Same pattern for AutotestParameterStateMode, but this lookup's changing
                    // handler also re-evaluates which dependent parameters are hidden.
                    LookUpEdit autotestStateParamEdit = new LookUpEdit();
                    autotestStateParamEdit.Properties.DataSource = ResourceDealerClass.GetHumanReadablePreparedDatasource(typeof(AutotestParameterStateMode));
                    autotestStateParamEdit.Properties.DisplayMember = "HumanReadable";
                    autotestStateParamEdit.Properties.ValueMember = "Value";
                    autotestStateParamEdit.Properties.ShowHeader = false;
                    autotestStateParamEdit.Properties.NullText = "";
                    // The lambda captures this parameter so the handler knows which Id the
                    // dependents refer to.
                    autotestStateParamEdit.EditValueChanging += (sender, e) => comboState_EditValueChanging(sender, e, parameter);
                    autotestStateParamEdit.Properties.Columns.Add(new LookUpColumnInfo("HumanReadable", 0));
                    AutotestParameterStateMode asParam;
                    if (Enum.TryParse(parameter.Value, out asParam))
                        autotestStateParamEdit.EditValue = asParam;
                    else
                        autotestStateParamEdit.EditValue = parameter.DefaultValue;
                    return autotestStateParamEdit;


                case CommandParameterType.Search:
                    // A read-only box that shows only the image file name. The ellipsis button
                    // opens a file picker, and the Plus button added on the right clears the
                    // field.
                    var btnEdit = new DevExpress.XtraEditors.ButtonEdit();
                    btnEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                    btnEdit.Properties.Buttons[0].Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis;
                    btnEdit.Properties.Buttons[0].Click += (sender, e) => AutotestCommandDetailForm_Click(sender, btnEdit);

                    btnEdit.Properties.Buttons.Add(new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus));
                    btnEdit.Properties.Buttons[1].IsLeft = false;
                    btnEdit.Properties.Buttons[1].Click += (sender, e) => AutotestCommandDetailForm_Click1(sender, btnEdit);
                    // The stored value is the archive path written by CommitValues. It becomes
                    // commandImage so that a later clear can remove the entry, and only its name
                    // part is shown.
                    if (!string.IsNullOrEmpty(parameter.Value))
                    {
                        commandImage = new FileInfo(parameter.Value);
                        btnEdit.EditValue = commandImage.Name;
                    }
                    return btnEdit;

                case CommandParameterType.PauseTypeDropDown:
                    LookUpEdit pauseEdit = new LookUpEdit();
                    // The Int variant of the data source makes EditValue an int, which
                    // comboPauseType_EditValueChanged casts straight to PauseType.
                    pauseEdit.Properties.DataSource = ResourceDealerClass.GetHumanReadablePreparedDatasourceInt(typeof(PauseType));
                    pauseEdit.Properties.DisplayMember = "HumanReadable";
                    pauseEdit.Properties.ValueMember = "Value";
                    pauseEdit.Properties.ShowHeader = false;
                    pauseEdit.Properties.NullText = "";
                    pauseEdit.EditValueChanged += comboPauseType_EditValueChanged;
                    pauseEdit.Properties.Columns.Add(new LookUpColumnInfo("HumanReadable", 0));
                    int pauseTypeValue;
                    // A parsable stored number both selects the entry and sets pauseType, which
                    // the constructor later applies through enableControls. Otherwise the lookup
                    // shows the field's current value.
                    if (parameter.Value != null && Int32.TryParse(parameter.Value.ToString(), out pauseTypeValue))
                    {
                        pauseEdit.EditValue = pauseTypeValue;
                        pauseType = (PauseType)pauseTypeValue;
                    }
                    else
                        pauseEdit.EditValue = (int)pauseType;
                    return pauseEdit;

                case CommandParameterType.Loop:
                    // IsFloatValue false and the "d" numeric mask restrict the spin editor to
                    // whole numbers.
                    SpinEdit nmb = new SpinEdit()
                    {
                        EditValue = parameter.Value
                    };
                    nmb.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                    nmb.Properties.IsFloatValue = false;
                    nmb.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                    nmb.Properties.Mask.EditMask = @"d";
                    return nmb;

                case CommandParameterType.RepeatSetting:
                    // Same lookup pattern for RepeatSetting. The default branch of CommitValues
                    // stores EditValue.ToString(), which for an enum member is its name.
                    LookUpEdit repeatationEdit = new LookUpEdit();
                    repeatationEdit.Properties.DataSource = ResourceDealerClass.GetHumanReadablePreparedDatasource(typeof(RepeatSetting));
                    repeatationEdit.Properties.DisplayMember = "HumanReadable";
                    repeatationEdit.Properties.ValueMember = "Value";
                    repeatationEdit.Properties.ShowHeader = false;
                    repeatationEdit.Properties.NullText = "";
                    repeatationEdit.Properties.Columns.Add(new LookUpColumnInfo("HumanReadable", 0));
                    RepeatSetting repeatParam;
                    if (Enum.TryParse(parameter.Value, out repeatParam))
                        repeatationEdit.EditValue = repeatParam;
                    else
                        repeatationEdit.EditValue = parameter.DefaultValue;
                    return repeatationEdit;

                case CommandParameterType.MultiSelectCheckBoxWithTranslation:
                    // Works like MultiSelectCheckBox, but the items are HumanReadableItem objects,
                    // shown by HumanReadable and keyed by Value.
                    CheckedListBoxControl listStateHumanReadable = new CheckedListBoxControl();
                    listStateHumanReadable.DataSource = (List<object>)parameter.ParameterDefinition.Values;
                    listStateHumanReadable.DisplayMember = "HumanReadable";
                    listStateHumanReadable.ValueMember = "Value";
                    listStateHumanReadable.CheckOnClick = true;
                    string[] valuesStateHumanReadable = null;
                    if (!string.IsNullOrEmpty(parameter.Value))
                    {
                        try
                        {
                            valuesStateHumanReadable = parameter.Value.Split(';');
                            List<Tuple<object, int>> listStateItems = new List<Tuple<object, int>>();
                            for (int i = 0; i < ((List<object>)parameter.ParameterDefinition.Values).Count; i++)
                            {
                                listStateItems.Add(new Tuple<object, int>(listStateHumanReadable.GetItem(i), i));
                            }
                            foreach (string value in valuesStateHumanReadable)
                            {
                                // Items here are HumanReadableItem objects. They are matched on
                                // the string form of Value, not on the displayed text.
                                listStateHumanReadable.SetItemChecked(listStateItems.First(x => (x.Item1 as HumanReadableItem).Value.ToString().Equals(value)).Item2, true);
                            }
                        }
                        catch (Exception e)
                        {
                            MLogger.WriteError("Error on setting checbox in autotest command", e, true);
                        }
                    }
                    listStateHumanReadable.MinimumSize = listStateHumanReadable.CalcBestSize();
                    return listStateHumanReadable;

                case CommandParameterType.String:
                    // Plain text; the default branch of CommitValues stores it unchanged.
                    TextEdit messageEdit = new TextEdit();
                    messageEdit.EditValue = parameter.Value;
                    return messageEdit;

                case CommandParameterType.CommunicationSettings:
                    // Same enum lookup pattern for CommSettings: a stored name is parsed,
                    // otherwise DefaultValue is used.
                    LookUpEdit settingsEdit = new LookUpEdit();
                    settingsEdit.Properties.DataSource = ResourceDealerClass.GetHumanReadablePreparedDatasource(typeof(CommSettings));
                    settingsEdit.Properties.DisplayMember = "HumanReadable";
                    settingsEdit.Properties.ValueMember = "Value";
                    settingsEdit.Properties.ShowHeader = false;
                    settingsEdit.Properties.NullText = "";
                    settingsEdit.Properties.Columns.Add(new LookUpColumnInfo("HumanReadable", 0));
                    CommSettings cs;
                    if (Enum.TryParse(parameter.Value, out cs))
                        settingsEdit.EditValue = cs;
                    else
                        settingsEdit.EditValue = parameter.DefaultValue;
                    return settingsEdit;

                case CommandParameterType.StructureObjectType:
                    // Offers only the parameter's allowed ids that match a structure object with
                    // at least one parent in the template's database region, captioned by that
                    // object.
                    LookUpEdit structureEdit = new LookUpEdit();
                    Dictionary<int, string> dict = new Dictionary<int, string>();
                    // The Where query is lazy, so the loop below re-runs the filter for each
                    // candidate id.
                    IEnumerable<StructureObject> availableStructures = InterLayer.InterLayer.IntLayer.StructureObjects.Where(x => x.Parents.GetByRegion(ATTemplate.Header.DatabaseRegion, !Manager.AppUtility.Constants.Nadstandard).Count > 0);
                    // Candidate ids come from parameter.Values rather than from the definition.
                    // Each is unboxed as int, and an id listed twice would make dict.Add throw.
                    foreach (var item in (List<object>)parameter.Values)
                    {
                        var so = availableStructures.FirstOrDefault(y => y.Id == (int)item);
                        if (so != null)
                            dict.Add((int)item, so.Caption);
                    }
                    // The dictionary binds as key/value pairs: the editor shows Value (the
                    // caption) and stores Key (the id).
                    structureEdit.Properties.DataSource = dict;
                    structureEdit.Properties.DisplayMember = "Value";
                    structureEdit.Properties.ValueMember = "Key";
                    structureEdit.Properties.ShowHeader = false;
                    structureEdit.Properties.NullText = "";
                    structureEdit.Properties.Columns.Add(new LookUpColumnInfo("Value", 0));
                    int currentStructureObject;
                    // A stored numeric id is selected as is. Otherwise the first listed id is
                    // selected, or null when no id qualifies.
                    if (Int32.TryParse(parameter.Value, out currentStructureObject))
                        structureEdit.EditValue = currentStructureObject;
                    else if (dict.Count > 0)
                    {
                        structureEdit.EditValue = dict.First().Key;
                    }
                    else
                    {
                        structureEdit.EditValue = null;
                    }

                    return structureEdit;

                case CommandParameterType.OtfInteger:
                    // A missing or unparsable value falls back to 6.
                    int CheckBoxContent = 0;
                    if (!Int32.TryParse(parameter.Value, out CheckBoxContent))
                    {
                        CheckBoxContent = 6;
                    }
                    // The control receives the number, two captions and the OnTheFly flag.
                    // CommitValues reads back both GetValue and GetOnTheFlyValue.
                    return new CCheckboxInteger(CheckBoxContent, Resources.Editable, Descriptions.EditableOnInstrument, parameter.OnTheFly);
                case CommandParameterType.OtfString:
                    return new CCheckboxString(parameter.Value, Resources.Editable, Descriptions.EditableOnInstrument, parameter.OnTheFly);

                default:
                    // Any other type aborts building the whole form.
                    throw new Exception("Not supported command parametere type");
            }
        }

        /// <summary>
        /// Runs before the new state is accepted and uses e.NewValue to show or hide every
        /// parameter whose HiddenDependsOn Key is this parameter's Id. It then resizes the form.
        /// Layout is suspended while the items change.
        /// </summary>
        private void comboState_EditValueChanging(object sender, ChangingEventArgs e, CommandParameter commandParameter)
        {
            var newvalue = e.NewValue;
            layoutControl1.SuspendLayout();
            foreach (var p in command.GetDetails())
            {
                // Only parameters with a definition have layout items, so the others are skipped.
                if (p is CommandParameter && (p as CommandParameter).ParameterDefinition != null)
                {
                    if ((p as CommandParameter).HiddenDependsOn.Key == commandParameter.Id)
                    {
                        // The enum's ToString is its member name, the same form CommitValues
                        // stores through Enum.GetName. For example, a dependent with Value "X"
                        // hides when X is chosen.
                        bool show = !(p as CommandParameter).HiddenDependsOn.Value.Equals(e.NewValue.ToString());
                        showControl(show, (p as CommandParameter).Id);
                    }
                }
            }

            // Width is the group's width plus 20, and height adds _startSize.Height to the root's
            // minimum height.
            Size s = layoutControl1.Root.MinSize;
            Size = new Size(layoutControlGroup1.Width + 20, _startSize.Height + s.Height);
            layoutControl1.ResumeLayout();
        }

        /// <summary>
        /// Resizes the memo in the item with Id 1. It gets the full _pauseTextSize when the box
        /// turns off and the 326-wide size when it turns on. The form is then widened to the items'
        /// width plus 40, but only when the client area is too narrow; it is never shrunk here.
        /// </summary>
        private void check_EditValueChanging(object sender, ChangingEventArgs e)
        {
            // Id 1 is the same item that enableControls ties to ShowTextAndOrWarning.
            var layoutItem = layoutControlGroup1.Items.FirstOrDefault(x => (x.Tag as CommandParameter).Id == 1) as LayoutControlItem;
            if (layoutItem != null)
            {
                // NewValue is compared with a boxed false, so any other value, including null,
                // selects the smaller size.
                if (e.NewValue.Equals(false))
                {
                    layoutItem.Control.MinimumSize = _pauseTextSize;
                    layoutItem.Control.MaximumSize = _pauseTextSize;
                }
                else
                {
                    layoutItem.Control.MinimumSize = _pauseTextSizeSmall;
                    layoutItem.Control.MaximumSize = _pauseTextSizeSmall;
                }
            }
            layoutControl1.BestFit();
            if (ClientSize.Width < layoutControlGroup1.Items.ItemsBounds.Width)
            {
                Width = layoutControlGroup1.Items.ItemsBounds.Width + 40;
            }
        }

        /// <summary>
        /// Rejects memo text that has more than 12 lines, or any line longer than 20 characters,
        /// checking the line count first. It sets ErrorText and cancels validation, which keeps
        /// focus in the editor. For example, 13 short lines report MaxRows with "12".
        /// </summary>
        private void edit_Validating(object sender, CancelEventArgs e)
        {
            var edit = sender as DevExpress.XtraEditors.MemoEdit;
            if (edit.Lines.Count() > 12)
            {
                edit.ErrorText = string.Format(Messages.MaxRows, "12");
                e.Cancel = true;
                return;
            }
            foreach (var line in edit.Lines)
            {
                if (line.Length > 20)
                {
                    edit.ErrorText = string.Format(Messages.MaxLength, "20");
                    e.Cancel = true;
                    return;
                }
            }
            return;
        }

        /// <summary>
        /// Applies the same 12-line and 20-character limits as edit_Validating, but only warns with
        /// a tooltip and never cancels the change. It reads the editor's current Lines and
        /// EditValue rather than e.NewValue. When both limits hold, any shown hint is hidden.
        /// </summary>
        private void edit_EditValueChanging(object sender, ChangingEventArgs e)
        {

            var edit = sender as DevExpress.XtraEditors.MemoEdit;
            if (edit.Lines.Count() > 12)
            {
                // Measures the whole text wrapped to the editor's width. The bottom-right corner
                // of that area, converted to screen coordinates, becomes the hint position.
                SizeF size = edit.CreateGraphics().MeasureString(edit.EditValue.ToString(), edit.Font, edit.Width);
                var editSize = size.ToSize();
                toolTipController1.ShowHint(string.Format(Messages.MaxRows, "12"), edit.PointToScreen(new Point(editSize.Width, editSize.Height)));
                return;
            }
            foreach (var line in edit.Lines)
            {
                if (line.Length > 20)
                {
                    SizeF size = edit.CreateGraphics().MeasureString(edit.EditValue.ToString(), edit.Font, edit.Width);
                    var editSize = size.ToSize();
                    toolTipController1.ShowHint(string.Format(Messages.MaxLength, "20"), edit.PointToScreen(new Point(editSize.Width, editSize.Height)));
                    return;
                }
            }
            toolTipController1.HideHint();
            return;
        }

        /// <summary>
        /// Stores the new pause type and reapplies visibility, then refits and resizes the form the
        /// same way the state handler does.
        /// </summary>
        private void comboPauseType_EditValueChanged(object sender, EventArgs e)
        {
            var edit = sender as DevExpress.XtraEditors.LookUpEdit;
            pauseType = (PauseType)edit.EditValue;
            enableControls(pauseType);
            layoutControl1.BestFit();
            Size s = layoutControl1.Root.MinSize;
            Size = new Size(layoutControlGroup1.Width + 20, _startSize.Height + s.Height);
        }

        /// <summary>
        /// Sets visibility by parameter Id: 1 and 2 show only for ShowTextAndOrWarning, and 3 only
        /// for ShowPicture. Other ids keep their visibility. Every item in the group must carry a
        /// CommandParameter in Tag.
        /// </summary>
        private void enableControls(PauseType type)
        {
            foreach (LayoutControlItem control in layoutControlGroup1.Items)
            {
                switch ((control.Tag as CommandParameter).Id)
                {
                    case 1:
                        control.Visibility = getVisibility(type == PauseType.ShowTextAndOrWarning);
                        break;
                    case 2:
                        control.Visibility = getVisibility(type == PauseType.ShowTextAndOrWarning);
                        break;
                    case 3:
                        control.Visibility = getVisibility(type == PauseType.ShowPicture);
                        break;
                }
            }
        }

        /// <summary>
        /// Acts on the first item whose parameter has this Id; an unknown Id changes nothing.
        /// </summary>
        private void showControl(bool show, int id)
        {
            BaseLayoutItem item = layoutControlGroup1.Items.FirstOrDefault(x => (x.Tag as CommandParameter).Id == id);
            if (item != null)
            {
                item.Visibility = (show ? LayoutVisibility.Always : LayoutVisibility.Never);
            }
        }

        /// <summary>
        /// In Edit mode, disables the item's control only when it is a BaseEdit.
        /// CheckedListBoxControl is not a BaseEdit, so those lists stay enabled.
        /// </summary>
        private void disableControl(Helpers.FunctionControlEditMode mode, int id)
        {
            if (mode == Helpers.FunctionControlEditMode.Edit)
            {
                BaseLayoutItem item = layoutControlGroup1.Items.FirstOrDefault(x => (x.Tag as CommandParameter).Id == id);
                if (item != null && item is LayoutControlItem && (item as LayoutControlItem).Control is BaseEdit)
                {
                    ((item as LayoutControlItem).Control as BaseEdit).Enabled = false;
                }
            }
        }

        private DevExpress.XtraLayout.Utils.LayoutVisibility getVisibility(bool p)
        {
            if (p)
            {
                return LayoutVisibility.Always;
            }
            else
            {
                return LayoutVisibility.Never;
            }
        }

        /// <summary>
        /// Plus button: forgets the picked file and blanks the field. On commit, the empty field
        /// then takes the branch that clears the value and may remove commandImage from the
        /// archive.
        /// </summary>
        private void AutotestCommandDetailForm_Click1(object sender, ButtonEdit btnEdit)
        {
            currentImage = null;
            btnEdit.EditValue = "";
        }

        /// <summary>
        /// Opens an image picker with one filter for each GDI+ encoder. A confirmed choice becomes
        /// currentImage and its name fills the field; Cancel changes neither. The method always
        /// returns null.
        /// </summary>
        private object AutotestCommandDetailForm_Click(object sender, ButtonEdit btnEdit)
        {
            using (DevExpress.XtraEditors.XtraOpenFileDialog dialog = new DevExpress.XtraEditors.XtraOpenFileDialog())
            {
                ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
                string imageFormats = string.Empty;
                int imageFormatIndex = 1;
                dialog.DefaultExt = ".jpg";
                foreach (ImageCodecInfo encoder in encoders)
                {
                    // Drops the first 8 characters of the codec name and turns "Codec" into
                    // "Files". For example, "Built-in JPEG Codec" becomes "JPEG Files".
                    string name = encoder.CodecName.Substring(8).Replace("Codec", "Files").Trim();
                    // Appends "Name (exts)|exts" to the existing filter, with a '|' separator
                    // before every entry after the first. For example: "JPEG Files
                    // (*.JPG;*.JPEG)|*.JPG;*.JPEG".
                    dialog.Filter = string.Format("{0}{1}{2} ({3})|{3}", dialog.Filter, imageFormats, name, encoder.FilenameExtension);
                    imageFormats = "|";
                    // FilterIndex is 1-based, hence the counter starts at 1. The filter whose
                    // lower-cased extension list contains the default extension is preselected.
                    if (encoder.FilenameExtension.ToLower().Split(';').Contains("*." + dialog.DefaultExt.ToLower()))
                        dialog.FilterIndex = imageFormatIndex;
                    imageFormatIndex++;
                }
                dialog.Multiselect = false;
                // FileOk can cancel the choice before the dialog closes.
                dialog.FileOk += Dialog_FileOk;

                if (dialog.ShowDialog() == DialogResult.Cancel)
                {
                    return null; // cancel or closed
                }
                // Reached only on OK; replaces any file picked earlier in this session.
                currentImage = new FileInfo(dialog.FileName);
            }

            if (currentImage != null)
            {
                btnEdit.EditValue = currentImage.Name;
            }
            else
            {
                btnEdit.EditValue = "";

            }
            return null;
        }

        /// <summary>
        /// Checks the chosen name without its last extension with AllCharactersAreLegal. On failure
        /// it shows an error and cancels, so the dialog stays open for another choice.
        /// </summary>
        private void Dialog_FileOk(object sender, CancelEventArgs e)
        {

            var dialog = sender as DevExpress.XtraEditors.XtraOpenFileDialog;
            if (dialog.SafeFileName.Substring(0, dialog.SafeFileName.LastIndexOf('.')).AllCharactersAreLegal() == false)
            {
                Prompt.ShowMessageBoxError(Messages.IllegalCharactersInFile);
                e.Cancel = true;
                return;
            }                   
        }

        /// <summary>
        /// Copies each item's editor value into the CommandParameter in its Tag, choosing the
        /// conversion by the parameter's TypeId. Each conversion mirrors how createParameterControl
        /// parsed the stored value. Search parameters also change the template's zip archive.
        /// </summary>
        internal void CommitValues()
        {
            foreach (LayoutControlItem item in layoutControlGroup1.Items)
            {
                CommandParameterType type = ((item.Tag as CommandParameter).TypeId);
                switch (type)
                {
                    case CommandParameterType.MultiSelectCheckBox:
                        CheckedListBoxControl checkControl = item.Control as CheckedListBoxControl;
                        // Checked items are joined with ';', the form createParameterControl
                        // splits on the next open. For example, A and C checked give "A;C", and
                        // nothing checked gives an empty string, not null.
                        string checkValue = "";
                        for (int i = 0; i < checkControl.CheckedItems.Count; i++)
                        {
                            if (i > 0)
                            {
                                checkValue += ";";
                            }
                            checkValue += checkControl.CheckedItems[i].ToString();
                        }
                        (item.Tag as CommandParameter).Value = checkValue;
                        break;

                    case CommandParameterType.MultiSelectCheckBoxWithTranslation:
                        CheckedListBoxControl checkControl2 = item.Control as CheckedListBoxControl;
                        // Same joining as the untranslated list, applied to the ToString() of each
                        // checked entry.
                        string checkValue2 = "";
                        for (int i = 0; i < checkControl2.CheckedItems.Count; i++)
                        {
                            if (i > 0)
                            {
                                checkValue2 += ";";
                            }
                            checkValue2 += checkControl2.CheckedItems[i].ToString();
                        }
                        (item.Tag as CommandParameter).Value = checkValue2;
                        break;
                    case CommandParameterType.OperationAfterTestMode:
                        LookUpEdit alStateEdit = item.Control as LookUpEdit;
                        // Stores the enum member name, which Enum.TryParse reads back on the next
                        // open. A null selection clears the value.
                        if (alStateEdit.EditValue != null)
                            (item.Tag as CommandParameter).Value = Enum.GetName(typeof(OperationAfterTestMode), alStateEdit.EditValue);
                        else
                            (item.Tag as CommandParameter).Value = null;
                        break;
                    case CommandParameterType.State:
                        LookUpEdit autotestParamState = item.Control as LookUpEdit;
                        if (autotestParamState.EditValue != null)
                            (item.Tag as CommandParameter).Value = Enum.GetName(typeof(AutotestParameterStateMode), autotestParamState.EditValue);
                        else
                            (item.Tag as CommandParameter).Value = null;
                        break;
                    case CommandParameterType.Search:
                        // When the field is non-empty and a file was picked this session, the file
                        // is resized to 410×240 and stored as JPEG. It goes into the archive under
                        // the template's image resource path, which becomes the value. A non-empty
                        // field with no new pick leaves the value as it was.
                        if ((item.Control as BaseEdit).EditValue != null && !string.IsNullOrEmpty((item.Control as BaseEdit).EditValue.ToString()))
                        {
                            if (currentImage != null && currentImage.Exists)
                            {
                                try
                                { 
                                    string imagePath = this.ATTemplate.CreateImageResourcePath(this.ATTemplate, currentImage.Name);
                                    ImageName fileImage = new ImageName(currentImage.FullName);
                                    this.ATTemplate.FileArchiveInfo.ZipArchive.UpdateEntry(imagePath, MImage.ToStream(MImage.Resize(fileImage.Image, 410, 240), ImageFormat.Jpeg));
                                    (item.Tag as CommandParameter).Value = imagePath;
                                }
                                catch (Exception e)
                                {
                                    // If loading, resizing or writing fails, an error is shown and
                                    // logged, and the parameter keeps its previous value.
                                    Prompt.ShowMessageBoxError(Messages.ImportedFileIsNotImage);
                                    MLogger.WriteError(Messages.ImportedFileIsNotImage, e, true);
                                }
                            }

                        }
                        else
                        {
                            (item.Tag as CommandParameter).Value = null;
                            //Deleting previous image from archive
                            if (commandImage != null)
                            {
                                try
                                {
                                    // Rebuilds the archive path of the image shown when the form
                                    // opened from the template's ImagePath and the file name.
                                    string zipPath = Path.Combine(this.ATTemplate.ImagePath, commandImage.Name);
                                    // The entry is removed only if no Search parameter in any
                                    // command and no autotest item's own Image still uses that
                                    // path. This parameter's Value was cleared just above, so it
                                    // does not count as a use.
                                    bool IsUsedInOtherAutotest = this.ATTemplate.AutotestItems.Any(x => x.Steps.Any(y => y.Commands.Any(z => z.Parameters.Any(p => p.TypeId == CommandParameterType.Search && p.Value == zipPath))));
                                    bool IsUsedInNorthPanel = this.ATTemplate.AutotestItems.Any(x => x.Image != null && x.Image.ImageFileName.Equals(zipPath));
                                    if (!(IsUsedInOtherAutotest || IsUsedInNorthPanel))
                                    {
                                        this.ATTemplate.FileArchiveInfo.ZipArchive.RemoveEntry(zipPath);
                                    }
                                }
                                catch (Exception e)
                                {
                                    Prompt.ShowMessageBoxError(Messages.ImportedFileIsNotImage);
                                    MLogger.WriteError(Messages.ImportedFileIsNotImage, e, true);
                                }
                            }
                        }
                        break;
                    case CommandParameterType.ScreenText:
                        // Strips the carriage returns added for display. A null EditValue keeps
                        // the old value.
                        if ((item.Control as BaseEdit).EditValue != null)
                        {
                            (item.Tag as CommandParameter).Value = MXElement.RemoveCarriageReturn((((DevExpress.XtraEditors.MemoEdit)item.Control).EditValue).ToString());
                        }
                        break;
                    // Both the value and the OnTheFly flag come from the custom control.
                    case CommandParameterType.OtfInteger:
                        (item.Tag as CommandParameter).Value = (item.Control as CCheckboxInteger).GetValue();
                        (item.Tag as CommandParameter).OnTheFly = (item.Control as CCheckboxInteger).GetOnTheFlyValue();
                        break;
                    case CommandParameterType.OtfString:
                        (item.Tag as CommandParameter).Value = (item.Control as CCheckboxString).GetValue();
                        (item.Tag as CommandParameter).OnTheFly = (item.Control as CCheckboxString).GetOnTheFlyValue();
                        break;
                    default:
                        // Other editors store EditValue.ToString(). Enum lookups give the member
                        // name, the pause lookup and the structure lookup an integer, and the
                        // checkbox "True" or "False". A null EditValue leaves the old value
                        // untouched.
                        if ((item.Control as BaseEdit).EditValue != null)
                        {
                            (item.Tag as CommandParameter).Value = ((item.Control as BaseEdit).EditValue).ToString();
                        }
                        break;
                }

            }
        }

        /// <summary>
        /// The designer gives btnOK a Cancel DialogResult. Setting OK here, before Close, is what
        /// lets the caller tell OK from Cancel.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Container owning toolTipController1, so it is disposed with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        /// <summary>
        /// Shows the line-limit hints raised by edit_EditValueChanging.
        /// </summary>
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraEditors.PanelControl panelControl2;

        /// <summary>
        /// Disposes the designer container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Hosts the layout control in panelControl2. Its borderless root group allows no
        /// customization, drag or drop and receives the parameter items at run time. panelControl1
        /// holds the OK and Cancel buttons. Positions and text come from the form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutotestCommandDetailForm));
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsView.FitControlsToDisplayAreaWidth = false;
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.AllowCustomizeChildren = false;
            this.layoutControlGroup1.BestFitWeight = 10;
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.OptionsCustomization.AllowDrag = DevExpress.XtraLayout.ItemDragDropMode.Disable;
            this.layoutControlGroup1.OptionsCustomization.AllowDrop = DevExpress.XtraLayout.ItemDragDropMode.Disable;
            this.layoutControlGroup1.ShowInCustomizationForm = false;
            this.layoutControlGroup1.Size = new System.Drawing.Size(468, 65);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btnCancel);
            this.panelControl1.Controls.Add(this.btnOK);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // panelControl2
            // 
            resources.ApplyResources(this.panelControl2, "panelControl2");
            this.panelControl2.Controls.Add(this.layoutControl1);
            this.panelControl2.Name = "panelControl2";
            // 
            // AutotestCommandDetailForm
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.panelControl2);
            this.Controls.Add(this.panelControl1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "AutotestCommandDetailForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
