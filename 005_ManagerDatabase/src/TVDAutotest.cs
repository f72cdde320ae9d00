/*
 * Tree node for an autotest that keeps its XML Element in step with its properties. When not
 * loading, each Status, Comment or Id change is written into Element, and a DataOwner change moves
 * Element under the owner's Measurements child. The copy constructor and Update take over another
 * node's data with IsLoading set, so those assignments neither write to the XML nor raise change
 * notifications. Instrument and user data feed the hover text and the virtual-instrument check,
 * and both getters return an empty object instead of null.
 */
using InterLayer.Common.Statuses;
using static InterLayer.InterLayer;
using Manager.AppUtility;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.Util;
using ResourceDealer.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Manager.Database
{
    public class TVDAutotest : TVDMeasurementWithUserData
    {
        public override int ObjectOrder => 2;

        public override bool HavingInstrumentData => true;

        public override bool IsMeasurementType => false;

        /// <summary>
        /// A fixed letter, unlike inspections, whose label includes ObjectID.
        /// </summary>
        public override string ObjectPresenter => "A";

        public TVDAutotest(string id, string parentId) : base(id, parentId)
        {
        }
        public TVDAutotest() : base()
        { }

        public TVDAutotest(TVDAutotest data)
        {
            IsLoading = true;
            // new XElement(XElement) makes a deep copy, so edits to this node's XML do not touch
            // the source node's XML.
            this.Element = new XElement(data.Element);
            this.Name = data.Name;
            this.Id = data.Id;
            this.OriginalId = data.OriginalId;
            this.BaseId = data.BaseId;
            this.ObjectID = data.ObjectID;
            this.ParentID = data.ParentID;
            this.Comment = data.Comment;
            // Status gets a new wrapper built from the source's value rather than the source's
            // wrapper object.
            this.Status = new GeneralStatusWraper(data.Status.Value);
            IsLoading = false;
        }
        protected override void OnPropertyChanged(string propertyName)
        {
            // While loading, even the base notification is skipped.
            if (!IsLoading)
            {
                base.OnPropertyChanged(propertyName);

                switch (propertyName)
                {
                    case "Status":
                        if (this.Element != null)
                        {
                            try
                            {
                                // Status is stored as its integer value.
                                Element.SetElementValue(Util.MStructure.Status.StringValue, (int)this.Status.Value);
                            }
                            catch (Exception ex)
                            {
                                MLogger.WriteError(ex.StackTrace, true);
                            }
                        }
                        break;
                    case "Comment":
                        if (this.Element != null)
                        {
                            // SetElementValue removes the Comment element when the comment is
                            // null.
                            Element.SetElementValue(Util.MStructure.Comment.StringValue, this.Comment);
                        }
                        break;

                    case "Id":
                        if (this.Element != null)
                        {
                            Element.SetAttributeValue(Util.MStructure.Id.StringValue, Id);
                        }
                        break;
                    case "DataOwner":
                        if (this.Element != null)
                        {
                            // Detaching first matters: Add on an element that still has a parent
                            // inserts a copy, leaving Element pointing at the old node.
                            if (this.Element.Parent != null)
                            {
                                this.Element.Remove();
                            }
                            try
                            {
                                // When the owner lacks a Measurements child, an empty one is
                                // created so the element can be added under it.
                                if (DataOwner.Element.Element(MStructure.Measurements.StringValue) == null)
                                {
                                    DataOwner.Element.SetElementValue(MStructure.Measurements.StringValue, "");

                                }

                                DataOwner.Element.Element(MStructure.Measurements.StringValue).Add(this.Element);


                            }
                            catch (Exception ex)
                            {
                                Util.MLogger.WriteError("UpdateFunction: ", ex, true);
                            }
                        }
                        break;
                    case "Name":
                        // Name needs no XML write; only the base notification above runs.
                        break;
                }
            }
        }

        public override void CreateEmptyXMLElement()
        {
            Element = new XElement(MStructure.Measurement.StringValue);
            Element.SetElementValue(Util.MStructure.Parameters.StringValue, "");
        }

        public override void CreateXMLElement()
        {
        }

        public void CreateXMLElement(XElement parentXML)
        {
        }

        public override string GetDetailsForHoveredNode()
        {
            try
            {
                if (this.Instruments != null)
                {
                    StringBuilder sb = new StringBuilder();
                    // DistinctBy keeps the first instrument for each serial, so an instrument
                    // listed twice shows once. With an empty instrument list, the text holds only
                    // the user line.
                    foreach (var instrument in this.Instruments.DistinctBy(x => x.Serial))
                    {
                        sb.AppendLine(Resources.InstrumentInfo + ": " + instrument.MIName);
                        sb.AppendLine(Resources.Serial + ": " + instrument.Serial);
                        sb.AppendLine();
                    }
                    if (User != null)
                    {
                        sb.AppendLine(Resources.User + ": " + User.Name);

                    }
                    return sb.ToString();
                }

            }
            catch (Exception ex)
            {
                MLogger.WriteError("error on writeing hovered node info", ex, true);

            }
            // Reached when Instruments is null or building the text throws; the user line is then
            // left out too.
            return "";
        }

        public override Instruments GetInstrumentInfo()
        {
            if (this.Instruments != null)
                return this.Instruments;
            // The empty fallback is not stored on the node, so changes made to it are lost.
            return new Instruments();
        }

        public override UserData GetUserData()
        {
            if (this.User != null)
                return this.User;
            return new UserData();
        }

        public override bool CheckIsVirtualInstument()
        {
            // Only the first instrument decides: [real, virtual] gives false, while no instruments
            // at all gives true.
            return this.Instruments == null || this.Instruments.Count <= 0 || this.Instruments[0].IsVirtual;
        }

        public override void Update(ITreeViewData data)
        {
            if (!(data is TVDAutotest))
                throw new ArgumentException("Not supported datatype");
            this.IsLoading = true;
            this.Element = new XElement(data.Element);
            this.Name = data.Name;
            this.Id = data.Id;
            this.OriginalId = data.OriginalId;
            this.ObjectID = data.ObjectID;
            this.ParentID = data.ParentID;
            this.BaseId = (data as TVDAutotest).BaseId;
            this.Comment = data.Comment;
            // Unlike the copy constructor, Update assigns the source's Status object directly.
            this.Status = data.Status;
            this.IsLoading = false;
        }
    }
}
