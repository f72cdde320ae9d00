/*
 * Represents the object currently selected in a tree view. It holds the tree data with its backing
 * XML element, the database structure object it was built from, the list data source that owns it
 * and its editable parameters. The SaveToXML overloads write a parameter value into the Parameters
 * child of the tree element, creating that container and the Parameter entry keyed by the
 * definition Id when absent, and then set Modified on the data source. HardCodedRule derives a
 * follow-up date parameter from two other parameters when one of them changes. Dispose disposes
 * the tree data, the data source and the parameter collection, so all three must be set before it
 * is called.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Xml.Linq;
using static InterLayer.DBParameters.DataSets.StructureParameters.StructureParameter;
using InterLayer.Common.CommonSimpleNodes;
using Manager.Database.StructureDefinition.Parameters;
using InterLayer.DBParameters.DataSets.StructureParameters;
using Manager.Database.Interfaces;
using Manager.Database.StructureDefinition;
using Manager.Util;
using static ResourceDealer.Properties.Resources;
using InterLayer.DBParameters.DataSets.StructureObjects;
using System.Windows.Forms;
using Manager.AppUtility;
using Manager.Database.GUIDataHelper;
using System.ComponentModel.DataAnnotations.Schema;

namespace Manager.Database
{
   public class SelectedObject:INotifyPropertyChanged,IDisposable
    {
        #region Attributes
        #region
        /// <summary>
        /// Its Element is the XML node that every SaveToXML overload edits, so it must be set
        /// before any save.
        /// </summary>
        private ITreeViewData tvData;
        /// <summary>
        /// Die XML-Element und die TreeNode, von der das Objekt abgeleitet ist.
        /// </summary>
        public ITreeViewData TvData
        {
            get { return tvData; }
            set { tvData = value; }
        }
        #endregion

        #region
        /// <summary>
        /// Der BaseObject Aus der Datenbank
        /// </summary>
        public object ShownObjectDefinition { get; set; }
        #endregion

        #region
        /// <summary>
        /// Konstructor für untypisierte Strukturobjekte
        /// </summary>
        public SelectedObject() { }

        /// <summary>
        /// Tree data and the structure object are set here; the data source and the parameter
        /// collection are assigned separately through their properties.
        /// </summary>
        public SelectedObject(ITreeViewData tvd, StructureObject dataBaseBaseObject)
        {
            this.TvData = tvd;
            this.ShownObjectDefinition = dataBaseBaseObject;
        }
        #endregion

        /// <summary>
        /// Its Modified flag is set after each save.
        /// </summary>
        private ListTreeViewData datasource;
        /// <summary>
        /// Ensprichtsich dem DataSource der in der ListTreeView Definiert ist.
        /// </summary>
        public ListTreeViewData DatasourceTV
        {
            get { return datasource; }
            set
            {
                this.datasource = value;
            }
        }
        
        private PropertyParameterCollection propertyParameterCollection;
        /// <summary>
        /// Set from outside; HardCodedRule and Dispose read it without a null check, so it must be
        /// assigned before either is used.
        /// </summary>
        public PropertyParameterCollection PropertyParameterCollection
        {
            get
            {
                return propertyParameterCollection;
            }
            set
            {
                propertyParameterCollection = value;
            }

        }
        #endregion


        #region Methods

        public void SaveToXML(object value, StructureParameter databaseParameter)
        {
            // Without a definition nothing is written and Modified stays unchanged.
            if (databaseParameter == null ) return;
            //Get Element or add it
            if (tvData.Element.Element(MStructure.Parameters.StringValue) == null)
                tvData.Element.Add(new XElement(MStructure.Parameters.StringValue));

            // Entries are matched by their Id attribute text against the definition Id as a
            // string, so Id 215 matches an attribute "215"; only the first match is updated.
            XElement item = tvData.Element.Element(MStructure.Parameters.StringValue).Elements(MStructure.Parameter.StringValue).FirstOrDefault(t => ((string)t.Attribute(MStructure.Id.StringValue)).Equals((databaseParameter).Id.ToString()));

            // An existing entry has its Value child replaced; a null value removes that child,
            // because SetElementValue with null deletes it.
            if (item != null)
                item.SetElementValue(MStructure.Value.StringValue, value != null ? DatasourceHelper.ValueToString(value, databaseParameter.ValueDataType) : (object)null);
            else
            {
                // A new entry carries the Id attribute and, unless value is null, a Value child
                // holding the type-formatted text.
                XElement itemNew = new XElement(MStructure.Parameter.StringValue);
                itemNew.SetAttributeValue(MStructure.Id.StringValue, (databaseParameter).Id.ToString());
                itemNew.SetElementValue(MStructure.Value.StringValue, value != null ? DatasourceHelper.ValueToString(value, databaseParameter.ValueDataType) : (object)null);
                tvData.Element.Element(MStructure.Parameters.StringValue).Add(itemNew);
            }

            DatasourceTV.Modified = true;
        }

        /// <summary>
        /// This overload ignores its value argument and serializes the descriptor's parameter Value
        /// as a GenericValueParameter.
        /// </summary>
        public void SaveToXML(object value, GenericValueDescriptor genericValueDescriptor)
        {
            if (genericValueDescriptor != null)
            {
                //Get Element or add it
                if (tvData.Element.Element(MStructure.Parameters.StringValue) == null)
                    tvData.Element.Add(new XElement(MStructure.Parameters.StringValue));

                // Casting the attribute to string gives null for a missing Id attribute, and ?.
                // gives null for a missing definition, so both cases are compared as null.
                XElement item = tvData.Element.Element(MStructure.Parameters.StringValue).Elements(MStructure.Parameter.StringValue).FirstOrDefault(ip => (string)ip.Attribute(MStructure.Id.StringValue) == genericValueDescriptor.m_Property.ParameterDefinition?.Id.ToString());

                if (item != null)
                {
                    // RemoveNodes clears the previous content, so the entry holds only the newly
                    // serialized value.
                    item.RemoveNodes();
                    item.Add((genericValueDescriptor.m_Property.Value as GenericValueParameter).ToXML(false));
                }
                else
                {
                    XElement itemNew = new XElement(MStructure.Parameter.StringValue);
                    itemNew.SetAttributeValue(MStructure.Id.StringValue, (genericValueDescriptor.m_Property.ParameterDefinition)?.Id.ToString());
                    itemNew.Add((genericValueDescriptor.m_Property.Value as GenericValueParameter).ToXML(false));
                    tvData.Element.Element(MStructure.Parameters.StringValue).Add(itemNew);
                }

                DatasourceTV.Modified = true;
            }
        }

        /// <summary>
        /// Works like the overload above but for the parameter-level generic descriptor; here the
        /// Id attribute is read through .Value, so every Parameter entry needs an Id attribute.
        /// </summary>
        public void SaveToXML(GenericValueParameterDescriptor genericValueParameterDescriptor)
        {
            if (genericValueParameterDescriptor != null)
            {
                //Get Element or add it
                if (tvData.Element.Element(MStructure.Parameters.StringValue) == null)
                    tvData.Element.Add(new XElement(MStructure.Parameters.StringValue));

                XElement item = tvData.Element.Element(MStructure.Parameters.StringValue).Elements(MStructure.Parameter.StringValue).FirstOrDefault(p => p.Attribute(MStructure.Id.StringValue).Value == genericValueParameterDescriptor.m_Property.ParameterDefinition?.Id.ToString());

                if (item != null)
                {
                    item.RemoveNodes();
                    item.Add((genericValueParameterDescriptor.m_Property.Value as GenericValueParameter).ToXML(false));
                }
                else
                {
                    XElement itemNew = new XElement(MStructure.Parameter.StringValue);
                    itemNew.SetAttributeValue(MStructure.Id.StringValue, (genericValueParameterDescriptor.m_Property.ParameterDefinition).Id.ToString());
                    itemNew.Add((genericValueParameterDescriptor.m_Property.Value as GenericValueParameter).ToXML(false));
                    tvData.Element.Element(MStructure.Parameters.StringValue).Add(itemNew);
                }

                DatasourceTV.Modified = true;
            }
        }

        #endregion

        #region Interface
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        /// <summary>
        /// Bei erstmaligem Setzen der Messperiode soll die nächst Prüfung auf Basis dieser der letzten Durchführung errechnet und auch gesetzt werden.
        /// </summary>
        public void HardCodedRule(Int32? pid, object value)
        {
            // Only ids 215 and 261 trigger the rule; any other id, and null, do nothing.
            if (pid != null)
            {
                switch (pid)
                {
                    case 215:
                    case 261://Wenn FristFür Wiederholungsprüfung und Messperiode auf gefüllt setzen
                        try
                        {
                            //NextCheckAfter
                            PropertyParameter messperiode = this.PropertyParameterCollection.FirstOrDefault(x => x.ParameterDefinition?.Id == 215);
                            PropertyParameter fristWiederholungsprüfung = this.PropertyParameterCollection.FirstOrDefault(x => x.ParameterDefinition?.Id == 261);

                            if (messperiode != null && messperiode.Value != null && fristWiederholungsprüfung != null && fristWiederholungsprüfung.Value != null)
                            {
                                // The 215 parameter's value is cast to string and parsed as a
                                // whole number of months; a non-string or non-numeric value throws
                                // and is caught below.
                                Int32 months = Int32.Parse((string)messperiode.Value);
                                // The date from parameter 261 is shifted by that many months, so a
                                // value of 12 moves it one year later.
                                if (MDateTime.TryParseSOLRERELDateTime(fristWiederholungsprüfung.Value.ToString(), out DateTime dt))//ueberprüfen ob der Wert von Fristfür wiederholunsprüfung überhaupt ein DateTime ist
                                {
                                    // The result is stored in parameter 257 and then written to
                                    // XML directly through SaveToXML, which also marks the data
                                    // source modified.
                                    PropertyParameter nextCheckPropety = this.PropertyParameterCollection.FirstOrDefault(x => x.ParameterDefinition?.Id == 257);
                                    nextCheckPropety.Value = dt.AddMonths(months);
                                    SaveToXML(nextCheckPropety.Value, nextCheckPropety.ParameterDefinition);
                                }
                            }
                        }
                        catch
                        {
                            // Any failure in the calculation is logged and not rethrown.
                            MLogger.WriteError("Can not write retest period", true);
                        }
                        
                        break;
                }
            }
        }

        public void Dispose()
        {
            // The tree data and the data source are disposed first and the parameter collection
            // last.
            TvData.Dispose();
            DatasourceTV.Dispose();
            ShownObjectDefinition = null;
            PropertyParameterCollection.Dispose();
        }
    }
}
