/*
 * Adds tree view nodes for a SimpleNode by dispatching on the runtime type of its
 * DataParameterChild. Each case casts the child to its type, calls that type's ToTreeViewNodes and
 * adds the result under trnodeCh. Types with no case reach the Default branch, which raises an
 * error through ExceptionHelper naming the type.
 */
using System;
using System.Collections.Generic;
using ExceptionHandler;
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.Regions;
using InterLayer.DBParameters.DataSets.StructureParameters;
using InterLayer.Fuses;
using InterLayer.Measurements.DataSets.Measurement;
using InterLayer.Measurements.DataSets.Parameter;
using InterLayer.Wizard;
using InterLayer.Wizard.WizardParameters;
using SmartHelpers;
using InterLayer.Common.CommonSimpleNodes;

namespace InterLayer.Common
{
    public static class SimpleNodeTypeSwitch
    {
        /// <summary>
        /// regions defaults to null and removeNonMatchedInRegion to false, and both are only
        /// forwarded inside TreeViewNodesSettings.
        /// </summary>
        public static void ToTreeViewNode(this SimpleNode simpleNode, CTreeNode trnodeCh, List<CTreeNode> NodesToAttach, bool coloring, string nodePrependix, SimpleRegions regions = null, bool removeNonMatchedInRegion = false)
        {

            // Structure, wizard and measurement parameters get the full settings, but Measurement
            // gets no NodesToAttach or NodePrependix; FuseType and SimpleWizardAttributeReference
            // receive only null and coloring, so regions, the prefix and removeNonMatchedInRegion
            // have no effect on them.
            TypeSwitch.Do(simpleNode.DataParameterChild,
                TypeSwitch.Case<StructureParameter>(() => trnodeCh.Nodes.Add(((StructureParameter)simpleNode.DataParameterChild).ToTreeViewNodes(new TreeViewNodesSettings() { NodesToAttach = NodesToAttach, Regions = regions, Coloring = coloring, NodePrependix = nodePrependix, RemoveNonMatchedInRegion = removeNonMatchedInRegion }))),
                TypeSwitch.Case<WizardParameter>(() => trnodeCh.Nodes.Add(((WizardParameter)simpleNode.DataParameterChild).ToTreeViewNodes(new TreeViewNodesSettings() { NodesToAttach = NodesToAttach, Regions = regions, Coloring = coloring, NodePrependix = nodePrependix, RemoveNonMatchedInRegion = removeNonMatchedInRegion }))),
                TypeSwitch.Case<MeasurementParameter>(() => trnodeCh.Nodes.Add(((MeasurementParameter)simpleNode.DataParameterChild).ToTreeViewNodes(new TreeViewNodesSettings() { NodesToAttach = NodesToAttach, Regions = regions, Coloring = coloring, NodePrependix = nodePrependix, RemoveNonMatchedInRegion = removeNonMatchedInRegion }))),
                TypeSwitch.Case<Measurement>(() => trnodeCh.Nodes.Add(((Measurement)simpleNode.DataParameterChild).ToTreeViewNodes(new TreeViewNodesSettings() { Regions = regions, Coloring = coloring, RemoveNonMatchedInRegion = removeNonMatchedInRegion}))),
                TypeSwitch.Case<FuseType>(() => trnodeCh.Nodes.Add(((FuseType)simpleNode.DataParameterChild).ToTreeViewNodes(null, coloring))),
                TypeSwitch.Case<SimpleWizardAttributeReference>(() => trnodeCh.Nodes.Add(((SimpleWizardAttributeReference)simpleNode.DataParameterChild).ToTreeViewNodes(null, coloring))),

                TypeSwitch.Default(() => ExceptionHelper.ThrowException("SimpleNodeTypeSwitch", "ToTreeViewNode", $"Type {simpleNode.DataParameterChild.GetType()} not supported!")));


        }
    }
}
