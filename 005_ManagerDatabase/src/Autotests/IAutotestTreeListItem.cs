/*
 * Defines the contract of an autotest tree item: name and parent links, shortcut and loading
 * flags, XML export, deep copy and its autotest template.
 */
using System.ComponentModel;
using System.Xml.Linq;
using Manager.Database.AutotestDef;
using Manager.Database.Autotests;

namespace Manager.Database.Autotests
{
    public interface IAutotestTreeListItem : INotifyPropertyChanged
    {
        string Name { get; set; }
        string Id { get; set; }
        string ParentId { get; set; }
        bool IsShortcut { get; set; }
        bool IsLoading { get;set; }
        IAutotestTreeListItem DeepCopy(bool createUniqueId = false);
        XElement ToXML();
        void SetAutotestTemplate(AutotestTemplate autotestTemplate);
        AutotestTemplate AutotestTemplate { get; }
    }
}
