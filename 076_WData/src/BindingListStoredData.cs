using Manager.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WData
{
    /// <summary>
    /// List of stored values in which the Add variants keep at most one entry per
    /// WizardParameterId.
    /// </summary>
    public class BindingListStoredData : System.ComponentModel.BindingList<StoredData>, IDisposable
    {
        /// <summary>
        /// Adds a range to the wizardstoreddatacollection
        /// </summary>
        /// <param name="enumerable"></param>
        internal void AddRange(IEnumerable<StoredData> enumerable)
        {
            // Each item goes through the hiding Add below, so duplicates are merged, not appended.
            foreach (StoredData data in enumerable)
            {
                this.Add(data);
            }
        }

        /// <summary>
        /// Copies data of a wizardstoredData collection into this wizardstoreddatacollection
        /// </summary>
        /// <param name="FromList"></param>
        internal void Copy(IEnumerable<StoredData> enumerable)
        {
            foreach (StoredData original in enumerable)
            {
                StoredData data = new StoredData(original.WizardParameterId, original.Value)
                {
                };
                this.Add(data);
            }
        }

        /// <summary>
        /// Adds a new datašset to the collection ensuring every wizrdparameterid is only added onces
        /// if stored data with the wizardparameterid already exists, it's just overwritten
        /// </summary>
        /// <param name="data"></param>
        public new void Add(StoredData data)
        {
            lock (this)
            {
                var currentData = this.FirstOrDefault(x => x.WizardParameterId == data.WizardParameterId);
                if (currentData == null)
                {
                    base.Add(data);
                }
                else if (string.IsNullOrEmpty(currentData.Value))
                {
                    currentData.Value = data.Value;
                }
            }
        }

        /// <summary>
        /// Adds a new datašset to the collection ensuring every wizrdparameterid is only added onces
        /// if stored data with the wizardparameterid already exist, and stored values are numerics
        /// it will take the max value
        /// </summary>
        /// <param name="data"></param>
        public void AddMaxValue(StoredData data)
        {
            lock (this)
            {
                var currentData = this.FirstOrDefault(x => x.WizardParameterId == data.WizardParameterId);
                if (currentData == null)
                {
                    base.Add(data);
                }
                else
                {
                    // StoredValue does the comparison; the winning value is stored back as a
                    // string.
                    StoredValue compmaxValue = StoredValue.GetMaxStoredValue(currentData.Value, data.Value);
                    currentData.Value = compmaxValue.ToString();
                }
            }
        }

        /// <summary>
        /// Adds a new datašset to the collection ensuring every wizrdparameterid is only added onces
        /// if stored data with the wizardparameterid already exist, and stored values are numerics
        /// it will take the minimum value
        /// </summary>
        /// <param name="data"></param>
        public void AddMinValue(StoredData data)
        {
            lock (this)
            {
                var currentData = this.FirstOrDefault(x => x.WizardParameterId == data.WizardParameterId);
                if (currentData == null)
                {
                    base.Add(data);
                }
                else
                {
                    StoredValue compMinValue = StoredValue.GetMinStoredValue(currentData.Value, data.Value);
                    currentData.Value = compMinValue.ToString();
                }
            }
        }

        /// <summary>
        /// Adds a new datašset to the collection ensuring every wizrdparameterid is only added onces
        /// whatever if exists or not
        /// </summary>
        /// <param name="data"></param>
        public void AddEvenIfExists(StoredData data)
        {
            lock (this)
            {
                var currentData = this.FirstOrDefault(x => x.WizardParameterId == data.WizardParameterId);
                if (currentData == null)
                {
                    base.Add(data);
                }
                else
                {
                    // The incoming value always replaces the stored one, even when it is empty.
                    currentData.Value = data.Value;                    
                }
            }
        }

        /// <summary>
        /// Never returns null. An unknown id adds a new entry with an empty value, so a lookup can
        /// grow the list.
        /// </summary>
        public StoredData GetById(int parameterid)
        {
            StoredData result = this.FirstOrDefault(x => x.WizardParameterId == parameterid);
            if (result == null)
            {
                result = new StoredData(parameterid, "");
                this.Add(result);
            }

            return result;
        }

        /// <summary>
        /// Disposes every item but leaves them in the list.
        /// </summary>
        public void Dispose()
        {
            foreach (var item in this)
            {
                item.Dispose();
            }
        }
    }
}
