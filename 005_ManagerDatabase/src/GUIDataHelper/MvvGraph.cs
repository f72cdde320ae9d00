/*
 * Presents a measurement graph definition through the shared measurement-view-value base, so
 * graphs can sit in the same lists as value-carrying objects. Identity, caption, formulas and
 * value data type are all forwarded to ObjectDefinition, which must be set before any of them are
 * read. Everything tied to selectable values is fixed: no values, attributes, default value, unit,
 * status or custom values, and DefaultValues throws. MvvGraphMask only holds a graph handed to its
 * constructor and exposes it read-only.
 */
using InterLayer.BaseClasses.Formulas;
using InterLayer.Common;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Common.UnitsAndPrefixes;
using InterLayer.Core;
using InterLayer.LanguageSupport;
using InterLayer.Measurements.DataSets.Graphs;
using Manager.Database.Interfaces;
using Manager.Database.StructureDefinition.Parameters;
using Manager.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Manager.Database.GUIDataHelper
{
    public class MvvGraph : MvvObject<MvvGraph>, INotifyPropertyChanged, IReferencedParameter, IMeasurementViewValue, IDefinitionBlock<MeasurementGraph>
    {
        public override bool VisibleByDefintion
        {
            get
            {
                return true;
            }
        }

        public override string ObjectPresenter
        {
            get
            {
                // Prefixes the definition id with G, so a graph with id 12 is presented as "G12".
                return "G" + ObjectDefinitionId.ToString();
            }
        }

        public MeasurementGraph ObjectDefinition { get; set; }

        public override int ObjectDefinitionId
        {
            get
            {
                return ObjectDefinition.Id;
            }
        }

        public override bool HasValues
        {
            get
            {
                return false;
            }
        }

        public override SimpleNodes DefaultValues
        {
            get
            {
                // Throws NotSupportedException rather than returning null, so callers must check
                // HasValues (false here) before reading it.
                throw new NotSupportedException("DefaultValues are not supported in graph");
            }
        }

        public override bool AllowCutomValues
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// A graph has no values to choose from, so it has no attributes, values or default value.
        /// </summary>
        public override List<CaptionNamePair> Attributes
        {
            get
            {
                return new List<CaptionNamePair>();
            }
        }

        public override SimpleNodes Values
        {
            get
            {
                // Returns null rather than an empty collection, so callers iterating Values need a
                // null check.
                return null;
            }
        }

        public override SimpleNode GetDefaultValue()
        {
            return null;
        }

        public override BaseCoreEntity GetObjectDefinition()
        {
            return ObjectDefinition;
        }

        public override string Caption
        {
            get
            {
                return ObjectDefinition.Caption;
            }
        }

        public override string GetCaption(Language language)
        {
            return ObjectDefinition.GetCaption(language, false);
        }

        public override BaseObjectFormulas Formulas
        {
            get
            {
                return ObjectDefinition.Formulas;
            }
        }

        public override UnitAndPrefix UnitAndPrefix
        {
            get
            {
                return null;
            }
        }

        public override bool HasStatus
        {
            get
            {
                return false;
            }
        }

        public override GlobalParameterDataType ValueType
        {
            get
            {
                // Returns the definition's data type object itself, unlike the row classes, which
                // expose only its integer id.
                return ObjectDefinition.ValueDataType;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // Raises PropertyChanged with the given name; the null-conditional call skips it when
            // nothing is subscribed.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class MvvGraphMask
    {
        /// <summary>
        /// Set once in the constructor and never reassigned, since there is no setter, so the
        /// wrapped graph cannot be swapped later.
        /// </summary>
        private MvvGraph mvvGraph;

        public MvvGraph MvvGraph
        {
            get { return mvvGraph; }
        }

        public MvvGraphMask(MvvGraph mvvGraph)
        {
            this.mvvGraph = mvvGraph;
        }
    }
}
