/*
 * Walks the report's tree recursively, keeping only visible nodes, and turns it into wizard
 * structure objects whose tables and stored data feed the print drivers. Prüfobjekt and Prüfling
 * nodes each register a new page object in the wizard's list. The recursion then fills that page,
 * while Prüfpunkt, instrument and other nodes write into whichever page object was passed down.
 * Rows go into each page's table with TableId 1. They are filled by mapping a node's property
 * parameters through the certificate definition's wizard parameter references, and results are
 * added through base class helpers. Durchflussmesser and Manometer nodes sorted before the first
 * Prüfling are inserted at the top of its table, while those reached later are appended under the
 * most recent Prüfling page.
 */
using InterLayer;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Core;
using InterLayer.DBParameters.DataSets.StructureObjects;
using InterLayer.DBParameters.DataSets.StructureParameters;
using InterLayer.Wizard.WizardParameters;
using Manager;
using Manager.Database;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using static Manager.Util.MStructure;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using WData;

namespace Reports.VDE
{
	/// <summary>
	/// beinhaltet eine Datenschicht, welche unabhängig voneinander von den Drucktreibern genutzt werden kann.
	/// </summary>
	public abstract class VDE_ZVEH : VDEClass
	{
		#region data

		#endregion data

		#region members

		#endregion

		#region functions

		#region augmented

