using InterLayer.BaseClasses;
using InterLayer.BaseClasses.Interfaces;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common;
using InterLayer.Common.Errors;
using InterLayer.Core;
using InterLayer.DBParameters.DataSets.StructureParameters;
using InterLayer.Fuses;
using InterLayer.LanguageSupport;
using InterLayer.Measurements.DataSets.Measurement;
using InterLayer.Measurements.DataSets.Parameter;
using InterLayer.Wizard;
using InterLayer.Wizard.WizardParameters;
using SmartHelpers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;

namespace InterLayer.Common.CommonSimpleNodes
{

    [Serializable]
    public class SimpleNode : CoreEntity<SimpleNode>
    {
        #region Class and Member Variables
        public const string TAG = "SimpleNode";
        #endregion

        #region ValueMemebers
        // Value members
        protected object _dataParameterChild = null;
        public int? DataParameterChildsId { get; protected set; } = null;
        public ParameterChildType DataParameterChildType { get; protected set; } = ParameterChildType.Null;
        public string MultilineStringData { get; set; } = null;

        //Generics Member
        public object GenericParent { get; set; }

        //Other Members

        public bool IsTranslatable { get; set; } = true;
        #endregion

        #region Properties
        public object DataParameterChild
        {
            get
            {
                // Lazy load happens only when a type is set, an id is present and nothing is
                // cached yet. The base getter passes -1 as the certificate id, so a
                // WizardParameter child that is not cached throws here. Use WizardSimpleNode for
                // wizard parameters.
                if (DataParameterChildType != ParameterChildType.Null)
                    if (DataParameterChildsId != null && _dataParameterChild == null)
                    {
                        LoadChild(-1);
                    }
                return _dataParameterChild;
            }

            // Assigning null clears the id and the type along with the cached object, so the
            // getter never tries to reload it. Any assignment marks the node dirty, null included.
            set
            {
                if (value == null)
                {
                    _dataParameterChild = null;
                    DataParameterChildType = ParameterChildType.Null;
                    DataParameterChildsId = null;
                }
                else
                    AssignChild(value);
                SetDirty(true);
            }
        }

        public new string Caption
        {
            get
            {
                // If the parent is marked not translatable, the untranslated base caption is
                // returned and the language-specific text is skipped.
                if (GenericParent is IBaseBlockLanguageTranslatable baseObject)
                {
                    if (baseObject.NotTranslatable || baseObject.AttributesNotTranslatable)
                        return CaptionBase;
                    else
                        return base.Caption;
                }
                return base.Caption;
            }

            set
            {
                base.Caption = value;
            }
        }
        /// <summary>
        /// Hides the base method rather than overriding it. A caller holding this node through a
        /// base-class reference gets the base behaviour, which ignores the parent's translatable
        /// flags.
        /// </summary>
        public new string GetCaption(Language language, bool nullableWhenMissing = false)
        {
            if (GenericParent is IBaseBlockLanguageTranslatable baseObject)
            {
                if (baseObject.NotTranslatable || baseObject.AttributesNotTranslatable)
                    return CaptionBase;
                else
                    return base.GetCaption(language, nullableWhenMissing);
            }
            return base.GetCaption(language, nullableWhenMissing);
        }

        /// <summary>
        /// Follows the same rule as Caption. When the parent is not translatable, the untranslated
        /// base description is returned.
        /// </summary>
        public new string Description
        {
            get
            {
                if (GenericParent is IBaseBlockLanguageTranslatable baseObject)
                {
                    if (baseObject.NotTranslatable || baseObject.AttributesNotTranslatable)
                        return DescriptionBase;
                    else
                        return base.Description;
                }
                return base.Description;
            }

            set
            {
                base.Description = value;
            }
        }
        public new string GetDescription(Language language, bool nullableWhenMissing = false)
        {
            if (GenericParent is IBaseBlockLanguageTranslatable baseObject)
            {
                if (baseObject.NotTranslatable || baseObject.AttributesNotTranslatable)
                    return DescriptionBase;
                else
                    return base.GetDescription(language, nullableWhenMissing);
            }
            return base.GetDescription(language, nullableWhenMissing);
        }
        #endregion

