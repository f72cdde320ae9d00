/*
 * Edits the values of one measurement function in a dialog. A view data object is either built
 * from a measurement id and region with status NEW, or wrapped around a caller's
 * `ObjectFunctionViewData`; edits then go to `viewData`, while the argument stays in
 * `OriginalViewData`. `createGUI` splits the values: parameters become `CParameterEditor` controls
 * stacked in `groupParameters`, and every other value becomes a row in a grid grouped by category.
 * When a grid cell starts editing, an editor is chosen by value type, and the row is stored in
 * `focusedItem`, which the unit validation and leave handlers read later. Saving copies
 * `TempStatus` into `Status`, calls `UpdateValues` and closes with OK. Changes made in reference
 * editors go into an undo history that `ProcessCmdKey` drives.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;

using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;

using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Common.Statuses;
using InterLayer.Measurements.DataSets.Result;

using Manager.AppUtility;
using Manager.Controls.Editor;
using Manager.Database.Autotests;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.DevHelper;
using Manager.ExtendedControls;
using Manager.Helpers;
using Manager.Util;
using Manager.Util.UndoRedo;
using Manager.WindowsComponents;

using ResourceDealer;
using ResourceDealer.Properties;

using Regions = InterLayer.BaseClasses.Regions;

namespace Manager
{
	public partial class EditFunctionNew : RibbonForm, IMyManagerControl
	{
		#region Fields

		/// <summary>
		/// Top offset given to the first parameter editor. Each later editor starts where the
		/// previous visible one ends.
		/// </summary>
		private const int startPosition = 30;
		private const int editorDiff = 0;

		/// <summary>
		/// Supplies the form icon that `EditFunction_Load` sets.
		/// </summary>
		private DealerSpecificPropertiesBase DealerSpecificProperties = DealerSpecificPropertiesBase.Current;

		private XElement xElement;

		/// <summary>
		/// Caller's owner. `btnUpdatAll_ItemClick` only acts when it is an `IATCommand`, and
		/// `GetPrintableControls` only when it is a `GridControl`.
		/// </summary>
		private object OwnerObject;
		/// <summary>
		/// Decides which grid rows may open an editor (`AllowEditor`) and whether parameter editors
		/// are enabled. `enableFormButtons` can replace it while the GUI is being built.
		/// </summary>
		private FunctionControlEditMode editMode = FunctionControlEditMode.EditMode;
		/// <summary>
		/// Last filter passed to `FilterParameterItems`. It is kept so that `SizeChanged` can apply
		/// it again after restacking the editors.
		/// </summary>
		private int[] filterIds;

		/// <summary>
		/// Only set when the form is built from a measurement id.
		/// </summary>
		private int functionId;

		/// <summary>
		/// Every editor made by `createEditor`. Reset, the initial focus lookup and the fuse type
		/// handler all search this list, not the group's controls.
		/// </summary>
		private BindingList<CParameterEditor> editControls = new BindingList<CParameterEditor>();
		/// <summary>
		/// Undo/redo history. `OnReferenceEditorEditValueChanging` fills it and `ProcessCmdKey`
		/// replays it.
		/// </summary>
		private UserActionManager userActionManager = new UserActionManager(512);
		/// <summary>
		/// Grid row whose cell editor was last prepared in `gridView1_CustomRowCellEditForEditing`.
		/// It stays null until a cell editor has been shown.
		/// </summary>
		private IMeasurementViewValue focusedItem = null;

		#endregion // end of Fields

		#region .ctor

		/// <summary>
		/// Every public constructor chains here, so the designer controls exist before any view
		/// data is attached.
		/// </summary>
		private EditFunctionNew()
		{
			InitializeComponent();
			InitializeComponent2();
		}

		/// <summary>
		/// Builds a blank function for measurement `id`. Values are refreshed only after the
		/// editors exist, so the editors show the refreshed values.
		/// </summary>
		public EditFunctionNew(int id, Regions.SimpleRegion region) : this()
		{
			createEmptyForm(id, region);
			viewData.RefreshAllValues();

			comboBoxEditStatus.EditValue = viewData.Status?.Caption;

			// Removing the handler before adding it keeps it attached at most once.
			viewData.FuseTypeChanged -= ViewData_FuseTypeChanged;
			viewData.FuseTypeChanged += ViewData_FuseTypeChanged;
		}

		/// <summary>
		/// Throws `ArgumentNullException` for null view data. The caller's object is flagged as
		/// loading while the GUI is built from a new `ObjectFunctionViewData` made from it. The
		/// flag is cleared only after `createGUI` returns.
		/// </summary>
		public EditFunctionNew(ObjectFunctionViewData objectfViewData, object ownerObject, IATStep _iStep, bool isNew = false, FunctionControlEditMode editMode = FunctionControlEditMode.EditMode)
			: this()
		{
			if (objectfViewData is null)
			{
				throw new ArgumentNullException();
			}

			this.OwnerObject = ownerObject;

			this.OriginalViewData = objectfViewData;
			this.OriginalViewData.IsLoading = true;

			this.viewData = new ObjectFunctionViewData(objectfViewData);
			this.viewData.IStep = _iStep;
			this.viewData.IsNew = isNew;
			this.editMode = editMode;

			// The window title comes from the function definition's caption.
			Text = viewData.FunctionDefinition.Caption;

			createGUI();
			this.OriginalViewData.IsLoading = false;

			this.viewData.RefreshAllValues();

			comboBoxEditStatus.EditValue = viewData.Status?.Caption;

			viewData.FuseTypeChanged -= ViewData_FuseTypeChanged;
			viewData.FuseTypeChanged += ViewData_FuseTypeChanged;

			// The update-all button is hidden in the designer. `ShowIf` is given the condition
			// "owner is an `IATCommand` and `Constants.Nadstandard`".
			btnUpdatAll.ShowIf(() => OwnerObject is IATCommand && Constants.Nadstandard);
		}

		/// <summary>
		/// After the base constructor has built the GUI, looks for the editor whose value has the
		/// same category index and object id as the given row, and selects it. If there is no
		/// match, or the row is null, nothing is selected.
		/// </summary>
		public EditFunctionNew(ObjectFunctionViewData functionViewData, ITableRowData focusedFunctionViewValue, object ownerObject, bool isNew = false, FunctionControlEditMode editMode = FunctionControlEditMode.EditMode)
			: this(functionViewData, ownerObject, null, isNew, editMode)
		{
			functionViewData.IsLoading = true;
			try
			{
				if (focusedFunctionViewValue != null)
				{
					var editor = editControls.FirstOrDefault(x => x.MvvValue.CategoryIndex == focusedFunctionViewValue.CategoryIndex && x.MvvValue.ObjectDefinitionId == focusedFunctionViewValue.ObjectId);
					if (editor != null)
					{
						editor.SelectEditor();
					}
				}
			}
			catch (Exception e)
			{
				throw e;
			}
			functionViewData.IsLoading = false;
		}

		private void InitializeComponent2()
		{
			// The label's width comes from its resource text. The status combo is therefore moved
			// 3 pixels to the right of wherever the label ends.
			comboBoxEditStatus.Left = labelControl1.Right + 3;
		}

		#endregion // end of .ctor

		#region create

		/// <summary>
		/// Looks up the measurement by id. If no measurement has that id, `f` is null, reading
		/// `Caption` throws, and the catch rethrows the error to the constructor.
		/// </summary>
		private void createEmptyForm(int id, Regions.SimpleRegion region)
		{
			try
			{
				functionId = id;
				var f = InterLayer.InterLayer.IntLayer.Measurements.FirstOrDefault(x => x.Id == id);
				Text = f.Caption;

				viewData = new ObjectFunctionViewData(f, true, region);
				viewData.IsLoading = true;
				// NEW is also the status that `gridView1_CustomColumnDisplayText` shows as an
				// empty cell.
				viewData.Status = new GeneralStatusWraper(GeneralStatus.NEW);

				viewData.IsNew = true;
				createGUI();
				comboBoxEditStatus.SelectedItem = 0;
				viewData.IsLoading = false;
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// `OrderByDescending` on a bool puts `true` first. Parameters whose parent value has data
		/// type 47 come before all others, and LINQ's stable sort keeps the input order inside each
		/// block. A null parent counts as `false`.
		/// </summary>
		private static IEnumerable<MvvParameter> GetParametersOrderedByType(IEnumerable<IMeasurementViewValue> values)
		{
			return values.OfType<MvvParameter>().OrderByDescending(p => p.ParentViewValue?.ValueType == InterLayer.InterLayer.IntLayer.ParameterDataTypes.GetById(47));
		}

		private void createGUI()
		{
			try
			{
				viewData.IsLoading = true;
				int currentPosition = startPosition;
				// For tree data that is not a virtual instrument, switching to `ShownMode` also
				// changes the value filter below, because that filter reads `this.editMode`
				// afterwards.
				if (viewData.TreeVieeDataInfo != null)
				{
					if (!viewData.TreeVieeDataInfo.CheckIsVirtualInstument())
					{
						enableFormButtons(FunctionControlEditMode.ShownMode);
					}
				}

				IEnumerable<IMeasurementViewValue> _viewValues = null;
				if (this.editMode == FunctionControlEditMode.ShownMode)
				{
					// A read-only view lists only values that already hold a `Value`.
					_viewValues = viewData.Values.Where(x => x.Value != null);
				}
				else
				{
					_viewValues = viewData.Values;
				}

				// Must run before the grid is bound, because it sets the `Category` field that the
				// title group column groups by.
				createLabel(_viewValues.OfType<MvvLimit>());

				// Every non-parameter value goes to the grid, one per `ObjectPresenter`
				// (`DistinctBy` keeps the first). The grid's editor handler casts `DataSource` to
				// `List<IMeasurementViewValue>` and indexes it by data source row.
				gridResults.DataSource = _viewValues.Where(x => x.GetType() != typeof(MvvParameter)).DistinctBy(x => x.ObjectPresenter).LocalizeBoolValues().ToList();
				gridView1.ExpandAllGroups();
				// Starts with no row focused. `GridView1_FocusedRowChanged` treats a previous
				// handle of `int.MinValue` as the start and moves focus to row 0.
				gridView1.FocusedRowHandle = int.MinValue;

				// The parameter named "Module" gets no editor. The others are stacked in the order
				// of `GetParametersOrderedByType`.
				foreach (var parameter in GetParametersOrderedByType(_viewValues).ToList().Where(p => p.Name != "Module"))
				{
					CParameterEditor editor = this.createEditor(parameter, groupParameters, currentPosition, editMode, parameter.ObjectPresenter);
					editor.Name = parameter.ObjectPresenter;

					// Empty values get a default. Type 9 takes the key of the first entry in the
					// selection-from-file list. Other parameters that allow no custom values and
					// have attributes take their first attribute.
					if (parameter.TempValue == null || string.IsNullOrEmpty(parameter.TempValue.ToString()))
					{
						if (parameter.ValueType.Id == 9)
						{
							parameter.TempValue = parameter.ObjFunctionViewData.SelFromFileObj.List?.FirstOrDefault().Key;
						}
						else if (parameter.ValueType.Id != 9 && !parameter.AllowCutomValues && parameter.Attributes.Any())
						{
							parameter.TempValue = parameter.Attributes.FirstOrDefault();
						}
					}
					// Starts the working status from the stored status.
					parameter.TempStatus = parameter.Status;

					// Only visible values advance the position. Example: start at 30 with two
					// visible editors 24 high puts them at 30 and 54, and the next one at 78. A
					// hidden editor adds nothing.
					int diff = editor.MvvValue.Visible ? editor.Height : 0;
					currentPosition = currentPosition + diff;
				}

				// Subscribed only after the editors exist, so building the editors does not
				// trigger a grid refresh.
				this.viewData.PropertyChanged += ViewData_PropertyChanged;
				this.viewData.AfterFormulas += ViewData_AfterFormulas;

				this.setSize();
				this.viewData.IsLoading = false;

			}
			catch (Exception err)
			{
				// Errors are logged and not rethrown, so the dialog still opens.
				MLogger.WriteError("createGUI error", err);
			}
		}

		/// <summary>
		/// Any property change on the view data refreshes the status combo from `TempStatus` and
		/// reloads the grid. The groups are expanded again after `RefreshData`.
		/// </summary>
		private void ViewData_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			ObjectFunctionViewData objData = sender as ObjectFunctionViewData;
			comboBoxEditStatus.EditValue = objData?.TempStatus.Caption;
			gridView1.RefreshData();
			gridView1.ExpandAllGroups();
		}

		/// <summary>
		/// After formulas run, each parameter that is not type 9, allows no custom values and has
		/// visible attributes must hold one of those attributes. It is reset to the first visible
		/// attribute in these cases: its value is null, it is a `CaptionNamePair` whose `Name` is
		/// not listed, or it is a `StoredValue` whose `Value` matches no attribute name. Any other
		/// value is kept.
		/// </summary>
		private void ViewData_AfterFormulas(object sender, EventArgs e)
		{
			gridView1.RefreshData();

			foreach (var parameter in (sender as ObjectFunctionViewData).Values.OfType<MvvParameter>())
			{
				var attr = parameter.VisibleAttributes;
				if (attr.Any() && parameter.ValueType.Id != 9 && !parameter.AllowCutomValues)
				{
					if (parameter.TempValue != null)
					{
						var tempValue = parameter.TempValue;

						CaptionNamePair tempValueCnp = tempValue as CaptionNamePair;
						if (tempValueCnp == null || attr.Any(x => x.Name.Equals(tempValueCnp.Name)))
						{
							var tempValueSv = tempValue as StoredValue;
							if (tempValueSv == null)
							{
								continue;
							}

							bool nameExist = attr.Select(y => new StoredValue(y.Name)).Any(x => x.Value.Equals(tempValueSv.Value));
							if (nameExist)
							{
								continue;
							}
						}
					}

					parameter.TempValue = attr[0];
				}
			}
		}
		#endregion

		#region set
		/// <summary>
		/// Stores the mode that `AllowEditor` reads. In `ShownMode` it disables clear-all and both
		/// save buttons.
		/// </summary>
		private void enableFormButtons(FunctionControlEditMode editMode)
		{
			this.editMode = editMode;
			btnClearAll.Enabled = (editMode != FunctionControlEditMode.ShownMode);
			btnSave.Enabled = (editMode != FunctionControlEditMode.ShownMode);
			buttonSave.Enabled = (editMode != FunctionControlEditMode.ShownMode);
		}

		/// <summary>
		/// Grows the form by how much the results panel is taller than its scroll area, plus 20.
		/// Example: Height 500, panel 600, scroll area 300 gives 820. If the working area is
		/// shorter than 800, the form takes the working-area height and the scroll area handles the
		/// rest.
		/// </summary>
		private void setSize()
		{
			if (Screen.FromControl(this).WorkingArea.Height < Height + panelResults.Size.Height - xtraScrollableControl1.Size.Height)
			{
				Height = Screen.FromControl(this).WorkingArea.Height;
			}
			else
			{
				Height = Height + panelResults.Size.Height - xtraScrollableControl1.Size.Height + 20;
			}
		}

		/// <summary>
		/// Groups the visible limits by definition id. Every limit in a group gets the label built
		/// from the first limit's definition, so all limits of one definition share a `Category`.
		/// </summary>
		private void createLabel(IEnumerable<MvvLimit> limits)
		{
			try
			{
				var ll = limits.Where(x => x.Visible).GroupBy(x => x.ObjectDefinitionId);
				foreach (var l in ll)
				{
					foreach (var x in l)
					{
						x.Category = getLabelText(l.First().ObjectDefinition);
					}
				}
			}
			catch (Exception exc)
			{
				throw exc;
			}
		}

		/// <summary>
		/// Joins, with ", ", the result captions of the main limits and then the sub-limits that
		/// share the given `ResultLimitId`. Example: main result A and sub-result B give "A, B".
		/// With no match it returns "".
		/// </summary>
		private string getLabelText(ResultLimitWithComparer resultLimitWithComparer)
		{
			string labelText = "";

			IEnumerable<ResultLimitWithComparer> normalLimits =
				viewData.FunctionDefinition.ResultLimits.Where(x => x.ResultLimitId == resultLimitWithComparer.ResultLimitId);
			IEnumerable<ResultLimitWithComparer> subLimits =
				viewData.FunctionDefinition.SubResultLimits.Where(x => x.ResultLimitId == resultLimitWithComparer.ResultLimitId);

			foreach (var normalLimit in normalLimits)
			{
				if (labelText.Length == 0)
				{
					labelText = normalLimit.Result.Caption;
				}
				else
				{
					labelText = labelText + ", " + normalLimit.Result.Caption;
				}
			}

			foreach (var subLimit in subLimits)
			{
				if (labelText.Length == 0)
				{
					labelText = subLimit.Result.Caption;
				}
				else
				{
					labelText = labelText + ", " + subLimit.Result.Caption;
				}
			}

			return labelText;
		}

		#endregion

		#region GUI creation


		/// <summary>
		/// The editor stays enabled only if it was already enabled and
		/// `ApplicationAppearence.CanBeEdit` allows this mode and category. It is added to
		/// `editControls` so that reset and focus lookup can find it.
		/// </summary>
		private CParameterEditor createEditor(IMeasurementViewValue result, GroupControl groupControl, int topPosition, FunctionControlEditMode editMode, string objectPresentation)
		{
			CParameterEditor editor = null;
			try
			{
				editor = new CParameterEditor(result, viewData.Values, topPosition);
				editor.Enabled = editor.Enabled && Helpers.ApplicationAppearence.CanBeEdit(editMode, result.CategoryIndex);
				editor.ObjectPresentation = objectPresentation;

				// Change events are hooked by editor kind. A plain edit is hooked directly, a
				// value-unit edit through its inner editors, and a reference editor through its
				// inner editors, which it may create again later.
				if (editor.Editor is BaseEdit)
				{
					(editor.Editor as BaseEdit).EditValueChanging += OnEditValueChanging;
				}
				else if (editor.Editor is CValueUnitEdit)
				{
					foreach (var baseEdit in (editor.Editor as CValueUnitEdit).GetEditors())
					{
						baseEdit.EditValueChanging += OnEditValueChanging;
					}
				}
				else if (editor.Editor is ReferenceEditor)
				{
					(editor.Editor as ReferenceEditor).ControlsCreated += OnReferenceEditorControlsCreated;
					foreach (var baseEdit in (editor.Editor as ReferenceEditor).GetEditors())
					{
						// Unhooking before hooking keeps one subscription per inner editor, even
						// when the same edit is hooked more than once.
						baseEdit.EditValueChanging -= OnReferenceEditorEditValueChanging;
						baseEdit.EditValueChanging += OnReferenceEditorEditValueChanging;
					}

					// A reference editor can change its height. `NeedRedraw` restacks the group
					// when that happens.
					editor.NeedRedraw += Control_NeedRedraw;
				}

				groupControl.Visible = true;

				groupControl.Controls.Add(editor);

				// `barCheckItemHiden` starts checked. While it is checked, only values that are
				// visible by definition get a visible editor.
				editor.Visible = !barCheckItemHiden.Checked || result.VisibleByDefintion;

				editControls.Add(editor);

				return editor;
			}
			catch (Exception err)
			{
				throw err;
			}
		}

		private void Control_NeedRedraw(object sender, EventArgs e)
		{
			SizeChanged(this.groupParameters);
		}

		/// <summary>
		/// A reference editor can rebuild its inner edits. The new ones must be hooked again, or
		/// their changes would not reach the undo history.
		/// </summary>
		private void OnReferenceEditorControlsCreated(object sender, EventArgs e)
		{
			var referenceEditor = sender as ReferenceEditor;
			if (referenceEditor is null)
			{
				return;
			}

			foreach (var baseEdit in referenceEditor.GetEditors())
			{
				baseEdit.EditValueChanging -= OnReferenceEditorEditValueChanging;
				baseEdit.EditValueChanging += OnReferenceEditorEditValueChanging;
			}
		}

		/// <summary>
		/// Restacks the visible controls downwards, starting from the first control's current top.
		/// Example: first top 30, with visible heights 24 and 24, gives tops 30 and 54. The stored
		/// filter is then applied again.
		/// </summary>
		private void SizeChanged(GroupControl groupControl)
		{
			if (groupControl.Controls.Count > 0)
			{
				int currentPosition = groupControl.Controls[0].Top;
				foreach (Control editor in groupParameters.Controls)
				{
					if (editor.Visible)
					{
						editor.Top = currentPosition;
						currentPosition = currentPosition + editor.Height;
					}
				}

				this.FilterParameterItems(this.filterIds);
				groupControl.Refresh();
			}
		}

		#endregion

		#region events

		#region app controls
		/// <summary>
		/// When hosted as an MDI child, the parent window is closed too.
		/// </summary>
		private void btnExit_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (MdiParent != null)
			{
				MdiParent.Close();
			}

			Close();
		}

		/// <summary>
		/// Resets only parameter editors; grid rows are untouched. An exception stops the loop, and
		/// it is logged.
		/// </summary>
		private void btnReset_ItemClick(object sender, ItemClickEventArgs e)
		{
			try
			{
				foreach (var editor in editControls)
				{
					editor.ResetValue();
				}
			}
			catch (Exception err)
			{
				MLogger.WriteError("Error on reset valuesd", err);
			}


		}

		/// <summary>
		/// Replaces the designer's row and empty-area colours with the current skin's group panel
		/// colour, and clears focus again after loading.
		/// </summary>
		private void EditFunction_Load(object sender, EventArgs e)
		{
			Icon = DealerSpecificProperties.DealerIcon;

			System.Drawing.Color color = DevExpress.Skins.CommonSkins.GetSkin(DevExpress.LookAndFeel.UserLookAndFeel.Default)[DevExpress.Skins.CommonSkins.SkinGroupPanel].Color.GetBackColor();

			gridResults.BackColor = System.Drawing.Color.Transparent;

			gridView1.Appearance.Row.Options.UseBackColor = true;
			gridView1.Appearance.Row.BackColor = color;

			gridView1.Appearance.Empty.Options.UseBackColor = true;
			gridView1.Appearance.Empty.BackColor = color;

			gridView1.FocusedRowHandle = int.MinValue;
		}

		/// <summary>
		/// Only restacks the editors and applies the filter again. Editor visibility itself was
		/// fixed in `createEditor`.
		/// </summary>
		private void barCheckItem1_CheckedChanged(object sender, ItemClickEventArgs e)
		{
			try
			{
				SizeChanged(groupParameters);
			}
			catch (Exception err)
			{
				MLogger.WriteError("Checked_Changed error", err);
			}

		}

		private void btnSave_ItemClick(object sender, ItemClickEventArgs e)
		{
			try
			{
				// The status chosen in the dialog is committed together with the values. Only a
				// successful update closes the dialog with OK; errors from the update are logged
				// and the dialog stays open.
				viewData.IsLoading = true;
				viewData.Status = viewData.TempStatus;
				viewData.UpdateValues();
				viewData.IsLoading = false;
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
				this.Close();
			}
			catch (Exception err)
			{
				viewData.IsLoading = false;
				MLogger.WriteError("btnSave_ItemClick ", err);
			}
		}

		/// <summary>
		/// The bottom Save button is also the form's `AcceptButton`, so Enter takes the same save
		/// path as the ribbon.
		/// </summary>
		private void buttonSave_Click(object sender, EventArgs e)
		{
			btnSave_ItemClick(null, null);
		}

		/// <summary>
		/// Swallows every key, so the status combo, which already has no dropdown, cannot be
		/// changed from the keyboard.
		/// </summary>
		private void comboBoxEditStatus_KeyDown(object sender, KeyEventArgs e)
		{
			e.Handled = true;
		}

		/// <summary>
		/// Works only for an `IATCommand` owner while a parameter editor has focus; a grid cell
		/// does not qualify. After the user confirms a message built from the value caption, the
		/// value, the function and the template name, it pushes that value to all autotest items of
		/// the template under a wait cursor.
		/// </summary>
		private void btnUpdatAll_ItemClick(object sender, ItemClickEventArgs e)
		{

			if (!(OwnerObject is IATCommand)) return;

			var command = OwnerObject as IATCommand;

			if (ActiveControl is CParameterEditor)
			{
				var editor = ActiveControl as CParameterEditor;

				if (editor == null)
				{
					return;
				}

				if (!Prompt.ShowMessageBoxQuestion(string.Format(Messages.UpdateAllAutotests, editor.MvvValue.Caption, editor.MvvValue.TempValue.ValueToCaption(), editor.MvvValue.ObjFunctionViewData.FunctionDefinition.Caption, command.Commands.IStep.IAutotestItem.AutotestTemplate.Name) + Environment.NewLine + Messages.WantToStillContinue, null))
				{
					return;
				}

				using (new WaitCursor())
				{
					command.Commands.IStep.IAutotestItem.AutotestTemplate.AutotestItems.UpdateAll(editor.MvvValue.ObjFunctionViewData.FunctionDefinition.Id, editor.MvvValue.ObjectPresenter, editor.MvvValue.TempValue);
				}

			}
		}

		#endregion

		private void OnRepositoryItemSelectedValueChanged(object sender, EventArgs e)
		{
			var obj = sender as BaseEdit;
			if (obj.Properties.Name == this.repositoryItemYesNoBool.Name)
			{
			}
		}

		/// <summary>
		/// Only acts on combo edits with a non-null value that is not one of the focused row's
		/// attributes, so a preset choice passes through unchanged. Validation applies only to the
		/// value-unit and selection-from-file items.
		/// </summary>
		private void OnRepositoryItemEditValueChanging(object sender, ChangingEventArgs e)
		{
			if (!(sender is ComboBoxEdit))
			{
				return;
			}

			if (e.NewValue == null)
			{
				return;
			}

			if (focusedItem == null || focusedItem.Attributes.Contains(e.NewValue))
			{
				return;
			}

			if ((sender as BaseEdit).Properties.Name == this.repositoryItemValueUnit.Name ||
				(sender as BaseEdit).Properties.Name == this.repositoryItemSelectionFromFile.Name)
			{
				string standardUnit = focusedItem.UnitAndPrefix.Unit.DisplayValue;
				// For this unit, one ohm character is replaced by another in both the unit and the
				// typed text, so the patterns compare a single form.
				if (focusedItem.UnitAndPrefix.Unit.CodedValue == "OhmOnV")
				{
					standardUnit = standardUnit.Replace('Ω', 'Ω');
					e.NewValue = e.NewValue.ToString().Replace('Ω', 'Ω');
				}

				// A bare unit with an optional prefix and no number, such as "kV" for unit "V",
				// clears the value.
				string unitPattern0 = "^([pnumkMGT]?)(" + standardUnit + ")$";
				bool unit0 = Regex.IsMatch(e.NewValue?.ToString().Trim(), unitPattern0);
				if (unit0)
				{
					e.NewValue = null;
					return;
				}


				// Accepts an optional "<" or ">", digits, an optional "." or "," decimal part, one
				// whitespace character, an optional prefix and the unit. Examples: "12.5 mV" and
				// ">3 kV" match; "12mV" does not.
				string unitPattern1 = "^([<>]?(\\d+)(([\\.,]?)(\\d*))?(\\s)([pnumkMGT]?)" + standardUnit + ")$";
				bool unit = Regex.IsMatch(e.NewValue?.ToString(), unitPattern1);
				// Non-blank text without the unit gets " " and the unit appended, so "12" becomes
				// "12 V". Text that already ends with the unit is cancelled when `StoredValue`
				// finds no coded prefix string in it. Blank text is cancelled unless it matched.
				if (e.NewValue != null && !string.IsNullOrEmpty(e.NewValue.ToString().Trim()))
				{
					if (!e.NewValue.ToString().EndsWith(standardUnit))
					{
						e.NewValue = e.NewValue.ToString().Trim() + " " + standardUnit;
					}
					else if (new StoredValue(e.NewValue.ToString().Trim()).UnitPrefix?.CodedUnitPrefixStr == null)
					{
						e.Cancel = true;
						return;
					}
				}
				else if (!unit)
				{
					e.Cancel = true;
				}

				// Final check on the text after appending: "abc" becomes "abc V", fails the
				// pattern, and the change is cancelled.
				if (e.NewValue != null && !Regex.IsMatch(e.NewValue.ToString(), unitPattern1))
				{
					e.Cancel = true;
					return;
				}
			}
		}

		private void OnEditValueChanging(object sender, ChangingEventArgs e)
		{
		}

		/// <summary>
		/// On leaving the field, a number that ends in a separator, such as "12. V" or "12,mV", has
		/// every "." and "," removed. The result ("12 V") is written to the focused row. This reads
		/// `focusedItem`, which the grid set when the editor opened.
		/// </summary>
		private void BaseEdit_Leave(object sender, EventArgs e)
		{
			var editor = sender as ComboBoxEdit;
			if (editor is null)
			{
				return;
			}

			if (string.IsNullOrEmpty(editor.EditValue?.ToString()))
			{
				return;
			}

			string standardUnit = focusedItem.UnitAndPrefix.Unit.DisplayValue;
			string unitPatternLR = "^([<>]?(\\d+)([\\.,])(\\s?)([pnumkMGT]?)" + standardUnit + ")$";
			bool unitLR = Regex.IsMatch(editor.EditValue.ToString(), unitPatternLR);
			if (unitLR)
			{
				editor.EditValue = editor.EditValue.ToString().Replace(".", "").Replace(",", "");
				focusedItem.TempValue = editor.EditValue;
			}
		}

		/// <summary>
		/// The `==` on objects compares references, so only the same instance counts as "no
		/// change". Each inner edit's `Tag` must be a `Tuple&lt;MvvResult, int,
		/// ReferenceEditor&gt;`. The int picks the edit inside the reference editor that undo and
		/// redo write to.
		/// </summary>
		private void OnReferenceEditorEditValueChanging(object sender, ChangingEventArgs e)
		{
			if (e.NewValue == e.OldValue)
			{
				return;
			}

			var baseEdit = sender as BaseEdit;
			if (baseEdit is null)
			{
				return;
			}

			// The same delegate serves undo and redo, because both only write a given value.
			// Handlers are detached while writing, so the programmatic change does not record
			// another action. The caret then moves to the end of the text.
			Func<object, bool> setValue = value =>
			{
				var editor = (baseEdit.Tag as Tuple<MvvResult, int, ReferenceEditor>).Item3;

				var editors = editor.GetEditors();

				BaseEdit currentEditor = editors.FirstOrDefault(editorX => (editorX.Tag as Tuple<MvvResult, int, ReferenceEditor>).Item2 == (baseEdit.Tag as Tuple<MvvResult, int, ReferenceEditor>).Item2);

				// Remove binding while on some event 
				foreach (var tempEditor in editors)
				{
					tempEditor.EditValueChanging -= OnReferenceEditorEditValueChanging;
				}

				editor.Focus();
				currentEditor.EditValue = value;
				currentEditor.DoValidate();
				if (currentEditor is TextEdit textEdit)
				{
					textEdit.SelectionStart = textEdit.Text.Length;
					textEdit.SelectionLength = 0;
					textEdit.ScrollToCaret();
				}

				// Restore binding
				foreach (var tempEditor in editors)
				{
					tempEditor.EditValueChanging -= OnReferenceEditorEditValueChanging;
					tempEditor.EditValueChanging += OnReferenceEditorEditValueChanging;
				}
				return true;

			};

			// The action holds the new and old values with the setter for each direction.
			var action = new CompletedUserActionWithSavedValues<object>(e.NewValue, e.OldValue, setValue, setValue);
			userActionManager.Do(action);
		}

		/// <summary>
		/// Undo and redo keys are checked before normal key handling, whichever control has focus.
		/// </summary>
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			if (UndoRedoHelper.HandleUndoRedoKeys(keyData, userActionManager))
			{
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		#endregion

		/// <summary>
		/// Hides parameter editors whose value type id is in the list. It never shows an editor
		/// again. A null list is stored and changes nothing.
		/// </summary>
		public void FilterParameterItems(int[] filterIds)
		{
			this.filterIds = filterIds;
			if (filterIds != null)
			{
				foreach (Control control in groupParameters.Controls)
				{
					if (control is CParameterEditor && filterIds.Contains((control as CParameterEditor).MvvValue.ValueType.Id))
					{
						(control as CParameterEditor).Visible = false;
					}
				}
			}
		}

		#region properties
		public XElement Element
		{
			get { return xElement; }
			set { xElement = value; }
		}

		public ITreeViewData TreeViewDataInfo
		{
			get;
			set;
		}
		#endregion

		/// <summary>
		/// Turns off the ribbon's right-click customization menu.
		/// </summary>
		private void ribbon_ShowCustomizationMenu(object sender, RibbonCustomizationMenuEventArgs e)
		{
			e.ShowCustomizationMenu = false;
		}

		/// <summary>
		/// Working copy that the editors and grid change. `OriginalViewData` is the object the
		/// caller passed in.
		/// </summary>
		public ObjectFunctionViewData viewData { get; set; }
		public ObjectFunctionViewData OriginalViewData { get; set; }

		/// <summary>
		/// Hides the Save and Cancel buttons. The ribbon save button stays hidden unless
		/// `ShowRibbonCommitBtn(true)` is called.
		/// </summary>
		public void HideEditButtons()
		{
			panelBottom.Visible = false;
		}

		/// <summary>
		/// Returns null unless the owner is a grid. Otherwise it sets that grid's first view to
		/// print selected rows only, which changes the owner's own option, and returns the grid.
		/// </summary>
		public List<IPrintable> GetPrintableControls()
		{
			if (!(OwnerObject is GridControl)) return null;
			var currentGrid = OwnerObject as GridControl;

			var iPrintableList = new List<IPrintable>();
			(currentGrid.Views[0] as GridView).OptionsPrint.PrintSelectedRowsOnly = true;
			iPrintableList.Add(currentGrid);

			return iPrintableList;
		}

		/// <summary>
		/// Reacts to a fuse type change on type 9 limit editors that use a value-unit edit. If the
		/// changed value is a `CaptionNamePair` named "Custom", `EnableEditors(false)` is called;
		/// otherwise `DisableEditors`.
		/// </summary>
		private void ViewData_FuseTypeChanged(object sender, Util.EventArgs<IMeasurementViewValue> e)
		{
			var endValEditors = editControls.Where(x => x.MvvValue is MvvLimit && x.MvvValue.ValueType.Id == 9);
			foreach (var endValue in endValEditors)
			{
				if (endValue.Editor is CValueUnitEdit)
				{
					if (e.Value.TempValue is CaptionNamePair && (e.Value.TempValue as CaptionNamePair).Name.Equals("Custom"))
					{
						(endValue.Editor as CValueUnitEdit).EnableEditors(false);
					}
					else
					{
						(endValue.Editor as CValueUnitEdit).DisableEditors();
					}
				}
			}

		}

		/// <summary>
		/// Switches the ribbon save button between always shown and never shown.
		/// </summary>
		public void ShowRibbonCommitBtn(bool show)
		{
			btnSave.Visibility = show ? BarItemVisibility.Always : BarItemVisibility.Never;
		}

		#region gridView1

		/// <summary>
		/// Runs whenever a grid cell opens an editor. The repository items are shared by all rows,
		/// so their lists, buttons and text style are rebuilt each time from the row being edited.
		/// `ReadOnly` is set on the item the grid offered, which is the one kept for type ids that
		/// the switch does not handle.
		/// </summary>
		private void gridView1_CustomRowCellEditForEditing(object sender, CustomRowCellEditEventArgs e)
		{
			GridView grid = sender as GridView;
			var focusedData = (grid.DataSource as List<IMeasurementViewValue>);

			// Grouping and sorting make row handles differ from list positions. The handle is
			// mapped to its data source index before indexing the list.
			focusedItem = focusedData[grid.GetDataSourceRowIndex(e.RowHandle)];

			if (!focusedItem.AllowCutomValues)
			{
				e.RepositoryItem.ReadOnly = true;
			}
			else
			{
				e.RepositoryItem.ReadOnly = false;
			}

			// Type 5 uses the integer combo. Typing is allowed only when custom values are
			// allowed, and a regex mask limits input to digits. The list holds the row's
			// attributes, and the dropdown button is hidden when the list is empty.
			switch (focusedItem.ValueType.Id)
			{
				// Integer
				case 5:
					if (!focusedItem.AllowCutomValues)
					{
						repositoryItemIntegerComboBox.TextEditStyle = TextEditStyles.HideTextEditor;
					}
					else
					{
						repositoryItemIntegerComboBox.TextEditStyle = TextEditStyles.Standard;
					}

					repositoryItemIntegerComboBox.Items.Clear();
					foreach (CaptionNamePair name in focusedItem.Attributes)
					{
						repositoryItemIntegerComboBox.Items.Add(name);
					}

					if (repositoryItemIntegerComboBox.Items.Count == 0)
					{
						repositoryItemIntegerComboBox.Buttons[0].Visible = false;
					}
					else
					{
						repositoryItemIntegerComboBox.Buttons[0].Visible = true;

					}

					repositoryItemIntegerComboBox.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
					repositoryItemIntegerComboBox.Mask.EditMask = @"[0-9]*";

					// edit value from DBdefault value only for Integer element
					if (!(focusedItem.DefaultValues is null) && focusedItem.DefaultValues.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard).Count() != 0)
					{
						// The first regional default is matched to an attribute by name. It is
						// written only while an edit owns the item; if no attribute matches, null
						// is written.
						var editValueName = focusedItem.DefaultValues.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard).ToList()[0].KeyStringName;

						CaptionNamePair editValue = focusedItem.Attributes.FirstOrDefault(x => x.Name.Equals(editValueName));
						if (repositoryItemIntegerComboBox.OwnerEdit != null)
						{
							repositoryItemIntegerComboBox.OwnerEdit.EditValue = editValue;
						}
					}

					e.RepositoryItem = repositoryItemIntegerComboBox;

					break;
				// Types 7 and 18 share the value-unit combo. Typing needs both custom values
				// allowed and an editable row, and attributes are listed only for editable rows.
				case 7:
					if (!focusedItem.AllowCutomValues || !focusedItem.Editable)
					{
						repositoryItemValueUnit.TextEditStyle = TextEditStyles.HideTextEditor;
					}
					else
					{
						repositoryItemValueUnit.TextEditStyle = TextEditStyles.Standard;
					}
					repositoryItemValueUnit.Items.Clear();
					if (focusedItem.Editable)
					{
						foreach (CaptionNamePair name in focusedItem.Attributes)
						{
							repositoryItemValueUnit.Items.Add(name);
						}
					}

					if (repositoryItemValueUnit.Items.Count == 0)
					{
						repositoryItemValueUnit.Buttons[0].Visible = false;
					}
					else
					{
						repositoryItemValueUnit.Buttons[0].Visible = true;
					}

					if (!(focusedItem.DefaultValues is null) && focusedItem.DefaultValues.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard).Count() != 0)
					{
						var editValueName = focusedItem.DefaultValues.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard).ToList()[0].KeyStringName;

						CaptionNamePair editValue = focusedItem.Attributes.FirstOrDefault(x => x.Name.Equals(editValueName));
					}

					e.RepositoryItem = repositoryItemValueUnit;

					break;
				// Yes/No choices come from localized resources and are rebuilt on each edit.
				case 25:

					repositoryItemYesNoBool.Items.Clear();
					repositoryItemYesNoBool.Items.Add(Resources.Yes);
					repositoryItemYesNoBool.Items.Add(Resources.No);
					e.RepositoryItem = repositoryItemYesNoBool;

					break;
				case 18:
					if (!focusedItem.AllowCutomValues || !focusedItem.Editable)
					{
						repositoryItemValueUnit.TextEditStyle = TextEditStyles.HideTextEditor;
					}
					else
					{
						repositoryItemValueUnit.TextEditStyle = TextEditStyles.Standard;
					}
					repositoryItemValueUnit.Items.Clear();

					if (focusedItem.Editable)
					{
						foreach (CaptionNamePair name in focusedItem.Attributes)
						{
							repositoryItemValueUnit.Items.Add(name);
						}
					}

					if (repositoryItemValueUnit.Items.Count == 0)
					{
						repositoryItemValueUnit.Buttons[0].Visible = false;
					}
					else
					{
						repositoryItemValueUnit.Buttons[0].Visible = true;

					}

					if (!(focusedItem.DefaultValues is null) && focusedItem.DefaultValues.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard).Count() != 0)
					{
						var editValueName = focusedItem.DefaultValues.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard).ToList()[0].KeyStringName;

						CaptionNamePair editValue = focusedItem.Attributes.FirstOrDefault(x => x.Name.Equals(editValueName));
					}

					e.RepositoryItem = repositoryItemValueUnit;


					break;
				// Type 9 first parses the selection-from-file data. Auto-calculated tables other
				// than "Custom" get a read-only item, and a row without a value is hidden. Other
				// tables get an empty list with no dropdown button. Parse errors are logged, and
				// the grid's default item is kept.
				case 9:
					try
					{

						viewData.SelFromFileObj.parseSelectionFromFileObjectSimpleNode(focusedItem.Values, viewData.Values);
						if (!focusedItem.AllowCutomValues || (viewData.SelFromFileObj?.Table != null && viewData.SelFromFileObj.Table.Name.Equals("Custom")))
						{
							repositoryItemValueUnit.TextEditStyle = TextEditStyles.HideTextEditor;
						}
						else
						{
							repositoryItemValueUnit.TextEditStyle = TextEditStyles.Standard;
						}

						if (viewData.SelFromFileObj != null)
						{
							if (viewData.SelFromFileObj.AutoCalculated && !viewData.SelFromFileObj.Table.Name.Equals("Custom"))
							{
								e.RepositoryItem = repositoryItemReadOnly;

								if (focusedItem.TempValue == null)
								{
									focusedItem.Visible = false;
								}
							}
							else
							{
								repositoryItemSelectionFromFile.Items.Clear();
								repositoryItemSelectionFromFile.Buttons[0].Visible = false;

								e.RepositoryItem = repositoryItemSelectionFromFile;
							}
						}
					}
					catch (Exception err)
					{
						MLogger.WriteError("SelectionFromFile error", err);
					}
					break;
			}
		}

		/// <summary>
		/// Empties the context menu of every repository editor.
		/// </summary>
		private void RepositoryItem_BeforeShowMenu(object sender, BeforeShowMenuEventArgs e)
		{
			e.Menu.Items.Clear();
		}

		/// <summary>
		/// Shows a row only when its "Available" field is true.
		/// </summary>
		private void gridView1_CustomRowFilter(object sender, RowFilterEventArgs e)
		{
			bool available = (bool)(sender as GridView).GetListSourceRowCellValue(e.ListSourceRow, "Available");
			e.Visible = available;
			e.Handled = true;
		}

		/// <summary>
		/// Status cells are blank for NEW and show the caption otherwise. The outer group header
		/// shows the translated category only for CONTROL rows. The inner header shows the
		/// translation for other categories and keeps the `Category` label text for CONTROL rows.
		/// </summary>
		private void gridView1_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
		{
			var gridView = sender as GridView;

			if (e.Column == this.colStatus)
			{
				if ((e.Value as GeneralStatusWraper)?.Value == GeneralStatus.NEW)
				{
					e.DisplayText = "";
				}
				else
				{
					e.DisplayText = (e.Value as GeneralStatusWraper)?.Caption;
				}
			}
			else if (e.Column == this.colGroupName)
			{
				var categoryIndex = (DataHelper.CategoryIndex)gridView.GetListSourceRowCellValue(e.ListSourceRowIndex, "CategoryIndex");
				if (categoryIndex != DataHelper.CategoryIndex.CONTROL)
				{
					e.DisplayText = "";
				}
				else
				{
					e.DisplayText = (categoryIndex as Enum).GetTranslation();
				}
			}
			else if (e.Column == this.colTitleGroup)
			{
				var categoryIndex = (DataHelper.CategoryIndex)gridView.GetListSourceRowCellValue(e.ListSourceRowIndex, "CategoryIndex");
				if (categoryIndex != DataHelper.CategoryIndex.CONTROL)
				{
					e.DisplayText = (categoryIndex as Enum).GetTranslation();
				}
			}
		}

		/// <summary>
		/// Group rows can never collapse, which matches the hidden expand buttons.
		/// </summary>
		private void gridView1_GroupRowCollapsing(object sender, RowAllowEventArgs e)
		{
			e.Allow = false;
		}

		/// <summary>
		/// Custom grouping on the category column. The result is set to 1 only when the second row
		/// has CONTROL category and the first row is not a limit; otherwise the grid's incoming
		/// result stays. Setting Handled stops the default value comparison.
		/// </summary>
		private void GridView1_CustomColumnGroup(object sender, CustomColumnSortEventArgs e)
		{
			if (e.Column == this.colGroupName)
			{
				DataHelper.CategoryIndex index = (DataHelper.CategoryIndex)(e.RowObject2 as IMeasurementViewValue).CategoryIndex;
				if (index == DataHelper.CategoryIndex.CONTROL && !(e.RowObject1 is MvvLimit))
				{
					e.Result = 1;
				}
				e.Handled = true;
			}
		}

		/// <summary>
		/// Negative handles are group rows, and focus is moved off them to a data row. From the
		/// initial `int.MinValue` it goes to row 0. A mouse click returns to the previous row.
		/// Arrow keys step past the group in the direction of travel: moving down from handle 3
		/// gives 4. The result is clamped to 0 through `DataRowCount - 1`.
		/// </summary>
		private void GridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			int rowIndex = -1;
			if (e.FocusedRowHandle == GridControl.AutoFilterRowHandle || e.FocusedRowHandle == GridControl.NewItemRowHandle)
			{
				return;
			}

			GridView gridView = (GridView)sender;
			if (e.FocusedRowHandle < 0)
			{
				if (e.PrevFocusedRowHandle == int.MinValue)
				{
					rowIndex = 0;
				}
				else if (MouseButtons == MouseButtons.Left || MouseButtons == MouseButtons.Right)
				{
					rowIndex = e.PrevFocusedRowHandle;
				}
				else
				{
					int prevVisibleIndex = gridView.GetVisibleIndex(e.PrevFocusedRowHandle);
					int visibleIndex = gridView.GetVisibleIndex(e.FocusedRowHandle);
					if (prevVisibleIndex > visibleIndex)
					{
						rowIndex = e.PrevFocusedRowHandle - 1;
					}
					else
					{
						rowIndex = e.PrevFocusedRowHandle + 1;
					}

					if (rowIndex < 0)
					{
						rowIndex = 0;
					}

					if (rowIndex >= gridView.DataRowCount)
					{
						rowIndex = gridView.DataRowCount - 1;
					}
				}
				gridView.FocusedRowHandle = rowIndex < 0 ? 0 : rowIndex;
			}
		}

		/// <summary>
		/// Cancels opening a cell editor when `AllowEditor` refuses the focused row in the current
		/// mode.
		/// </summary>
		private void gridView1_ShowingEditor(object sender, CancelEventArgs e)
		{
			var focusedObj = (sender as GridView).GetFocusedRow() as IMeasurementViewValue;
			e.Cancel = !AllowEditor(focusedObj, this.editMode);
		}

		/// <summary>
		/// Uses exact type checks, so subclasses of `MvvParameter` or `MvvLimit` are refused. A
		/// null row is refused. An unknown mode is refused.
		/// </summary>
		private bool AllowEditor(IMeasurementViewValue focusedObj, FunctionControlEditMode editMode)
		{
			if (focusedObj == null)
			{
				return false;
			}

			switch (editMode)
			{
				case FunctionControlEditMode.ShownMode:
					return false;
				case FunctionControlEditMode.EditMode:
					return true;
				case FunctionControlEditMode.Parameters:
					return focusedObj.GetType() == typeof(MvvParameter);
				case FunctionControlEditMode.WithLimits:
					return focusedObj.GetType() == typeof(MvvParameter) || focusedObj.GetType() == typeof(MvvLimit);
				default:
					return false;
			}
		}

		/// <summary>
		/// Selects the number in front of the first space, so "12.5 mV" selects "12.5". Text
		/// without a space is selected whole. A null value only moves the selection start to 0.
		/// </summary>
		private void repositoryItemValueUnit_DoubleClick(object sender, EventArgs e)
		{
			var editor = sender as ComboBoxEdit;
			editor.SelectionStart = 0;
			if (editor.EditValue != null)
			{
				int index = editor.EditValue.ToString().IndexOf(" ");
				editor.SelectionLength = index < 0 ? editor.EditValue.ToString().Length : index;
			}
		}

		#endregion
	}
}
