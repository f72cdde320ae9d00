/*
 * Contract shared by the structure and PAT wizard objects: identity and parent links, a name, a
 * per-object data class, the owning wizard data, instruments, attachments and a modified flag, all
 * with change notification.
 */
using System.ComponentModel;
using Manager.Database.GUIDataHelper;

namespace WData.Interfaces
{
    public interface IWizardObject : INotifyPropertyChanged
    {
        int ObjectID { get; set; }

        string Name { get; set; }

        string Id { get; set; }

        string ParentId { get; set; }

        string MainWizardStructureObjectId { get; set; }

        IWizardObjectDataClass WizardObjectData { get; set; }

        WizardData WizardData { get; set; }

        bool Modified { get; set; }

        Instruments Instruments { get; set; }

        BindingList<WizardAttachement> WizardAttachements { get; set; }
    }
}
