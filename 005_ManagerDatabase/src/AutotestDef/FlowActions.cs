/*
 * Holds a step's actions and builds them from XML elements. A SingleTest element becomes a
 * measurement wrapped in ObjectFunctionViewData. A FlowAction element becomes a copy of the
 * matching flow command definition, with its status and properties taken from the XML. After
 * loading, edits to a command's Properties collection are re-raised as a Reset on this collection,
 * which SequenceStep and AutoSequence listen to.
 */
namespace Manager.Database.AutotestDef
{
    using Manager.AppUtility;
    using Manager.Database.GUIDataHelper;
    using Manager.Database.StructureDefinition.Autotests;
    using ResourceDealer;
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Xml.Linq;

    public class FlowActions : ObservableCollection<FlowAction>
    {
        /// <summary>
        /// Only suppresses the Reset driven by Properties changes; the Add calls in AddAction still
        /// raise normal collection change events.
        /// </summary>
        bool loading = false;
        /// <summary>
        /// Parses and fills Flow Action structure from XML
        /// </summary>
        /// <param name="flowAction"></param>
        internal void AddAction(XElement flowAction)
        {
            loading = true;
            FlowAction al = null;
            // Elements named neither SingleTest nor FlowAction add nothing, which lets callers
            // pass every descendant of an Actions element.
            if (flowAction.Name.ToString().Equals("SingleTest"))//object is SingleTest
            {
                // The measurement is matched by comparing its Id as text with the FID element.
                // When nothing matches, null is passed into ObjectFunctionViewData.
                al = new FlowAction(new ObjectFunctionViewData(
                    InterLayer.InterLayer.IntLayer.Measurements.FirstOrDefault(f => f.Id.ToString().Equals((string)flowAction.Element("FID"))), true, Constants.AutotestChildRegion, null),
                    (string)flowAction.Element("Index"));
                this.Add(al);
            }
            else if (flowAction.Name.ToString().Equals("FlowAction"))// object is FlowAction
            {
                // Int32.Parse throws when the Id attribute is missing or not numeric. An id with
                // no definition adds nothing.
                if (FlowCommandDefs.FlowCommands.FirstOrDefault(f => f.Id.Equals(Int32.Parse((String)flowAction.Attribute("Id")))) != null)
                {
                    var fc = FlowCommandDefs.FlowCommands.FirstOrDefault(f => f.Id.Equals(Int32.Parse((String)flowAction.Attribute("Id")))).DeepCopy();
                    if (fc != null)
                    {
                        FlowCommandStatus cs = FlowCommandStatus.On;
                        Enum.TryParse((string)flowAction.Element("Status"), out cs);
                        fc.Status = cs;
                        // Keeps the source element on the command alongside the values parsed from
                        // it.
                        fc.XmlFlowCommandData = flowAction;

                        //update parameters
                        if (flowAction.Element("Properties")!=null)                        
                        {
                            // Every descendant of Properties, at any depth, is handed to
                            // UpdateProperty in document order.
                            foreach (var el in flowAction.Element("Properties").Descendants())
                            {                            
                                fc.UpdateProperty(el);
                            }
                        }

                        al = new FlowAction(fc, (string)flowAction.Element("Index"));
                        //DATABASE PARAMETER SELECTION CHANGE
                        (al.FlowObject as FlowCommand).Properties.CollectionChanged += Properties_CollectionChanged;
                        this.Add(al);
                    }
                }
            }
            loading = false;
        }
         
        private void Properties_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (!loading)
            {
                // Reset tells listeners to re-read the whole collection rather than a specific
                // item.
                OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));                
            }
        }

        private void Parameters_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            if (!loading)
            {
                OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
            }
        }
    }
}