        #region Constructors
        public SimpleNode() : base()
        {
            // Every constructor starts with no linked child and an empty region list. DeepCopy and
            // the certificate XML output rely on InRegions being non-null.
            DataParameterChildType = ParameterChildType.Null;
            InRegions = new SimpleRegions();
        }

        public SimpleNode(int id, string name) : base(id, name)
        {

            DataParameterChildType = ParameterChildType.Null;
            InRegions = new SimpleRegions();
        }

        public SimpleNode(int id, string name, SimpleNode parrent) : base(id, name, parrent)
        {
            DataParameterChildType = ParameterChildType.Null;
            InRegions = new SimpleRegions();
        }

        #endregion

        #region DataParameterMethods

        /// <summary>
        /// Each handler records only the id and the type. The object itself is cached afterwards,
        /// so the getter will not reload it. Any type not listed goes to the Default case, which
        /// throws.
        /// </summary>
        protected void AssignChild(object dataIn)
        {
            TypeSwitch.Do(
                dataIn,
                TypeSwitch.Case<StructureParameter>(HandleDataBaseParameterChild),
                TypeSwitch.Case<WizardParameter>(HandleWizardParameterChild),
                TypeSwitch.Case<Measurement>(HandleMeasurementChild),
                TypeSwitch.Case<FuseType>(HandleFuseTypeChild),
                TypeSwitch.Case<MeasurementParameter>(HandleFunctionParameterChild),
                TypeSwitch.Case<SimpleWizardAttributeReference>(HandleDataBaseAttributeParameterChild),
                TypeSwitch.Default(() => { ExceptionHandler.ExceptionHelper.ThrowException(TAG, "UnhandledChildType", $"Type {dataIn.GetType()} not supported!"); }));

            _dataParameterChild = dataIn;
        }
        private void HandleDataBaseParameterChild(Object dataIn)
        {
            var myData = dataIn as StructureParameter;
            DataParameterChildsId = myData.Id;
            DataParameterChildType = ParameterChildType.DataBaseParameter;
        }

        private void HandleWizardParameterChild(Object dataIn)
        {
            var myData = dataIn as WizardParameter;
            DataParameterChildsId = myData.Id;
            DataParameterChildType = ParameterChildType.WizardParameter;
        }

        private void HandleMeasurementChild(object dataIn)
        {
            var myData = dataIn as Measurement;
            DataParameterChildsId = myData.Id;
            DataParameterChildType = ParameterChildType.Measurement;
        }
        private void HandleFuseTypeChild(object dataIn)
        {
            var myData = dataIn as FuseType;
            DataParameterChildsId = myData.Id;
            DataParameterChildType = ParameterChildType.FuseType;
        }
        private void HandleFunctionParameterChild(object dataIn)
        {
            var myData = dataIn as MeasurementParameter;
            DataParameterChildsId = myData.Id;
            DataParameterChildType = ParameterChildType.MeasurementParameter;
        }

        /// <summary>
        /// An attribute reference cannot be reloaded by id, because LoadChild has no lookup for it.
        /// The cached object is the only copy, and its id comes from the referenced database
        /// attribute.
        /// </summary>
        private void HandleDataBaseAttributeParameterChild(object dataIn)
        {
            SimpleWizardAttributeReference myData = dataIn as SimpleWizardAttributeReference;
            _dataParameterChild = myData;
            DataParameterChildsId = myData.AttributeReferenceDataBase.AttributeId;
            DataParameterChildType = ParameterChildType.DataBaseAttributes;
        }

        /// <summary>
        /// The cache is cleared so the next getter call loads the child fresh from the id and type.
        /// </summary>
        public void SetChildIdAndType(int id, ParameterChildType Type)
        {
            _dataParameterChild = null;
            DataParameterChildsId = id;
            DataParameterChildType = Type;
        }

        public void SetChildIdAndType(int id, ParameterChildType Type, object dataParameterChild)
        {
            _dataParameterChild = dataParameterChild;
            DataParameterChildsId = id;
            DataParameterChildType = Type;
        }

        public void ClearChildIdAndType()
        {
            _dataParameterChild = null;
            DataParameterChildsId = null;
            DataParameterChildType = ParameterChildType.Null;
        }

