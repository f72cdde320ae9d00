/*
 * Extension helpers for measurements: copying only filled-in values into a fresh measurement,
 * resetting every value to its default, and a per-row pass over an AutotestFunction's grid rows.
 */
using IxvoTro.StructureTranslator.Models.DeltaAutoTests;
using System.Linq;

namespace AutoSequenceEditor.MI3309
{
    public static class DeltaAutotestHelper
    {
        /// <summary>
        /// Napravit ce kopiju za celijs; prolazit ce kroz sve limite i kopirat ce samo one koji imaju popunjena polja. svi ostali ostaju default.
        /// </summary>
        public static DeltaAtMeasurement CreateCopy(this DeltaAtMeasurement measurement)
        {
            // CreateNew supplies the blank target. Each source parameter and limit with a non-null
            // value is copied to the target entry of the same Name, and names missing in the
            // target are skipped. Example: if only limit "X" is set, the copy gets X's value and
            // every other entry keeps what CreateNew gave it.
            var newMeas = measurement.CreateNew();

            foreach (var var in measurement.Parameters.Where(x => x.SelectedValue != null))
            {
                var samae = newMeas.Parameters.FirstOrDefault(x => x.Name == var.Name);
                if (samae != null)
                {
                    samae.SelectedValue = var.SelectedValue;
                }
            }

            foreach (var var in measurement.Limits.Where(x => x.SelectedValue != null))
            {
                var samae = newMeas.Limits.FirstOrDefault(x => x.Name == var.Name);
                if (samae != null)
                {
                    samae.SelectedValue = var.SelectedValue;
                }
            }
            return newMeas;
        }
        /// <summary>
        /// Fills measurement with all default values.
        /// </summary>
        public static void FillWithDefaults(this DeltaAtMeasurement measurement)
        {
            foreach (var var in measurement.Parameters)
            {
                // Overwrites every value, including ones set earlier, so a copy made by CreateCopy
                // loses its copied values here.
                var.SelectedValue = var.DefaultValue;
            }
            foreach (var lims in measurement.Limits)
            {
                lims.SelectedValue = lims.DefaultValue;
            }
        }
        public static void ClearValues(this AutotestFunction measurement)
        {
            try
            {
                foreach (var var in measurement.AutotestProperties)
                {
                }
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex);
                throw;
            }
        }
    }
}
