/*
 * Names a group of page types under a caption, with an optional list of pages that precede the
 * group.
 */
using InterLayer.Wizard.WizardParameters;
using System;
using System.Collections.Generic;

namespace Reports.Helper
{
    public class IndependentCertPages
    {
        public string Caption { get; set; }
        public List<Type> Pages { get; set; } = new List<Type>();
        public List<Type> PreviousPageList { get; set; }

        public IndependentCertPages(string _caption, List<Type> list)
        {
            Caption = _caption;
            // The constructor replaces the default empty list with the list passed in.
            Pages = list;
        }
    }
}
