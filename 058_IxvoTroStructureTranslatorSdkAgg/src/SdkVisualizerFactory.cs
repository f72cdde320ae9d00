/*
 * Reads a .solrerel project file and converts its first workspace into a tree of VisualizatorModel
 * nodes for display. VisualizeProject opens a file channel, lists the workspaces and downloads the
 * first one. It copies each instrument into a VisualizatorInstrument and hands the workspace's
 * structure objects to IterateStructureObjects. That method walks them recursively: each object
 * becomes a node whose children hold its comment, attachments, parameters and tests, followed by
 * the nodes of its nested objects. The events report Running and Succeeded with progress 0 and
 * 100.
 */
#region

using Ion.Sdk.Idi;
using Phy.Interlayer.Model.Projects;
using IxvoTro.StructureTranslator.Models.Connection;
using IxvoTro.StructureTranslator.Models.Enums;
using IxvoTro.StructureTranslator.Models.IciSdk;
using IxvoTro.StructureTranslator.SdkAggregator.AsyncHelpers;
using IxvoTro.StructureTranslator.SdkAggregator.Extensions;
using IxvoTro.StructureTranslator.SdkAggregator.Factory;
using IxvoTro.StructureTranslator.SdkAggregator.PhyCommunications.Base;
using IxvoTro.TmpVisualizator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
using Calibration = IxvoTro.TmpVisualizator.Calibration;
using Ion.Sdk.Ici;
using IxvoTro.Modules.Import.Models.Migrator.Interfaces;
using Ion.Sdk.Ddr;

#endregion

namespace IxvoTro.StructureTranslator.SdkAggregator
{
    class SdkVisualizerFactory : BaseNoChannelAggregator, IActionStateAndProgressEvent
    {
        public event ActionStateHandler? ActionStateEvent;
        public event ProgressChangedHandler? ProgressUpdateEvent;

        public SdkVisualizerFactory() : base(true)
        {
        }

        internal List<VisualizatorProjectModel> VisualizeProject(FileInfo projectFile)
        {
            // A missing file returns null, not an empty list, and raises no events.
            if (!projectFile.Exists) return null;
            try
            {
                ActionStateEvent?.Invoke(FactoryEnumActions.VisualizeProject, ActionStateEnum.Running);
                ProgressUpdateEvent?.Invoke(0, 100);


                var channel = InstrumentCommunicator.CreateSolrerelCommunicationChannel(projectFile.FullName);

                // First throws when the file holds no workspaces; the catch below prints that
                // exception and rethrows it.
                var workspaces = channel.GetWorkspaceList().ExecuteAsync().WaitAndUnwrapException();
                // DownloadWorkspace yields a task of an executable request, so there are two
                // waits: one for the request and one for its execution.
                var workspace = channel.DownloadWorkspace(workspaces.First()).WaitAndUnwrapException().ExecuteAsync().WaitAndUnwrapException();
                var vProject = new VisualizatorProjectModel();

                // The instrument Guid fills both StructureId and GuId.
                foreach (var item in workspace.Instruments)
                    vProject.Instruments.Add(new VisualizatorInstrument
                    {
                        StructureId = item.Guid,
                        Name = item.ElsalixInstrumentName,
                        HwVersion = item.HardwareVersion,
                        SwVersion = item.SoftwareVersion,
                        Serial = item.SerialNumber,
                        ProfileCode = item.ProfileCode,
                        CalibrationDate = item.CalibrationDate,
                        GuId = item.Guid
                    });

                // The top-level structure objects become the project's root models.
                IterateStructureObjects(vProject.Models, workspace.StructureObjects);


                // The list always holds exactly one project, the first workspace's.
                var result = new List<VisualizatorProjectModel> { vProject };


                ActionStateEvent?.Invoke(FactoryEnumActions.VisualizeProject, ActionStateEnum.Succeeded);
                ProgressUpdateEvent?.Invoke(100, 100);
                return result;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                // A bare throw rethrows with the original stack trace after the console write.
                throw;
            }
        }

