/*
 * A DevExpress user control that pairs a breadcrumb folder editor with a grid showing what an
 * UploadData object finds in the current folder. Breadcrumb children are filled on demand through
 * QueryChildNodes: the node captioned "Root" gets special folders, a node captioned "Computer"
 * gets fixed drives, and any other node gets the subfolders of its path. Each breadcrumb path
 * change runs UpdateView, which passes the path to UploadData, runs its search and binds its Files
 * to the grid, then UpdateButtons syncs the back, forward and up buttons. The history popup is
 * rebuilt on every open, and each item carries its history index so a click can jump there.
 */
using DevExpress.Utils;
using DevExpress.Utils.Helpers;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Manager.AppUtility;
using Manager.WindowsComponents;
using ResourceDealer.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace CommonControls.Controls
{
	public class TransferFileExplorer : XtraUserControl
	{
		private System.ComponentModel.IContainer components;
		private Manager.DevHelper.AdvancedGUI.MyGridControl pcListgridControl;
		private Manager.DevHelper.AdvancedGUI.MyGridView pcListGridView;
		private GridColumn gridColumn1;
		private PanelControl navigationPanel;
		private BreadCrumbEdit breadCrumbEdit1;
		private LabelControl btnUpTo;
		private LabelControl btnNavigationHistory;
		private LabelControl btnForward;
		private LabelControl btnBack;
		private PopupMenu navigationMenu;
		private BarManager barManager1;
		private BarDockControl barDockControlTop;
		private BarDockControl barDockControlBottom;
		private BarDockControl barDockControlLeft;
		private BarDockControl barDockControlRight;

		/// <summary>
		/// One instance lives as long as the control and is exposed through UploadData; UpdateView
		/// overwrites its FolderPath and results on every refresh.
		/// </summary>
		private UploadData uploadData = new UploadData();

		public TransferFileExplorer()
		{
			InitializeComponent();
		}

		private void OnBackButtonClick(object sender, EventArgs e)
		{
			breadCrumbEdit1.GoBack();
		}

		private void OnNextButtonClick(object sender, EventArgs e)
		{
			breadCrumbEdit1.GoForward();
		}

		private void OnUpButtonClick(object sender, EventArgs e)
		{
			breadCrumbEdit1.GoUp();
		}

		private void OnNavigationMenuButtonClick(object sender, EventArgs e)
		{
			navigationMenu.ItemLinks.Clear();
			// Old links are cleared first so items from earlier openings do not pile up.
			navigationMenu.ItemLinks.AddRange(GetNavigationHistroryItems().ToArray());
			// The panel docks at the top at y 0, so its Bottom equals its height (32 in the
			// designer) and the popup opens just under the panel's left edge.
			navigationMenu.ShowPopup(navigationPanel.PointToScreen(new Point(0, navigationPanel.Bottom)));
		}

		private IEnumerable<BarItem> GetNavigationHistroryItems()
		{
			BreadCrumbHistory history = breadCrumbEdit1.GetNavigationHistory();
			// Walks from newest to oldest so the latest entry is listed first, while the Tag keeps
			// the real index: with three entries the top item gets Tag 2.
			for (int i = history.Count - 1; i >= 0; i--)
			{
				BreadCrumbHistoryItem item = history[i];
				BarCheckItem checkItem = new BarCheckItem
				{
					Tag = i,
					Caption = FileSystemHelper.GetDirName(item.Path)
				};
				checkItem.ItemClick += OnNavigationMenuItemClick;
				checkItem.Checked = breadCrumbEdit1.GetNavigationHistoryCurrentItemIndex() == i;

				yield return checkItem;
			}
		}

		private void OnNavigationMenuItemClick(object sender, ItemClickEventArgs e)
		{
			// The Tag holds a boxed int, converted back to pick the history entry; the buttons are
			// refreshed here directly after the jump.
			breadCrumbEdit1.SetNavigationHistoryCurrentItemIndex(Convert.ToInt32(e.Item.Tag));
			UpdateButtons();
		}

		private void UpdateButtons()
		{
			btnUpTo.Enabled = breadCrumbEdit1.CanGoUp;
			btnBack.Enabled = breadCrumbEdit1.CanGoBack;
			btnForward.Enabled = breadCrumbEdit1.CanGoForward;
		}

		private void breadCrumbEdit1_PathChanged(object sender, BreadCrumbPathChangedEventArgs e)
		{
			UpdateView();
			UpdateButtons();
		}

		private void OnBreadCrumbNewNodeAdding(object sender, BreadCrumbNewNodeAddingEventArgs e)
		{
			// Nodes added by typing are marked so their children are also fetched through
			// QueryChildNodes when needed.
			e.Node.PopulateOnDemand = true;
		}

		private void OnBreadCrumbRootClick(object sender, EventArgs e)
		{
			// Clicking the root glyph switches to text mode with everything selected, so a typed
			// path replaces the current one.
			breadCrumbEdit1.Properties.BreadCrumbMode = BreadCrumbMode.Edit;
			breadCrumbEdit1.SelectAll();
		}

		private bool IsPathValid(string path)
		{
			return FileSystemHelper.IsDirExists(path);
		}

		private void OnBreadCrumbValidatePath(object sender, BreadCrumbValidatePathEventArgs e)
		{
			bool ok = IsPathValid(e.Path);
			// Only an existing directory creates nodes; any other typed path cancels the
			// navigation.
			e.ValidationResult = ok ? BreadCrumbValidatePathResult.CreateNodes : BreadCrumbValidatePathResult.Cancel;
		}

		private void OnBreadCrumbQueryChildNodes(object sender, BreadCrumbQueryChildNodesEventArgs e)
		{
			// The caption checks come first because the root node's value is "Root", which is not
			// a filesystem path.
			if (e.Node.Caption == "Root")
			{
				InitBreadCrumbRootNode(e.Node);
				return;
			}
			if (e.Node.Caption == "Computer")
			{
				InitBreadCrumbComputerNode(e.Node);
				return;
			}
			string path = e.Node.Path;
			// A folder that no longer exists simply gets no children.
			if (!FileSystemHelper.IsDirExists(path))
				return;
			string[] folders = FileSystemHelper.GetSubFolders(path);
			for (int i = 0; i < folders.Length; i++)
			{
				e.Node.ChildNodes.Add(CreateNode(folders[i]));
			}
		}
		private void InitBreadCrumbComputerNode(BreadCrumbNode node)
		{
			// Only fixed drives are listed, each captioned with its drive name and holding its
			// root directory as the value.
			DriveInfo[] drives = FileSystemHelper.GetFixedDrives();
			for (int i = 0; i < drives.Length; i++)
				node.ChildNodes.Add(new BreadCrumbNode(drives[i].Name, drives[i].RootDirectory));
		}

		private void InitBreadCrumbRootNode(BreadCrumbNode node)
		{
			node.ChildNodes.Add(new BreadCrumbNode("Desktop", Environment.GetFolderPath(Environment.SpecialFolder.Desktop)));
			node.ChildNodes.Add(new BreadCrumbNode("Documents", Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)));
			node.ChildNodes.Add(new BreadCrumbNode("Music", Environment.GetFolderPath(Environment.SpecialFolder.MyMusic)));
			node.ChildNodes.Add(new BreadCrumbNode("Pictures", Environment.GetFolderPath(Environment.SpecialFolder.MyPictures)));
			node.ChildNodes.Add(new BreadCrumbNode("Video", Environment.GetFolderPath(Environment.SpecialFolder.MyVideos)));
			node.ChildNodes.Add(new BreadCrumbNode("Program Files", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles)));
			node.ChildNodes.Add(new BreadCrumbNode("Windows", Environment.GetFolderPath(Environment.SpecialFolder.Windows)));
		}

		private BreadCrumbNode CreateNode(string path)
		{
			string name = FileSystemHelper.GetDirName(path);
			// Caption and value are both the bare folder name, not the full path.
			return new BreadCrumbNode(name, name, true);
		}

		public Manager.DevHelper.AdvancedGUI.MyGridView GridView
		{
			get
			{
				return pcListGridView;
			}
		}

		public Manager.DevHelper.AdvancedGUI.MyGridControl GridControl
		{
			get
			{
				return pcListgridControl;
			}
		}

		public string Path
		{
			get
			{
				return breadCrumbEdit1.Path;
			}
			set
			{
				breadCrumbEdit1.Path = value;
			}
		}

		public UploadData UploadData
		{
			get
			{
				return uploadData;
			}
		}

		/// <summary>
		/// The wait cursor is restored in finally, even if the search throws. The search runs even
		/// for an empty path, but the grid is then unbound instead of showing its Files.
		/// </summary>
		public void UpdateView()
		{
			Cursor cursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			try
			{

				uploadData.FolderPath = Path;
				uploadData.SearchFolder();

				if (!String.IsNullOrEmpty(Path))
				{
					pcListgridControl.DataSource = uploadData.Files;
				}
				else
				{
					pcListgridControl.DataSource = null;
				}
			}
			finally
			{
				Cursor.Current = cursor;
			}
		}

		/// <summary>
		/// Adds an entry to the breadcrumb history without navigating to it.
		/// </summary>
		public void HistoryAdd(BreadCrumbHistoryItem breadCrumbHistoryItem)
		{
			breadCrumbEdit1.Properties.History.Add(breadCrumbHistoryItem);
		}

		private void breadCrumbEdit1_Properties_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			// Buttons are told apart by caption; the drop-down button has an empty caption and is
			// ignored here. A path that is no longer a directory shows an error instead of
			// refreshing.
			if (e.Button.Caption == "Refresh")
			{
				if (IsPathValid(Path))
				{
					UpdateView();
				}
				else
				{
					Prompt.ShowMessageBoxError(string.Format(Messages.FileNotExists, breadCrumbEdit1.Path));
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The grid's single column binds to the ProjectName field of the items in Files, with
		/// checkbox multi-selection and no editing, grouping or filter panel. The breadcrumb starts
		/// with one "Root" node, sorts nodes by caption, and all of its handlers are wired here.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			EditorButtonImageOptions editorButtonImageOptions1 = new EditorButtonImageOptions();
			SerializableAppearanceObject serializableAppearanceObject1 = new SerializableAppearanceObject();
			SerializableAppearanceObject serializableAppearanceObject2 = new SerializableAppearanceObject();
			SerializableAppearanceObject serializableAppearanceObject3 = new SerializableAppearanceObject();
			SerializableAppearanceObject serializableAppearanceObject4 = new SerializableAppearanceObject();
			EditorButtonImageOptions editorButtonImageOptions2 = new EditorButtonImageOptions();
			SerializableAppearanceObject serializableAppearanceObject5 = new SerializableAppearanceObject();
			SerializableAppearanceObject serializableAppearanceObject6 = new SerializableAppearanceObject();
			SerializableAppearanceObject serializableAppearanceObject7 = new SerializableAppearanceObject();
			SerializableAppearanceObject serializableAppearanceObject8 = new SerializableAppearanceObject();
			BreadCrumbNode rootNode = new BreadCrumbNode();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransferFileExplorer));
			pcListgridControl = new Manager.DevHelper.AdvancedGUI.MyGridControl();
			pcListGridView = new Manager.DevHelper.AdvancedGUI.MyGridView();
			gridColumn1 = new GridColumn();
			navigationPanel = new PanelControl();
			breadCrumbEdit1 = new BreadCrumbEdit();
			btnUpTo = new LabelControl();
			btnNavigationHistory = new LabelControl();
			btnForward = new LabelControl();
			btnBack = new LabelControl();
			navigationMenu = new PopupMenu(components);
			barManager1 = new BarManager(components);
			barDockControlTop = new BarDockControl();
			barDockControlBottom = new BarDockControl();
			barDockControlLeft = new BarDockControl();
			barDockControlRight = new BarDockControl();
			((System.ComponentModel.ISupportInitialize)pcListgridControl).BeginInit();
			((System.ComponentModel.ISupportInitialize)pcListGridView).BeginInit();
			((System.ComponentModel.ISupportInitialize)navigationPanel).BeginInit();
			navigationPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)breadCrumbEdit1.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)navigationMenu).BeginInit();
			((System.ComponentModel.ISupportInitialize)barManager1).BeginInit();
			SuspendLayout();
			// 
			// pcListgridControl
			// 
			pcListgridControl.Cursor = Cursors.Default;
			pcListgridControl.Dock = DockStyle.Fill;
			pcListgridControl.Location = new Point(0, 32);
			pcListgridControl.MainView = pcListGridView;
			pcListgridControl.Name = "pcListgridControl";
			pcListgridControl.Size = new Size(497, 306);
			pcListgridControl.TabIndex = 1;
			pcListgridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { pcListGridView });
			// 
			// pcListGridView
			// 
			pcListGridView.Columns.AddRange(new GridColumn[] { gridColumn1 });
			pcListGridView.FocusRectStyle = DrawFocusRectStyle.RowFullFocus;
			pcListGridView.GridControl = pcListgridControl;
			pcListGridView.MaxSelectedRowsCount = -1;
			pcListGridView.Name = "pcListGridView";
			pcListGridView.OptionsBehavior.Editable = false;
			pcListGridView.OptionsCustomization.AllowGroup = false;
			pcListGridView.OptionsMenu.EnableColumnMenu = false;
			pcListGridView.OptionsMenu.EnableFooterMenu = false;
			pcListGridView.OptionsMenu.EnableGroupPanelMenu = false;
			pcListGridView.OptionsMenu.ShowAutoFilterRowItem = false;
			pcListGridView.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
			pcListGridView.OptionsMenu.ShowGroupSortSummaryItems = false;
			pcListGridView.OptionsMenu.ShowSplitItem = false;
			pcListGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			pcListGridView.OptionsSelection.MultiSelect = true;
			pcListGridView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CheckBoxRowSelect;
			pcListGridView.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
			pcListGridView.OptionsView.ShowGroupPanel = false;
			pcListGridView.OptionsView.ShowIndicator = false;
			// 
			// gridColumn1
			// 
			gridColumn1.Caption = "Name";
			gridColumn1.FieldName = "ProjectName";
			gridColumn1.Name = "gridColumn1";
			gridColumn1.OptionsColumn.AllowGroup = DefaultBoolean.False;
			gridColumn1.OptionsColumn.AllowShowHide = false;
			gridColumn1.OptionsFilter.AllowFilter = false;
			gridColumn1.Visible = true;
			gridColumn1.VisibleIndex = 1;
			// 
			// navigationPanel
			// 
			navigationPanel.Controls.Add(breadCrumbEdit1);
			navigationPanel.Controls.Add(btnUpTo);
			navigationPanel.Controls.Add(btnNavigationHistory);
			navigationPanel.Controls.Add(btnForward);
			navigationPanel.Controls.Add(btnBack);
			navigationPanel.Dock = DockStyle.Top;
			navigationPanel.Location = new Point(0, 0);
			navigationPanel.Margin = new Padding(0);
			navigationPanel.Name = "navigationPanel";
			navigationPanel.Padding = new Padding(5, 5, 15, 5);
			navigationPanel.Size = new Size(497, 32);
			navigationPanel.TabIndex = 3;
			// 
			// breadCrumbEdit1
			// 
			breadCrumbEdit1.Dock = DockStyle.Fill;
			breadCrumbEdit1.Location = new Point(103, 7);
			breadCrumbEdit1.Name = "breadCrumbEdit1";
			breadCrumbEdit1.Properties.AutoHeight = false;
			breadCrumbEdit1.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(ButtonPredefines.DropDown, "", 18, true, true, false, editorButtonImageOptions1, new KeyShortcut(Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, ToolTipAnchor.Default),
				new EditorButton(ButtonPredefines.Ellipsis, "Refresh", 15, true, true, false, editorButtonImageOptions2, new KeyShortcut(Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", null, null, ToolTipAnchor.Default)});
			breadCrumbEdit1.Properties.ImageIndex = 14;
			rootNode.Caption = "Root";
			rootNode.Value = "Root";
			breadCrumbEdit1.Properties.Nodes.AddRange(new BreadCrumbNode[] { rootNode });
			breadCrumbEdit1.Properties.SortNodesByCaption = true;
			breadCrumbEdit1.Properties.RootGlyphClick += OnBreadCrumbRootClick;
			breadCrumbEdit1.Properties.QueryChildNodes += OnBreadCrumbQueryChildNodes;
			breadCrumbEdit1.Properties.ValidatePath += OnBreadCrumbValidatePath;
			breadCrumbEdit1.Properties.NewNodeAdding += OnBreadCrumbNewNodeAdding;
			breadCrumbEdit1.Properties.ButtonClick += breadCrumbEdit1_Properties_ButtonClick;
			breadCrumbEdit1.Size = new Size(377, 18);
			breadCrumbEdit1.TabIndex = 2;
			breadCrumbEdit1.PathChanged += breadCrumbEdit1_PathChanged;
			// 
			// btnUpTo
			// 
			btnUpTo.AllowGlyphSkinning = DefaultBoolean.True;
			btnUpTo.Appearance.ImageIndex = 5;
			btnUpTo.Appearance.Options.UseImageIndex = true;
			btnUpTo.Appearance.Options.UseImageList = true;
			btnUpTo.AppearanceHovered.ImageIndex = 2;
			btnUpTo.AppearanceHovered.Options.UseImageIndex = true;
			btnUpTo.AppearancePressed.ImageIndex = 8;
			btnUpTo.AppearancePressed.Options.UseImageIndex = true;
			btnUpTo.AutoSizeMode = LabelAutoSizeMode.None;
			btnUpTo.Dock = DockStyle.Left;
			btnUpTo.ImageOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("btnUpTo.ImageOptions.SvgImage");
			btnUpTo.ImageOptions.SvgImageSize = new Size(16, 16);
			btnUpTo.Location = new Point(79, 7);
			btnUpTo.Name = "btnUpTo";
			btnUpTo.Size = new Size(24, 18);
			btnUpTo.TabIndex = 11;
			btnUpTo.Click += OnUpButtonClick;
			// 
			// btnNavigationHistory
			// 
			btnNavigationHistory.AllowGlyphSkinning = DefaultBoolean.True;
			btnNavigationHistory.Appearance.ImageIndex = 2;
			btnNavigationHistory.Appearance.Options.UseImageIndex = true;
			btnNavigationHistory.Appearance.Options.UseImageList = true;
			btnNavigationHistory.AppearanceHovered.ImageIndex = 1;
			btnNavigationHistory.AppearanceHovered.Options.UseImageIndex = true;
			btnNavigationHistory.AppearancePressed.ImageIndex = 3;
			btnNavigationHistory.AppearancePressed.Options.UseImageIndex = true;
			btnNavigationHistory.AutoSizeMode = LabelAutoSizeMode.None;
			btnNavigationHistory.Dock = DockStyle.Left;
			btnNavigationHistory.ImageOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("btnNavigationHistory.ImageOptions.SvgImage");
			btnNavigationHistory.ImageOptions.SvgImageSize = new Size(8, 8);
			btnNavigationHistory.Location = new Point(55, 7);
			btnNavigationHistory.Name = "btnNavigationHistory";
			btnNavigationHistory.Size = new Size(24, 18);
			btnNavigationHistory.TabIndex = 12;
			btnNavigationHistory.Click += OnNavigationMenuButtonClick;
			// 
			// btnForward
			// 
			btnForward.AllowGlyphSkinning = DefaultBoolean.True;
			btnForward.Appearance.ImageIndex = 4;
			btnForward.Appearance.Options.UseImageIndex = true;
			btnForward.Appearance.Options.UseImageList = true;
			btnForward.AppearanceHovered.ImageIndex = 1;
			btnForward.AppearanceHovered.Options.UseImageIndex = true;
			btnForward.AppearancePressed.ImageIndex = 7;
			btnForward.AppearancePressed.Options.UseImageIndex = true;
			btnForward.AutoSizeMode = LabelAutoSizeMode.None;
			btnForward.Dock = DockStyle.Left;
			btnForward.ImageOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("btnForward.ImageOptions.SvgImage");
			btnForward.ImageOptions.SvgImageSize = new Size(16, 16);
			btnForward.Location = new Point(31, 7);
			btnForward.Name = "btnForward";
			btnForward.Size = new Size(24, 18);
			btnForward.TabIndex = 10;
			btnForward.Click += OnNextButtonClick;
			// 
			// btnBack
			// 
			btnBack.AllowGlyphSkinning = DefaultBoolean.True;
			btnBack.Appearance.ImageIndex = 3;
			btnBack.Appearance.Options.UseImageIndex = true;
			btnBack.Appearance.Options.UseImageList = true;
			btnBack.AppearanceHovered.ImageIndex = 0;
			btnBack.AppearanceHovered.Options.UseImageIndex = true;
			btnBack.AppearancePressed.ImageIndex = 6;
			btnBack.AppearancePressed.Options.UseImageIndex = true;
			btnBack.AutoSizeMode = LabelAutoSizeMode.None;
			btnBack.Dock = DockStyle.Left;
			btnBack.ImageOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("btnBack.ImageOptions.SvgImage");
			btnBack.ImageOptions.SvgImageSize = new Size(16, 16);
			btnBack.Location = new Point(7, 7);
			btnBack.Name = "btnBack";
			btnBack.Size = new Size(24, 18);
			btnBack.TabIndex = 9;
			btnBack.Click += OnBackButtonClick;
			// 
			// navigationMenu
			// 
			navigationMenu.Manager = barManager1;
			navigationMenu.Name = "navigationMenu";
			// 
			// barManager1
			// 
			barManager1.DockControls.Add(barDockControlTop);
			barManager1.DockControls.Add(barDockControlBottom);
			barManager1.DockControls.Add(barDockControlLeft);
			barManager1.DockControls.Add(barDockControlRight);
			barManager1.Form = this;
			// 
			// barDockControlTop
			// 
			barDockControlTop.CausesValidation = false;
			barDockControlTop.Dock = DockStyle.Top;
			barDockControlTop.Location = new Point(0, 0);
			barDockControlTop.Manager = barManager1;
			barDockControlTop.Size = new Size(497, 0);
			// 
			// barDockControlBottom
			// 
			barDockControlBottom.CausesValidation = false;
			barDockControlBottom.Dock = DockStyle.Bottom;
			barDockControlBottom.Location = new Point(0, 338);
			barDockControlBottom.Manager = barManager1;
			barDockControlBottom.Size = new Size(497, 0);
			// 
			// barDockControlLeft
			// 
			barDockControlLeft.CausesValidation = false;
			barDockControlLeft.Dock = DockStyle.Left;
			barDockControlLeft.Location = new Point(0, 0);
			barDockControlLeft.Manager = barManager1;
			barDockControlLeft.Size = new Size(0, 338);
			// 
			// barDockControlRight
			// 
			barDockControlRight.CausesValidation = false;
			barDockControlRight.Dock = DockStyle.Right;
			barDockControlRight.Location = new Point(497, 0);
			barDockControlRight.Manager = barManager1;
			barDockControlRight.Size = new Size(0, 338);
			// 
			// TransferFileExplorer
			// 
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(pcListgridControl);
			Controls.Add(navigationPanel);
			Controls.Add(barDockControlLeft);
			Controls.Add(barDockControlRight);
			Controls.Add(barDockControlBottom);
			Controls.Add(barDockControlTop);
			Name = "TransferFileExplorer";
			Size = new Size(497, 338);
			((System.ComponentModel.ISupportInitialize)pcListgridControl).EndInit();
			((System.ComponentModel.ISupportInitialize)pcListGridView).EndInit();
			((System.ComponentModel.ISupportInitialize)navigationPanel).EndInit();
			navigationPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)breadCrumbEdit1.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)navigationMenu).EndInit();
			((System.ComponentModel.ISupportInitialize)barManager1).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
