/*
 * One grid row that names a parameter or limit and reads and writes its value straight through the
 * underlying object, keeping no copy of its own.
 */
using IxvoTro.StructureTranslator.Models.DeltaAutoTests;
using System;
using System.ComponentModel;

namespace AutoSequenceEditor.MI3309
{
    public class AutotestProperties : INotifyPropertyChanged
    {
        public string GroupName { get; set; }

        public Group GroupType { get; set; }

        public string PropertyName { get; set; }

        public DeltaAtValue PropertyValue 
        { 
            get => BaseObject.SelectedValue; 
            set
            {
                try
                {
                    BaseObject.SelectedValue = value;
                    // Raised only after the write succeeds, so a binding list holding this row
                    // reports ItemChanged; a failing setter is logged and rethrown with no
                    // notification.
                    OnPropertyChanged(nameof(PropertyValue));
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    throw;
                }
            } 
        }

        public DeltaAtParamBase BaseObject { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        void OnPropertyChanged(string properyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(properyName));
        }
    }
}
