/*
 * Holds one stored value for a wizard parameter id. It is loaded from an XML element with an
 * integer "key" attribute and a text value, and ToXML writes it back in that same shape. The Value
 * setter raises PropertyChanged, while the XML constructor assigns the field directly, so no event
 * fires while loading. Dispose does nothing.
 */
using System.ComponentModel;
using System.Xml.Linq;
using Manager.Util;

namespace WData
{
	public class StoredData : INotifyPropertyChanged, System.IDisposable
	{
		public StoredData(XElement xElt)
		{
			if (xElt != null)
			{
				int wpId = -1;
				// A missing or non-integer key throws. Inside WizardData.parseXML that exception
				// ends the rest of the load.
				if (int.TryParse((string)xElt.Attribute("key"), out wpId))
				{
					WizardParameterId = wpId;
				}
				else
				{
					throw new System.Exception("Can not parse Reprot id: -->" + (string)xElt.Attribute("key") + "<--");	
				}
				value = xElt.Value;
			}
		}

		public StoredData()
		{
		}

		public StoredData(int wizardParametereId, string storedDataValue)
		{
			WizardParameterId = wizardParametereId;
			Value = storedDataValue;
		}

		public int WizardParameterId { get; set; }
		private string value;
		public string Value { get { return value; }
			set { this.value = value; OnPropertyChanged("Value"); }
		}


		/// <summary>
		/// The Value setter does not change this flag.
		/// </summary>
		private bool isModified = false;

		public bool IsModified
		{
			get { return isModified; }
			set { isModified = value; }
		}

		#region INotifyPropertyChanged

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
				
			}
		}
		#endregion

		internal XElement ToXML()
		{
			return new XElement(MStructure.Wizard_StoredData.ToString(), new XAttribute("key", WizardParameterId), Value);
		}

		public void Dispose()
		{
		}
	}
}