		#region fill
		/// <summary>
		/// Recursive step for one node: it first handles the node itself if it is a Prüfobjekt or
		/// Prüfling, then dispatches each report-visible child by its ObjectID. pageObject is the
		/// page that receives rows and stored data. It must be non-null unless the node is a
		/// Prüfobjekt, which replaces it. A Prüfling node also needs a Parent for the sibling scan.
		/// </summary>
		protected override void fillStructureCollection(RecursiveTreeViewData recursiveData, WizardStructureObject pageObject)
		{
			ITreeViewData currentITvd;
			ITreeViewData tempITvd;
			WizardTable currentTable;
			List<ReferenceWizardData> references;
			TreeViewDataMask propMask;
			TreeViewDataMask containerPropMask;
			DataRow currentRow = null;
			ITreeViewData treeViewData_Basic = null;
			try
			{
				currentITvd = recursiveData.iTVD;
				// Only the visible children are attached to the node, so later reads of Children
				// through this node see the filtered subtree rather than the full one.
				currentITvd.Children = recursiveData.TvdVisibleChildren;

				if (currentITvd.ObjectID == (int)eStructureObject.Prüfobjekt)
				{
					// A Prüfobjekt starts a new page: the created object is registered in the
					// wizard and given a back reference to it. The local pageObject is then
					// replaced, so every row and stored value below this node lands on the new
					// page.
					pageObject = createObjektWizardStructureData(recursiveData);
					wizard.WizardStructureObjectList.Add(pageObject);
					pageObject.WizardData = wizard;
				}

				treeViewData_Basic = recursiveData.iTVD;
				treeViewData_Basic.Children = recursiveData.TvdVisibleChildren;

				// Exposes the current node's property parameters; it is only read in the Prüfling
				// branch, since the child loop builds its own mask per child.
				propMask = new TreeViewDataMask(treeViewData_Basic);

				if (treeViewData_Basic != null && treeViewData_Basic.ObjectID == (int)eStructureObject.Prüfling)
				{
					foreach (RecursiveTreeViewData r in recursiveData.Children)
					{
						// Exact type comparison, so only nodes whose runtime type is TVDAutotest
						// itself get their visible children attached.
						if (r.iTVD.GetType() == typeof(TVDAutotest))
						{
							r.iTVD.Children = r.TvdVisibleChildren;
						}
					}
					// Get-or-create for table 1: if the page already has tables, the one with
					// TableId 1 is looked up and a row appended. Otherwise a new table with an
					// auto-increment column is created, tagged 1 and attached. The same pattern
					// repeats for every row added further down.
					if (pageObject.WizardObjectData.WizardTables.Count != 0)
					{
						currentTable = pageObject.WizardObjectData.WizardTables.FirstOrDefault(t => t.TableId == 1);
						currentRow = currentTable.Table.Rows.Add();
					}
					else
					{
						currentTable = new WizardTable();
						WizardTable.addAutoIncrementColumn(currentTable.Table);
						
						currentRow = currentTable.Table.Rows.Add();
                        currentTable.TableId = 1;
						pageObject.WizardObjectData.WizardTables.Add(currentTable);
					}
					
					// Each property with a non-null value is mapped to report columns through the
					// wizard parameter references for its definition id. A reference without
					// DataBaseAttributeId writes the raw value. A reference with one is only used
					// when the value's name resolves, in the definition's value list, to the entry
					// whose Id equals that attribute id. For example, a value whose entry has Id 7
					// writes only references tagged 7, and an unresolved name writes none of the
					// tagged references.
					foreach (PropertyParameter propertyParameter in propMask.GetParameterCollection())
					{
						if (propertyParameter.Value != null)
						{
							references = base.CertificateDefinition.WizardParameters.GetWizardTParameterReferenceById(propertyParameter.ParameterDefinition.Id);
							
							if (references != null && references.Count != 0)
							{
								foreach (ReferenceWizardData reference in references)
								{
									if (reference.DataBaseAttributeId != null)
									{
										SimpleNode simplNode = null;
										simplNode = propertyParameter.ParameterDefinition.Values.GetByName(propertyParameter.Value.ToString());
										foreach (var res in references.Where(f => simplNode != null && f.DataBaseAttributeId == simplNode.Id))
										{
											if (res != null)
											{
												this.fillWizardRowDataWithAddParam(res.WizardParameter, currentRow, propertyParameter.Value, treeViewData_Basic);
											}
										}
									}
									else
									{
										this.fillWizardRowDataWithAddParam(reference.WizardParameter, currentRow, propertyParameter.Value, treeViewData_Basic);
									}
								}
							}
						}
					}

					// This node's results go into the same row, after its properties.
					fillStructureObjectWithResults(currentRow, recursiveData, pageObject.Instruments);

					
                    //look at Flowmeters
					int insertIndex = 0;
					// The sibling scan runs only for the first Prüfling under the parent, meaning
					// no Prüfling sibling has a lower SortIndex, so earlier Durchflussmesser and
					// Manometer rows are inserted once. For siblings Durchflussmesser 1, Manometer
					// 2, Prüfling 3 and Prüfling 4 (by SortIndex), only Prüfling 3 runs it.
					if ( recursiveData.Parent.Children.Where( x => x.iTVD.SortIndex < treeViewData_Basic.SortIndex ).Where( x => x.iTVD.ObjectID == (int)eStructureObject.Prüfling ).Count() == 0 )
					{
						foreach (RecursiveTreeViewData r in recursiveData.Parent.Children)
						{
							tempITvd = r.iTVD;
							containerPropMask = new TreeViewDataMask(tempITvd);
							// Only siblings sorted before this Prüfling qualify; their relative
							// order in the table follows the order of the parent's Children, not
							// SortIndex.
							if (tempITvd != null && tempITvd.SortIndex < treeViewData_Basic.SortIndex )
							{
								if (tempITvd.ObjectID == (int)eStructureObject.Durchflussmesser || tempITvd.ObjectID == (int)eStructureObject.Manometer)
								{
									if (pageObject.WizardObjectData.WizardTables.Count != 0)
									{
										currentTable = pageObject.WizardObjectData.WizardTables.FirstOrDefault(t => t.TableId == 1);
										// NewRow plus InsertAt puts these rows ahead of the
										// Prüfling row already appended. insertIndex starts at 0
										// and grows by one per inserted row, so in the example
										// above Durchflussmesser 1 lands at index 0, Manometer 2
										// at index 1, and the Prüfling row moves to index 2.
										currentRow = currentTable.Table.NewRow();
										currentTable.Table.Rows.InsertAt(currentRow, insertIndex);
									}
									else
									{
										currentTable = new WizardTable();
										WizardTable.addAutoIncrementColumn(currentTable.Table);
										currentRow = currentTable.Table.NewRow();
										currentTable.Table.Rows.InsertAt(currentRow, insertIndex);
										
										currentTable.TableId = 1;
										pageObject.WizardObjectData.WizardTables.Add(currentTable);
									}
									insertIndex++;
									foreach (PropertyParameter propertyParameter in containerPropMask.GetParameterCollection())
									{
										if (propertyParameter.Value != null)
										{
											references = base.CertificateDefinition.WizardParameters.GetWizardTParameterReferenceById(propertyParameter.ParameterDefinition.Id);
											
											if (references != null && references.Count != 0)
											{
												foreach (ReferenceWizardData reference in references)
												{
													if (reference.DataBaseAttributeId != null)
													{
														SimpleNode simplNode = null;
														simplNode = propertyParameter.ParameterDefinition.Values.GetByName(propertyParameter.Value.ToString());
														if (simplNode != null)
														{
															foreach (var res in references.Where(f => f.DataBaseAttributeId == simplNode.Id))
															{
																if (res != null)
																{
																	this.fillWizardRowDataWithAddParam(res.WizardParameter, currentRow, propertyParameter.Value, treeViewData_Basic);
																}
															}
														}
													}
													else
													{
														this.fillWizardRowDataWithAddParam(reference.WizardParameter, currentRow, propertyParameter.Value, treeViewData_Basic);
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}

				// Only children flagged VisibleInReport are processed. Each gets its visible
				// children attached, as do its TVDAutotest grandchildren, before its property mask
				// is built.
				foreach (RecursiveTreeViewData r in (recursiveData.Children.Where(x => x.VisibleInReport)))
				{
					currentITvd = r.iTVD;
					currentITvd.Children = r.TvdVisibleChildren;

					foreach (RecursiveTreeViewData r1 in r.Children.Where(x => x.VisibleInReport))
					{
						if (r1.iTVD.GetType() == typeof(TVDAutotest))
						{
							r1.iTVD.Children = r1.TvdVisibleChildren;
						}
					}

					propMask = new TreeViewDataMask(currentITvd);
					// Only children whose runtime type is exactly TVDStructureObject are handled;
					// any other child is skipped together with its subtree.
					if (currentITvd.GetType() == typeof(TVDStructureObject))
					{
						// Every case ends in continue, so only ObjectIDs that fall to default
						// reach the StringValue block and the results call after the switch.
						switch (currentITvd.ObjectID)
						{
							case ((int)eStructureObject.Prüfling):
								// A nested Prüfling opens its own page object, and the recursive
								// call fills it: the Prüfling branch at the top of that call
								// appends the row for it.
								WizardStructureObject objektWizardStructureObject = createObjektWizardStructureData(r);
								wizard.WizardStructureObjectList.Add(objektWizardStructureObject);
								objektWizardStructureObject.WizardData = wizard;
								this.fillStructureCollection(r, objektWizardStructureObject);
								continue;
							case ((int)eStructureObject.Prüfpunkt):
								// A Prüfpunkt adds no page or row of its own; its children are
								// flattened into the current page.
								this.fillStructureCollection(r, pageObject);
								continue;
							case ((int)eStructureObject.Autotest_Datensatz):
                            case ((int)eStructureObject.Autotest_Datensatz_1bar):
                            case ((int)eStructureObject.Autotest_Datensatz_10bar):
                            case ((int)eStructureObject.Autotest_Datensatz_40bar):
                            case ((int)eStructureObject.Autotest_Datensatz_318bar):
                            case ((int)eStructureObject.Autotest_Datensatz_400bar):
                            case ((int)eStructureObject.Autotest_Datensatz_500mbar):
                            case ((int)eStructureObject.Autotest_Datensatz_res):
                            case ((int)eStructureObject.Autotest_Datensatz_res_1bar):
                            case ((int)eStructureObject.Autotest_Datensatz_res_10bar):
                            case ((int)eStructureObject.Autotest_Datensatz_res_40bar):
                            case ((int)eStructureObject.Autotest_Datensatz_res_318bar):
                            case ((int)eStructureObject.Autotest_Datensatz_res_400bar):
                            case ((int)eStructureObject.Autotest_Datensatz_res_500mbar):
                                // Autotest data sets only contribute results to the page's stored
                                // data; their subtrees are not walked.
                                addResultsToStoredDataCollection(pageObject, r);
								continue;
							case ((int)eStructureObject.Hauptprüfmittel):
							case ((int)eStructureObject.Barometer):
							case ((int)eStructureObject.Hygrometer):
							case ((int)eStructureObject.Thermometer):
							case ((int)eStructureObject.Temp_Messkanal):
							case ((int)eStructureObject.Druck_Messkanal):
							case ((int)eStructureObject.Feuchte_Messkanal):

								// Each node of these kinds appends one row to table 1 of the
								// current page and fills it from its own properties. It then adds
								// its results to the row and to the stored data, and finally
								// recurses with the same page.
								if (pageObject.WizardObjectData.WizardTables.Count != 0)
								{
									currentTable = pageObject.WizardObjectData.WizardTables.FirstOrDefault(t => t.TableId == 1);
									currentRow = currentTable.Table.Rows.Add();
								}
								else
								{
									currentTable = new WizardTable();
									WizardTable.addAutoIncrementColumn(currentTable.Table);

									currentRow = currentTable.Table.Rows.Add();
                                    currentTable.TableId = 1;
									pageObject.WizardObjectData.WizardTables.Add(currentTable);
								}

								foreach (PropertyParameter propertyParameter in propMask.GetParameterCollection())
								{
                                    if (propertyParameter.Value != null)
                                    {
                                        // A property whose value renders as "Custom" takes its
                                        // text from a linked parameter. For each value entry with
                                        // a DataParameterChildsId, the parameter in the same mask
                                        // whose definition Id matches supplies its ValueCaption,
                                        // and if several entries match, the last one wins. The
                                        // assignment changes the parameter itself, so the
                                        // reference lookup and row fill below see the caption
                                        // rather than "Custom".
                                        if (DatasourceHelper.ValueToString(propertyParameter, propertyParameter.ParameterDefinition.ValueDataType) == "Custom")
                                        {
                                            foreach (SimpleNode pv in ((List<SimpleNode>)propertyParameter.Values))
                                            {
                                                if (pv.DataParameterChildsId != null)
                                                {
                                                    if (propMask.GetParameterCollection().FirstOrDefault(x => ((BaseCoreEntity)x.ParameterDefinition).Id == pv.DataParameterChildsId) != null)
                                                    {
                                                        propertyParameter.Value = propMask.GetParameterCollection().FirstOrDefault(x => ((BaseCoreEntity)x.ParameterDefinition).Id == pv.DataParameterChildsId).ValueCaption;
                                                    }
                                                }
                                            }
                                        }

                                        references = base.CertificateDefinition.WizardParameters.GetWizardTParameterReferenceById(propertyParameter.ParameterDefinition.Id);

                                        if (references != null && references.Count != 0)
                                        {
                                            foreach (ReferenceWizardData reference in references)
                                            {
                                                if (reference.DataBaseAttributeId != null)
                                                {
                                                    SimpleNode simplNode = null;
                                                    simplNode = propertyParameter.ParameterDefinition.Values.GetByName(propertyParameter.Value.ToString());
                                                    foreach (var res in references.Where(f => simplNode != null && f.DataBaseAttributeId == simplNode.Id))
                                                    {
                                                        if (res != null)
                                                        {
                                                            this.fillWizardRowDataWithAddParam(res.WizardParameter, currentRow, propertyParameter.Value, currentITvd);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    this.fillWizardRowDataWithAddParam(reference.WizardParameter, currentRow, propertyParameter.Value, currentITvd);
                                                }
                                            }
                                        }
                                    }
								}
								// The node's results are written into its row and into the page's
								// stored data before its children are walked with the same page.
								fillStructureObjectWithResults(currentRow, r, pageObject.Instruments);
                                addResultsToStoredDataCollection(pageObject, r);
								this.fillStructureCollection(r, pageObject);
								continue;
							default:
								break;
						}

						// Reached only by ObjectIDs without a case above. Properties are stored
						// only when the node carries a child element named by
						// Parameters.StringValue; nodes without it add just their results further
						// down.
						if (currentITvd.Element.Element(Parameters.StringValue) != null)
						{
							if (wizard.WizardStructureObjectList.Count > 0 )
							{
								// A Durchflussmesser or Manometer reaching this point is attached
								// to the most recently registered page, and only when that page is
								// a Prüfling, so it is appended under the latest Prüfling row
								// instead of inserted at the top. If the last page is anything
								// else, no row is written, but its properties still go to stored
								// data below.
								if (currentITvd.ObjectID == (int)eStructureObject.Durchflussmesser || currentITvd.ObjectID == (int)eStructureObject.Manometer)
								{
									WizardStructureObject objektWizardStructureObject = wizard.WizardStructureObjectList.Last() as WizardStructureObject;
									if (objektWizardStructureObject.ObjectID == (int)eStructureObject.Prüfling)
									{
										if (objektWizardStructureObject.WizardObjectData.WizardTables.Count != 0)
										{
											currentTable = objektWizardStructureObject.WizardObjectData.WizardTables.FirstOrDefault(t => t.TableId == 1);
											currentRow = currentTable.Table.Rows.Add();
										}
										else
										{
											currentTable = new WizardTable();
											WizardTable.addAutoIncrementColumn(currentTable.Table);

											currentRow = currentTable.Table.Rows.Add();
                                            currentTable.TableId = 1;
											objektWizardStructureObject.WizardObjectData.WizardTables.Add(currentTable);
										}

										foreach (PropertyParameter propertyParameter in propMask.GetParameterCollection())
										{
											if (propertyParameter.Value != null)
											{
												references = base.CertificateDefinition.WizardParameters.GetWizardTParameterReferenceById(propertyParameter.ParameterDefinition.Id);
												
												if (references != null && references.Count != 0)
												{
													foreach (ReferenceWizardData reference in references)
													{
														if (reference.DataBaseAttributeId != null)
														{
															SimpleNode simplNode = null;
															simplNode = propertyParameter.ParameterDefinition.Values.GetByName(propertyParameter.Value.ToString());
															if (simplNode != null)
															{
																foreach (var res in references.Where(f => f.DataBaseAttributeId != null && f.DataBaseAttributeId.Value == simplNode.Id))
																{
																	if (res != null)
																	{
																		this.fillWizardRowDataWithAddParam(res.WizardParameter, currentRow, propertyParameter.Value, currentITvd);
																	}
																}
															}
														}
														else
														{
															this.fillWizardRowDataWithAddParam(reference.WizardParameter, currentRow, propertyParameter.Value, currentITvd);
														}
													}
												}
											}
										}
									}
								}
							}

							// Independently of any row, the node's full parameter collection is
							// resolved through its structure object definition and added to the
							// stored data of the page passed down. That page may differ from the
							// Prüfling page that received the row.
							PropertyParameterCollection parameterCollection = Manager.Database.ParameterHelper.getParameterCollection
							(
								new SelectedObject()
								{
									TvData = currentITvd,
									ShownObjectDefinition = InterLayer.InterLayer.IntLayer.StructureObjects.GetById(currentITvd.ObjectID)
								}
							);
							base.addPropertiesToStoredDataCollection(pageObject.WizardObjectData.WizardStoredData, parameterCollection);
						}

                        // Results are added for every structure node that falls to default, with
                        // or without the StringValue element.
                        addResultsToStoredDataCollection(pageObject, r);
					}
				}
			}
			catch (Exception e)
			{
				throw e;
			}
		}
		#endregion
		#endregion

		#endregion
	}
}
