/*
 * Generic base for table rows wrapping a core entity definition, holding the row's display state:
 * value, status, category, formulas, availability and links to parent and child rows. Name and
 * Caption fall back to the definition unless overridden, while Description and ObjectId always
 * read it, so those need Definition set. ValueType and SetChildViewValue throw unless a subclass
 * overrides them, and Values is null by default. Only Available raises PropertyChanged; every
 * other setter stores silently.
 */
using InterLayer.BaseClasses.Formulas;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Common.Statuses;
using InterLayer.Core;
using Manager.Database.Interfaces;
using Manager.Util;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Linq;

namespace Manager.Database.GUIDataHelper
{
    public class TableRowData<T> : ITableRowData, INotifyPropertyChanged where T : BaseCoreEntity
    {
        /// <summary>
        /// Starts empty rather than null, so ObjectPresenter reads as an empty string until
        /// assigned.
        /// </summary>
        private string objectPresenter = "";

        private XElement xml;

        private T definition;

        private string name;

        private string caption;

        private DataHelper.CategoryIndex categoryIndex;

        /// <summary>
        /// Child and parent links form a chain of rows; subclasses such as the parameter row fill
        /// the child link from XML.
        /// </summary>
        private ITableRowData childViewValue;

        private ITableRowData parentViewValue;

        /// <summary>
        /// Set from outside; the parameter row recurses into a child only when the child's flag is
        /// true.
        /// </summary>
        private bool hasReference;

        /// <summary>
        /// New rows start with status OK and an empty value pair rather than null.
        /// </summary>
        private GeneralStatusWraper status = new GeneralStatusWraper(GeneralStatus.OK);

        private CaptionObjectPair value = new CaptionObjectPair();

        private bool _available = true;

        private List<DataDisplayFormula> formulas = new List<DataDisplayFormula>();

        public IBaseObject BaseObject { get; set; }

        public XElement Xml
        {
            get
            {
                return xml;
            }
            set
            {
                xml = value;
            }
        }

        public T Definition
        {
            get
            {
                return definition;
            }
            set
            {
                definition = value;
            }
        }

        public string Name
        {
            get
            {
                // A null name means no override: the definition's name is returned, and setting
                // null again restores that fallback.
                if (name == null)
                {
                    return Definition.Name;
                }
                return name;
            }
            set
            {
                name = value;
            }
        }

        public string Caption
        {
            get
            {
                // Same fallback as Name, using the definition's caption.
                if (caption == null)
                {
                    return Definition.Caption;
                }
                return caption;
            }
            set
            {
                caption = value;
            }
        }

        public string Description
        {
            get
            {
                return Definition.Description;
            }
        }

        public int ObjectId
        {
            get
            {
                return Definition.Id;
            }
        }

        public string ObjectPresenter
        {
            get
            {
                return objectPresenter;
            }
            set
            {
                objectPresenter = value;
            }
        }

        public string Category
        {
            get
            {
                // The enum member's name as text, e.g. CategoryIndex.Parameters gives
                // "Parameters".
                return CategoryIndex.ToString();
            }
        }

        public DataHelper.CategoryIndex CategoryIndex
        {
            get
            {
                return categoryIndex;
            }
            set
            {
                categoryIndex = value;
            }
        }

        public ITableRowData ChildViewValue
        {
            get
            {
                return childViewValue;
            }
            set
            {
                childViewValue = value;
            }
        }

        public ITableRowData ParentViewValue
        {
            get
            {
                return parentViewValue;
            }
            set
            {
                parentViewValue = value;
            }
        }

        public bool HasReference
        {
            get
            {
                return hasReference;
            }
            set
            {
                hasReference = value;
            }
        }

        public GeneralStatusWraper Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }

        public CaptionObjectPair Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
            }
        }

        public virtual bool Visible
        {
            get
            {
                return true;
            }
        }

        public bool Available
        {
            get
            {
                return _available;
            }
            set
            {
                // Stores before notifying so handlers reading Available see the new value.
                _available = value;
                OnPropertyChanged("Available");
            }
        }

        public virtual int ValueType
        {
            get
            {
                // Throws by default; rows that carry a typed value override this with a data type
                // id.
                throw new System.NotSupportedException("Value type is not supported in this context");
            }
        }

        public virtual void SetChildViewValue(IEnumerable<XElement> enumerable)
        {
            // Throws by default; rows that resolve child references override it.
            throw new System.NotSupportedException("SetChildViewValue is not supported in this context");
        }

        public virtual SimpleNodes Values
        {
            get
            {
                // Null by default, meaning the row offers no selectable values.
                return null;
            }
        }

        public List<DataDisplayFormula> Formulas
        {
            get
            {
                return formulas;
            }
            set
            {
                // Replaces the list instance, so code holding the earlier list no longer sees the
                // row's formulas.
                formulas = value;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
