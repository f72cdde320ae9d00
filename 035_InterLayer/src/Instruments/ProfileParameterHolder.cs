/*
 * Stores how a profile parameter used by an instrument differs from the shared base parameter.
 * BaseHolderObject is the base and ModifiedHolderObject is the version being edited. XML has two
 * forms. Unlocked, it records only the differences: attributes that were removed, and default
 * flags that were switched on or off. Locked, it records the full list of kept values by key name,
 * with a default flag on each. FromXml chooses the form from the IsLockedForUpdate element and
 * applies it to the modified object of a holder built from the base parameter.
 */
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Core;
using InterLayer.DBParameters.DataSets.ProfileParameters;
using SmartHelpers;
using System;
using System.Linq;
using System.Xml.Linq;

namespace InterLayer.Instruments
{
	[Serializable()]
	public class ProfileParameterHolder : BaseHolderBlock<ProfileParameter>
	{
		#region Properties
		public const string TAG = "ProfileParameterHolder : CoreEntity<Dealer>";

		public const string XmlBaseString = "ActiveProfileParameter";
		#endregion

		#region Constructors
		public ProfileParameterHolder(ProfileParameter parameter)
			: base(parameter)
		{
		}
		#endregion

		#region To Xml
		public override XElement ToXml(int pIndex, SimpleRegions inRegions)
		{
			return ToXmlInternal(XmlBaseString, pIndex, inRegions);
		}

		/// <summary>
		/// Only attributes of the base are visited, so values present only in the modified object
		/// are not recorded. A removed attribute is recorded only as removed, never as a default
		/// change. Example: base values {1,2,3} with default {1}, and modified values {1,3} with
		/// default {3}. This writes RemovedAttribute 2, DefaultAttribute 1 with Operation -1, and
		/// DefaultAttribute 3 with Operation 1.
		/// </summary>
		protected override void ToXmlNotLocked(XElement xElBase, SimpleRegions inRegions)
		{
			XElement removedProfileParameterAttributes = new XElement("RemovedProfileParameterAttributes");
			XElement defaultAttributes = new XElement("DefaultAttributes");

			foreach (SimpleNode simpleNode in BaseHolderObject.Values)
			{
				if (ModifiedHolderObject.Values.All(x => x.Id != simpleNode.Id))
				{
					removedProfileParameterAttributes.Add(new XElement("RemovedAttribute", simpleNode.Id));
				}
				else if (BaseHolderObject.DefaultValues.Any(x => x.Id == simpleNode.Id) &&
						 ModifiedHolderObject.DefaultValues.All(x => x.Id != simpleNode.Id))
				{
					XElement defaultAttribute = new XElement("DefaultAttribute", simpleNode.Id);
					defaultAttribute.Add(new XAttribute("Operation", -1));
					defaultAttributes.Add(defaultAttribute);
				}
				else if (BaseHolderObject.DefaultValues.All(x => x.Id != simpleNode.Id) &&
						  ModifiedHolderObject.DefaultValues.Any(x => x.Id == simpleNode.Id))
				{
					XElement defaultAttribute = new XElement("DefaultAttribute", simpleNode.Id);
					defaultAttribute.Add(new XAttribute("Operation", 1));
					defaultAttributes.Add(defaultAttribute);
				}
			}

			// The two container elements are written only when they are non-empty, and the reader
			// treats a missing container as having no changes.
			if (removedProfileParameterAttributes.Elements().Any())
			{
				xElBase.Add(removedProfileParameterAttributes);
			}

			if (defaultAttributes.Elements().Any())
			{
				xElBase.Add(defaultAttributes);
			}
		}

		protected override void ToXmlLocked(XElement xElBase, SimpleRegions inRegions)
		{
			xElBase.Add(new XElement("IsLockedForUpdate", IsLockedForUpdate.ToString()));
			XElement modifiedHolderObjectValues = new XElement("ModifiedHolderObjectValues");
			xElBase.Add(modifiedHolderObjectValues);

			// Values are keyed by KeyStringName instead of Id. The "def" attribute with value 1
			// marks a value that is also a default.
			foreach (var modifiedHolderValue in ModifiedHolderObject.Values)
			{
				var modifiedValue = new XElement("keyN", modifiedHolderValue.KeyStringName);
				if (ModifiedHolderObject.DefaultValues.Contains(modifiedHolderValue))
				{
					modifiedValue.Add(new XAttribute("def", 1));
				}

				modifiedHolderObjectValues.Add(modifiedValue);
			}
		}
		#endregion

