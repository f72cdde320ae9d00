/*
 * Pairs a StoredData value with the page index it was saved on. It can be built from an XML
 * element carrying id and index attributes, from an id, value and index, or around an existing
 * StoredData. WizardData.parseSavedByPageParameters creates these from XML while loading a report.
 */
using System;
using System.ComponentModel;
using System.Xml.Linq;
using Manager.Util;

namespace WData
{
	public class SavedByPageParameter : INotifyPropertyChanged
	{
		public StoredData StoredData { get; set; }
		
		public int PageIndex { get; set; }

		private bool isModified = false;

		public bool IsModified
		{
			get { return isModified; }
			set { isModified = value; }
		}
		
		public SavedByPageParameter(XElement xElt)
		{
			int index = 0;
			if (xElt != null)
			{
				int reportId = -1, wizardPVTableRowIndex = -1;
				// A missing or non-integer id attribute throws. Inside WizardData.parseXML that
				// exception is caught and logged, so the rest of the report stays unparsed.
				if (Int32.TryParse((string)xElt.Attribute(MStructure.Id.ToString()), out reportId))
				{
					index = reportId;
				}
				else
				{
					throw new Exception("Can not parse Reprot id: -->" + (string)xElt.Attribute("key") + "<--");
				}

				// The index attribute has the same rule: if it cannot be parsed as an integer, the
				// constructor throws.
				if (Int32.TryParse((string)xElt.Attribute(MStructure.Index.ToString()), out wizardPVTableRowIndex))
				{
					PageIndex = wizardPVTableRowIndex;
				}
				else
				{
					throw new Exception("Can not parse Reprot index: -->" + (string)xElt.Attribute("index") + "<--");
				}

				// The element's text becomes the stored value under the parsed id.
				StoredData = new StoredData(index, xElt.Value);
			}
		}

		private SavedByPageParameter()
		{
		}

		public SavedByPageParameter(int wizardParametereId, string storedDataValue, int pageIndex)
		{
			StoredData = new StoredData(wizardParametereId, storedDataValue);
			PageIndex = pageIndex;
		}

		public SavedByPageParameter(StoredData data, int pageIndex)
		{
			StoredData = data;
			PageIndex = pageIndex;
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

		internal XElement ToXML()
		{
			// Writes only a "key" attribute and the value, in the same shape as StoredData.ToXML;
			// PageIndex is not written.
			return new XElement(MStructure.Wizard_StoredData.ToString(),
			                    new XAttribute("key", StoredData.WizardParameterId),
			                    StoredData.Value);
		}
	}

	/// <summary>
	/// As a BindingList, it raises ListChanged on every add or remove.
	/// </summary>
	public class SavedByPageParameters : BindingList<SavedByPageParameter>
	{
	}
}
