/*
 * Supplies fixed colors for kinds of tree view node as static read-only properties, set once when
 * the type initializes.
 */
using System.Drawing;

namespace InterLayer.Common
{
    public class TreeViewColorsDefinition
    {
        public static Color ColGlobal { get; } = Color.SaddleBrown;

        /// <summary>
        /// ColDefault and ColObsolete share DarkRed, three entries share MediumBlue and two share
        /// DarkOliveGreen, so those node kinds cannot be told apart by color alone.
        /// </summary>
        public static Color ColDefault { get; } = Color.DarkRed;

        public static Color ColObsolete { get; } = Color.DarkRed;

        public static Color ColMeasurements { get; } = Color.DarkGreen;

        public static Color ColLimits { get; } = Color.DarkViolet;

        public static Color ColResults { get; } = Color.Teal;

        public static Color ColProfileparams { get; } = Color.MediumBlue;

        public static Color ColMeasurementParams { get; } = Color.MediumBlue;

        public static Color ColAreaGroup { get; } = Color.MediumBlue;

        public static Color ColInspection { get; } = Color.Indigo;

        public static Color ParameterMappings { get; } = Color.DarkBlue;

        public static Color ColInstrumentProfile { get; } = Color.DarkOliveGreen;

        public static Color ColInstrument { get; } = Color.DarkOliveGreen;

        public static Color ColMeasGraph { get; } = Color.Brown;

        public static Color ColMeasGraphStream { get; } = Color.Coral;

        public static Color ColGroup { get; } = Color.SlateGray;

        public static Color ColMeasGraphStreamAxis { get; } = Color.DarkOrange;

    }
}
