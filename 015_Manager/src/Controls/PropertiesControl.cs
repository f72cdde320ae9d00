/*
 * Presents the parameters of a selected object in a vertical property grid, chooses an editor for
 * each row, and writes edits back to the parameter objects and to the object's XML element,
 * recording many of them for undo and redo. Setting SelectedPageGroup sets the current region,
 * builds the parameter collection and binds it through collection_ListChanged, which also expands
 * multi-value parameters into separate rows. Two grid events pick editors by descriptor type and
 * value data type id, configuring shared repository items afresh for each row. Chained reference
 * choices are edited in a popup whose rows are rebuilt by updatePopupContainerControl and
 * committed when the popup closes. The fields parameters, focusedParameterDescriptor and isLoading
 * are read and written by many handlers and tie these paths together.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Globalization;

using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraGrid.Views.Grid;

using Manager.Database;
using Manager.Database.StructureDefinition;
using Manager.Database.StructureDefinition.Parameters;
using Manager.DevHelper.AdvancedGUI;
using Manager.Util;
using Manager.WindowsComponents;
using Manager.ExtendedControls;
using Manager.AppUtility;
using Manager.Util.UndoRedo;
using InterLayer;
using static InterLayer.InterLayer;
using InterLayer.Common;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.DBParameters.DataSets.StructureObjects;
using InterLayer.DBParameters.DataSets.StructureParameters;
using InterLayer.Fuses;
using DevExpress.Utils;

namespace Manager.Controls
{
    /// <summary>
    /// The editors in the grid are repository items created once and shared by every row, so each
    /// editing event reconfigures their items, style and mask for the row being edited. Editing a
    /// collection parameter opens popupContainerControl1, which is filled with ReferenceControl
    /// rows. Many handlers read focusedParameterDescriptor, so they act on whichever row last took
    /// focus.
    /// </summary>
    public class PropertiesControl : XtraUserControl
    {
        /// <summary>
        /// A popup row: a small caption label with one editor beneath it, bound to the
        /// PropertyParameter that editor changes. popupContainer_Closed finds these rows among the
        /// popup's controls and reads their editors, and clearAll_Click reaches the parameter
        /// through Parameter.
        /// </summary>
        internal class ReferenceControl : Control, IPropertyParameterControl
        {
            // this control should serve as load container for other controls (combo, textbox, listbox)

            public Control ItemControl { get; set; }
            public PropertyParameter Parameter { get; set; }

            /// <summary>
            /// Lays out top to bottom: the label at the top, five pixels from the left, the editor
            /// right under it, and five pixels of margin below the editor. The width only grows, to
            /// the larger of label and editor, so a 40 pixel label over a 120 pixel editor leaves
            /// the control at least 120 wide. Any layout failure is rethrown wrapped with a fixed
            /// message, keeping the inner exception.
            /// </summary>
            internal ReferenceControl(string labelText, Control control, PropertyParameter parameter)
            {
                try
                {
                    Parameter = parameter;
                    // With GrowOnly the control may enlarge to fit its children but never shrinks
                    // below the size set here.
                    SetAutoSizeMode(AutoSizeMode.GrowOnly);
                    LabelControl label = new LabelControl
                    {
                        Text = labelText,
                        Font = new System.Drawing.Font("Helvetica", 6.0f),
                        Top = 0,
                        Left = 5
                    };
                    // The label's width is measured from its text in its own font so long captions
                    // are not cut off.
                    label.Width = TextRenderer.MeasureText(labelText, label.Font).Width;
                    ItemControl = control;
                    ItemControl.Top = label.Bottom;
                    // Height is taken from the editor's bottom, so it already includes the label
                    // above it; updatePopupContainerControl sums these heights to size the popup.
                    this.Height = ItemControl.Bottom + 5;
                    if (this.Width < label.Width) this.Width = label.Width;
                    if (this.Width < ItemControl.Width) this.Width = ItemControl.Width;
                    this.Controls.Add(label);
                    this.Controls.Add(ItemControl);
                }
                catch (Exception e)
                {
                    throw new Exception("Error on creating ReferenceControl", e);
                }

            }

            /// <summary>
            /// Selects the first combo item whose text, as produced by
            /// DatasourceHelper.ValueToString with no data type, equals the given value, then
            /// stops. A null value, no match, or a non-combo editor leaves the selection as it was.
            /// Changing the selection raises the combo's SelectedIndexChanged, so the handler
            /// attached in updatePopupContainerControl runs and writes into the parameter.
            /// </summary>
            internal void SetEditValue(string value)
            {
                try
                {
                    if (ItemControl is ComboBoxEdit)
                    {
                        foreach (object ob in (ItemControl as ComboBoxEdit).Properties.Items)
                        {
                            if (Database.GUIDataHelper.DatasourceHelper.ValueToString(ob, null).Equals(value))
                            {
                                (ItemControl as ComboBoxEdit).SelectedItem = ob;
                                return;
                            }
                        }
                    }


                }
                catch (Exception ex)
                {
                    throw new Exception("Error on SetEditValue", ex);
                }
            }

            /// <summary>
            /// Like the overload above, but compares each item's ToString with the bound
            /// parameter's current value. When Parameter.Value is null the ToString call throws,
            /// and that exception comes back wrapped with this method's message.
            /// </summary>
            internal void SetEditValue()
            {
                try
                {
                    if (ItemControl is ComboBoxEdit)
                    {
                        foreach (object ob in (ItemControl as ComboBoxEdit).Properties.Items)
                        {
                            if (ob.ToString().Equals(Parameter.Value.ToString()))
                            {
                                (ItemControl as ComboBoxEdit).SelectedItem = ob;
                                break;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("Error on SetEditValue()", e);
                }
            }

            /// <summary>
            /// Selects index zero of a combo and returns that item's text; for any other editor it
            /// returns an empty string. Failures are rethrown wrapped.
            /// </summary>
            internal string SetFirstValueIfCombo()
            {
                try
                {
                    if (ItemControl is ComboBoxEdit)
                    {
                        (ItemControl as ComboBoxEdit).SelectedIndex = 0;
                        return (ItemControl as ComboBoxEdit).SelectedItem.ToString();
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("Error on SetFirstValueIfCombo", e);
                }
                return "";
            }

            /// <summary>
            /// Only combo rows are cleared: the selection is emptied and the parameter's value set
            /// to null, while text rows keep their text. clearAll_Click calls this for each row
            /// before clearing the parameters that look in on the cleared one.
            /// </summary>
            internal void ClearValue()
            {
                if (ItemControl is ComboBoxEdit)
                {
                    (ItemControl as ComboBoxEdit).SelectedIndex = -1;
                    Parameter.Value = null;
                }
            }
        }

        /// <summary>
        /// A single static object, so all instances of this control share one lock.
        /// </summary>
        public static readonly object myLock = new object();

        public PropertiesControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// History of user edits for this control. Popup commits, grid value changes and
        /// affiliation picks are each wrapped in an IUserAction and passed to Do, and ProcessCmdKey
        /// routes the undo and redo keys here.
        /// </summary>
        UserActionManager userActionManager = new UserActionManager(512);

        /// <summary>
        /// Runs before the focused child handles the key, so undo and redo work even while a grid
        /// editor has focus; returning true stops further processing of the key.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            // Check for key combination Ctrl+Z.
            if (UndoRedoHelper.HandleUndoRedoKeys(keyData, userActionManager)) return true;

            return base.ProcessCmdKey(ref msg, keyData);
        }

        SelectedObject selectedPageGroup;

        /// <summary>
        /// Assigning a page group immediately rebuilds and rebinds the grid, so the value must not
        /// be null.
        /// </summary>
        public SelectedObject SelectedPageGroup
        {
            get { return selectedPageGroup; }
            set
            {
                selectedPageGroup = value;
                OnSelectedPageGroupChanged();
            }
        }

        /// <summary>
        /// The current region is set first because the parameter collection, the editors and the
        /// combo lists all read Constants.CurrentRegion through GetByRegion. The fresh collection
        /// is stored in the parameters field and passed as sender, the same way the popup handlers
        /// refresh the grid.
        /// </summary>
        void OnSelectedPageGroupChanged()
        {
            Constants.CurrentRegion = this.selectedPageGroup.DatasourceTV.Header.DatabaseRegion;
            parameters = ParameterHelper.getParameterCollection(selectedPageGroup, true);
            this.collection_ListChanged(parameters, null);
        }

        /// <summary>
        /// Rebinds the grid to a collection; sender must be a PropertyParameterCollection and the
        /// event arguments are unused. Parameters whose definition id is 626 are dropped, and each
        /// of them that carries values is replaced by one cloned row per value, appended after the
        /// others. For example, five ordinary parameters plus one 626 parameter with three values
        /// give eight rows, the last three grouped under a category named after the 626 parameter.
        /// The rebuilt list is copied into the same collection instance, so the parameters field
        /// and the grid keep pointing at one object.
        /// </summary>
        void collection_ListChanged(object sender, ListChangedEventArgs e)
        {
            var _parameters = sender as PropertyParameterCollection;
            var _virtualParameters = new PropertyParameterCollection();

            // The ordinary parameters go first, in their existing order; the grid does not sort,
            // so this order is what the user sees.
            _virtualParameters.AddRange(
                    _parameters.Where(p => p.ParameterDefinition.Id != 626).ToList()
                );

            //// multiple parameters
            foreach (PropertyParameter parameter in _parameters)
            {
                if (parameter.ParameterDefinition.Id == 626 && parameter.Values != null && parameter.Values.Count > 0)
                {
                    // create pase as many as multiple parameters values are
                    foreach (SimpleNode value in parameter.Values)
                    {
                        // Each clone takes its definition from the child of the value, its
                        // category from the multi-value parameter's name, and its value from the
                        // XML of the multi-value parameter.
                        PropertyParameter clonedParameter = new PropertyParameter();
                        clonedParameter.ParameterDefinition =
                            (parameter.Values.FirstOrDefault(dpc => dpc.Id == value.Id)).DataParameterChild as StructureParameter;
                        clonedParameter.Category = parameter.ParameterDefinition.Name;
                        // The flag is written on the child definition object itself and marks the
                        // expanded rows as not locally editable.
                        clonedParameter.ParameterDefinition.PcEditableLocal = false;
                        // Picks, from all Value descendants of the multi-value parameter's XML
                        // element, the one whose ID attribute equals the child's id, and yields
                        // null when the parameter has no XML element or nothing matches.
                        XElement parameterNameStrinId = (parameter.XMLElement?.Descendants(MStructure.Value.StringValue).FirstOrDefault(v => ((string)v.Attribute(MStructure.AttributeID.StringValue)).Equals(value.DataParameterChildsId.ToString())));
                        ParameterHelper.ParseValueObject(clonedParameter, parameterNameStrinId);
                        _virtualParameters.Add(clonedParameter);
                    }
                }
            }

            // Layout of the control and the grid is suspended while rows are replaced, so the grid
            // does not relayout once per change.
            SuspendLayout();
            this.propertyGridControl1.SuspendLayout();
            // While isLoading is true the collection is not touched and the grid keeps its current
            // binding; updatePopupContainerControl sets it and popupContainer_Closed clears it,
            // and repositoryItemComboBox_Popup holds it briefly.
            if (!this.isLoading)
            {
                try
                {
                    // The update runs on the grid's thread, invoking across threads when the
                    // caller is elsewhere.
                    this.propertyGridControl1.InvokeIfRequired(() =>
                    {
                        // Since the 626 entries are removed from the collection here, a later call
                        // on the same collection finds none to expand and keeps the clones already
                        // in it. An empty rebuilt list leaves the collection unchanged, which
                        // happens when it is empty or holds only 626 parameters without values.
                        if (_virtualParameters.Any())
                        {
                            _parameters.Clear();
                            _parameters.AddRange(_virtualParameters);
                        }
                        // Clearing the selection first makes the assignment below take effect even
                        // when the same collection instance is passed again.
                        this.propertyGridControl1.SelectedObjects = null;
                        PropertyGridControl propertyGridControl1 = this.propertyGridControl1;
                        // The grid receives a one-element array, so the whole collection is a
                        // single selected object whose property descriptors become the rows.
                        object[] selectedObjects = new PropertyParameterCollection[1] { _parameters };
                        propertyGridControl1.SelectedObjects = selectedObjects;
                    }
                    );
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            propertyGridControl1.ResumeLayout();
            ResumeLayout();
        }

        /// <summary>
        /// Writes the chosen item's Name into the row's parameter and then rebuilds the popup,
        /// since a different choice can lead to a different chain of child parameters. An emptied
        /// selection sets the value to null and returns without rebuilding. The sender must be a
        /// ComboBoxEditEx inside a ReferenceControl; exceptions are logged, not thrown.
        /// </summary>
        private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ComboBoxEditEx comboBox = sender as ComboBoxEditEx;
                ReferenceControl control = comboBox.Parent as ReferenceControl;
                if (comboBox.SelectedItem == null)
                {
                    control.Parameter.Value = null;
                    return;
                }
                // Items must be CaptionNamePair; the stored value is the pair's Name, which the
                // popup later matches against node KeyStringName or Name.
                control.Parameter.Value = (comboBox.SelectedItem as CaptionNamePair).Name;
                updatePopupContainerControl();
            }
            catch (Exception exc)
            {
                MLogger.WriteError(" listBox_SelectedIndexChanged:", exc, true);
            }
        }

        /// <summary>
        /// Text rows store the raw EditValue and do not rebuild the popup, because a text row
        /// always ends the chain.
        /// </summary>
        private void textBox_EditValueChanged(object sender, EventArgs e)
        {
            TextEdit textBox = sender as TextEdit;
            ReferenceControl control = textBox.Parent as ReferenceControl;
            control.Parameter.Value = textBox.EditValue;
        }

        /// <summary>
        /// Descriptor of the grid row that last took focus. updatePopupContainerControl, the
        /// validation handlers, the combo popup and close handlers and the affiliation button all
        /// act on it, so they assume the focused row is the one being edited.
        /// </summary>
        PropertyDescriptor focusedParameterDescriptor;
        /// <summary>
        /// The collection bound to the grid. It is replaced when a page group is selected and when
        /// a row takes focus, and the popup appends hidden child parameters to it.
        /// </summary>
        PropertyParameterCollection parameters;
        /// <summary>
        /// Refreshes both shared fields from the grid. When the row is null nothing changes; when
        /// the descriptor lookup throws, the error is logged and the previous descriptor stays in
        /// use while the collection is already updated.
        /// </summary>
        private void FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (e.Row != null)
            {
                parameters = (sender as PropertyGridControl).SelectedObject as PropertyParameterCollection;
                try
                {
                    focusedParameterDescriptor = (sender as PropertyGridControl).GetPropertyDescriptor(e.Row);
                }
                catch (Exception exc)
                {
                    MLogger.WriteError("Can not create repository editor:", exc, true);
                }
            }
        }

        /// <summary>
        /// When true, collection_ListChanged leaves the grid binding alone.
        /// </summary>
        bool isLoading = false;

        /// <summary>
        /// The grid row last picked in the affiliation form; cleared each time the affiliation
        /// button is pressed.
        /// </summary>
        object selectedAffiliationFromFileRow;

        /// <summary>
        /// Rebuilds the popup rows for the focused collection parameter by walking a chain: each
        /// parameter whose definition has values becomes a combo row, and the chosen node's
        /// structure-parameter child becomes the next step; a parameter without values becomes a
        /// text row and ends the chain, as does any node that leads nowhere. The height starts at
        /// 25 and adds each row and the button line, so two 40 pixel rows give 25 + 40 + 40 + 15 =
        /// 120. Errors are logged and layout is always resumed.
        /// </summary>
        private void updatePopupContainerControl()
        {
            SuspendLayout();
            this.popupContainerControl1.SuspendLayout();
            int height = 25;
            ComboBoxEditEx comboBox = null;
            TextEditEx textBox = null;
            ReferenceControl control = null;
            ReferenceControl lastControl = null;
            // Set before the chain is built and not cleared here, so the grid binding stays frozen
            // until popupContainer_Closed clears it.
            isLoading = true;
            try
            {
                // update popup control if is opened
                if (focusedParameterDescriptor != null && focusedParameterDescriptor is PropertyParameterCollectionDescriptor)
                {
                    // Old rows are discarded; their parameters keep whatever values they were
                    // given.
                    this.popupContainerControl1.Controls.Clear();
                    PropertyParameter parameter = (focusedParameterDescriptor as PropertyParameterCollectionDescriptor).GetPropertyParameter();

                    SimpleNode simpleNode = null;
                    PropertyParameter traverseParameter = parameter;
                    // The loop ends only when a step sets traverseParameter to null.
                    while (traverseParameter != null)
                    {
                        // A null definition makes the comparison false, so such a parameter gets a
                        // text row.
                        if (traverseParameter.ParameterDefinition?.Values.Count > 0)
                        {
                            // for ComboBox controls
                            comboBox = new ComboBoxEditEx(traverseParameter);
                            control = new ReferenceControl(traverseParameter.ParameterDefinition.Caption, comboBox, traverseParameter);
                            // The handler is attached before any item is selected, so selecting a
                            // default below already writes into the parameter and rebuilds the
                            // popup.
                            comboBox.SelectedIndexChanged += new EventHandler(comboBox_SelectedIndexChanged);

                            // With a value the next step follows that value; without one a default
                            // is chosen first.
                            if (traverseParameter.Value != null)
                            {
                                // Nodes are filtered by the current region, the second argument
                                // being the negation of Constants.Nadstandard, and matched on
                                // KeyStringName.
                                SimpleNodes simpleNodes = traverseParameter.ParameterDefinition.Values.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard);
                                simpleNode = simpleNodes.FirstOrDefault(n => n.KeyStringName.Equals(traverseParameter.Value.ToString()));
                                if (simpleNode == null && simpleNodes.Count != 0)
                                    simpleNodes = traverseParameter.ParameterDefinition.Values.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard);

                                // A structure-parameter child becomes the next step. It is looked
                                // up by id in the bound collection; if absent, a hidden parameter
                                // with the global definition of that id is appended, so later
                                // walks, the close handler and removeFromXML find the same object.
                                if (simpleNode?.DataParameterChildsId != null && simpleNode.DataParameterChildType == ParameterChildType.Structure_parameter)
                                {
                                    traverseParameter = parameters.FirstOrDefault(p => p.ParameterDefinition?.Id == simpleNode.DataParameterChildsId);
                                    if (traverseParameter == null)
                                    {
                                        traverseParameter = new PropertyParameter
                                        {
                                            ParameterDefinition = InterLayer.InterLayer.IntLayer.StructureParameters.FirstOrDefault(p => p.Id.Equals(simpleNode.DataParameterChildsId))
                                        };
                                        traverseParameter.Visible = false;
                                        parameters.Add(traverseParameter);
                                    }
                                }
                                else if (simpleNode?.DataParameterChildType == ParameterChildType.Reference_button_AND_Reference_checkButton)
                                {
                                    traverseParameter = null;
                                }
                                else
                                {
                                    simpleNodes = traverseParameter.ParameterDefinition.Values.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard);
                                    simpleNode = simpleNodes.FirstOrDefault(n => n.Name.Equals(traverseParameter.Value.ToString()));
                                    if (simpleNode != null && simpleNode.DataParameterChildType == ParameterChildType.Structure_parameter)
                                    {
                                        // getting RD - can be different
                                        traverseParameter = parameters.FirstOrDefault(p => p.ParameterDefinition?.Id == simpleNode.DataParameterChildsId);
                                        // A new hidden parameter is added only when no match was
                                        // found on the line above and the child id is set.
                                        if (traverseParameter == null && simpleNode.DataParameterChildsId != null)
                                        {
                                            traverseParameter = new PropertyParameter
                                            {
                                                ParameterDefinition = InterLayer.InterLayer.IntLayer.StructureParameters.FirstOrDefault(p => p.Id.Equals(simpleNode.DataParameterChildsId))
                                            };
                                            traverseParameter.Visible = false;
                                            parameters.Add(traverseParameter);
                                        }
                                    }
                                    else
                                    {
                                        traverseParameter = null;
                                    }
                                }
                            }
                            else
                            {
                                // The last value stored for this parameter id in the application
                                // settings is used when the combo offers it; otherwise the name of
                                // the parameter's first attribute is used. Unlike the branch
                                // above, the region lookups here pass false as the second
                                // argument.
                                LastUsedParameter lp = ApplicationSettings.ApplicationSettingsPoco.LastUsedObjectParameters.FirstOrDefault(p => p.Id == traverseParameter.ParameterDefinition?.Id);
                                if (lp != null && (control.ItemControl as ComboBoxEdit).Properties.Items.Contains(lp.Value))
                                {
                                    control.SetEditValue(lp.Value);
                                    SimpleNodes simpleNodes = traverseParameter.ParameterDefinition.Values.GetByRegion(Constants.CurrentRegion, false);
                                    simpleNode = simpleNodes.FirstOrDefault(n => n.KeyStringName.Equals(lp.Value));
                                    // When the last-used value matches no region node, the first
                                    // region node decides the next step.
                                    if (simpleNode == null && simpleNodes.Count != 0)
                                        simpleNode = simpleNodes[0];
                                }
                                else
                                {
                                    // With no attributes the name is null and nothing is selected.
                                    // The lookup below reads traverseParameter.Value, which at
                                    // this point is only set if the selection just made went
                                    // through the SelectedIndexChanged handler.
                                    control.SetEditValue(traverseParameter.Attributes.FirstOrDefault()?.Name);
                                    SimpleNodes simpleNodes = traverseParameter.ParameterDefinition.Values.GetByRegion(Constants.CurrentRegion, false);
                                    simpleNode = simpleNodes.FirstOrDefault(n => n.KeyStringName.Equals(traverseParameter.Value.ToString()));
                                }

                                // Same step rule as above; a new hidden parameter is created only
                                // when the child id is set.
                                if (simpleNode != null && simpleNode.DataParameterChildType == ParameterChildType.Structure_parameter)
                                {
                                    traverseParameter = parameters.FirstOrDefault(p => p.ParameterDefinition?.Id == simpleNode.DataParameterChildsId);
                                    if (traverseParameter == null)
                                    {
                                        if (simpleNode.DataParameterChildsId != null)
                                        {
                                            traverseParameter = new PropertyParameter
                                            {
                                                ParameterDefinition = InterLayer.InterLayer.IntLayer.StructureParameters.FirstOrDefault(p => p.Id.Equals(simpleNode.DataParameterChildsId))
                                            };
                                            traverseParameter.Visible = false;
                                            parameters.Add(traverseParameter);
                                        }
                                    }
                                }
                                else
                                {
                                    traverseParameter = null;
                                }
                            }

                        }
                        else
                        {
                            // for text
                            textBox = new TextEditEx(traverseParameter);
                            // Text edits write straight into the parameter through
                            // textBox_EditValueChanged.
                            textBox.EditValueChanged += new EventHandler(textBox_EditValueChanged);
                            control = new ReferenceControl(traverseParameter.ParameterDefinition?.Caption, textBox, traverseParameter);
                            // Text rows always end the chain.
                            traverseParameter = null;
                        }

                        // Rows are stacked: the first stays at the top and each later one starts
                        // at the previous row's bottom.
                        if (lastControl != null) control.Top = lastControl.Bottom;
                        height += control.Height;
                        lastControl = control;
                        this.popupContainerControl1.Controls.Add(control);
                    }

                    // OK sits at a fixed 28 by 15 under the last row; Clear all is as wide as its
                    // measured caption plus six pixels and starts three pixels to the right of OK,
                    // on the same line.
                    SimpleButton button = new SimpleButton();
                    button.Text = ResourceDealer.Properties.Resources.OK;
                    button.Font = new System.Drawing.Font(new System.Drawing.FontFamily("Helvetica"), 7);
                    button.Size = new System.Drawing.Size(28, 15);
                    button.Location = new System.Drawing.Point(2, lastControl.Bottom);
                    button.Click += new EventHandler(btn_Click);
                    this.popupContainerControl1.Controls.Add(button);

                    SimpleButton clearAll = new SimpleButton();
                    clearAll.Text = ResourceDealer.Properties.Resources.ClearAll;
                    clearAll.Font = new System.Drawing.Font(new System.Drawing.FontFamily("Helvetica"), 7);
                    System.Drawing.Size textSize = clearAll.CreateGraphics().MeasureString(clearAll.Text, clearAll.Font).ToSize();
                    clearAll.Size = new System.Drawing.Size(textSize.Width + 6, 15);
                    clearAll.Location = new System.Drawing.Point(button.Right + 3, lastControl.Bottom);
                    clearAll.Click += new EventHandler(clearAll_Click);
                    this.popupContainerControl1.Controls.Add(clearAll);

                    // Both buttons share one line, so only one button height is added.
                    height += button.Height;

                    this.popupContainerControl1.Height = height;

                    // When the popup is shown from an editor, its window is resized to the
                    // computed height; if that pushes its bottom below the screen, the window's
                    // top-left corner is moved to the middle of the working area, for example to
                    // (960, 520) on a 1920 by 1040 area.
                    if (this.popupContainerControl1.OwnerEdit != null)
                    {
                        // a time bomb since the proper size is not set
                        this.popupContainerControl1.Width = this.popupContainerControl1.Width;
                        this.popupContainerControl1.Height = height;
                        this.popupContainerControl1.OwnerEdit.PopupWindow.Width = this.popupContainerControl1.Width;
                        this.popupContainerControl1.OwnerEdit.PopupWindow.Height = height;
                        if (this.popupContainerControl1.OwnerEdit.PopupWindow.Bottom > Screen.FromControl(this).Bounds.Bottom)
                        {
                            this.popupContainerControl1.OwnerEdit.PopupWindow.Location = new System.Drawing.Point(Screen.FromControl(this).WorkingArea.Width / 2, Screen.FromControl(this).WorkingArea.Height / 2);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MLogger.WriteError("Error on update reference Control", e, true);
            }
            finally
            {
                this.popupContainerControl1.ResumeLayout();
                ResumeLayout();
            }
        }

        /// <summary>
        /// OK closes the popup of the owning editor and then rebinds the grid to the shared
        /// collection.
        /// </summary>
        private void btn_Click(object sender, EventArgs e)
        {
            if (this.popupContainerControl1.OwnerEdit != null)
                this.popupContainerControl1.OwnerEdit.ClosePopup();
            collection_ListChanged(parameters, null);
        }

        /// <summary>
        /// Clears the value of each combo row and nulls every parameter whose selection-from-file
        /// lookup lists that row's parameter id. Text rows and the XML are untouched, and the popup
        /// stays open so the user can choose again. Nothing happens when the popup has no owner
        /// editor.
        /// </summary>
        private void clearAll_Click(object sender, EventArgs e)
        {
            if (this.popupContainerControl1.OwnerEdit != null)
            {
                foreach (Control ctr in popupContainerControl1.Controls)
                {
                    if (ctr is ReferenceControl)
                    {
                        ((ReferenceControl)ctr).ClearValue();
                        foreach (PropertyParameter orderedByPP in parameters)
                        {
                            if (orderedByPP.SelectionFromFileObject != null)
                            {
                                if (orderedByPP.SelectionFromFileObject.LookinParameters != null
                                    && orderedByPP.SelectionFromFileObject.LookinParameters.Contains((ctr as ReferenceControl).Parameter.ParameterDefinition.Id))
                                {

                                    orderedByPP.Value = null;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Commits the popup when it closes. XML entries of every child reachable from the focused
        /// parameter's values are removed first, so a branch no longer chosen leaves nothing
        /// behind. Rows with a selected combo item or a text editor yield a tuple of parameter id,
        /// value and editor type, paired with the editor's earlier tuple. Both lists go to the undo
        /// manager with one delegate that writes a list into the collection and the XML, so the
        /// same code applies new values and restores old ones.
        /// </summary>
        private void popupContainer_Closed(object sender, ClosedEventArgs e)
        {
            // cleaning
            this.clearPopupContainerControl(this.focusedParameterDescriptor);

            PopupContainerEdit popupContainerEdit = (sender as PopupContainerEdit);
            Tuple<int, object, Type> oldTuple = null;
            Tuple<int, object, Type> oldParameterTuple = null;
            int? paramId = null;
            string value = "";
            Type paramType = null;
            List<Tuple<int, object, Type>> parameterList = new List<Tuple<int, object, Type>>();
            List<Tuple<int, object, Type>> oldList = new List<Tuple<int, object, Type>>();
            // update model data
            foreach (Control c in popupContainerEdit.Properties.PopupControl.Controls)
            {
                if (c is ReferenceControl)
                {
                    foreach (Control ctr in c.Controls)
                    {
                        if (ctr is ComboBoxEditEx && (ctr as ComboBoxEditEx).SelectedItem != null)
                        {
                            paramId = (ctr as ComboBoxEditEx).Parameter.ParameterDefinition?.Id;
                            // The combo value is converted to text according to the definition's
                            // value data type.
                            value = Database.GUIDataHelper.DatasourceHelper.ValueToString((ctr as ComboBoxEditEx).SelectedItem, (ctr as ComboBoxEditEx).Parameter.ParameterDefinition?.ValueDataType);
                            paramType = typeof(ComboBoxEditEx);
                            oldTuple = (ctr as ComboBoxEditEx).OldParameter;
                        }
                        else if (ctr is TextEditEx)
                        {
                            paramId = (ctr as TextEditEx).Parameter.ParameterDefinition?.Id;
                            value = (ctr as TextEditEx).EditValue as string;
                            paramType = typeof(TextEditEx);
                            oldTuple = (ctr as TextEditEx).OldParameter;
                        }
                        // The old and new entries are appended together so both lists stay aligned
                        // by index.
                        if (paramId.HasValue)
                        {
                            oldParameterTuple = new Tuple<int, object, Type>(paramId.Value, value, paramType);
                            oldList.Add(oldTuple);
                            parameterList.Add(oldParameterTuple);
                        }

                    }
                }
            }

            // Lets collection_ListChanged rebind the grid again after updatePopupContainerControl
            // had frozen it.
            this.isLoading = false;
            // The page group is captured now, so a later undo or redo writes to the object that
            // was edited even if another one has been selected since.
            SelectedObject spg = SelectedPageGroup;
            var action = new Func<List<Tuple<int, object, Type>>, bool>
                (delegate (List<Tuple<int, object, Type>> savedParameters)
                {
                    foreach (var param in savedParameters)
                    {
                        try
                        {
                            // First throws when no parameter has the id; the error is logged and
                            // the remaining entries are still applied.
                            spg.PropertyParameterCollection.First(x => x.ParameterDefinition?.Id == param.Item1).Value = param.Item2;
                            // Only combo choices are remembered as last used values.
                            if (param.Item3 == typeof(ComboBoxEditEx))
                            {
                                // add to listview recent changed item
                                ApplicationSettings.ApplicationSettingsPoco.LastUsedObjectParameters.AddOrModify(new LastUsedParameter(param.Item1, param.Item2.ToString()));
                            }

                            // The value goes under the object's XML parameters container, created
                            // when absent, into the child element whose id attribute matches; an
                            // existing element only gets its value element replaced, otherwise a
                            // new parameter element with id and value is appended.
                            if (spg.TvData.Element.Element(MStructure.Parameters.StringValue) == null) spg.TvData.Element.Add(new XElement(MStructure.Parameters.StringValue));
                            XElement el = spg.TvData.Element.Element(MStructure.Parameters.StringValue).Elements().FirstOrDefault(item => ((string)item.Attribute(MStructure.Id.StringValue)).Equals(param.Item1.ToString()));
                            if (el != null)
                            {
                                // only update
                                el.SetElementValue(MStructure.Value.StringValue, param.Item2);
                            }
                            else
                            {
                                el = new XElement(MStructure.Parameter.StringValue);
                                el.SetAttributeValue(MStructure.Id.StringValue, param.Item1);
                                el.SetElementValue(MStructure.Value.StringValue, param.Item2);
                                if (spg.TvData.Element.Element(MStructure.Parameters.StringValue) == null) spg.TvData.Element.Add(new XElement(MStructure.Parameters.StringValue));
                                spg.TvData.Element.Element(MStructure.Parameters.StringValue).Add(el);
                            }
                        }
                        catch (Exception exp)
                        {
                            MLogger.WriteError("popupContainer_Closed:", exp, true);
                        }
                    }

                    // Auto-calculated parameters may depend on the values just written, so they
                    // are recomputed once after the whole list.
                    calculateAutoCalculatedParameters();
                    return true;
                });
            // The new list and the editors' earlier values are handed to the undo manager as one
            // action, with the same delegate for both directions.
            IUserAction pc = new UserActionWithSavedValues<List<Tuple<int, object, Type>>, List<Tuple<int, object, Type>>>(parameterList, oldList, action, action);
            userActionManager.Do(pc);
        }

        /// <summary>
        /// Removes the XML entries of everything that hangs below the given collection parameter's
        /// values; other descriptor kinds are ignored.
        /// </summary>
        private void clearPopupContainerControl(PropertyDescriptor focusedParameterDescriptor)
        {
            // clear old popupcontrol stuf
            if (focusedParameterDescriptor is PropertyParameterCollectionDescriptor)
            {
                PropertyParameter traverseParameter = (focusedParameterDescriptor as PropertyParameterCollectionDescriptor).GetPropertyParameter();
                foreach (SimpleNode node in traverseParameter.ParameterDefinition.Values)
                {
                    removeFromXML(node);
                }
            }
        }

        /// <summary>
        /// Removes from the selected object's XML the parameter element of a node's
        /// structure-parameter child, then repeats for the values of that child when it is in the
        /// bound collection, so a whole branch of the chain goes. Nodes of other child types and
        /// objects without a parameters container are left alone, and parameters in the collection
        /// keep their values.
        /// </summary>
        private void removeFromXML(SimpleNode node)
        {
            if (node.DataParameterChildType == ParameterChildType.Structure_parameter)
            {
                if (SelectedPageGroup.TvData.Element.Element(MStructure.Parameters.StringValue) == null)
                    return;

                XElement el = SelectedPageGroup.TvData.Element.Element(MStructure.Parameters.StringValue).Elements(MStructure.Parameter.StringValue)?.FirstOrDefault(item => ((string)item.Attribute(MStructure.Id.StringValue)).Equals(node.DataParameterChildsId.ToString()));
                if (el != null)
                    el.Remove();

                PropertyParameter parameter = parameters.FirstOrDefault(p => p.ParameterDefinition?.Id == node.DataParameterChildsId);
                if (parameter != null)
                {
                    foreach (SimpleNode child in parameter.ParameterDefinition.Values)
                    {
                        removeFromXML(child);
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the editor used to display each row. Parameter rows go by value data type id: 1
        /// gets the date editor, 2 and 3 the date-time editor, 9 the plain combo, any other id a
        /// text editor; collection rows get the popup editor, generic value parameters the
        /// affiliation editor, and all else a text editor. Id 9 ends with the combo whether or not
        /// region values exist. Errors are logged by stack trace only.
        /// </summary>
        private void ProeprtyGrid_customRecordCellEdit(object sender, GetCustomRowCellEditEventArgs e)
        {
            PropertyDescriptor pd = (sender as PropertyGridControl).GetPropertyDescriptor(e.Row);

            try
            {
                if (pd != null && pd is PropertyParameterDescriptor)
                {
                    // A read-only descriptor also locks the row.
                    if (pd.IsReadOnly) e.Row.Properties.ReadOnly = true;
                    switch (((pd as PropertyParameterDescriptor).m_Property.ParameterDefinition).ValueDataType.Id)
                    {
                        case 1:
                            e.RepositoryItem = this.repositoryItemDateEdit;
                            return;
                        case 2:
                        case 3:
                            e.RepositoryItem = this.repositoryItemDateTimeEdit;
                            return;
                        case 9:
                            e.RepositoryItem = this.repositoryItemComboBox;
                            break;
                        default:
                            e.RepositoryItem = this.repositoryItemTextEdit1;
                            return;
                    }

                    if ((pd as PropertyParameterDescriptor).m_Property.ParameterDefinition.Values.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard).Count > 0)
                    {
                        e.RepositoryItem = this.repositoryItemComboBox;
                    }
                }
                else if (pd != null && pd is PropertyParameterCollectionDescriptor)
                {
                    e.RepositoryItem = this.repositoryItemPopupContainerEdit1;
                }
                else if (pd != null && pd is GenericValueParameterDescriptor)
                {
                    e.RepositoryItem = this.repositoryItemAffiliation;
                }
                else
                {
                    e.RepositoryItem = this.repositoryItemTextEdit1;
                }
            }
            catch (Exception exc)
            {
                MLogger.WriteError(exc.StackTrace, true);
            }
        }

        /// <summary>
        /// Applies the common checks and then recomputes auto-calculated parameters on every
        /// change, including ones the checks cancel.
        /// </summary>
        private void repositoryItemSelectionFromFile_EditValueChanging(object sender, ChangingEventArgs e)
        {
            OnEditValueChanging(sender, e);
            calculateAutoCalculatedParameters();
        }

        /// <summary>
        /// Runs on each value change of most grid editors. It rejects text longer than the region's
        /// maximum name length, completes a lone character with the parameter's unit and rejects it
        /// if that is not a valid value, and otherwise records the change as an undoable action.
        /// For example, with a limit of 50, a 51 character value shows a hint 30 pixels above the
        /// editor and is cancelled.
        /// </summary>
        private void OnEditValueChanging(object sender, ChangingEventArgs e)
        {
            BaseEdit inputElement = sender as BaseEdit;
            if (inputElement == null)
                return;
            int maxLength = CommonData.MaxTreeListNameLength(RegionHelper.GetRegionValue(Constants.CurrentRegion));
            if (e.NewValue?.ToString().Length > maxLength)
            {
                this.toolTipController1.ShowHint(string.Format(ResourceDealer.Properties.Messages.MaxLength, maxLength), PointToScreen(new System.Drawing.Point(inputElement.Location.X, inputElement.Location.Y - 30)));
                e.Cancel = true;
                return;
            }

            // Unit Validation
            if ((sender as BaseEdit).Properties.GetType() == repositoryItemValueUnit.GetType() || (sender as BaseEdit).Properties.GetType() == repositoryItemSelectionFromFile.GetType())
            {
                if (focusedParameterDescriptor is PropertyParameterDescriptor)
                {
                    string unit = (focusedParameterDescriptor as PropertyParameterDescriptor).m_Property.ParameterDefinition.UnitAndPrefix.Unit.DisplayValue;
                    // Only a single trimmed character different from the unit is completed. With
                    // unit A, typing 5 becomes "5 A", which the pattern accepts; typing x becomes
                    // "x A" and is cancelled. The pattern allows an optional < or >, digits with
                    // one optional point or comma, one whitespace and an optional prefix letter
                    // before the unit. Longer input is not checked here.
                    if (!string.IsNullOrEmpty(unit) && e.NewValue != null && e.NewValue.ToString().Trim().Length == 1 && !string.IsNullOrEmpty(e.NewValue.ToString().Trim()) && e.NewValue.ToString().Trim() != unit)
                    {
                        e.NewValue += (" " + unit);
                        string preValidationRegex = @"^[<>]?(\d*)([\.,]?)(\d*)(\s)([pnumkMGT]?)" + unit + "$";
                        if (e.NewValue != null && !System.Text.RegularExpressions.Regex.IsMatch(e.NewValue.ToString(), preValidationRegex))
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                }
            }

            // Undo is recorded only for editors hosted directly in a property grid. The row is
            // remembered by field name so the action can find it again after rebinding.
            PropertyGridControl propertyGridControl = (sender as BaseEdit).Parent as PropertyGridControl;
            if (propertyGridControl == null)
                return;
            string row = propertyGridControl.FocusedRow.Properties.FieldName;
            // Restores a value by focusing the row, opening its editor and setting the value with
            // this handler detached, so the restore is not recorded as a new change; the caret is
            // then put at the end of the text.
            Func<object, bool> action = new Func<object, bool>(delegate (object value)
            {
                BaseRow focusedRow = propertyGridControl.GetRowByFieldName(row);
                propertyGridControl.FocusedRow = focusedRow;
                propertyGridControl.ShowEditor();
                inputElement = propertyGridControl.ActiveEditor;
                inputElement.EditValueChanging -= OnEditValueChanging;
                inputElement.Focus();
                inputElement.EditValue = value;
                inputElement.DoValidate();
                if (inputElement is TextEdit textEdit)
                {
                    textEdit.SelectionStart = textEdit.Text.Length;
                    textEdit.SelectionLength = 0;
                    textEdit.ScrollToCaret();
                }
                inputElement.EditValueChanging += OnEditValueChanging;
                return true;
            });
            // New and old values go in one action with the same delegate for both directions.
            IUserAction pc = new CompletedUserActionWithSavedValues<object>(e.NewValue, e.OldValue, action, action);
            userActionManager.Do(pc);
        }

        /// <summary>
        /// Validates value-unit and selection-from-file input. The focused row must be a parameter
        /// row; data type 18 and empty input are accepted as they are. Otherwise the text must
        /// parse into a StoredValue with a unit prefix whose unit id equals that of the parameter's
        /// definition, and a parse failure also cancels.
        /// </summary>
        private void repositoryItemValueUnit_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Note: Same combobox for repositoryItemValueUnit, repositoryItemSelectionFromFile
            if (((focusedParameterDescriptor as PropertyParameterDescriptor).m_Property.ParameterDefinition).ValueDataType.Id == 18)
                return;

            ComboBoxEdit comboEdit = sender as ComboBoxEdit;
            if (comboEdit.EditValue == null || string.IsNullOrEmpty(comboEdit.EditValue.ToString().Trim())) return;

            try
            {
                StoredValue sv = new StoredValue(comboEdit.EditValue.ToString());
                if (sv == null || sv.UnitPrefix == null)
                    e.Cancel = true;

                if (focusedParameterDescriptor is PropertyParameterDescriptor && (focusedParameterDescriptor as PropertyParameterDescriptor).m_Property.ParameterDefinition.UnitAndPrefix.Unit.Id != sv.UnitPrefix?.Unit.Id)
                    e.Cancel = true;
            }
            catch
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Configures the editor used while a row is edited. Because the repository items are
        /// shared, each case clears and refills their items, text style and buttons for this row.
        /// Where the definition has region default values and the item has an owner editor, the
        /// first default's KeyStringName is matched against the row's attribute names and the match
        /// is put into that editor. Errors are logged.
        /// </summary>
        private void propertyGridControl1_CustomRecordCellEditForEditing(object sender, GetCustomRowCellEditEventArgs e)
        {
            try
            {
                PropertyDescriptor pd = (sender as PropertyGridControl).GetPropertyDescriptor(e.Row);

                // Generic value parameter rows get no editor here, only the read-only flag.
                if (pd is GenericValueParameterDescriptor)
                {
                    if (pd != null && pd.IsReadOnly) e.Row.Properties.ReadOnly = true;
                }
                else if (pd != null && pd is PropertyParameterCollectionDescriptor)
                {
                    e.RepositoryItem = this.repositoryItemPopupContainerEdit1;
                }
                else if (pd is PropertyParameterDescriptor)
                {
                    bool isEditable = false;
                    if (pd != null)
                    {
                        if (pd.IsReadOnly) e.Row.Properties.ReadOnly = true;
                        switch (((pd as PropertyParameterDescriptor).m_Property.ParameterDefinition).ValueDataType.Id)
                        {
                            // Integer combo: typing is blocked unless custom values are allowed,
                            // items come from the row's attributes, the drop-down button is hidden
                            // when there are none, and the mask admits digits only, so with no
                            // attributes and custom values allowed the row acts as a digits-only
                            // text box.
                            case 5:
                                if (!((pd as PropertyParameterDescriptor).m_Property.ParameterDefinition).AllowCustomValues)
                                {
                                    this.repositoryItemIntegerComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                                }
                                else
                                {
                                    this.repositoryItemIntegerComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
                                }

                                this.repositoryItemIntegerComboBox.Items.Clear();

                                foreach (CaptionNamePair pair in (pd as PropertyParameterDescriptor).m_Property.Attributes)
                                {
                                    this.repositoryItemIntegerComboBox.Items.Add(pair);
                                }

                                if (this.repositoryItemIntegerComboBox.Items.Count == 0)
                                {
                                    this.repositoryItemIntegerComboBox.Buttons[0].Visible = false;
                                }
                                else
                                {
                                    this.repositoryItemIntegerComboBox.Buttons[0].Visible = true;
                                }

                                this.repositoryItemIntegerComboBox.Mask.MaskType = MaskType.RegEx;
                                this.repositoryItemIntegerComboBox.Mask.EditMask = @"[0-9]*";

                                if (((pd as PropertyParameterDescriptor).m_Property.ParameterDefinition).DefaultValues != null
                                     && ((pd as PropertyParameterDescriptor).m_Property.ParameterDefinition).DefaultValues.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard).Count() != 0
                                     && this.repositoryItemIntegerComboBox.OwnerEdit != null)
                                {
                                    string editValueName = ((pd as PropertyParameterDescriptor).m_Property.ParameterDefinition).DefaultValues.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard).ToList<SimpleNode>()[0].KeyStringName;
                                    var editValue = (pd as PropertyParameterDescriptor).m_Property.Attributes.FirstOrDefault(x => x.Name.Equals(editValueName));
                                    this.repositoryItemIntegerComboBox.OwnerEdit.EditValue = editValue;
                                }

                                e.RepositoryItem = this.repositoryItemIntegerComboBox;
                                break;
                            // Types 7 and 18 share the value-unit combo, configured like the
                            // integer combo but with no mask; its Validating handler lets type 18
                            // through unchecked.
                            case 7:
                                if (!((pd as PropertyParameterDescriptor).m_Property.ParameterDefinition).AllowCustomValues)
                                {
                                    this.repositoryItemValueUnit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                                }
                                else
                                {
                                    this.repositoryItemValueUnit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
                                }

                                this.repositoryItemValueUnit.Items.Clear();

                                foreach (CaptionNamePair pair in (pd as PropertyParameterDescriptor).m_Property.Attributes)
                                {
                                    this.repositoryItemValueUnit.Items.Add(pair);
                                }

                                if (this.repositoryItemValueUnit.Items.Count == 0)
                                {
                                    this.repositoryItemValueUnit.Buttons[0].Visible = false;
                                }
                                else
                                {
                                    this.repositoryItemValueUnit.Buttons[0].Visible = true;
                                }

                                if (((pd as PropertyParameterDescriptor).m_Property.ParameterDefinition).DefaultValues != null && ((pd as PropertyParameterDescriptor).m_Property.ParameterDefinition).DefaultValues.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard).Count() != 0
                                     && this.repositoryItemValueUnit.OwnerEdit != null)
                                {
                                    string editValueName = ((pd as PropertyParameterDescriptor).m_Property.ParameterDefinition).DefaultValues.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard).ToList<SimpleNode>()[0].KeyStringName;
                                    var editValue = (pd as PropertyParameterDescriptor).m_Property.Attributes.FirstOrDefault(x => x.Name.Equals(editValueName));
                                    this.repositoryItemValueUnit.OwnerEdit.EditValue = editValue;
                                }

                                e.RepositoryItem = this.repositoryItemValueUnit;
                                break;
                            // Same configuration as type 7.
                            case 18:
                                if (!((pd as PropertyParameterDescriptor).m_Property.ParameterDefinition).AllowCustomValues)
                                {
                                    this.repositoryItemValueUnit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                                }
                                else
                                {
                                    this.repositoryItemValueUnit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
                                }

                                this.repositoryItemValueUnit.Items.Clear();

                                foreach (CaptionNamePair pair in (pd as PropertyParameterDescriptor).m_Property.Attributes)
                                {
                                    this.repositoryItemValueUnit.Items.Add(pair);
                                }

                                if (this.repositoryItemValueUnit.Items.Count == 0)
                                {
                                    this.repositoryItemValueUnit.Buttons[0].Visible = false;
                                }
                                else
                                {
                                    this.repositoryItemValueUnit.Buttons[0].Visible = true;
                                }

                                if (((pd as PropertyParameterDescriptor).m_Property.ParameterDefinition).DefaultValues != null && ((pd as PropertyParameterDescriptor).m_Property.ParameterDefinition).DefaultValues.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard).Count() != 0
                                     && this.repositoryItemValueUnit.OwnerEdit != null)
                                {
                                    string editValueName = ((pd as PropertyParameterDescriptor).m_Property.ParameterDefinition).DefaultValues.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard).ToList<SimpleNode>()[0].KeyStringName;
                                    var editValue = (pd as PropertyParameterDescriptor).m_Property.Attributes.FirstOrDefault(x => x.Name.Equals(editValueName));
                                    this.repositoryItemValueUnit.OwnerEdit.EditValue = editValue;
                                }

                                e.RepositoryItem = this.repositoryItemValueUnit;
                                break;
                            // Type 8 fills the plain combo from a list kept for this parameter id
                            // and the current culture's two-letter language when one exists,
                            // otherwise from the row's attributes.
                            case 8:
                                if (!((pd as PropertyParameterDescriptor).m_Property.ParameterDefinition).AllowCustomValues)
                                {
                                    this.repositoryItemComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                                }
                                else
                                {
                                    this.repositoryItemComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
                                }

                                this.repositoryItemComboBox.Items.Clear();

                                // this CList lockup has its priority toward CLists
                                CListParameter cp = CLists.Parameters.FirstOrDefault(x => x.ParameterId == ((pd as PropertyParameterDescriptor).m_Property.ParameterDefinition)?.Id && x.Culture.TwoLetterISOLanguageName.Equals(System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName));
                                // The list values are added as their SValue strings, not as
                                // CaptionNamePair objects.
                                if (cp != null)
                                    this.repositoryItemComboBox.Items.AddRange(cp.Values.Select(i => i.SValue).ToArray());
                                else
                                {
                                    foreach (CaptionNamePair pair in (pd as PropertyParameterDescriptor).m_Property.Attributes)
                                    {
                                        this.repositoryItemComboBox.Items.Add(pair);
                                    }
                                }

                                if ((pd as PropertyParameterDescriptor).m_Property.ParameterDefinition?.DefaultValues != null && (pd as PropertyParameterDescriptor).m_Property.ParameterDefinition.DefaultValues.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard).Count() != 0
                                     && this.repositoryItemComboBox.OwnerEdit != null)
                                {
                                    string editValueName = ((pd as PropertyParameterDescriptor).m_Property.ParameterDefinition).DefaultValues.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard).ToList<SimpleNode>()[0].KeyStringName;
                                    CaptionNamePair editValue = (pd as PropertyParameterDescriptor).m_Property.Attributes.FirstOrDefault(x => x.Name.Equals(editValueName));
                                    this.repositoryItemComboBox.OwnerEdit.EditValue = editValue;
                                }

                                e.RepositoryItem = this.repositoryItemComboBox;
                                break;
                            // Date and date-time types assign nothing here.
                            case 1:
                            case 2:
                            case 3:
                                break;
                            // Type 9 parses the row's selection-from-file definition against the
                            // whole bound collection and stores the result on the parameter, where
                            // calculateAutoCalculatedParameters and clearAll_Click read it. Typing
                            // is allowed when custom values are permitted or the table is named
                            // Custom.
                            case 9:
                                SelectionFromFileAttributesObject parsingHelper = new SelectionFromFileAttributesObject(Constants.CurrentRegion);
                                PropertyParameter param = (pd as PropertyParameterDescriptor).m_Property;
                                try
                                {
                                    parsingHelper.parseSelectionFromFileObjectSimpleNode(param.ParameterDefinition.Values as List<SimpleNode>, (sender as PropertyGridControl).SelectedObject as PropertyParameterCollection);
                                    if ((pd as PropertyParameterDescriptor).m_Property.ParameterDefinition.AllowCustomValues
                                        || (parsingHelper.Table != null && parsingHelper.Table.Name.Equals("Custom")))
                                    {
                                        this.repositoryItemSelectionFromFile.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
                                    }
                                    else
                                    {
                                        this.repositoryItemSelectionFromFile.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                                    }
                                    param.SelectionFromFileObject = parsingHelper;
                                    if (param.SelectionFromFileObject != null)
                                    {
                                        // An auto-calculated value from a table other than Custom
                                        // is shown read-only, and its row hidden while it has no
                                        // value.
                                        if (param.SelectionFromFileObject.AutoCalculated && !param.SelectionFromFileObject.Table.Name.Equals("Custom"))
                                        {
                                            e.RepositoryItem = this.repositoryItemReadOnly;
                                            if (param.Value == null)
                                            {
                                                e.Row.Visible = false;
                                            }
                                        }
                                        else
                                        {
                                            this.repositoryItemSelectionFromFile.Items.Clear();
                                            if (param.SelectionFromFileObject.List != null)
                                            {
                                                // The list keys become StoredValue items, formatted
                                                // with the invariant culture and carrying the
                                                // definition's unit, so a key of 0.5 is passed as
                                                // "0.5" whatever the user's decimal separator.
                                                this.repositoryItemSelectionFromFile.Items.AddRange(param.SelectionFromFileObject.List.Keys.Select(x => new StoredValue(x.ToString(CultureInfo.InvariantCulture), param.ParameterDefinition.UnitAndPrefix)).ToList());
                                            }
                                            if (param.ParameterDefinition.DefaultValues != null && param.ParameterDefinition.DefaultValues.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard).Count() != 0
                                                 && this.repositoryItemSelectionFromFile.OwnerEdit != null)
                                            {
                                                // Here the default is the KeyStringName text itself,
                                                // not a matching attribute.
                                                this.repositoryItemSelectionFromFile.OwnerEdit.EditValue = param.ParameterDefinition.DefaultValues.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard).ToList<SimpleNode>()[0].KeyStringName;
                                            }
                                            e.RepositoryItem = this.repositoryItemSelectionFromFile;
                                        }
                                    }
                                }
                                catch (Exception exp)
                                {
                                    MLogger.WriteError("SelectionFromFile error", exp, true);
                                }
                                break;
                            // Other types get the plain combo only when the definition has region
                            // values. If any of those values leads to a structure-parameter child,
                            // the method returns without assigning an editor; without region
                            // values nothing is assigned either.
                            default:
                                if ((pd as PropertyParameterDescriptor).m_Property.ParameterDefinition.Values.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard).Count > 0)
                                {
                                    foreach (SimpleNode node in (pd as PropertyParameterDescriptor).m_Property.ParameterDefinition.Values.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard))
                                    {
                                        if (node.DataParameterChildType == ParameterChildType.Structure_parameter)
                                        {
                                            isEditable = true;
                                            break;
                                        }
                                    }
                                    if (isEditable)
                                        return;

                                    if (!((pd as PropertyParameterDescriptor).m_Property.ParameterDefinition).AllowCustomValues)
                                    {
                                        this.repositoryItemComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                                    }
                                    else
                                    {
                                        // In custom mode the mask is cleared so free text can be
                                        // typed.
                                        this.repositoryItemComboBox.Mask.MaskType = MaskType.None;
                                        this.repositoryItemComboBox.Mask.EditMask = "";
                                        this.repositoryItemComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
                                    }

                                    this.repositoryItemComboBox.Items.Clear();

                                    foreach (CaptionNamePair pair in (pd as PropertyParameterDescriptor).m_Property.Attributes)
                                    {
                                        this.repositoryItemComboBox.Items.Add(pair);
                                    }

                                    if ((pd as PropertyParameterDescriptor).m_Property.ParameterDefinition?.DefaultValues != null && (pd as PropertyParameterDescriptor).m_Property.ParameterDefinition.DefaultValues.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard).Count() != 0
                                         && this.repositoryItemComboBox.OwnerEdit != null)
                                    {
                                        string editValueName = ((pd as PropertyParameterDescriptor).m_Property.ParameterDefinition).DefaultValues.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard).ToList<SimpleNode>()[0].KeyStringName;
                                        CaptionNamePair editValue = (pd as PropertyParameterDescriptor).m_Property.Attributes.FirstOrDefault(x => x.Name.Equals(editValueName));
                                        this.repositoryItemComboBox.OwnerEdit.EditValue = editValue;
                                    }

                                    e.RepositoryItem = this.repositoryItemComboBox;
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                MLogger.WriteError("Error on prepare editor in property grid", exc, true);
            }
        }

        /// <summary>
        /// Refuses an empty value for the naming parameter of a structure object; rows that are
        /// neither parameter nor generic value rows, and page groups that are not structure
        /// objects, are not checked.
        /// </summary>
        private void propertyGrid_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            PropertyGridControl pg = (PropertyGridControl)sender;
            PropertyDescriptor pd = pg.GetPropertyDescriptor(pg.FocusedRow);
            PropertyParameter focusedP = (pd as PropertyParameterDescriptor)?.m_Property;
            if (focusedP == null)
                focusedP = (pd as GenericValueDescriptor)?.m_Property;
            if (focusedP == null)
                return;

            TVDStructureObject tVStructureObject = selectedPageGroup.TvData as TVDStructureObject;
            if (tVStructureObject != null)
            {
                if (focusedP.ParameterDefinition?.Id == InterLayer.InterLayer.IntLayer.StructureObjects.GetById(tVStructureObject.ObjectID).ObjectNamingParameter?.Id)
                {
                    // the naming parameter can not be empty
                    if (string.IsNullOrEmpty(e.Value?.ToString()))
                    {
                        e.Valid = false;
                        e.ErrorText = ResourceDealer.Properties.ErrorMessages.ValueMustNotBeEmpty;
                    }
                }
            }
        }

        /// <summary>
        /// Saves a grid edit. Parameter rows apply the object's hard-coded rule, save to XML,
        /// remember the value as last used and, for the naming parameter, rename the object when
        /// the new name is not empty. Collection rows save and remember; generic value rows copy
        /// the value's text and save; a generic value parameter row set to null has its values
        /// reset. The object is marked modified for every non-null row, even when no branch
        /// matched. Errors are logged.
        /// </summary>
        private void propertyGrid_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                using (new WaitCursor())
                {
                    PropertyDescriptor pd = null;
                    PropertyParameter pp = null;
                    int? paramId = null;
                    if (e.Row != null)
                    {
                        if (e.Value is SimpleNode && (e.Value as SimpleNode).GenericParent != null)
                        {
                            paramId = ((e.Value as SimpleNode).GenericParent as StructureParameter).Id;
                        }
                        pd = (sender as PropertyGridControl).GetPropertyDescriptor(e.Row);
                        if (pd != null && pd is PropertyParameterDescriptor)
                        {
                            pp = (pd as PropertyParameterDescriptor).m_Property;
                            paramId = pp.ParameterDefinition.Id;
                            selectedPageGroup.HardCodedRule(paramId, e.Value);
                            selectedPageGroup.SaveToXML(e.Value, pp.ParameterDefinition);
                            saveLastUsedParameter(e.Value, paramId);
                            if (selectedPageGroup.TvData is TVDStructureObject && pp.ParameterDefinition?.Id == InterLayer.InterLayer.IntLayer.StructureObjects.GetById(selectedPageGroup.TvData.ObjectID).ObjectNamingParameter?.Id)
                            {
                                string name = pp.Value?.ToString();
                                if (!string.IsNullOrEmpty(name))
                                {
                                    // An empty name keeps the previous name, matching the
                                    // validation above.
                                    selectedPageGroup.TvData.Name = name;
                                }
                            }
                        }
                        else if (pd != null && pd is PropertyParameterCollectionDescriptor)
                        {
                            pp = (pd as PropertyParameterCollectionDescriptor).GetPropertyParameter();
                            paramId = pp.ParameterDefinition.Id;
                            selectedPageGroup.SaveToXML(e.Value, pp.ParameterDefinition);
                            saveLastUsedParameter(e.Value, paramId);
                        }
                        else if (pd != null && pd is GenericValueDescriptor)
                        {
                            (pd as GenericValueDescriptor).Gv.Value = e.Value.ToString();
                            // A null value throws on the ToString above and is logged by the outer
                            // handler.
                            selectedPageGroup.SaveToXML(e.Value, pd as GenericValueDescriptor);
                        }
                        else if (pd != null && pd is GenericValueParameterDescriptor && e.Value == null)
                        {
                            ((pd as GenericValueParameterDescriptor).m_Property.Value as GenericValueParameter).Values.ResetAll();
                        }

                        selectedPageGroup.TvData.IsModified = true;
                    }
                }
            }
            catch (Exception exp)
            {
                MLogger.WriteError("Cell value changed" + exp.Message, true);
            }
        }

        /// <summary>
        /// Stores a value as the last used one for a parameter id, as text with null becoming an
        /// empty string. An existing entry is updated in place; otherwise a new one is added when
        /// the id is set, and a null id with no entry stores nothing. For example, id 12 and value
        /// 5 store the entry (12, "5").
        /// </summary>
        private void saveLastUsedParameter(object valueIN, int? pid)
        {
            var value = valueIN != null ? valueIN.ToString() : "";
            var lastUsedParameter = ApplicationSettings.ApplicationSettingsPoco.LastUsedObjectParameters.FirstOrDefault(p => p.Id == pid);
            if (lastUsedParameter != null)
            {
                lastUsedParameter.Value = value;
            }
            else if (pid.HasValue)
            {
                ApplicationSettings.ApplicationSettingsPoco.LastUsedObjectParameters.AddOrModify(new LastUsedParameter(pid.Value, value));
            }
        }

        /// <summary>
        /// Recomputes every parameter whose selection-from-file object is auto-calculated. Each is
        /// parsed again against the collection with a fresh fuse; the parameters it looks in on
        /// share its list of ids and either feed the fuse or get cleared, and the fuse then yields
        /// the new value. The result is saved to XML and the row's visibility recomputed; a failure
        /// for one parameter is logged and the rest still run.
        /// </summary>
        private void calculateAutoCalculatedParameters()
        {
            PropertyParameter pp = null;
            // The matches are copied to a list first because the loop replaces each
            // SelectionFromFileObject, which the filter reads.
            foreach (PropertyParameter parameter in parameters.Where(p => p.SelectionFromFileObject != null && p.SelectionFromFileObject.AutoCalculated).ToList())
            {
                try
                {
                    SelectionFromFileAttributesObject parsingHelper = new SelectionFromFileAttributesObject(Constants.CurrentRegion);
                    // The fuse starts from -1 and null and collects only the looked-in values
                    // below.
                    parsingHelper.PFuse = new Fuse(-1, null);
                    parsingHelper.parseSelectionFromFileObjectSimpleNode(parameter.ParameterDefinition.Values as List<SimpleNode>, parameters);
                    parameter.SelectionFromFileObject = parsingHelper;
                    if (parameter.SelectionFromFileObject.LookinParameters != null)
                    {
                        foreach (int id in parameter.SelectionFromFileObject.LookinParameters)
                        {
                            // Looked-in ids not present in the collection are skipped.
                            pp = parameters.FirstOrDefault(p => p.ParameterDefinition.Id == id);
                            if (pp == null)
                                continue;
                            // The looked-in parameter gets the same id list, which clearAll_Click
                            // uses to clear it along with this one.
                            if (pp.SelectionFromFileObject != null)
                                pp.SelectionFromFileObject.LookinParameters = parameter.SelectionFromFileObject.LookinParameters;
                            // A table named Off clears every looked-in value.
                            if (parsingHelper.Table?.Name == "Off")
                            {
                                pp.Value = null;
                            }
                            else if (pp != null && pp.Value != null && pp.SelectionFromFileObject != null)
                            {
                                // Without a table, the looked-in value and this value are cleared
                                // and this row is hidden.
                                if (parameter.SelectionFromFileObject?.Table == null)
                                {
                                    pp.Value = null;
                                    parameter.Value = null;
                                    parameter.Visible = false;
                                }
                                else
                                {
                                    // Only the disconnection time and rated current columns feed
                                    // the fuse. The stored text is parsed and must equal one of
                                    // the table's list keys; otherwise the fuse field is 0 and the
                                    // looked-in value is cleared. For example, list keys 10, 16
                                    // and 20 with a parsed 16 set RatedCurrent to 16, while 17
                                    // sets it to 0 and clears the value. A null list accepts any
                                    // value.
                                    switch (pp.SelectionFromFileObject.ColumnName)
                                    {
                                        case FuseColumnName.DisconnectionTime:
                                            decimal disconTime = new StoredValue(pp.Value.ToString()).FloatValue;
                                            if (pp.SelectionFromFileObject.List != null && !pp.SelectionFromFileObject.List.Any(x => x.Key.Equals((double)disconTime)))
                                            {
                                                parsingHelper.PFuse.DisconnectionTime = 0;
                                                pp.Value = null;
                                            }
                                            else
                                            {
                                                parsingHelper.PFuse.DisconnectionTime = (double)disconTime;
                                            }
                                            break;
                                        case FuseColumnName.RatedCurrent:
                                            decimal ratedCur = new StoredValue(pp.Value.ToString()).FloatValue;
                                            if (pp.SelectionFromFileObject.List != null && !pp.SelectionFromFileObject.List.Any(x => x.Key.Equals((double)ratedCur)))
                                            {
                                                parsingHelper.PFuse.RatedCurrent = 0;
                                                pp.Value = null;
                                            }
                                            else
                                            {
                                                parsingHelper.PFuse.RatedCurrent = (double)ratedCur;
                                            }
                                            break;
                                        default:
                                            // Other columns leave the fuse as is and move on to
                                            // the next looked-in id.
                                            continue;
                                    }
                                }
                            }
                        }
                    }
                    // The computed value is wrapped with the definition's unit so it can be
                    // checked as a number and formatted.
                    var newValue = new StoredValue(parameter.SelectionFromFileObject.GetAutoCalculatedValue(parsingHelper.PFuse), parameter.ParameterDefinition.UnitAndPrefix);
                    // Custom tables keep whatever value the user entered; other tables get the
                    // computed number formatted for the current culture, or null when it is not
                    // numeric.
                    if (parameter.SelectionFromFileObject.Table != null && !parameter.SelectionFromFileObject.Table.Name.Equals("Custom"))
                    {
                        if (newValue.IsFloat)
                            parameter.Value = newValue.ToString(CultureInfo.CurrentCulture, true);
                        else
                            parameter.Value = null;
                    }
                    // The parameter's string form is written to XML, including after it was set to
                    // null.
                    SelectedPageGroup.SaveToXML(parameter.ToString(), parameter.ParameterDefinition);

                    // Visibility is recomputed only when the table's parent is a structure
                    // parameter. With a value, the row shows when that parent's id is among the
                    // conditional table ids and the value is numeric, or when the table is Custom;
                    // without a value it shows only for Custom.
                    if (parameter.SelectionFromFileObject.AutoCalculated && parameter.SelectionFromFileObject.Table != null && parameter.SelectionFromFileObject.Table.GenericParent is StructureParameter)
                    {
                        if (parameter.Value != null && !parameter.Value.ToString().Equals(""))
                        {
                            // calculate visibility
                            parameter.Visible = (parameter.SelectionFromFileObject.ConditionalTableIds.Any(y => y == (parameter.SelectionFromFileObject.Table.GenericParent as StructureParameter).Id) && newValue.IsFloat)
                                || parameter.SelectionFromFileObject.Table.Name.Equals("Custom");
                        }
                        else
                        {
                            parameter.Visible = parameter.SelectionFromFileObject.Table.Name.Equals("Custom");
                        }
                    }
                }
                catch (Exception exp)
                {
                    MLogger.WriteError("calculateAutoCalculatedParameters: ", exp, true);
                    continue;
                }
            }
        }

        /// <summary>
        /// When a combo list opens with no value, selects the item equal to the last used value for
        /// the focused parameter, or the first item when no last used value exists; a last used
        /// value that matches no item selects nothing. With a value, the matching item is selected
        /// so the list opens on it. isLoading is held true meanwhile so selection changes do not
        /// rebind the grid. The focused row must be a parameter row.
        /// </summary>
        private void repositoryItemComboBox_Popup(object sender, EventArgs e)
        {
            isLoading = true;
            ComboBoxEdit comboEdit = sender as ComboBoxEdit;
            // if nothing chosen, then take last user chosen.
            var lastUsedParameter = ApplicationSettings.ApplicationSettingsPoco.LastUsedObjectParameters.FirstOrDefault(p => p.Id == (focusedParameterDescriptor as PropertyParameterDescriptor).m_Property.ParameterDefinition?.Id);
            if (comboEdit.EditValue == null)
            {
                if (lastUsedParameter != null)
                {
                    foreach (object o in comboEdit.Properties.Items)
                    {
                        if (o.ToString().Equals(lastUsedParameter.Value))
                        {
                            comboEdit.SelectedItem = o;
                            isLoading = false;
                            return;
                        }
                    }
                }
                else
                {
                    // if there is no stored value set first item in the list
                    comboEdit.SelectedIndex = 0;
                }
            }
            else
            {
                foreach (object o in comboEdit.Properties.Items)
                {
                    if (o.ToString().Equals(comboEdit.EditValue))
                    {
                        comboEdit.SelectedItem = o;
                        isLoading = false;
                        return;
                    }
                }
            }
            isLoading = false;
        }

        /// <summary>
        /// Each opening rebuilds the popup rows from the focused collection parameter, so they
        /// reflect the current values; errors are logged.
        /// </summary>
        private void repositoryItemPopupContainerEdit1_Popup(object sender, EventArgs e)
        {
            try
            {
                updatePopupContainerControl();
            }
            catch (Exception exp)
            {
                MLogger.WriteError("error on reopitory popup", exp, true);
            }
        }

        /// <summary>
        /// Delete clears the editor and immediately runs the close handler with null event
        /// arguments, so for type 9 and generic value parameter rows the clearing is saved at once.
        /// </summary>
        private void repositoryItem_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Delete && sender is BaseEdit)
            {
                (sender as BaseEdit).EditValue = null;
                repositoryItemComboBox_Closed(sender, null);
            }
        }

        /// <summary>
        /// Commits combo closes. For a type 9 parameter the editor value is stored, saved to XML,
        /// remembered, auto-calculated parameters are recomputed and the grid is rebound, which
        /// shows and hides the rows that depend on it. A generic value parameter row is acted on
        /// only when cleared: its values are reset and saved and the grid is rebound. Other rows
        /// are left to the grid's own value handling.
        /// </summary>
        private void repositoryItemComboBox_Closed(object sender, ClosedEventArgs e)
        {
            using (new WaitCursor())
            {
                if (focusedParameterDescriptor is PropertyParameterDescriptor
                    && (focusedParameterDescriptor as PropertyParameterDescriptor).m_Property.ParameterDefinition.ValueDataType.Id == 9)
                {
                    // The parameter is found in the bound collection by id; an id not in the
                    // collection throws on the next statement.
                    PropertyParameter param = parameters.FirstOrDefault(p => p.ParameterDefinition?.Id == (focusedParameterDescriptor as PropertyParameterDescriptor).m_Property.ParameterDefinition?.Id);
                    param.Value = (sender as BaseEdit).EditValue;
                    // to make closed to set proper values
                    SelectedPageGroup.SaveToXML(param.Value, param.ParameterDefinition);
                    saveLastUsedParameter(param.Value, param.ParameterDefinition.Id);
                    calculateAutoCalculatedParameters();
                    // refresh gui
                    collection_ListChanged(parameters, null);
                    return;
                }
                else if (focusedParameterDescriptor is GenericValueParameterDescriptor)
                {
                    if ((sender as BaseEdit).EditValue == null)
                    {
                        ((focusedParameterDescriptor as GenericValueParameterDescriptor).m_Property.Value as GenericValueParameter).Values.ResetAll();
                        SelectedPageGroup.SaveToXML(focusedParameterDescriptor as GenericValueParameterDescriptor);
                        // refresh gui
                        collection_ListChanged(parameters, null);
                    }
                }
            }
        }

        /// <summary>
        /// Opens a separate form listing affiliations for the focused generic value parameter,
        /// centered on screen, read-only, with the first row focused. The form disposes itself when
        /// it loses activation, and a row click is routed to RowClick together with the form. Other
        /// descriptor kinds do nothing apart from clearing the previous pick.
        /// </summary>
        private void repositoryItemAffiliation_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            selectedAffiliationFromFileRow = null;
            if (focusedParameterDescriptor is GenericValueParameterDescriptor)
            {
                try
                {
                    XtraForm formContainingGrid = new XtraForm();
                    formContainingGrid.ShowIcon = false;
                    formContainingGrid.ShowInTaskbar = false;
                    formContainingGrid.Deactivate += new EventHandler(form_Deactivate);
                    AffiliationFromFileControl affiliationControl = new AffiliationFromFileControl();
                    affiliationControl.AutoSize = true;
                    affiliationControl.SetDataSource((focusedParameterDescriptor as GenericValueParameterDescriptor).m_Property.ParameterDefinition.Id);
                    affiliationControl.HideUpperPanelControl();
                    affiliationControl.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
                    affiliationControl.gridView1.OptionsSelection.EnableAppearanceFocusedRow = true;
                    affiliationControl.gridView1.OptionsSelection.EnableAppearanceHideSelection = false;
                    affiliationControl.gridView1.OptionsBehavior.EditorShowMode = EditorShowMode.Click;
                    affiliationControl.gridView1.OptionsBehavior.Editable = false;
                    affiliationControl.gridView1.FocusRectStyle = DrawFocusRectStyle.CellFocus;
                    affiliationControl.gridView1.FocusedRowHandle = 0;
                    affiliationControl.gridView1.Focus();
                    affiliationControl.gridView1.OptionsBehavior.ReadOnly = true;
                    affiliationControl.Dock = System.Windows.Forms.DockStyle.Fill;
                    affiliationControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                    formContainingGrid.Width = affiliationControl.gridControl1.Size.Width;
                    formContainingGrid.Controls.Add(affiliationControl);
                    formContainingGrid.StartPosition = FormStartPosition.CenterScreen;
                    affiliationControl.gridView1.RowClick += delegate (object sender1, RowClickEventArgs e1) { RowClick(sender1, e1, formContainingGrid); };
                    formContainingGrid.Visible = true;
                }
                catch (Exception se)
                {
                    throw se;
                }
            }
        }

        /// <summary>
        /// Losing activation disposes the picker, so clicking elsewhere closes it without a choice.
        /// </summary>
        private void form_Deactivate(object sender, EventArgs e)
        {
            (sender as XtraForm).Dispose();
        }

        /// <summary>
        /// Applies a picked row. The new affiliation is built from the row and the old one read
        /// from the descriptor, both captured with the descriptor and page group before the form is
        /// disposed. The action sets the value, saves it to XML and rebinds the grid, and is given
        /// to the undo manager with new and old values.
        /// </summary>
        private void RowClick(object sender1, RowClickEventArgs e1, XtraForm form)
        {
            GridView view = sender1 as GridView;
            selectedAffiliationFromFileRow = view.GetRow(e1.RowHandle);
            GenericValueParameter newAffiliation = new GenericValueParameter(selectedAffiliationFromFileRow);
            GenericValueParameterDescriptor focusedGVParameterDescriptor = focusedParameterDescriptor as GenericValueParameterDescriptor;
            GenericValueParameter oldAffiliation = focusedGVParameterDescriptor.GetValue(null) as GenericValueParameter;
            SelectedObject spg = this.selectedPageGroup;
            form.Dispose();
            Func<GenericValueParameter, bool> action = new Func<GenericValueParameter, bool>(delegate (GenericValueParameter value)
            {
                focusedGVParameterDescriptor.SetValue(null, value);
                spg.SaveToXML(focusedGVParameterDescriptor);
                // refresh gui
                collection_ListChanged(parameters, null);
                return true;
            });
            IUserAction pc = new UserActionWithSavedValues<GenericValueParameter, GenericValueParameter>(newAffiliation, oldAffiliation, action, action);
            userActionManager.Do(pc);
        }

        public PropertyGridControl PropertyGrid { get { return this.propertyGridControl1; } }

        /// <summary>
        /// Calls EnableJoinedTextLinesPaste on text editors when they open; other editors are left
        /// alone.
        /// </summary>
        private void PropertyGrid_ShownEditor(object sender, EventArgs e)
        {
            var pgc = (PropertyGridControl)sender;
            var textEdit = pgc.ActiveEditor as TextEdit;

            if (textEdit == null)
                return;

            textEdit.EnableJoinedTextLinesPaste();
        }

        // Needs to handle by default, because usually proptery grid handles this
        private void propertyGridControl1_Leave(object sender, EventArgs e)
        {
            // Closes the grid's open editor when focus leaves the grid.
            propertyGridControl1.CloseEditor();
        }

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit repositoryItemPopupContainerEdit1;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerControl1;
        /// <summary>
        /// Shared plain combo used for data types 8, 9 and others with region values; its items and
        /// style are rewritten for each row.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox;
        private DevExpress.XtraVerticalGrid.PropertyGridControl propertyGridControl1;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateTimeEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemReadOnly;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit1;
        /// <summary>
        /// Shared by data types 7 and 18; its Validating handler is also attached to
        /// repositoryItemSelectionFromFile.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemValueUnit;
        private DevExpress.XtraVerticalGrid.PropertyDescriptionControl propertyDescriptionControl1;
        private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit repositoryItemAffiliation;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemIntegerComboBox;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemSelectionFromFile;
        private DevExpress.Utils.ToolTipController toolTipController1;

        /// <summary>
        /// Disposes the component container, which holds the tooltip controller, before the base
        /// disposal.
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
        /// Builds the editors and wires their events. Most repository items send value changes to
        /// OnEditValueChanging; the selection-from-file combo uses its own handler that adds
        /// recalculation, and the integer combo has no handlers. Closing the plain or
        /// selection-from-file combo commits through repositoryItemComboBox_Closed, and the
        /// collection editor's popup is popupContainerControl1. The grid does not sort, so rows
        /// follow the collection's order.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertiesControl));
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.repositoryItemPopupContainerEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
            this.popupContainerControl1 = new DevExpress.XtraEditors.PopupContainerControl();
            this.repositoryItemComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.propertyGridControl1 = new DevExpress.XtraVerticalGrid.PropertyGridControl();
            this.repositoryItemDateEdit = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.repositoryItemLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.repositoryItemDateTimeEdit = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.repositoryItemReadOnly = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.repositoryItemValueUnit = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemAffiliation = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.repositoryItemIntegerComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemSelectionFromFile = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.propertyDescriptionControl1 = new DevExpress.XtraVerticalGrid.PropertyDescriptionControl();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateTimeEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateTimeEdit.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemReadOnly)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemValueUnit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemAffiliation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemIntegerComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSelectionFromFile)).BeginInit();
            this.SuspendLayout();
            // 
            // repositoryItemPopupContainerEdit1
            // 
            this.repositoryItemPopupContainerEdit1.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemPopupContainerEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemPopupContainerEdit1.Buttons"))))});
            this.repositoryItemPopupContainerEdit1.Name = "repositoryItemPopupContainerEdit1";
            this.repositoryItemPopupContainerEdit1.PopupControl = this.popupContainerControl1;
            this.repositoryItemPopupContainerEdit1.PopupFormMinSize = new System.Drawing.Size(100, 30);
            this.repositoryItemPopupContainerEdit1.PopupResizeMode = DevExpress.XtraEditors.Controls.ResizeMode.LiveResize;
            this.repositoryItemPopupContainerEdit1.ShowPopupCloseButton = false;
            this.repositoryItemPopupContainerEdit1.UsePopupControlMinSize = true;
            this.repositoryItemPopupContainerEdit1.Closed += new DevExpress.XtraEditors.Controls.ClosedEventHandler(this.popupContainer_Closed);
            this.repositoryItemPopupContainerEdit1.Popup += new System.EventHandler(this.repositoryItemPopupContainerEdit1_Popup);
            this.repositoryItemPopupContainerEdit1.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.OnEditValueChanging);
            this.repositoryItemPopupContainerEdit1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.repositoryItem_KeyDown);
            // 
            // popupContainerControl1
            // 
            this.popupContainerControl1.Appearance.BackColor = System.Drawing.Color.White;
            this.popupContainerControl1.Appearance.BackColor2 = ((System.Drawing.Color)(resources.GetObject("popupContainerControl1.Appearance.BackColor2")));
            this.popupContainerControl1.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("popupContainerControl1.Appearance.GradientMode")));
            this.popupContainerControl1.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this.popupContainerControl1, "popupContainerControl1");
            this.popupContainerControl1.Name = "popupContainerControl1";
            // 
            // repositoryItemComboBox
            // 
            this.repositoryItemComboBox.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemComboBox.AutoComplete = false;
            resources.ApplyResources(this.repositoryItemComboBox, "repositoryItemComboBox");
            this.repositoryItemComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox.Buttons"))))});
            this.repositoryItemComboBox.CycleOnDblClick = false;
            this.repositoryItemComboBox.Name = "repositoryItemComboBox";
            this.repositoryItemComboBox.Closed += new DevExpress.XtraEditors.Controls.ClosedEventHandler(this.repositoryItemComboBox_Closed);
            this.repositoryItemComboBox.Popup += new System.EventHandler(this.repositoryItemComboBox_Popup);
            this.repositoryItemComboBox.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.OnEditValueChanging);
            this.repositoryItemComboBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.repositoryItem_KeyDown);
            // 
            // propertyGridControl1
            // 
            resources.ApplyResources(this.propertyGridControl1, "propertyGridControl1");
            this.propertyGridControl1.Name = "propertyGridControl1";
            this.propertyGridControl1.OptionsBehavior.CopyToClipboardWithRowHeaders = false;
            this.propertyGridControl1.OptionsBehavior.PropertySort = DevExpress.XtraVerticalGrid.PropertySort.NoSort;
            this.propertyGridControl1.OptionsBehavior.ResizeRowHeaders = false;
            this.propertyGridControl1.OptionsMenu.EnableContextMenu = false;
            this.propertyGridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemPopupContainerEdit1,
            this.repositoryItemComboBox,
            this.repositoryItemDateEdit,
            this.repositoryItemLookUpEdit1,
            this.repositoryItemDateTimeEdit,
            this.repositoryItemReadOnly,
            this.repositoryItemButtonEdit1,
            this.repositoryItemValueUnit,
            this.repositoryItemAffiliation,
            this.repositoryItemTextEdit1,
            this.repositoryItemIntegerComboBox,
            this.repositoryItemSelectionFromFile});
            this.propertyGridControl1.FocusedRowChanged += new DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventHandler(this.FocusedRowChanged);
            this.propertyGridControl1.CustomRecordCellEdit += new DevExpress.XtraVerticalGrid.Events.GetCustomRowCellEditEventHandler(this.ProeprtyGrid_customRecordCellEdit);
            this.propertyGridControl1.CustomRecordCellEditForEditing += new DevExpress.XtraVerticalGrid.Events.GetCustomRowCellEditEventHandler(this.propertyGridControl1_CustomRecordCellEditForEditing);
            this.propertyGridControl1.CellValueChanged += new DevExpress.XtraVerticalGrid.Events.CellValueChangedEventHandler(this.propertyGrid_CellValueChanged);
            this.propertyGridControl1.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.propertyGrid_ValidatingEditor);
            this.propertyGridControl1.Leave += new System.EventHandler(this.propertyGridControl1_Leave);
            this.propertyGridControl1.ShownEditor += new System.EventHandler(this.PropertyGrid_ShownEditor);
            // 
            // repositoryItemDateEdit
            // 
            this.repositoryItemDateEdit.AllowDropDownWhenReadOnly = DevExpress.Utils.DefaultBoolean.False;
            this.repositoryItemDateEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.repositoryItemDateEdit, "repositoryItemDateEdit");
            this.repositoryItemDateEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDateEdit.Buttons"))))});
            this.repositoryItemDateEdit.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.False;
            this.repositoryItemDateEdit.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemDateEdit.CalendarTimeProperties.DisplayFormat.FormatString = "d";
            this.repositoryItemDateEdit.CalendarTimeProperties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemDateEdit.CalendarTimeProperties.EditFormat.FormatString = "d";
            this.repositoryItemDateEdit.CalendarTimeProperties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemDateEdit.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Classic;
            this.repositoryItemDateEdit.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("repositoryItemDateEdit.Mask.UseMaskAsDisplayFormat")));
            this.repositoryItemDateEdit.Name = "repositoryItemDateEdit";
            this.repositoryItemDateEdit.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemDateEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.OnEditValueChanging);
            this.repositoryItemDateEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.repositoryItem_KeyDown);
            // 
            // repositoryItemLookUpEdit1
            // 
            this.repositoryItemLookUpEdit1.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.repositoryItemLookUpEdit1, "repositoryItemLookUpEdit1");
            this.repositoryItemLookUpEdit1.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFit;
            this.repositoryItemLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemLookUpEdit1.Buttons"))))});
            this.repositoryItemLookUpEdit1.ImmediatePopup = true;
            this.repositoryItemLookUpEdit1.Name = "repositoryItemLookUpEdit1";
            this.repositoryItemLookUpEdit1.SearchMode = DevExpress.XtraEditors.Controls.SearchMode.AutoComplete;
            this.repositoryItemLookUpEdit1.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.repositoryItemLookUpEdit1.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.OnEditValueChanging);
            this.repositoryItemLookUpEdit1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.repositoryItem_KeyDown);
            // 
            // repositoryItemDateTimeEdit
            // 
            this.repositoryItemDateTimeEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.repositoryItemDateTimeEdit, "repositoryItemDateTimeEdit");
            this.repositoryItemDateTimeEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDateTimeEdit.Buttons"))))});
            this.repositoryItemDateTimeEdit.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemDateTimeEdit.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemDateTimeEdit.CalendarTimeProperties.DisplayFormat.FormatString = "f";
            this.repositoryItemDateTimeEdit.CalendarTimeProperties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemDateTimeEdit.CalendarTimeProperties.EditFormat.FormatString = "f";
            this.repositoryItemDateTimeEdit.CalendarTimeProperties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemDateTimeEdit.CalendarTimeProperties.Mask.EditMask = resources.GetString("repositoryItemDateTimeEdit.CalendarTimeProperties.Mask.EditMask");
            this.repositoryItemDateTimeEdit.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Classic;
            this.repositoryItemDateTimeEdit.DisplayFormat.FormatString = "f";
            this.repositoryItemDateTimeEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemDateTimeEdit.EditFormat.FormatString = "f";
            this.repositoryItemDateTimeEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemDateTimeEdit.Mask.EditMask = resources.GetString("repositoryItemDateTimeEdit.Mask.EditMask");
            this.repositoryItemDateTimeEdit.Name = "repositoryItemDateTimeEdit";
            this.repositoryItemDateTimeEdit.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemDateTimeEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.OnEditValueChanging);
            this.repositoryItemDateTimeEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.repositoryItem_KeyDown);
            // 
            // repositoryItemReadOnly
            // 
            this.repositoryItemReadOnly.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.repositoryItemReadOnly, "repositoryItemReadOnly");
            this.repositoryItemReadOnly.Name = "repositoryItemReadOnly";
            this.repositoryItemReadOnly.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.repositoryItemReadOnly.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.OnEditValueChanging);
            // 
            // repositoryItemButtonEdit1
            // 
            this.repositoryItemButtonEdit1.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.repositoryItemButtonEdit1, "repositoryItemButtonEdit1");
            this.repositoryItemButtonEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
            this.repositoryItemButtonEdit1.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.OnEditValueChanging);
            this.repositoryItemButtonEdit1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.repositoryItem_KeyDown);
            // 
            // repositoryItemValueUnit
            // 
            this.repositoryItemValueUnit.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemValueUnit.AutoComplete = false;
            resources.ApplyResources(this.repositoryItemValueUnit, "repositoryItemValueUnit");
            this.repositoryItemValueUnit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemValueUnit.Buttons"))), resources.GetString("repositoryItemValueUnit.Buttons1"), ((int)(resources.GetObject("repositoryItemValueUnit.Buttons2"))), ((bool)(resources.GetObject("repositoryItemValueUnit.Buttons3"))), ((bool)(resources.GetObject("repositoryItemValueUnit.Buttons4"))), ((bool)(resources.GetObject("repositoryItemValueUnit.Buttons5"))), editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, resources.GetString("repositoryItemValueUnit.Buttons6"), resources.GetObject("repositoryItemValueUnit.Buttons7"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("repositoryItemValueUnit.Buttons8"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("repositoryItemValueUnit.Buttons9"))))});
            this.repositoryItemValueUnit.CycleOnDblClick = false;
            this.repositoryItemValueUnit.Name = "repositoryItemValueUnit";
            this.repositoryItemValueUnit.Popup += new System.EventHandler(this.repositoryItemComboBox_Popup);
            this.repositoryItemValueUnit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.OnEditValueChanging);
            this.repositoryItemValueUnit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.repositoryItem_KeyDown);
            this.repositoryItemValueUnit.Validating += new System.ComponentModel.CancelEventHandler(this.repositoryItemValueUnit_Validating);
            // 
            // repositoryItemAffiliation
            // 
            resources.ApplyResources(this.repositoryItemAffiliation, "repositoryItemAffiliation");
            this.repositoryItemAffiliation.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemAffiliation.Buttons"))))});
            this.repositoryItemAffiliation.Name = "repositoryItemAffiliation";
            this.repositoryItemAffiliation.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemAffiliation_ButtonClick);
            this.repositoryItemAffiliation.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.OnEditValueChanging);
            this.repositoryItemAffiliation.KeyDown += new System.Windows.Forms.KeyEventHandler(this.repositoryItem_KeyDown);
            // 
            // repositoryItemTextEdit1
            // 
            resources.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            this.repositoryItemTextEdit1.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.OnEditValueChanging);
            // 
            // repositoryItemIntegerComboBox
            // 
            resources.ApplyResources(this.repositoryItemIntegerComboBox, "repositoryItemIntegerComboBox");
            this.repositoryItemIntegerComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemIntegerComboBox.Buttons"))))});
            this.repositoryItemIntegerComboBox.Name = "repositoryItemIntegerComboBox";
            // 
            // repositoryItemSelectionFromFile
            // 
            this.repositoryItemSelectionFromFile.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemSelectionFromFile.AutoComplete = false;
            resources.ApplyResources(this.repositoryItemSelectionFromFile, "repositoryItemSelectionFromFile");
            this.repositoryItemSelectionFromFile.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemSelectionFromFile.Buttons"))))});
            this.repositoryItemSelectionFromFile.CycleOnDblClick = false;
            this.repositoryItemSelectionFromFile.Name = "repositoryItemSelectionFromFile";
            this.repositoryItemSelectionFromFile.Closed += new DevExpress.XtraEditors.Controls.ClosedEventHandler(this.repositoryItemComboBox_Closed);
            this.repositoryItemSelectionFromFile.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.repositoryItemSelectionFromFile_EditValueChanging);
            this.repositoryItemSelectionFromFile.KeyDown += new System.Windows.Forms.KeyEventHandler(this.repositoryItem_KeyDown);
            this.repositoryItemSelectionFromFile.Validating += new System.ComponentModel.CancelEventHandler(this.repositoryItemValueUnit_Validating);
            // 
            // propertyDescriptionControl1
            // 
            resources.ApplyResources(this.propertyDescriptionControl1, "propertyDescriptionControl1");
            this.propertyDescriptionControl1.Name = "propertyDescriptionControl1";
            this.propertyDescriptionControl1.PropertyGrid = this.propertyGridControl1;
            this.propertyDescriptionControl1.TabStop = false;
            // 
            // PropertiesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.popupContainerControl1);
            this.Controls.Add(this.propertyGridControl1);
            this.Controls.Add(this.propertyDescriptionControl1);
            this.DoubleBuffered = true;
            this.Name = "PropertiesControl";
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateTimeEdit.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateTimeEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemReadOnly)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemValueUnit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemAffiliation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemIntegerComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSelectionFromFile)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