		#region FromXml
		public static ProfileParameterHolder FromXml(XElement xElement, out int indexOf, string codeForTreeView = null)
		{
			// Stays -1 when the element has no pIndex attribute.
			indexOf = -1;

			// The Id attribute is required. It is used to look up the base parameter in
			// IntLayer.ProfileParameters.
			int id = Convert.ToInt32(xElement.Attribute("Id").Value);
			var profileParam = IntLayer.ProfileParameters.GetById(id);

			if (!xElement.Attribute("pIndex").IsObjNullOrEmpty())
			{
				indexOf = Convert.ToInt32(xElement.Attribute("pIndex").Value);
			}

			var measHolder = new ProfileParameterHolder(profileParam);
			if (profileParam == null)
			{
				throw new Exception($"Exception => HookedOn :: profileParam == null (from Id: {id})");
			}
			if (measHolder.ModifiedHolderObject == null)
			{
				throw new Exception($"Exception => HookedOn :: measHolder.ModifiedHolderObject == null (from Id: {id})");
			}
			// The locked form is used only when the element is present and parses as true.
			// Otherwise the differences form is applied.
			if (!xElement.Element("IsLockedForUpdate").IsObjNullOrEmpty() && Convert.ToBoolean(xElement.Element("IsLockedForUpdate").Value))
			{
				measHolder.FromXmlLocked(xElement);
			}
			else
			{
				measHolder.FromXmlNotLocked(xElement);
			}

			return measHolder;
		}

		protected override void FromXmlNotLocked(XElement xElement)
		{
			if (!xElement.Element("RemovedProfileParameterAttributes").IsObjNullOrEmpty())
			{
				foreach (var removedAttribute in xElement.Element("RemovedProfileParameterAttributes")
					.Elements("RemovedAttribute"))
				{
					var idOfRemovedAttribute = Convert.ToInt32(removedAttribute.Value);
					// A removed Id is taken out of both the values and the defaults.
					ModifiedHolderObject.Values.RemoveAll(x => x.Id == idOfRemovedAttribute);
					if (ModifiedHolderObject.DefaultValues.Any(a => a.Id == idOfRemovedAttribute))
					{
						ModifiedHolderObject.DefaultValues.RemoveAll(x => x.Id == idOfRemovedAttribute);
					}
				}
			}
			if (!xElement.Element("DefaultAttributes").IsObjNullOrEmpty())
			{
				foreach (var defaultAttribute in xElement.Element("DefaultAttributes")
					.Elements("DefaultAttribute"))
				{
					var idOfDefaultAttribute = Convert.ToInt32(defaultAttribute.Value);
					var operation = Convert.ToInt32(defaultAttribute.Attribute("Operation").Value);
					if (operation == 1)
					{
						// Operation 1 adds a default only when the attribute still exists among
						// the values. SingleOrDefault throws if two values share that Id.
						var attributeToAdd = ModifiedHolderObject.Values.SingleOrDefault(x => x.Id == idOfDefaultAttribute);
						if (attributeToAdd != null)
						{
							ModifiedHolderObject?.DefaultValues.Add(attributeToAdd);
						}
					}
					else if (operation == -1)
					{
						ModifiedHolderObject?.DefaultValues.RemoveAll(x => x.Id == idOfDefaultAttribute);
					}
				}
			}
		}

		protected override void FromXmlLocked(XElement xElement)
		{
			// Any element read by this method marks the holder locked, even if the values block is
			// missing.
			IsLockedForUpdate = true;
			if (!xElement.Element("ModifiedHolderObjectValues").IsObjNullOrEmpty())
			{
				// Both lists are cleared and rebuilt only when the values block exists, and then
				// they follow the order of the keys in the XML.
				ModifiedHolderObject?.Values.Clear();
				ModifiedHolderObject?.DefaultValues.Clear();
				foreach (var val in xElement.Element("ModifiedHolderObjectValues").Elements("keyN"))
				{
					// A key that matches no base value is skipped, so entries that are no longer
					// in the base drop out when loaded.
					var sValue = BaseHolderObject.Values.SingleOrDefault(x => x.KeyStringName == val.Value);
					if (sValue == null)
					{
						continue;
					}
					ModifiedHolderObject?.Values.Add(sValue);
					if (val.Attribute("def")?.Value == "1")
					{
						ModifiedHolderObject?.DefaultValues.Add(sValue);
					}
				}
			}
		}
		#endregion
	}
}