        /// <summary>
        /// Appends one node per structure object to models, depth first. Nested objects are placed
        /// under their parent's ChildModels, after that parent's comment, attachment, parameter and
        /// test nodes.
        /// </summary>
        private void IterateStructureObjects(List<VisualizatorModel> models,
            IEnumerable<StructureObject> structureObjects)
        {
            foreach (var item in structureObjects)
            {
                // The node Id is the object's BaseId. Its Guid is stored under the key given by
                // the enum name of CommonKeyHolderTypes.GuId.
                var soModel = new VisualizatorModel(VisualizatorModelType.StructureObject)
                {
                    Id = item.BaseId,
                    Name = item.Name,
                    KeyValueHolder = new Dictionary<string, string>()
                    {
                        {CommonKeyHolderTypes.GuId.ToString(), item.Guid }
                    }
                };
                // A comment node exists only for a non-empty comment. Synthetic nodes such as
                // comment and attachment nodes carry Id -1.
                if (!string.IsNullOrEmpty(item.Comment))
                    soModel.ChildModels.Add(new VisualizatorModel(VisualizatorModelType.Comment)
                    {
                        Id = -1,
                        Name = "Comment",
                        Value = item.Comment
                    });

                if (item.AttachedResources.Any())
                {
                    var attachments = new VisualizatorModel(VisualizatorModelType.Attachments)
                    {
                        Id = -1,
                        Name = "Attachments",
                        Value = item.Comment
                    };
                    soModel.ChildModels.Add(attachments);
                    // Each attachment value joins path and name with a slash; RelativePath "docs"
                    // and Name "a.pdf" give "docs/a.pdf".
                    foreach (var attachedResource in item.AttachedResources)
                        attachments.ChildModels.Add(new VisualizatorModel(VisualizatorModelType.Attachment)
                        {
                            Id = -1,
                            Name = "Attachment",
                            Value = attachedResource.RelativePath + "/" + attachedResource.Name,
                        });
                }

                // Parameters whose Value is null get no node at all.
                foreach (var parameter in item.Parameters)
                    if (parameter.Value != null)
                        soModel.ChildModels.Add(new VisualizatorModel(VisualizatorModelType.Parameter)
                        {
                            Id = parameter.BaseId,
                            Name = parameter.Info.Name,
                            Value = parameter.Value?.GetText()
                        });

                // The three type checks are independent ifs; a test matching none of them adds
                // nothing to the tree.
                foreach (var test in item.Tests)
                {
                    if (test is SingleTest singleTest)
                    {
                        // The measurement node takes its Id and Name from the measurement's Info,
                        // and the test's Guid goes into its key holder.
                        var measurementShell = new VisualizatorModel(VisualizatorModelType.Measurement)
                        {
                            KeyValueHolder = new Dictionary<string, string>()
                            {
                                {CommonKeyHolderTypes.GuId.ToString(), singleTest.Guid }
                            },
                            Id = singleTest.Measurement.Info.Id,
                            Name = singleTest.Measurement.Info.Name
                        };

                        soModel.ChildModels.Add(measurementShell);

                        // Every test shell starts with a STATUS child with Id 0, whose value is
                        // the status enum's name.
                        measurementShell.ChildModels.Add(new VisualizatorModel(VisualizatorModelType.Status)
                        {
                            Id = 0,
                            Name = "STATUS",
                            Value = test.Status.ToString()
                        });

                        foreach (var parameter in singleTest.Measurement.Parameters)
                        {
                            var parameterViz = new VisualizatorModel(VisualizatorModelType.MeasurementParameter)
                            {
                                Id = parameter.BaseId,
                                Name = parameter.Info.Name,
                                Value = parameter.Value?.GetText()
                            };

                            // Only one level of contained parameters is added; parameters
                            // contained within those are not read.
                            foreach (var cParamater in parameter.ContainedParameters)
                                parameterViz.ChildModels.Add(
                                    new VisualizatorModel(VisualizatorModelType.MeasurementParameter)
                                    {
                                        Id = cParamater.BaseId,
                                        Name = cParamater.Info.Name,
                                        Value = cParamater.Value?.GetText()
                                    });
                            measurementShell.ChildModels.Add(parameterViz);
                        }

                        // Each result carries the test's status, not a status of its own, as an
                        // integer string under the Enum key; a status whose numeric value is 2
                        // gives "2". The results follow the status and parameter nodes, and limits
                        // come last.
                        foreach (var result in singleTest.Measurement.Results)
                            measurementShell.ChildModels.Add(new VisualizatorModel(VisualizatorModelType.MeasurementResult)
                            {
                                Id = result.BaseId,
                                Name = result.Info.Name,
                                Value = result.Value?.GetText(),
                                KeyValueHolder = new Dictionary<string, string>()
                                {
                                    {CommonKeyHolderTypes.Enum.ToString(), ((int)singleTest.Status).ToString() }
                                }
                            });

                        foreach (var limit in singleTest.Measurement.Limits)
                            measurementShell.ChildModels.Add(new VisualizatorModel(VisualizatorModelType.MeasurementLimit)
                            {
                                Id = limit.BaseId,
                                Name = limit.Info.Name,
                                Value = limit.Value?.GetText()
                            });
                    }

                    // A predefined inspection gives an Inspection node with a STATUS child and one
                    // child Inspection node per direct child.
                    if (test is PredefinedInspection predefinedInspection)
                    {
                        var inspectionShell = new VisualizatorModel(VisualizatorModelType.Inspection)
                        {
                            KeyValueHolder = new Dictionary<string, string>()
                            {
                                {CommonKeyHolderTypes.GuId.ToString(), predefinedInspection.Guid }
                            },
                            Id = predefinedInspection.Info.Id,
                            Name = predefinedInspection.Info.Name
                        };
                        soModel.ChildModels.Add(inspectionShell);
                        inspectionShell.ChildModels.Add(new VisualizatorModel(VisualizatorModelType.Status)
                        {
                            Id = 0,
                            Name = "STATUS",
                            Value = test.Status.ToString()
                        });

                        // Only direct children are added; children of children are not walked.
                        foreach (var child in predefinedInspection.Children)
                        {
                            var childShell = new VisualizatorModel(VisualizatorModelType.Inspection)
                            {
                                KeyValueHolder = new Dictionary<string, string>()
                                {
                                    {CommonKeyHolderTypes.GuId.ToString(), child.Guid }
                                },
                                Id = child.Info.Id,
                                Name = child.Info.Name
                            };
                            var childInspection = childShell;

                            inspectionShell.ChildModels.Add(childShell);

                            // Each child's STATUS shows the outer test's Status, so every child
                            // node repeats the parent inspection's status.
                            childInspection.ChildModels.Add(new VisualizatorModel(VisualizatorModelType.Status)
                            {
                                Id = 0,
                                Name = "STATUS",
                                Value = test.Status.ToString()
                            });
                        }
                    }

                    // Custom inspections are mapped into the same shape as predefined inspections:
                    // a shell, a STATUS node, and one status-carrying node per direct child.
                    if (test is CustomInspection customInspection)
                    {
                        var inspectionShell = new VisualizatorModel(VisualizatorModelType.Inspection)
                        {
                            KeyValueHolder = new Dictionary<string, string>()
                            {
                                {CommonKeyHolderTypes.GuId.ToString(), customInspection.Guid }
                            },
                            Id = customInspection.Info.Id,
                            Name = customInspection.Info.Name
                        };
                        soModel.ChildModels.Add(inspectionShell);
                        
                        inspectionShell.ChildModels.Add(new VisualizatorModel(VisualizatorModelType.Status)
                        {
                            Id = 0,
                            Name = "STATUS",
                            Value = test.Status.ToString()
                        });

                        foreach (var child in customInspection.Children)
                        {
                            var childShell = new VisualizatorModel(VisualizatorModelType.Inspection)
                            {
                                KeyValueHolder = new Dictionary<string, string>()
                                {
                                    {CommonKeyHolderTypes.GuId.ToString(), child.Guid }
                                },
                                Id = child.Info.Id,
                                Name = child.Info.Name
                            };
                            var childInspection = childShell;

                            inspectionShell.ChildModels.Add(childShell);

                            // As in the predefined branch, the child STATUS uses the outer test's
                            // Status.
                            childInspection.ChildModels.Add(new VisualizatorModel(VisualizatorModelType.Status)
                            {
                                Id = 0,
                                Name = "STATUS",
                                Value = test.Status.ToString()
                            });
                        }
                    }
                }

                // The node is appended before its nested objects are walked, so it keeps its place
                // in the list whatever its subtree holds.
                models.Add(soModel);
                // The recursion depth equals the nesting depth of the structure objects.
                if (item.Children.Any())
                    IterateStructureObjects(soModel.ChildModels, item.Children);
            }
        }
    }
}