        /// <summary>
        /// certId is used only for WizardParameter children; all other types ignore it.
        /// MeasurementResultHolder and DataBaseAttributes have no store to load from, so they throw
        /// if nothing was cached beforehand.
        /// </summary>
        protected void LoadChild(int certId)
        {
            switch (DataParameterChildType)
            {
                case ParameterChildType.DataBaseParameter:
                    _dataParameterChild = InterLayer.IntLayer.StructureParameters.GetById(
                        (int)DataParameterChildsId);
                    break;
                case ParameterChildType.MeasurementParameter:
                    _dataParameterChild = InterLayer.IntLayer.MeasurementParameters.GetById(
                        (int)DataParameterChildsId);
                    break;
                case ParameterChildType.Measurement:
                    _dataParameterChild = InterLayer.IntLayer.Measurements.GetById(
                        (int)DataParameterChildsId);
                    break;
                case ParameterChildType.FuseType:
                    _dataParameterChild = InterLayer.IntLayer.FuseTypes.GetById(
                        (int)DataParameterChildsId);
                    break;
                case ParameterChildType.WizardParameter:
                    // A negative certId is rejected before the certificate lookup, so a caller
                    // that knows no certificate gets an error here instead of a wrong wizard
                    // parameter list.
                    if (certId < 0)
                        ExceptionHandler.ExceptionHelper.ThrowException(TAG, nameof(LoadChild), "Call With Parameter -1 not allowed!");
                    var cert = InterLayer.IntLayer.Certificates.GetById(certId);
                    _dataParameterChild = InterLayer.IntLayer.WizardParameters(cert).GetById(
                        (int)DataParameterChildsId);
                    break;
                case ParameterChildType.MeasurementResultHolder:
                    if(_dataParameterChild == null)
                        ExceptionHandler.ExceptionHelper.ThrowException(TAG, nameof(LoadChild), "MeasurementResultHolder - _dataParameterChild == null");
                    break;
                case ParameterChildType.DataBaseAttributes:
                    if (_dataParameterChild == null || DataParameterChildsId == null == true)
                        ExceptionHandler.ExceptionHelper.ThrowException(TAG, nameof(LoadChild), "DataBaseAttribute - _dataParameterChild == null");
                    break;
                default:
                    break;
            }
        }
        #endregion


        #region ClassMethods
        /// <summary>
        /// MemberwiseClone copies references, so the copy shares InRegions and the cached child
        /// object with this node.
        /// </summary>
        public SimpleNode ShallowCopy()
        {
            return (SimpleNode)this.MemberwiseClone();
        }

        /// <summary>
        /// Unlike ShallowCopy, this gives the copy its own region list and its own obsolete and new
        /// state. The child is still shared by reference.
        /// </summary>
        public SimpleNode DeepCopy(bool copyDataParameterChild= true)
        {
            SimpleNode other = (SimpleNode)this.MemberwiseClone();
            // A new list is required here; without it the clone would share regions with the
            // original, and edits to one would change the other.
            other.InRegions = new SimpleRegions();
            other.InRegions.AddRange(this.InRegions.Clone());
            other.SetObsolete(GetObsoleteVersion());
            // Reading DataParameterChild may lazy-load the child. Assigning it also marks the copy
            // dirty, and clears the copy's id and type when the child is null.
            if (copyDataParameterChild)
                other.DataParameterChild = this is WizardSimpleNode wizardNode ? wizardNode.DataParameterChild : DataParameterChild;
            other.SetNew(isNew);
            return other;
        }

        public override string ToString()
        {
            return $"{Id} : {Name}";
        }
        #endregion

    }

    [Serializable]
    public class WizardSimpleNode : SimpleNode
    {
        #region TAG
        public new const string TAG = "WizardSimpleNode";
        #endregion

        #region Members

