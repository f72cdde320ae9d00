/*
 * Defines the contract of an autotest step: its XML, index, commands and settings, its owning tree
 * item, and its conversions to XML and to UBasic code.
 */
using Manager.Database.AutotestDef;
using System;
using System.ComponentModel;
using System.Xml.Linq;
using Manager.Database.Autotests;
using Manager.Util;

namespace Manager.Database.Autotests
{
    /// <summary>
    /// Interface IATStepItem provides methods and properties to work with AutotestStep class
    /// </summary>
	public interface IATStep : INotifyPropertyChanged
	{
        XElement XML { get; set; }
        int Index { get; set; }
        ATCommands Commands { get; set; }
        /// <summary>
        /// Has no setter; SwithAdapterHelper changes its SwitchChannels list in place.
        /// </summary>
        StepSettings StepSettings { get; }
		bool IsEmpty { get; }
        string Name { get; set; }
        bool AllowDrag { get; set; }
        IAutotestTreeListItem IAutotestItem { get; }
		XElement ToXML(int i);
        string ToUBasicCode(int stepIndex);
        IATStep DeepCopy();
        /// <summary>
        /// IAutotestItem has no setter, so the owning tree item is attached through this method.
        /// </summary>
        void SetIAutotestItem(IAutotestTreeListItem _iAutotestTreeListItem);
        void LoadFromXml();
        void CommitStepSettingsToXml();
        void LoadStepSettingsFromXml();
    }
}
