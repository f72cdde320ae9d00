/*
 * Builds the editable grid model of a test set. Every measurement template in the database becomes
 * one AutotestFunction, checked and pre-filled when the test set already holds a measurement of
 * that name. Checking or unchecking a row later adds or removes the matching measurement in the
 * held test set, keeping the two in step by Name.
 */
using IxvoTro.StructureTranslator.Models.DeltaAutoTests;
using IxvoTro.StructureTranslator.SdkAggregator;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Manager.AppUtility;
using System.ComponentModel.Design;
using System.Runtime.InteropServices.ComTypes;

namespace AutoSequenceEditor.MI3309
{
    public class AutotestWrapper
    {
        /// <summary>
        /// Il test Delta, originale. Non cambiare nessun valore qui dentro!
        /// </summary>
        public DeltaAtTests Autotest { get; private set; }
        /// <summary>
        /// il test modificabile da DataGrid
        /// </summary>
        public BindingList<AutotestFunction> EditableAutotest { get; set; } = new BindingList<AutotestFunction>();

        public AutotestWrapper(DeltaAtTests autotest)
        {
            Autotest = autotest;

            using (var Factory = new SdkDeltaAutoTestDbFactory())
            {
                //Pull all measurement templates from the database
                var measurements = Factory.GetAllAvailableMeasurements();
                foreach (var meas in measurements.Value)
                {
                    // Matched by Name only, and when several share a name, only the first is used.
                    var isThereSimilar = autotest.FirstOrDefault(x => x.Name == meas.Name);
                    if (isThereSimilar != null)
                    {
                        // The checked row edits a copy carrying only the filled-in values, not the
                        // measurement held in the test set.
                        var copy = isThereSimilar.CreateCopy();
                        EditableAutotest.Add(new AutotestFunction(Autotest, copy, true));
                    }
                    else
                    {
                        // Unchecked rows hold the fetched template object itself, so later edits
                        // change that object.
                        EditableAutotest.Add(new AutotestFunction(Autotest, meas));
                    }
                }
            }


            // Attached after filling, so the initial adds are not handled.
            EditableAutotest.ListChanged += EditableAutotest_ListChanged;


        }

        private void EditableAutotest_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.PropertyDescriptor.Name == "IsChecked")
            {
                //Mora se zadovoljiti ova provjera jer primarni e.ListChangeType je tipa ChangeType.ValueChanged
                BindingList<AutotestFunction> list = sender as BindingList<AutotestFunction>;
                // Example: unchecking row 3 removes the first test-set measurement with row 3's
                // name. Checking it resets every value to its default, overwriting any copied
                // ones, then adds that same measurement object to the test set.
                if (list[e.NewIndex]?.IsChecked == false)
                {
                    //gasim
                    var func = Autotest.FirstOrDefault(x => x.Name == list[e.NewIndex].AutoTestMeasurement.Name);
                    if (func != null)
                    {
                        Autotest.Remove(func);
                    }
                    list[e.NewIndex].ClearValues();
                } 
                else
                {
                    //palim default, ne trebam brisati iz Edit, isto tak nemam prikaz journala
                    list[e.NewIndex].AutoTestMeasurement.FillWithDefaults();
                    Autotest.Add(list[e.NewIndex].AutoTestMeasurement);
                }
            }
        }
    }
}