        public int CertificateId { get; private set; }
        /// <summary>
        /// The certificate is looked up again on every read, so it always reflects the current
        /// certificate list.
        /// </summary>
        public global::InterLayer.Certificates.Certificate Certificate
        {
            get
            {
                return InterLayer.IntLayer.Certificates.GetById(CertificateId);
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// Hides the base property so the lazy load passes this node's CertificateId. That lets
        /// WizardParameter children resolve. Code that uses a SimpleNode reference reaches the base
        /// getter, which passes -1.
        /// </summary>
        public new object DataParameterChild
        {
            get
            {
                if (DataParameterChildType != ParameterChildType.Null)
                    if (DataParameterChildsId != null && base._dataParameterChild == null)
                    {
                        base.LoadChild(CertificateId);
                    }
                return base._dataParameterChild;
            }

            set
            {
                // Unlike the base setter, a null here leaves DataParameterChildsId unchanged and
                // resets only the cached object and the type.
                if (value == null)
                {
                    base._dataParameterChild = null;
                    base.DataParameterChildType = ParameterChildType.Null;
                }
                else
                    AssignChild(value);
                SetDirty(true);
            }
        }


        #endregion

        #region Constructors

        public WizardSimpleNode() : base()
        { }

        public WizardSimpleNode(int id, string name, int certificateId) : base(id, name)
        {
            CertificateId = certificateId;
        }

        public WizardSimpleNode(int id, string name, int certificateId, SimpleNode parrent) : base(id, name, parrent)
        {
            CertificateId = certificateId;
        }
        #endregion
    }

    [Serializable]
    public class SimpleNodes : CoreEntities<SimpleNode, SimpleNodes>,
        IManipulateChilds<SimpleNode>,
        IGetOperations<SimpleNode>,
       IArangeable<SimpleNode>
    {

        #region Props

        /// <summary>
        /// Set by adds and removes but never cleared in this class. ModifyChild does not set it.
        /// </summary>
        public bool IsDirty { get; private set; } = false;

        #endregion

        #region Constructors

        public SimpleNodes() : base()
        { }
        #endregion

        #region Overrides
        //Public methonds

        public override void LoadFromXml(XElement element)
        {
            throw new NotImplementedException();
        }

        public override XElement ToXml()
        {
            throw new NotImplementedException();
        }

        public override CTreeNode ToTreeViewStructure(SimpleRegions regions = null, Font baseFont = null)
        {
            throw new NotImplementedException();
        }

        public override SavableErrors SaveList()
        {
            throw new NotImplementedException();
        }

        #endregion

        #region Public Methods Implementation
        /// <summary>
        /// Remove node from the list by its id.
        /// </summary>
        /// <param name="node">node to be removed</param>
        public void RemoveChild(SimpleNode node)
        {
            RemoveChild(node.Id);
        }


        /// <summary>
        /// Remove node from the list by nodeId.
        /// </summary>
        /// <param name="nodeId">id of the node to be removed</param>
        public void RemoveChild(int nodeId)
        {

            // Removes every node with this id, so duplicate ids all go together. A missing id
            // still marks the list dirty.
            RemoveAll(x => x.Id == nodeId);
            IsDirty = true;
        }

        public bool ModifyChild(SimpleNode node, string name, string caption, string description)
        {
            // SingleOrDefault throws if two nodes share the id, which can happen after ResetId in
            // CreateNewChild.
            var node1 = this.SingleOrDefault(x => x.Id == node.Id);
            if (node1 == null)
                return false;
            node1.Name = name;
            node1.Caption = caption;
            node1.Description = description;
            return true;
        }

        public void RemoveChilds(IEnumerable<SimpleNode> nodes)
        {
            foreach (var node in nodes)
            {
                RemoveChild(node.Id);
            }
        }

        /// <summary>
        /// Create new child with stated name, caption and description and add it to the list
        /// </summary>
        /// <param name="name">name of the new node</param>
        /// <param name="caption">caption of the new node</param>
        /// <param name="description">description of the new node</param>
        /// <param name="parrent">generic parent of the node, may supply the id of the new node</param>
        /// <returns>created node</returns>
        public SimpleNode CreateNewChild(string name, string caption, string description, object parrent = null)
        {
            // -1 means no id was supplied. The new node keeps the next free id unless the parent
            // supplies a different non-negative one.
            int numberToReset = -1;
            if (parrent is ILastAttributeEnumeration parrentAttributeContainer)
                numberToReset = parrentAttributeContainer.GetNewAttributeSavingId();
            var node = CreateNewChild(name);
            // The node is added to the list before its id is reset, so the reset id may match an
            // id already in the list.
            if (numberToReset > -1 && node.Id != numberToReset)
                node.ResetId(numberToReset);
            node.Caption = caption;
            node.Description = description;
            node.GenericParent = parrent;
            IsDirty = true;
            return node;
        }


        /// <summary>
        /// Create new child with stated name, caption and description and add it to the list
        /// </summary>
        /// <param name="name">name of the new node</param>
        /// <param name="caption">caption of the new node</param>
        /// <param name="description">description of the new node</param>
        /// <returns>created node</returns>
        public SimpleNode CreateNewChild(string name, string caption, string description)
        {
            var node = CreateNewChild(name);
            node.Caption = caption;
            node.Description = description;
            IsDirty = true;
            return node;
        }

        /// <summary>
        /// Create new child with stated name and the next free id and add it to the list
        /// </summary>
        /// <param name="name">name of the new node</param>
        /// <returns>created node</returns>
        public SimpleNode CreateNewChild(string name)
        {
            // The new id is one above the current highest, so gaps left by removals are not
            // reused. For example, ids 1, 2 and 5 give 6, and an empty list gives 1.
            var id = 0;
            if (this.Count > 0)
                id = this.Max(x => x.Id);
            var node = new SimpleNode(id + 1, name);
            Add(node);
            IsDirty = true;
            return node;
        }

        /// <summary>
        /// Get child by name
        /// </summary>
        /// <param name="name">name of the child to get</param>
        /// <returns>node with name, null if not found</returns>
        public SimpleNode GetByName(string name)
        {
            // The name match ignores case. SingleOrDefault throws if two nodes share a name that
            // differs only in case.
            return this.SingleOrDefault(x => String.Compare(x.Name, name, StringComparison.OrdinalIgnoreCase) == 0);
        }

        /// <summary>
        /// Returns all childs with containing name
        /// </summary>
        public IEnumerable<SimpleNode> ContainsInName(string name)
        {
            // Contains is case-sensitive here, unlike GetByName, and a node with a null Name
            // throws.
            return this.Where(x => x.Name.Contains(name));
        }



        #endregion
    }

    [Serializable]
    public class WizardSimpleNodes : List<WizardSimpleNode>, IGetOperations<WizardSimpleNode>, IManipulateChilds<WizardSimpleNode>, IArangeable<WizardSimpleNode>
    {

        #region Props

        public bool IsDirty { get; private set; } = false;


        #endregion

        #region IManipulateChilds Implementation
        /// <summary>
        /// Remove node from the list by its id.
        /// </summary>
        /// <param name="node">node to be removed</param>
        public void RemoveChild(WizardSimpleNode node)
        {
            RemoveChild(node.Id);
        }


        /// <summary>
        /// Remove node from the list by nodeId.
        /// </summary>
        /// <param name="nodeId">id of the node to be removed</param>
        public void RemoveChild(int nodeId)
        {
            RemoveAll(x => x.Id == nodeId);
            IsDirty = true;
        }

        public bool ModifyChild(WizardSimpleNode node, string name, string caption, string description)
        {
            var node1 = this.SingleOrDefault(x => x.Id == node.Id);
            if (node1 == null)
                return false;
            node1.Name = name;
            node1.Caption = caption;
            node1.Description = description;
            return true;
        }

        public WizardSimpleNode CreateNewChild(string name, string caption, string description, object parrent = null)
        {
            throw new NotImplementedException();
        }

        public WizardSimpleNode CreateNewChild(string name, string caption, string description)
        {
            throw new NotImplementedException();
        }

        public WizardSimpleNode CreateNewChild(string name)
        {
            throw new NotImplementedException();
        }

        public void RemoveChilds(IEnumerable<WizardSimpleNode> nodes)
        {
            foreach (var node in nodes)
            {
                RemoveChild(node.Id);
            }
        }



        /// <summary>
        /// Create new child with stated name, caption and description for a certificate and add it to the list
        /// </summary>
        /// <param name="name">name of the new node</param>
        /// <param name="caption">caption of the new node</param>
        /// <param name="description">description of the new node</param>
        /// <param name="certId">id of the certificate of the node</param>
        /// <param name="parrent">generic parent of the node, may supply the id of the new node</param>
        /// <returns>created node</returns>
        public WizardSimpleNode CreateNewChild(string name, string caption, string description, int certId, object parrent = null)
        {
            WizardSimpleNode node = CreateNewChild(name, certId);

            // Unlike SimpleNodes, the id is reset every time the parent supplies one, with no
            // check on its value.
            if (parrent is ILastAttributeEnumeration parrentAttributeContainer)
            {
                int numberToReset = parrentAttributeContainer.GetNewAttributeSavingId();
                node.ResetId(numberToReset);
            }
            node.Caption = caption;
            node.Description = description;
            node.GenericParent = parrent;
            IsDirty = true;
            return node;
        }


        /// <summary>
        /// Create new child with stated name, caption and description for a certificate and add it to the list
        /// </summary>
        /// <param name="name">name of the new node</param>
        /// <param name="caption">caption of the new node</param>
        /// <param name="description">description of the new node</param>
        /// <param name="certId">id of the certificate of the node</param>
        /// <returns>created node</returns>
        public WizardSimpleNode CreateNewChild(string name, string caption, string description, int certId)
        {
            var node = CreateNewChild(name, certId);
            node.Caption = caption;
            node.Description = description;
            IsDirty = true;
            return node;
        }

        /// <summary>
        /// Create new child with stated name and the next free id for a certificate and add it to the list
        /// </summary>
        /// <param name="name">name of the new node</param>
        /// <param name="certId">id of the certificate of the node</param>
        /// <returns>created node</returns>
        public WizardSimpleNode CreateNewChild(string name, int certId)
        {
            var id = 0;
            if (this.Count > 0)
                id = this.Max(x => x.Id);
            var node = new WizardSimpleNode(id + 1, name, certId);
            Add(node);
            IsDirty = true;
            return node;
        }


        /// <summary>
        /// Get child by name
        /// </summary>
        /// <param name="name">name of the child to get</param>
        /// <returns>node with name, null if not found</returns>
        public WizardSimpleNode GetByName(string name)
        {
            return this.SingleOrDefault(x => String.Compare(x.Name, name, StringComparison.OrdinalIgnoreCase) == 0);
        }
        /// <summary>
        /// Get childs by id
        /// </summary>
        /// <param name="id">id of the child to get</param>
        /// <returns>node with id, null if not found</returns>
        public WizardSimpleNode GetById(int id)
        {
            return this.SingleOrDefault(x => x.Id == id);
        }

        /// <summary>
        /// Get childs by id and name
        /// </summary>
        /// <param name="id">id of the child to get</param>
        /// <param name="name">name of the child to get</param>
        /// <returns>node with id and name, null if not found</returns>
        public WizardSimpleNode GetByIdAndName(int id, string name)
        {
            return this.SingleOrDefault(x => x.Id == id && String.Compare(x.Name, name, StringComparison.OrdinalIgnoreCase) == 0);
        }

        public void ClearAllChilds()
        {
            // Each assignment of null marks that node dirty but leaves its id in place, so a later
            // read can reload the child.
            foreach (var element in this)
            {
                element.DataParameterChild = null;
            }
        }


        #endregion

        #region IGetOperations Implementation

        /// <summary>
        /// Returns all childs with containing name
        /// </summary>
        public IEnumerable<WizardSimpleNode> ContainsInName(string name)
        {
            return this.Where(x => x.Name.Contains(name));
        }
        #endregion

        #region IArangable Implementation

        /// <summary>
        /// A negative position, or a node not in the list, leaves the order unchanged, so MoveUp on
        /// the first item does nothing. A position past the end moves the node to the last place.
        /// </summary>
        public void Move(WizardSimpleNode parameter, int possition = -1)
        {
            var parameterInCollection = GetById(parameter.Id);
            if (parameterInCollection == null)
                return;
            if (possition < 0)
                return;
            this.Remove(parameterInCollection);
            if (possition >= Count)
                possition = Count;
            // The argument is inserted in place of the instance that was removed, so a different
            // object with the same id replaces the stored one.
            Insert(possition, parameter);
        }

        public void MoveUp(WizardSimpleNode node)
        {
            var myIndex = this.FindIndex(x => x.Id == node.Id);
            Move(node, myIndex - 1);
        }

        public void MoveDown(WizardSimpleNode node)
        {
            // If the node is last, myIndex + 1 equals Count, which is reduced to the new Count
            // after the removal, so the node stays last.
            var myIndex = this.FindIndex(x => x.Id == node.Id);
            Move(node, myIndex + 1);
        }


        #endregion

    }
}
