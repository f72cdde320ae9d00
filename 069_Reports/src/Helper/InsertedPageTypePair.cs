/*
 * Pairs a page type with the page type that is inserted next to it.
 */
using System;

namespace Reports.Helper
{
    public class InsertedPageTypePair
    {
        public Type CurrentPageType { get; set; }
        public Type InsertedPageType { get; set; }
        public InsertedPageTypePair(Type _CurrentPageType, Type _InsertedPageType)
        {
            this.CurrentPageType = _CurrentPageType;
            this.InsertedPageType = _InsertedPageType;
        }
    }
}
