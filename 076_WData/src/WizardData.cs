/*
 * Holds one wizard report in memory: the header, the report filter, GUI settings, global and
 * per-page stored parameters, structure objects, the structure XML and two decoded streams. The
 * file, path and XDocument constructors run parseXML, which fills these in a fixed order and logs
 * errors instead of throwing; afterwards each structure object is pointed back at this instance.
 * The ListChanged handler turns Modified on when a modified structure object is added or changed,
 * and ModifiedChanged reports every Modified assignment. The copy constructor rebuilds the header,
 * settings, structure XML and objects as new instances. Dispose frees both streams and clears the
 * object list.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

using Manager.Database.GUIDataHelper;
using Manager.Database.StructureHelper;
using Manager.Util;

using WData.Interfaces;

namespace WData
{
	[System.Serializable] // Nested classes are only serializable if the root class is serializable!
	public class WizardData : System.ComponentModel.INotifyPropertyChanged, IDisposable
	{
        private FileInfo file;
		private string fileName;
		/// <summary>
		/// ReportFilter and Header start non-null, so parseHeader can assign their members
		/// directly.
		/// </summary>
		private ReportFilter _reportFilter = new ReportFilter();
		private MemoryStream treeStructureStream;
		private MemoryStream resultTableStream;
		private WizardHeader header = new WizardHeader();
        private System.ComponentModel.BindingList<StoredData> globalParameterList = new System.ComponentModel.BindingList<StoredData>();
        private bool modified = false;
        private System.ComponentModel.BindingList<GuiSettingData> wizardGuiSettings = new System.ComponentModel.BindingList<GuiSettingData>();
		private bool isTemplateEdit;
		private bool alreadProcessedDefaultValues;
		/// <summary>
		/// Created on the first read of SavedByPageParameters, so that getter returns null only if
		/// null was assigned to it.
		/// </summary>
		private SavedByPageParameters savedByPageParameters;

		private System.ComponentModel.BindingList<IWizardObject> wizardStructureObjectList = new System.ComponentModel.BindingList<IWizardObject>();
		private XElement structureXML;
		

		public WizardData()
		{
			// Starts as an empty element. parseXML replaces it with the document's element, which
			// is null if the document has none.
			structureXML = new XElement(MStructure.Wizard_StructureDataSource.StringValue);
			// Hooked before the chained constructors run parseXML, so that structure objects added
			// while parsing can set Modified.
			WizardStructureObjectList.ListChanged += WizardStructureObjectList_ListChanged;
		}

		public WizardData(FileInfo file):this()
		{
			this.file = file;
			// Load and parse errors are logged, not thrown, so the object may be only partly
			// filled.
			parseXML(file);

			foreach (IWizardObject wOb in WizardStructureObjectList)
			{
				// Runs after parsing, so every loaded object refers to this instance.
				wOb.WizardData = this;
			}

		}

		public WizardData(XDocument xdoc) : this()
		{
			parseXML(xdoc);

			foreach (IWizardObject wOb in WizardStructureObjectList)
			{
				wOb.WizardData = this;
			}
		}

		public WizardData(string fileName):this(new FileInfo(fileName)){}

		public WizardData(WizardData wizardData)
			: this()
		{
			// The header is copied through WizardHeader's copy constructor rather than shared.
			header = new WizardHeader(wizardData.Header); 
			
			// Disconect GUI Settings
			WizardGuiSettings = new System.ComponentModel.BindingList<GuiSettingData>();
			// Each setting round-trips through ToXML and the XML constructor, so the copy keeps
			// the same keys and values in new objects.
			foreach (var v in wizardData.WizardGuiSettings)
				this.WizardGuiSettings.Add(new GuiSettingData(v.ToXML()));
			
			// The structure XML is deep-copied only when the source has one; otherwise the empty
			// default element from this() stays.
			if(wizardData.StructureXML is var data && data != null)
			structureXML = new XElement(wizardData.StructureXML);

			// The new list replaces the one hooked in this(), so it has no ListChanged handler and
			// adds in this copy never set Modified. GlobalParameterList, SavedByPageParameters,
			// ReportFilter, the streams and the file are not copied and keep their defaults.
			wizardStructureObjectList = new System.ComponentModel.BindingList<IWizardObject>();
			
			foreach (var wom in wizardData.WizardStructureObjectList)
					this.WizardStructureObjectList.Add(new WizardObject(wom).GetInstance());
		}


		public RecursiveTreeViewdataCollection RecursiveTVDColl { get; set; }

        public FileInfo FileInfo {
			get { return file; }
		}

		public string FileName
		{
			get { return fileName; }
			set { fileName = value; }
		}

		public MemoryStream TreeStructureStream
		{
			get { return treeStructureStream; }
			set { treeStructureStream = value; }
		}

		public MemoryStream ResultTableStream
		{
			get { return resultTableStream; }
			set { resultTableStream = value; }
		}

	    /// <summary>
	    /// Every assignment raises ModifiedChanged, even when the value does not change.
	    /// </summary>
	    public bool Modified
	    {
	        get { return modified; }
	        set
	        {
	            modified = value;
	            OnModifiedChanged(EventArgs.Empty);
	        }
	    }

		public bool IsTemplateEdit
		{
			get { return isTemplateEdit; }
			set { isTemplateEdit = value; }
		}

		public bool AlreadProcessedDefaultValues
		{
			get { return alreadProcessedDefaultValues; }
			set { alreadProcessedDefaultValues = value; }
		}

		public ReportFilter ReportFilter
		{
			get
			{
				return _reportFilter;
			}
			set
			{
				_reportFilter = value;
			}
		}

	    private void OnModifiedChanged(EventArgs e)
	    {
            if(ModifiedChanged != null)
                ModifiedChanged(this.Modified, e);
	    }
		public WizardHeader Header { get { return header; } }

		public SavedByPageParameters SavedByPageParameters
		{
			get
			{
				if (savedByPageParameters == null)
				{
					savedByPageParameters = new SavedByPageParameters(); 
				}
				return savedByPageParameters;
			}
			set { savedByPageParameters = value; }
		}

		
		public System.ComponentModel.BindingList<StoredData> GlobalParameterList { get { return globalParameterList; } set { globalParameterList = value; } }

		public System.ComponentModel.BindingList<GuiSettingData> WizardGuiSettings { get { return wizardGuiSettings; } set { wizardGuiSettings = value; } }

		/// <summary>
		/// Replacing the list raises PropertyChanged, but the ListChanged handler stays on the old
		/// list.
		/// </summary>
		public System.ComponentModel.BindingList<IWizardObject> WizardStructureObjectList { get { return wizardStructureObjectList; }
			set { wizardStructureObjectList = value; OnPropertyChanged("WizardStructureObjectList"); }
		}

		public XElement StructureXML { get { return structureXML; } set { structureXML = value; } }

		/// <summary>
		/// A modified object at e.NewIndex sets Modified; an unmodified one leaves it as it was, so
		/// earlier changes are kept. A Reset event carries NewIndex -1.
		/// </summary>
		private void WizardStructureObjectList_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
		{
			var list = sender as System.ComponentModel.BindingList<IWizardObject>;
			// Returns for a list of another type or an index out of range. On ItemDeleted,
			// NewIndex names the removed slot: removing the last object returns here, while
			// removing an earlier one checks whichever object moved into that slot.
			if (list == null || e.NewIndex < 0 || e.NewIndex >= list.Count)
				return;
			IWizardObject tmp = list[e.NewIndex];
			Modified |= tmp.Modified;
		}

		public event EventHandler ModifiedChanged;

		/// <summary>
		/// An exception from XDocument.Load is logged by its stack trace, and the null document
		/// then logs "Report data is empty"; nothing is thrown to the caller.
		/// </summary>
		private void parseXML(FileInfo file)
		{
			XDocument doc = null;
			try
			{
				doc = XDocument.Load(file.FullName);
			}
			catch (Exception e)
			{
				MLogger.WriteError(e.StackTrace, true);
			}

			if (doc != null)
			{
				parseXML(doc);
			}
			else
			{
				
				MLogger.WriteError("Report data is empty",true);
			}
		}

		private void parseXML(XDocument xDoc)
		{
			try
			{
				// The header is parsed first because the structure-object loop below switches on
				// Header.CertificateVersion. A missing root, Header or ParameterData element
				// throws NullReferenceException, which is caught below; anything added before the
				// failure stays.
				parseHeader(xDoc.Element(MStructure.Wizard_ROOTElement.StringValue).Element(MStructure.Header.StringValue));

				parseGuiSettings(xDoc.Element(MStructure.Wizard_ROOTElement.StringValue)
				                     .Element(MStructure.Wizard_ParameterData.StringValue)
				                     .Element(MStructure.Wizard_GuiSettings.StringValue)
				                 );

				parseGlobalParameters(xDoc.Element(MStructure.Wizard_ROOTElement.StringValue)
				                          .Element(MStructure.Wizard_ParameterData.StringValue)
				                          .Element(MStructure.Wizard_GlobalParameters.StringValue)
				                      );

				parseSavedByPageParameters(xDoc.Element(MStructure.Wizard_ROOTElement.StringValue)
				                               .Element(MStructure.Wizard_ParameterData.StringValue)
				                               .Element(MStructure.Wizard_SavedByPageParameters.StringValue)
				                           );

				// Each stream is decoded in its own try, so a missing or bad stream leaves that
				// property unset and parsing continues.
				try
				{
					TreeStructureStream = MImage.Base64ToStream(
					                                            (string)xDoc.Element(MStructure.Wizard_ROOTElement.StringValue)
					                                                .Element("TreeStructureStream"));
				}
				catch
				{
				}

				try
				{
					ResultTableStream = MImage.Base64ToStream(
					                                          (string)xDoc.Element(MStructure.Wizard_ROOTElement.StringValue)
					                                              .Element("ResultTableStream"));
				}
				catch
				{
				}

				foreach (
					XElement xe in
						xDoc.Element(MStructure.Wizard_ROOTElement.StringValue)
						    .Element(MStructure.Wizard_ParameterData.StringValue)
						    .Elements(MStructure.StructureObject.StringValue))
				{
					// "PAT_1" builds a WizardPATObject; "INSTALLATION_1", any other version and a
					// null version all build a WizardStructureObject.
					switch (Header.CertificateVersion)
					{
						case "PAT_1":
							// Each Add raises ListChanged, which sets Modified if the added
							// object is modified.
							WizardStructureObjectList.Add(new WizardPATObject(xe));
							break;
						case "INSTALLATION_1":
							WizardStructureObjectList.Add(new WizardStructureObject(xe));
							break;
						default:
							WizardStructureObjectList.Add(new WizardStructureObject(xe));
							break;
					}
				}

				// Runs last, so if an earlier step throws, the empty default element stays. An
				// absent element sets null.
				StructureXML =
					xDoc.Element(MStructure.Wizard_ROOTElement.StringValue)
					    .Element(MStructure.Wizard_StructureDataSource.StringValue);
			}
			catch (Exception e)
			{
				MLogger.WriteError(e.StackTrace, true);
			}
		}

		private void parseSavedByPageParameters(XElement xSaveByPageParameters)
		{
			if (xSaveByPageParameters != null)
			{
				// The query is lazy, so each element is constructed during the loop. A bad element
				// throws partway through, and the earlier ones are already added.
				var lll =
					from element in xSaveByPageParameters.Elements(MStructure.Wizard_SavedByPageParameter.StringValue)
					select new SavedByPageParameter(element);

				foreach (var v in lll)
				{
					SavedByPageParameters.Add(v);
				}
			}
		}

		private void parseGuiSettings(XElement xGuiSettings)
		{
			if (xGuiSettings != null)
			{
				// An absent section is skipped; otherwise every GuiSetting child is built and
				// added in document order.
				var lll =
					from element in xGuiSettings.Elements(MStructure.Wizard_GuiSetting.StringValue)
					select new GuiSettingData(element);

				foreach (var v in lll)
				{
					WizardGuiSettings.Add(v);
				}
			}
		}

		private void parseGlobalParameters(XElement xGlobalParameters)
		{
			if (xGlobalParameters != null)
			{
				// An absent section is skipped; otherwise every StoredData child is built and
				// added in document order.
				var lll =
					from element in xGlobalParameters.Elements(MStructure.Wizard_StoredData.StringValue)
					select new StoredData(element);

				foreach (var v in lll)
				{
					globalParameterList.Add(v);
				}
			}
		}

		private void parseHeader(XElement xHeader)
		{
			int reportId;
			// CertificateId is set only when the element exists and parses as an integer;
			// otherwise it keeps the WizardHeader default.
			if (xHeader.Element(MStructure.Wizard_CertificateId.StringValue) != null
			    && int.TryParse((string)xHeader.Element(MStructure.Wizard_CertificateId.StringValue), out reportId))
				Header.CertificateId = reportId;

			Header.CertificateName = (string)xHeader.Element(MStructure.Wizard_CertificateName.StringValue);
			// Creator ids are comma separated and empty entries are dropped, so "3,,7" gives ["3",
			// "7"]. A missing element makes Split throw, which ends the parse.
			Header.CertificateCreatorId =
				((string)xHeader.Element(MStructure.Wizard_CertificateCreatorId.StringValue)).Split(new char[] {','},
				                                                                                StringSplitOptions.
				                                                                                	RemoveEmptyEntries)
				       .ToList();

			Header.CertificateVersion = (string)xHeader.Element(MStructure.Wizard_CertificateVersion.StringValue);

			// Must come after CertificateName is read, because the fallback looks up the culture
			// by that name.
			TryGetCertificateCulture();

			ReportFilter.DateFrom =
				MDateTime.TryParseSOLRERELDateTime((string)xHeader.Element(MStructure.Wizard_ReportFilterDateFrom.StringValue));
			ReportFilter.DateTo =
				MDateTime.TryParseSOLRERELDateTime((string)xHeader.Element(MStructure.Wizard_ReportFilterDateTo.StringValue));

			string creationDate = (string)xHeader.Element(MStructure.Wizard_ReportCreationDate.StringValue);
			DateTime creationDateTime;
			// CreationDate is set only when the text is present and parses; otherwise it keeps its
			// default.
			if (!string.IsNullOrEmpty(creationDate)
					 && MDateTime.TryParseSOLRERELDateTime(creationDate, out creationDateTime))
				Header.CreationDate = creationDateTime;

			void TryGetCertificateCulture()
			{
				if (xHeader.Element(MStructure.Wizard_CertificateCulture.StringValue) != null)
				{
					// The CultureInfo constructor throws CultureNotFoundException for an unknown
					// name, which ends the parse.
					Header.CertificateCulture =
						new CultureInfo((string)xHeader.Element(MStructure.Wizard_CertificateCulture.StringValue));
				}
				else
				{
					Header.CertificateCulture = ReportNameTranslator.GetReportCultureInfo(Header.CertificateName);
				}
			}
		}

		/// <summary>
		/// Sets only the name; no other header field is touched.
		/// </summary>
		public void CreateHeader(string certificateName)
		{
			header.CertificateName = certificateName;
		}

		#region INotifyPropertyChanged

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
				
			}
		}
		#endregion


		/// <summary>
		/// Calling Dispose again does no harm, because both stream fields are null by then and
		/// removing a handler that is not attached has no effect. The parameter lists and settings
		/// are not cleared.
		/// </summary>
		public void Dispose()
		{
			if (treeStructureStream != null)
			{
				treeStructureStream.Close();
				treeStructureStream.Dispose();
			}
			treeStructureStream = null;

			if (resultTableStream != null)
			{
				resultTableStream.Close();
				resultTableStream.Dispose();
			}
			resultTableStream = null;
			// Unhooked before Clear, so the Reset with NewIndex -1 raised by Clear does not
			// reach the handler.
			WizardStructureObjectList.ListChanged -= WizardStructureObjectList_ListChanged;
			WizardStructureObjectList.Clear();
		}

	}
}
