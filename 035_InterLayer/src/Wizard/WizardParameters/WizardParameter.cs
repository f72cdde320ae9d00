/*
 * Holds one wizard parameter: a named building block whose Values are WizardSimpleNode attributes,
 * plus at most one direct pointer to a structure parameter, a measurement or a set of a structure
 * parameter's attributes, and an id link to another wizard parameter. Instances come from the
 * constructors, from XML via FromXml, or from database rows via FromDataRow followed by
 * ConnectDataFromDataRows. Every constructor runs Init with the certificate, and stored ids are
 * resolved against the IntLayer repositories while loading. ToXml writes the element names that
 * FromXml reads back. ToTreeViewNodes renders the parameter for a tree view, the clone methods
 * copy it through serialization, and IsSavable checks attribute names against the value data type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.Regions;
using InterLayer.Certificates;
using InterLayer.Common;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Common.Errors;
using InterLayer.Common.UnitsAndPrefixes;
using InterLayer.DBParameters.DataSets.StructureObjects;
using InterLayer.DBParameters.DataSets.StructureParameters;
using InterLayer.Helpers;
using InterLayer.Measurements.DataSets.Measurement;
using JetBrains.Annotations;
using SmartHelpers;

namespace InterLayer.Wizard.WizardParameters
  {
  /// <summary>
  ///   Kompletní datový výstup jednoho měření- konkrétní tabulka získaná
  ///   provedením kompletního kroku wizardu
  /// </summary>
  [Serializable]
  public class WizardParameter : BaseBuildingBlock<WizardParameter, WizardSimpleNode, WizardSimpleNodes>
    {
    /// <summary>
    /// Name of the root element that ToXml passes to StoreToXml.
    /// </summary>
    public const string rootName = "WizardParameter";

    /// <summary>
    /// Backing fields of the three direct pointers; the setters keep them apart through
    /// ChechAllPointersForSingleValue, while ClearAllReferences nulls them directly.
    /// </summary>
    private StructureParameter    _dataBaseParameterPointer;


    private Measurement           _measurementPointer;

    private SimpleSingleWizardAttributeReference     _attributePointer;

    /// <summary>
    /// A non-null value runs ChechAllPointersForSingleValue on the fields as they stand before this
    /// assignment, and only then stores the value; assigning null skips the check.
    /// </summary>
    public StructureParameter DataBaseParameterPointer
      {
      get => _dataBaseParameterPointer;
      set
      {
        if (value != null)
          ChechAllPointersForSingleValue();

        _dataBaseParameterPointer = value;
      }
      }

    /// <summary>
    /// Same guarded setter as DataBaseParameterPointer, for the measurement pointer.
    /// </summary>
    public Measurement MeasurementPointer
    {
      get => _measurementPointer;
      set
      {
        if (value != null)
          ChechAllPointersForSingleValue();

        _measurementPointer = value;
      }
    }

    /// <summary>
    /// Same guarded setter, for a reference to chosen attributes of one structure parameter.
    /// </summary>
    public SimpleSingleWizardAttributeReference DataParameterAttributePointer
      {
      get => _attributePointer;
      set
      {
        if (value != null)
          ChechAllPointersForSingleValue();

        _attributePointer = value;
      }
      }


    /// <summary>
    /// reference typu dat
    /// </summary>
    public string DataTypeString
    {
      get;
      set;
    }

    /// <summary>
    /// datový typ parmetru (hodnota,ano/ne,text)
    /// </summary>
    public WizardReportObjectDataType WizarReportDataType { get; set; }


    /// <summary>
    /// certifikát s kterým je tento parametr Wizardu svázán
    /// </summary>
    public Certificate paramCertificate { get; set; }

    /// <summary>
    /// flag, zda je objekt dropdown nebo je vazba na object pro vytvoření reference na něj.
    /// </summary>
    public bool IsObjectADropDown
      {
      // Written to and read from XML under the element name IsObjectDropDown, and filled by
      // FromDataRow from the IsObjectADropDown column.
      get; set;
      }

    /// <summary>
    /// flag, zda je objekt "stand alone" (jednozačnej, je to doplněk ostatních)
    /// </summary>
    public bool IsObjectStandAlone
      {
      get; set;
      }

    /// <summary>
    /// Flag jestli se bude Wizard tvářit, že může vypsat hodoty
    /// parameteru s připsaný "přídavným" udajem (například..."Abc123")
    /// </summary>
    public bool IsUnitAppendable
      {
      get; set;
      }

    /// <summary>
    /// kolekce reference na strukturní objekty které se odkazují na tento parameter
    /// </summary>
    public StructureObjects BaseObjectReferences
      {
      // Init replaces this with an empty collection; XML keeps only the object ids, which FromXml
      // resolves through IntLayer.StructureObjects.
      get;
      set;
      }

    /// <summary>
    /// Reference na parameter v rámci Wizard
    /// </summary>
    public WizardParameter ParameterPointer
      {
      // Only an id is held in _parameterPointer, so every read looks it up again among the wizard
      // parameters of paramCertificate instead of returning a stored reference.
      get
        {
        if (_parameterPointer == null)
          return null;

        return IntLayer.WizardParameters(paramCertificate).GetById(_parameterPointer.Value);

        }
      // Writes go through p_SetParameterPointerId, which takes the object and stores what the
      // getter later reads as an id.
      set => p_SetParameterPointerId(value);
      }

    /// <summary>
    ///   Běžný kontruktor
    /// </summary>
    /// <param name="id"></param>
    /// <param name="name"></param>
    /// <param name="cert"></param>
    public WizardParameter(int id, string name, Certificate cert) : base(id, name)
      {
      Init(cert);
      }

    /// <summary>
    ///   XElement konstruktor
    /// </summary>
    /// <param name="xElement"></param>
    /// <param name="cert"></param>
    protected WizardParameter(XElement xElement, Certificate cert) : base(xElement)
      {
      Init(cert);
      }

    /// <summary>
    /// konstruktor z DataRow tabulkového výstupu
    /// </summary>
    /// <param name="row"></param>
    /// <param name="cert"></param>
    protected WizardParameter(DataRow row, Certificate cert) : base(row, null)
      {
      Init(cert);
      }

    /// <summary>
    ///   Kontruktor-déle než kořen
    /// </summary>
    /// <param name="parrent"></param>
    /// <param name="id"></param>
    /// <param name="name"></param>
    /// <param name="cert"></param>
    public WizardParameter(int id, string name, WizardParameter parrent, Certificate cert) : base(id, name, parrent)
      {
      Init(cert);
      }

    /// <summary>
    /// Shared by every constructor, so each instance starts with an empty reference collection, no
    /// database pointer, an empty type string and the report type named UndefinedReportType.
    /// FromXml keeps that default when a stored report type id cannot be resolved.
    /// </summary>
    private void Init(Certificate cert)
      {
      BaseObjectReferences = new StructureObjects();
      paramCertificate = cert;
      // Assigning null goes through the setter but skips the pointer check.
      DataBaseParameterPointer = null;
      DataTypeString = string.Empty;

      WizarReportDataType = IntLayer.WizardReportObjectEnhancedDataType.GetByName("UndefinedReportType");

      }


    /// <summary>
    ///   Uložení do XML struktury
    /// </summary>
    /// <returns></returns>
    public XElement ToXml([NotNull] int listIndex, [NotNull] int groupIndex)
      {
      // StoreToXml writes the common building-block data; the lines below add only ids for the
      // pointers, so FromXml must look the objects up again in the repositories.
      var xBuildingBlock = StoreToXml(this, rootName, listIndex, groupIndex, false);

      if (DataBaseParameterPointer != null)
        xBuildingBlock.Add(new XElement("DataBaseParameterPointer", DataBaseParameterPointer.Id));

      if (MeasurementPointer != null)
        xBuildingBlock.Add(new XElement("MeasurementPointer", MeasurementPointer.Id));

      // The attribute pointer is saved as its structure parameter id plus a nested list of the
      // chosen attribute ids.
      if (DataParameterAttributePointer != null)
        {
        var attRefBlock = new XElement("ParameterAttributePointer");
        attRefBlock.Add(new XElement("ParameterAttributePointerParameter", DataParameterAttributePointer.DbParameterRef.Id));
        var attIdRefBlock = new XElement("ParameterAttributePointerAttributeIds");
        foreach (var att in DataParameterAttributePointer.AttributeReferenceDataBase)
          {
          attIdRefBlock.Add(new XElement("ParameterAttributePointerAttributeId", att.AttributeId));
          }
        attRefBlock.Add(attIdRefBlock);
        xBuildingBlock.Add(attRefBlock);
        }


      // WizarReportDataType is dereferenced here, so it must be non-null; Init gives it a value.
      xBuildingBlock.Add(new XElement("WizarReportDataType", WizarReportDataType.Id.ToString()));

      xBuildingBlock.Add(new XElement("IsObjectDropDown", IsObjectADropDown));
      xBuildingBlock.Add(new XElement("IsObjectStandAlone", IsObjectStandAlone));
      xBuildingBlock.Add(new XElement("IsUnitAppendable", IsUnitAppendable));

      var xBaseReferences = new XElement("BaseObjectsReferences");
      foreach (var baseObj in BaseObjectReferences)
        {
        xBaseReferences.Add(new XElement("BaseObjectReferenceId", baseObj.Id));
        }
      xBuildingBlock.Add(xBaseReferences);

      var xAttributes = new XElement("Attributes");

      xBuildingBlock.Add(xAttributes);

      // Attributes are written in Id order, but each one is passed its position in Values, not its
      // Id.
      if (Values.Any())
        foreach (WizardSimpleNode attribute in Values.OrderBy(x => x.Id))
          {
          xAttributes.Add(WriteWizardAttributesToXml(attribute, Values.IndexOf(attribute)));
          }

      // Only the parent id is stored, under parameterParrent.
      if (Parrent != null)
        {
        xBuildingBlock.Add(new XElement("parameterParrent", Parrent.Id));
        }

      return xBuildingBlock;
      }


    /// <summary>
    /// The XElement constructor reads the common fields and Init sets the defaults. Each optional
    /// element below then overrides a default only when it is present, so an element that is
    /// missing keeps the Init value.
    /// </summary>
    public static WizardParameter FromXml([NotNull] XElement xElement, Certificate cert)
      {
      var parameter = new WizardParameter(xElement, cert);

      // The database pointer is assigned before the attribute elements are read, and the
      // DataBaseAttributes branch further down depends on it.
      if (xElement.Element("DataBaseParameterPointer") != null)
         parameter.DataBaseParameterPointer = IntLayer.StructureParameters.GetById(Convert.ToInt32(xElement.Element("DataBaseParameterPointer").Value));

      if (xElement.Element("MeasurementPointer") != null)
         parameter.MeasurementPointer = IntLayer.Measurements.GetById(Convert.ToInt32(xElement.Element("MeasurementPointer").Value));

      // When the referenced structure parameter no longer exists, the whole attribute pointer
      // becomes null. Attribute ids that do not resolve are dropped one by one: stored ids 3 and
      // 7, with 7 missing, give a pointer with one entry.
      if (xElement.Element("ParameterAttributePointer") != null)
        {
        var parRef = Convert.ToInt32(xElement.Element("ParameterAttributePointer").Element("ParameterAttributePointerParameter").Value);
        var parRefObj = IntLayer.StructureParameters.GetById(parRef);

        if (parRefObj == null)
          {
          parameter.DataParameterAttributePointer = null;
          }
        else
          {
          var newPointer = new SimpleSingleWizardAttributeReference
            {
            DbParameterRef = parRefObj,
            WizParameter = parameter,
            AttributeReferenceDataBase = new List<SimpleWizardAttributeReferenceIdName>()
            };

          foreach (var attRef in xElement.Element("ParameterAttributePointer").Element("ParameterAttributePointerAttributeIds").Elements("ParameterAttributePointerAttributeId"))
            {
            int attRefVal = Convert.ToInt32(attRef.Value);
            var attRefObj = parRefObj.Values.GetById(attRefVal);
            if (attRefObj != null)
              newPointer.AttributeReferenceDataBase.Add(
                new SimpleWizardAttributeReferenceIdName(attRefObj.Id, attRefObj.Name)
              );
            }

          parameter.DataParameterAttributePointer = newPointer;
          }
        }

      // The ?? keeps the Init default when the stored id is not found.
      if (xElement.Element("WizarReportDataType") != null)
        parameter.WizarReportDataType = IntLayer.WizardReportObjectEnhancedDataType.GetById(Convert.ToInt32(xElement.Element("WizarReportDataType").Value)) ?? parameter.WizarReportDataType;

      // Convert.ToBoolean parses the true/false text that ToXml produced from the bool.
      if (xElement.Element("IsObjectDropDown") != null)
        parameter.IsObjectADropDown = Convert.ToBoolean(xElement.Element("IsObjectDropDown")?.Value);

      if (xElement.Element("IsObjectStandAlone") != null)
        parameter.IsObjectStandAlone = Convert.ToBoolean(xElement.Element("IsObjectStandAlone")?.Value);

      if (xElement.Element("IsUnitAppendable") != null)
        parameter.IsUnitAppendable = Convert.ToBoolean(xElement.Element("IsUnitAppendable")?.Value);

      if (xElement.Element("BaseObjectsReferences") != null)
        {
        // Object ids that no longer resolve are skipped, so the collection can come back shorter
        // than it was saved.
        foreach (var xBaseObjReference in xElement.Element("BaseObjectsReferences")?.Elements("BaseObjectReferenceId"))
          {
          int val = Convert.ToInt32(xBaseObjReference.Value);
          var structObj = IntLayer.StructureObjects.GetById(val);
          if (structObj != null)
            parameter.BaseObjectReferences.Add(structObj);
          }
        }

      // Pairs of saved position and node, so the nodes can be added to Values in position order
      // rather than document order.
      var tuples = new List<Tuple<int, WizardSimpleNode>>();

      if (xElement.Element("Attributes") != null)
        {
        foreach (var xAttr in xElement.Element("Attributes")?.Elements("Attribute"))
          {
          // An attribute without pIndex gets -1 and so sorts ahead of all indexed ones.
          int parIndex = -1;
          if (xAttr.Attribute("pIndex").IsObjNullOrEmpty() == false)
            parIndex = Convert.ToInt32(xAttr.Attribute("pIndex")?.Value);
          // The Id attribute and the Value element are required, and cert must be non-null because
          // cert.Id is read here.
          var attribute = new WizardSimpleNode(Convert.ToInt32(xAttr.Attribute("Id")
                .Value), xAttr.Element("Value").Value, cert.Id)
            {
            GenericParent   = parameter
          };

          // Caption falls back to the Value text when no Caption element is present; Description
          // always takes the Value text.
          if (xAttr.Element("Caption") != null)
            {
            attribute.Caption = xAttr.Element("Caption").Value;
            }
          else
            {
            attribute.Caption = xAttr.Element("Value").Value;
            }

          if (xAttr.Element("MultilineStringData").IsObjNullOrEmpty() == false)
            {
            attribute.MultilineStringData = xAttr.Element("MultilineStringData").Value.XmlDecode();
            }

          attribute.Description = xAttr.Element("Value").Value;
          attribute.Parrent     = null;
          attribute.Loading(true);

          if (xAttr.Element("parameterReferenceId") != null)
            {
            var parametrType = EnumUtils.ParseStringInt<ParameterChildType>(xAttr.Element("parameterReferenceType").Value);

            // This branch needs DataBaseParameterPointer to have been resolved above and to
            // contain paramId, because the attribute's name is read from it.
            if (parametrType == ParameterChildType.DataBaseAttributes)
            {
              int paramId = Convert.ToInt32(xAttr.Element("parameterReferenceId").Value);
              SimpleWizardAttributeReference simpleRef = new SimpleWizardAttributeReference
                {
                WizParameterRef = parameter,
                DbParameterRef = parameter.DataBaseParameterPointer,
                AttributeReferenceDataBase = new SimpleWizardAttributeReferenceIdName(paramId,
                  parameter.DataBaseParameterPointer.Values.GetById(paramId).Name),
                AttributeReferenceWizard = new SimpleWizardAttributeReferenceIdName(parameter.Id, attribute.Name)
                };
              attribute.SetChildIdAndType(paramId, parametrType, simpleRef);
            }
            else
              attribute.SetChildIdAndType(Convert.ToInt32(xAttr.Element("parameterReferenceId").Value),
                parametrType);
            }

          tuples.Add(new Tuple<int, WizardSimpleNode>(parIndex, attribute));

          }
        }
      // OrderBy is stable, so nodes with equal positions keep document order; saved positions 2, 0
      // and -1 are added as -1, 0, 2.
      foreach (var tuple in tuples.OrderBy(x => x.Item1))//REORDER
        {
        parameter.Values.Add(tuple.Item2);
        }



      // Each defaultValue holds a node Id. An Id with no match adds a null entry, which
      // ToTreeViewNodes filters with x != null; duplicate Ids in Values make SingleOrDefault
      // throw.
      var xDefVals = xElement.Elements("defaultValue");
      foreach (var defValEl in xDefVals)
        {
        parameter.DefaultValues.Add(parameter.Values.SingleOrDefault(x => x.Id == Convert.ToInt32(defValEl.Value)));
        }

      return parameter;
      }

    /// <summary>
    /// Builds the parameter and its attributes from table rows. LoadWizardAttributeFromSqLite also
    /// fills defVals with the nodes that become default values. Pointers are not set here;
    /// ConnectDataFromDataRows does that in a separate step.
    /// </summary>
    public static WizardParameter FromDataRow([NotNull] DataRow sqlDataRow,
      IEnumerable<DataRow> attributes,
      Certificate cert)
      {
      var parameter = new WizardParameter(sqlDataRow, cert);
      var defVals = new List<WizardSimpleNode>();
      parameter.Values.AddRange(LoadWizardAttributeFromSqLite(parameter, cert, parameter, attributes, defVals));

      if (defVals.Count > 0)
        parameter.DefaultValues.AddRange(defVals);

      // DataType, DefaultPrefix and DefaultUnit must hold integer text; they become the unit with
      // prefix and the value data type that IsSavable later checks.
      var typeId = Convert.ToInt32(sqlDataRow["DataType"].ToString());
      var multiplierId = Convert.ToInt32(sqlDataRow["DefaultPrefix"].ToString());
      var defUnitId = Convert.ToInt32(sqlDataRow["DefaultUnit"].ToString());

      parameter.UnitAndPrefix = UnitAndPrefix.CreateFromSql(defUnitId, multiplierId);
      parameter.ValueDataType = IntLayer.ParameterDataTypes.GetById(typeId);

      parameter.IsObjectADropDown = Convert.ToBoolean(sqlDataRow["IsObjectADropDown"].ToString());
      parameter.IsObjectStandAlone = Convert.ToBoolean(sqlDataRow["IsObjectStandAlone"].ToString());
      parameter.IsUnitAppendable = Convert.ToBoolean(sqlDataRow["IsUnitAppendable"].ToString());

      return parameter;
      }

    /// <summary>
    /// Wires the direct pointer from pointer rows. It takes the full list of wizard parameters, so
    /// that PointerType 5 can resolve a sibling, which means the siblings should already be loaded.
    /// An empty row set changes nothing.
    /// </summary>
    public void ConnectDataFromDataRows(IEnumerable<DataRow> pointers,
      IEnumerable<WizardParameter> wizardParameters)
      {
      // Materialising once stops the rows being enumerated again by Any, Count and First.
      var dataRows = pointers as IList<DataRow> ?? pointers.ToList();
      if (dataRows.Any())
        {
        // With one row, PointerType selects the target: 1 sets the database parameter, 2 the
        // measurement, 5 ParameterPointer and 4 a one-attribute pointer. Any other type leaves
        // everything unchanged.
        if (dataRows.Count() == 1)
          {
          var singlePointer = dataRows.First()["PointerType"];
          if (Convert.ToInt32(singlePointer) == 1)
            {
            //DB parameter
            this.DataBaseParameterPointer =
              IntLayer.StructureParameters.GetById(Convert.ToInt32(dataRows.First()["PointerId"]));
            return;
            }

          if (Convert.ToInt32(singlePointer) == 2)
            {
            //MEas parameter
            this.MeasurementPointer =
              IntLayer.Measurements.GetById(Convert.ToInt32(dataRows.First()["PointerId"]));
            return;
            }
          if (Convert.ToInt32(singlePointer) == 5)
            {
            //Wiz parameter
            this.ParameterPointer =
              wizardParameters.SingleOrDefault(x => x.Id == Convert.ToInt32(dataRows.First()["PointerId"]));
            return;
            }
          if (Convert.ToInt32(singlePointer) == 4) //Only one reference attribute===> Single pointer Not MultyplePointer
            {
            var paramRef = IntLayer.StructureParameters.GetById(Convert.ToInt32(dataRows.First()["PointerId"]));
            if (paramRef == null)
              {
              this.DataParameterAttributePointer = null;
              return;
              }

            var newPointer = new SimpleSingleWizardAttributeReference
              {
              DbParameterRef = paramRef,
              WizParameter = this,
              AttributeReferenceDataBase = new List<SimpleWizardAttributeReferenceIdName>()
              };
            foreach (var row in dataRows)
              {
              var attRefId = Convert.ToInt32(row["AttributeId"]);
              var attRef = paramRef.Values.GetById(attRefId);
              if (attRef != null)
                newPointer.AttributeReferenceDataBase.Add(new SimpleWizardAttributeReferenceIdName(attRef.Id, attRef.Name));
              }
            DataParameterAttributePointer = newPointer;
            return;
            }
          }//One pointer.End
        else//Multyple Pointers Aatribute Pointer
          {
          // With several rows, the rows are always read as one attribute pointer: the structure
          // parameter comes from the first row's PointerId, whatever PointerType says. Rows with
          // PointerId 12 and AttributeId 1, 2 and 9, with 9 missing, give a pointer to parameter
          // 12 with two attributes.
          var paramRef = IntLayer.StructureParameters.GetById(Convert.ToInt32(dataRows.First()["PointerId"]));

          if (paramRef == null)
            {
            this.DataParameterAttributePointer = null;
            return;
            }
          var newPointer = new SimpleSingleWizardAttributeReference
            {
            DbParameterRef = paramRef,
            WizParameter = this,
            AttributeReferenceDataBase = new List<SimpleWizardAttributeReferenceIdName>()
            };
          foreach (var row in dataRows)
            {//Creaet list of attributes (tuple(id, nam)) to newPointer
            var attRefId = Convert.ToInt32(row["AttributeId"]);
            var attRef = paramRef.Values.GetById(attRefId);
            if (attRef != null)
              newPointer.AttributeReferenceDataBase.Add(new SimpleWizardAttributeReferenceIdName(attRef.Id,
                attRef.Name));
            }
          DataParameterAttributePointer = newPointer;
          return;
          }//Multyple Pointers.End
        }//ANY POINTERS END.
      }
    /// <summary>
    ///   Konverze do TreeVieve výstupu
    /// </summary>
    /// <param name="treeNodeSettings"></param>
    /// <param name="possitionIndex"></param>
    /// <returns></returns>
    public override CTreeNode ToTreeViewNodes(TreeViewNodesSettings treeNodeSettings,
      int? possitionIndex = default(int?))
      {
      // The caption is "Name  [Id = n]", followed by the region mask when the parameter lies in
      // any region.
      var captionName = new StringBuilder();
      captionName.AppendFormat("{0}  [Id = {1}] ", Name, Id);
      if (InRegions.Any())
        captionName.AppendFormat("{{In Reg.Mask = {0}}} ", SimpleRegionRepository.GetRegions(InRegions).MaskValue);

      var rootNode = new CTreeNode(captionName.ToString())
        {
        Name = this.TreeViewName
        , Tag  = this
        };

      if (treeNodeSettings.Coloring)
        rootNode.ForeColor = System.Drawing.Color.Black;

      // The pointer branches are exclusive and checked in the order database, measurement,
      // attribute. Each one appends a marker to the text, attaches the target's subtree and sets a
      // branch colour.
      if (DataBaseParameterPointer != null)
        {
        rootNode.Text += $" [DbRef: {DataBaseParameterPointer.Id}]";

        // The target is fetched again from the repository by Id instead of using the held object
        // directly.
        var dbTreeNode = IntLayer.StructureParameters.GetById(DataBaseParameterPointer.Id).ToTreeViewNodes(new TreeViewNodesSettings());
        dbTreeNode.ForeColor = System.Drawing.Color.MediumBlue;
        rootNode.ForeColor   = System.Drawing.Color.MediumBlue;
        rootNode.Nodes.Add(dbTreeNode);
        }
      else
      if (MeasurementPointer != null)
        {
        rootNode.Text += $" [MeasRef: {MeasurementPointer.Id}]";

        var dbTreeNode = IntLayer.Measurements.GetById(MeasurementPointer.Id).ToTreeViewNodes(new TreeViewNodesSettings { Coloring = true });
        dbTreeNode.ForeColor = System.Drawing.Color.DarkGreen;
        rootNode.ForeColor = System.Drawing.Color.DarkGreen;
        rootNode.Nodes.Add(dbTreeNode);
        }
      else
        if (DataParameterAttributePointer != null)
        {
        rootNode.Text += $" [A.R.: =>{DataParameterAttributePointer.DbParameterRef.Id}]";

        var dbTreeNode = IntLayer.StructureParameters.GetById(DataParameterAttributePointer.DbParameterRef.Id).ToTreeViewNodes(new TreeViewNodesSettings { Coloring = true });
        var attribsTreeNode = DataParameterAttributePointer.ToTreeViewNodes(null, true);
        dbTreeNode.ForeColor = System.Drawing.Color.Teal;
        rootNode.ForeColor = System.Drawing.Color.Teal;
        attribsTreeNode.ForeColor = System.Drawing.Color.Teal;

        rootNode.Nodes.Add(dbTreeNode);
        rootNode.Nodes.Add(attribsTreeNode);
        }

      if (BaseObjectReferences.Count > 0)
        {
        CTreeNode objRef = new CTreeNode("DataBaseReference");

        foreach (StructureObject baseObj in BaseObjectReferences)
          {
          objRef.Nodes.Add(baseObj.ToTreeViewNodes(new TreeViewNodesSettings()));
          }

        rootNode.Nodes.Add(objRef);
        }

      // Applied after the pointer colours, so a global parameter is always shown SaddleBrown.
      if (this.IsGlobal)
        rootNode.ForeColor = System.Drawing.Color.SaddleBrown;

      foreach (WizardSimpleNode simpleNode in Values)
        {
        CTreeNode attrib = new CTreeNode()
          {
          Text = $"[{simpleNode.Id.ToString("000")}] {simpleNode.Name}",
          Name = $"{simpleNode.Id}.{simpleNode.Name}"
          };
        // Attributes listed in DefaultValues are shown dark red.
        if (this.DefaultValues != null && DefaultValues.Any(x => x != null && x.Id == simpleNode.Id))
          attrib.ForeColor = System.Drawing.Color.DarkRed;

        // Attributes with multiline data are shown bold, with that data as the tooltip.
        if (string.IsNullOrEmpty(simpleNode.MultilineStringData) == false)
          {
          attrib.NodeFont = new System.Drawing.Font(treeNodeSettings.BaseFont, System.Drawing.FontStyle.Bold);
          attrib.ToolTipText = simpleNode.MultilineStringData;
          }

        if (simpleNode.DataParameterChild != null)
          {
          // Attributes with a child reference let the node attach its own children, using the
          // nodes, colouring and prefix from the settings.
          simpleNode.ToTreeViewNode(attrib, treeNodeSettings.NodesToAttach, treeNodeSettings.Coloring, treeNodeSettings.NodePrependix);
          }
        attrib.Tag = simpleNode;
        rootNode.Nodes.Add(attrib);
        }
      return rootNode;
      }

    public override string ToString()
      {
      return $"{Name} [Id:{Id}]";
      }


    /// <summary>
    /// Counts how many of the three pointer fields are non-null at the moment of the call and
    /// throws a plain Exception when more than one is.
    /// </summary>
    private void ChechAllPointersForSingleValue()
      {
      int count = 0;

      if (_attributePointer != null) count++;
      if (_dataBaseParameterPointer != null) count++;
      if (_measurementPointer != null) count++;

      if (count > 1)
        throw new Exception("Multiple direct pointers Found same time....");

      }

    /// <summary>
    /// Makes new instance of [WizardParameter] with identical attributtes and properties.
    /// Optionally prepends "NewParam_" and a random text to the parameter Name.
    /// </summary>
    /// <param name="appendRandomInt"></param>
    /// <param name="appendNewParamText"></param>
    /// <returns></returns>
    public WizardParameter DeepClone(bool appendRandomInt = true, bool appendNewParamText = true)
      {
      // A serialization round trip copies the whole object graph, which is why the class is marked
      // Serializable. The new Id is the highest Id among the certificate's wizard parameters plus
      // one, or 0 when there are none. The clone is only returned, not added, so two calls before
      // adding it give the same Id.
      var obj = (WizardParameter)CloningHack.DeserializeFromStream(CloningHack.SerializeToStream(this));
      int maxId = -1;
      if (IntLayer.WizardParameters(this.paramCertificate).Any())
        maxId = IntLayer.WizardParameters(this.paramCertificate).Max(x => x.Id);
      obj.ResetId(maxId + 1);

      string newParamText = "";
      if (appendNewParamText)
        {
        newParamText = "NewParam_";
        }


      // For a parameter named Temp: both flags give "NewParam_" + RandomString(4) + "_Temp"; only
      // appendNewParamText gives "NewParam_Temp"; neither flag leaves "Temp".
      if (appendRandomInt)
        {
        obj.Name = newParamText + RandomGen.RandomString(4) + "_" + obj.Name;
        }
      else
        {
        obj.Name = newParamText + obj.Name;
        }
      return obj;
      }

    public WizardParameter RawDeepClone()
      {
      // Same serialization copy as DeepClone, but Id and Name are kept as they are.
      return (WizardParameter)CloningHack.DeserializeFromStream(CloningHack.SerializeToStream(this));
      }

    public void ClearAllReferences()
      {
      // Assigns the backing fields directly, so the setter check is bypassed. Each attribute's
      // child reference is cleared too; ParameterPointer and BaseObjectReferences are left
      // untouched.
      _attributePointer = null;
      if (this.Values.Any())
        foreach (var v in Values)
          v.ClearChildIdAndType();

      this._dataBaseParameterPointer = null;
      this._measurementPointer = null;
      }


    public override SavableErrors IsSavable()
      {
      var errors = new SavableErrors();
      // When ValueDataType is the type with Id 6, every attribute name must parse as a double. Id
      // 7 needs a value with a unit instead. Any other type yields no errors.
      if (ValueDataType == IntLayer.ParameterDataTypes.GetById(6))
        {
        foreach (WizardSimpleNode wizardSimpleNode in Values)
          {
          // A name that, once trimmed, starts with an excluded parameter prefix is not checked.
          // Every other failing attribute adds one WrongType error naming it.
          if (!ExcludedAtributes.StartsWithExceptionParameter(wizardSimpleNode.Name.Trim())
            && !SmartConverter.TryParseToDouble(wizardSimpleNode.Name, out double dummy))
            errors.Add(new ClasicSavableError(GetType().Name, "FunctionPrameters", Id, -1,
              SavableErrorEnum.WrongType,
              $"Argument {wizardSimpleNode.Name} not double!"));
          }
        }
      else if (ValueDataType == IntLayer.ParameterDataTypes.GetById(7))
        {
        foreach (var wizardSimpleNode in Values)
          {
          if (!ExcludedAtributes.StartsWithExceptionParameter(wizardSimpleNode.Name.Trim())
            && !UnitsAndPrefixesHashHelpers.TryConvertToDataWithUnit(wizardSimpleNode.Name, out double dummyDouble, out var dummyUnit))
            errors.Add(new ClasicSavableError(GetType().Name, "FunctionPrameters", Id, -1,
              SavableErrorEnum.WrongType,
              $"Argument {wizardSimpleNode.Name} not value-with-unit!"));
          }
        }


      return errors;
      }
    }
  }
