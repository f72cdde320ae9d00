/*
 * Defines the contract of an autotest command: its identity and display texts, its owning step and
 * command collection, its parameters, and its conversion to XML and to deep copies.
 */
using Manager.Database.AutotestDef;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Linq;
using Manager.Database.Autotests;
using Manager.Util;

namespace Manager.Database.Autotests
{
    /// <summary>
    /// Interface ATCommand provides methods and properties to work with ATCommand class
    /// </summary>
    public interface IATCommand : INotifyPropertyChanged
    {
        int Index { get; set; }
        int Id { get; set; }
        string UBasicCode { get; set; }
        string Name { get; set; }        
        string Caption { get; set; }
        string Description { get; set; }
        bool VisibleInDefinitions { get; set; }
        bool AllowDrag { get; set; }
        bool AllowCopyDelete { get; set; }
        IATStep ParentStep { get; set; }
        /// <summary>
        /// Each entry pairs a region Id with a nominal Id.
        /// </summary>
        List<(int regionId,int nominalId)> Regions { get; set; }
        IEnumerable<object> GetDetails();
        XElement ToXML(int index);
        IATCommand DeepCopy();
        ATCommands Commands { get; set; }
        CommandParameters Parameters { get; set; }
        void SetParameterValueWithDefaults();
    }
}
