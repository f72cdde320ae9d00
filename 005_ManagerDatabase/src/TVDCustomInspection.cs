/*
 * Inspection node variant with its own XML root name and a fixed label. Property-to-XML syncing,
 * hover text and instrument checks come from TVDInspection. Its Update and copy constructor copy
 * fields with IsLoading set, as the base does.
 */
using InterLayer.Common.Statuses;
using Manager.AppUtility;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.Util;
using ResourceDealer.Properties;
using System;
using System.Xml.Linq;


namespace Manager.Database
{
    public class TVDCustomInspection : TVDInspection
    {
        /// <summary>
        /// Fixed "C", whereas the base label adds ObjectID to "I".
        /// </summary>
        public override string ObjectPresenter => "C";

        public TVDCustomInspection() : base()
        { }

        public override void CreateEmptyXMLElement()
        {
            // The root is CustomInspectionTest instead of InspectionTest, with the same empty
            // IT_BaseTests child.
            Element = new XElement(MStructure.CustomInspectionTest.StringValue);
            Element.SetElementValue(Util.MStructure.IT_BaseTests.StringValue, "");
        }

        public override void CreateXMLElement()
        {
            Element = TreeViewDataMask.CreateXMLInspection(this);
        }

        public override void Update(ITreeViewData data)
        {
            // Plain TVDInspection nodes are rejected here, though the base Update accepts custom
            // ones.
            if (!(data is TVDCustomInspection))
                throw new ArgumentException("Not supported datatype");
            this.IsLoading = true;
            this.Element = new XElement(data.Element);
            this.Name = data.Name;
            this.Id = data.Id;
            this.OriginalId = data.OriginalId;
            this.ObjectID = data.ObjectID;
            this.ParentID = data.ParentID;
            this.BaseId = (data as TVDCustomInspection).BaseId;
            this.Comment = data.Comment;
            this.Status = data.Status;
            this.IsLoading = false;
        }

        public TVDCustomInspection(TVDCustomInspection data)
        {
            IsLoading = true;
            // Deep copy of the source XML; the Status object is assigned as is.
            this.Element = new XElement(data.Element);
            this.Name = data.Name;
            this.Id = data.Id;
            this.OriginalId = data.OriginalId;
            this.BaseId = data.BaseId;
            this.ObjectID = data.ObjectID;
            this.ParentID = data.ParentID;
            this.Comment = data.Comment;
            this.Status = data.Status;
            IsLoading = false;
        }
    }
}
