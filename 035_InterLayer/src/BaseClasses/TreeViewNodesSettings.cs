/*
 * Carries settings for attaching tree nodes under a parent node: the nodes to attach, a region
 * set, coloring and color override, text prefixes, a base font, and flags for removing nodes by
 * region.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using InterLayer.BaseClasses.Regions;

namespace InterLayer.BaseClasses
{
    public class TreeViewNodesSettings
    {
        public CTreeNode ParrentNode { get; set; }
        public List<CTreeNode> NodesToAttach { get; set; }

        public SimpleRegions Regions { get; set; }
        public bool Coloring { get; set; }
        public Color? OverridedColor { get; set; }
        public string NodePrependix { get; set; }
        public string TextPrependix { get; set; }
        public Font BaseFont { get; set; }

        public bool RemoveNonMatchedInRegion { get; set; }
        public bool RemoveInDevelopmentRegion { get; set; }

        /// <summary>
        /// Leaves every property at its default, null or false, for callers to fill through the
        /// setters.
        /// </summary>
        public TreeViewNodesSettings()
        {

        }

        [Obsolete("Constructor is deprecated, please use alternative instead.")]
        public TreeViewNodesSettings(CTreeNode parrentNode, List<CTreeNode> NodesToAttach,
            SimpleRegions regions = null, bool coloring = false, Color? overridedColor = null, string nodePrependix = null,
            Font baseFont = null, bool removeNonMatchedInRegion = false, bool removeInDevelopmentRegion = false)
        {
            // TextPrependix has no parameter here and stays null.
            ParrentNode = parrentNode;

            // The given list is copied into a new list, so later changes to the caller's list
            // don't reach NodesToAttach; a null list leaves NodesToAttach null.
            if (NodesToAttach != null)
            {
                this.NodesToAttach = new List<CTreeNode>();
                this.NodesToAttach.AddRange(NodesToAttach);
            }

            Regions = regions;
            Coloring = coloring;
            OverridedColor = overridedColor;
            NodePrependix = nodePrependix;
            BaseFont = baseFont;

            RemoveNonMatchedInRegion = removeNonMatchedInRegion;
            RemoveInDevelopmentRegion = removeInDevelopmentRegion;
        }

    }
}
