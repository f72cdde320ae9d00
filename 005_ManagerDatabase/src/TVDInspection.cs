/*
 * Tree node for an inspection test that mirrors its property changes into its XML Element. Outside
 * loading, Status, Comment and Id are written to the element, and a new DataOwner makes the
 * element a child of the owner's Measurements element. The copy constructor and Update replace
 * this node's data from another node while IsLoading suppresses that syncing and the base
 * notification. Its label combines "I" with ObjectID, and instrument and user data supply the
 * hover text and the virtual-instrument check.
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
    public class TVDInspection : TVDMeasurementWithUserData
    {
        public override int ObjectOrder => 2;

        public override bool HavingInstrumentData => true;
        /// <summary>
        /// Counts as a measurement type, unlike autotests.
        /// </summary>
        public override bool IsMeasurementType => true;

        /// <summary>
        /// ObjectID 7 gives "I7".
        /// </summary>
        public override string ObjectPresenter => "I" + ObjectID;

        public TVDInspection(string id, string parentId) : base(id, parentId)
        {
        }
        public TVDInspection() : base()
        { }

        public TVDInspection(TVDInspection data)
        {
            IsLoading = true;
            // Deep copy of the source XML, so the copy can be edited on its own.
            this.Element = new XElement(data.Element);
            this.Name = data.Name;
            this.Id = data.Id;
            this.OriginalId = data.OriginalId;
            this.BaseId = data.BaseId;
            this.ObjectID = data.ObjectID;
            this.ParentID = data.ParentID;
            this.Comment = data.Comment;
            // Status is assigned as the source's object, not rebuilt from its value.
            this.Status = data.Status;
            IsLoading = false;
        }
        protected override void OnPropertyChanged(string propertyName)
        {
            // While loading, both the base notification and the XML write are skipped.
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
                                // Written as the status's integer value, replacing any earlier
                                // Status element content.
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
                            // A null comment removes the Comment element.
                            Element.SetElementValue(Util.MStructure.Comment.StringValue, this.Comment);
                        }
                        break;
                    case "Id":
                        if (this.Element != null)
                        {
                            // Id lives in an attribute, not a child element.
                            Element.SetAttributeValue(Util.MStructure.Id.StringValue, Id);
                        }
                        break;
                    case "DataOwner":
                        if (this.Element != null)
                        {
                            // Removing first makes Add move this element; adding an element that
                            // still has a parent would insert a copy instead.
                            if (this.Element.Parent != null)
                            {
                                this.Element.Remove();
                            }
                            try
                            {
                                // An owner without a Measurements child gets an empty one before
                                // the element is added.
                                if (DataOwner.Element.Element(MStructure.Measurements.StringValue) == null)
                                {
                                    DataOwner.Element.SetElementValue(MStructure.Measurements.StringValue, "");

                                }

                                DataOwner.Element.Element(MStructure.Measurements.StringValue).Add(this.Element);


                            }
                            catch (Exception ex)
                            {
                                // Errors are logged rather than thrown.
                                Util.MLogger.WriteError("UpdateFunction: ", ex, true);
                            }
                        }
                        break;
                    case "Name":
                        break;
                }
            }
        }

        public override void CreateEmptyXMLElement()
        {
            // A fresh element named InspectionTest with an empty IT_BaseTests child, replacing any
            // existing Element.
            Element = new XElement(MStructure.InspectionTest.StringValue);
            Element.SetElementValue(Util.MStructure.IT_BaseTests.StringValue, "");
        }

        public override void CreateXMLElement()
        {
            // Replaces Element with the one TreeViewDataMask.CreateXMLInspection builds for this
            // node.
            Element = TreeViewDataMask.CreateXMLInspection(this);
        }

        public override string GetDetailsForHoveredNode()
        {
            try
            {
                if (this.Instruments != null)
                {
                    StringBuilder sb = new StringBuilder();
                    // Each instrument is listed, duplicates included, as a name line, a serial
                    // line and a blank line. The user line follows when a user is set.
                    foreach (var instrument in this.Instruments)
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
            // Null Instruments or an error gives an empty string, with no user line.
            return "";
        }

        public override Instruments GetInstrumentInfo()
        {
            if (this.Instruments != null)
                return this.Instruments;
            // The fallback is a fresh empty object that is not kept on the node.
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
            // Only the first instrument is checked; an empty or null list counts as virtual.
            return this.Instruments == null || this.Instruments.Count <= 0 || this.Instruments[0].IsVirtual;
        }

        public override void Update(ITreeViewData data)
        {
            // TVDCustomInspection derives from this class, so it passes this check too.
            if (!(data is TVDInspection))
                throw new ArgumentException("Not supported datatype");
            this.IsLoading = true;
            this.Element = new XElement(data.Element);
            this.Name = data.Name;
            this.Id = data.Id;
            this.OriginalId = data.OriginalId;
            this.ObjectID = data.ObjectID;
            this.ParentID = data.ParentID;
            // BaseId is read through the cast, since the check above guarantees the type.
            this.BaseId = (data as TVDInspection).BaseId;
            this.Comment = data.Comment;
            this.Status = data.Status;
            this.IsLoading = false;
        }
    }
}
