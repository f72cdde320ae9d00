/*
 * Holds one shared instance, created on first access, that exposes fixed id sets and a map from a
 * key id to its correlated ids. Each getter builds a new list or array on every call, so a caller
 * may change the result without affecting anyone else. The Correlation dictionary, in contrast, is
 * one mutable instance field that all users of the shared instance see.
 */
using System.Collections.Generic;
namespace Manager.Database.Reports
{
    public class SOReportsCorrelation
    {
        private static SOReportsCorrelation _ReportCorrelations;

        /// <summary>
        /// Returns a fresh four-element list on every read.
        /// </summary>
        public List<int> OnlySOReports {
            get
            {
                return new List<int>() { 52, 53, 54, 55 };
            }
        }

        public int[] PATObjectIds
        {
            get
            {
                return new int[] { 35, 42, 54, 76, 78, 80, 82, 118 };
            }
        }
        /// <summary>
        /// Contains every id in PATObjectIds plus 109 and 111.
        /// </summary>
        public int[] EquipmentObjectIds
        {
            get
            {
                return new int[] { 35, 42, 54, 76, 78, 80, 82, 118, 109, 111 };
            }
        }
        /// <summary>
        /// Created on first read and then reused; it is never replaced or reset.
        /// </summary>
        public static SOReportsCorrelation ReportCorrelations
        { 
            get
            {
                if (_ReportCorrelations == null)
                {
                    _ReportCorrelations = new SOReportsCorrelation();
                }
                return _ReportCorrelations;
            }
        }

        /// <summary>
        /// Many keys map to an empty list, so a key that is present with no correlations is
        /// different from a key that is absent; indexing with an absent key throws
        /// KeyNotFoundException.
        /// </summary>
        public Dictionary<int, List<int>> Correlation = new Dictionary<int, List<int>>()
{
        {0,  new List<int>{48, 61}},
        {1,  new List<int>{ 25, 27, 28, 29, 32, 41, 42, 48, 51, 56, 57, 58, 59, 61, 62, 63 }},
        {2,  new List<int>{26}},
        {9,  new List<int>{60}},
        { 10, new List<int>()},
        { 11, new List<int>()},
        { 12, new List<int>()},
        { 13, new List<int>()},
        { 14, new List<int>()},
        { 15, new List<int>()},
        { 16, new List<int>()},
        { 17, new List<int>()},
        { 18, new List<int>()},
        { 19, new List<int>()},
        { 20, new List<int>()},
        { 21, new List<int>()},
        { 22, new List<int>()},
        { 23, new List<int>()},
        { 24, new List<int>()},
        { 25, new List<int>()},
        { 26, new List<int>()},
        { 27, new List<int>()},
        { 28, new List<int>()},
        { 29, new List<int>()},
        { 30, new List<int>()},
        { 31, new List<int>()},
        { 32, new List<int>()},
        { 33, new List<int>()},

        {35,  new List<int>{54, 48, 61}},
        {36,  new List<int>{48, 61}},
        {37,  new List<int>{48, 61}},
        { 40, new List<int>()},

        {42,  new List<int>{48,55, 61,64}},
        { 44, new List<int>()},
        { 46, new List<int>()},
        { 48, new List<int>()},
        { 50, new List<int>()},

        { 52, new List<int>()},

        { 58, new List<int>()},
        { 59, new List<int>()},

        {72,  new List<int>{48, 61}},
        {74,  new List<int>{48, 53, 61}},
        {76,  new List<int>{48, 55, 61}},
        {78,  new List<int>{54, 48, 61}},

        {80,  new List<int>{48, 55, 61}},
        {82,  new List<int>{54, 48, 61}},

        {104,  new List<int>{65}},

        {109, new List<int>{48, 53, 61}},
        {111, new List<int>{48, 53, 61}},

        {113, new List<int>{48, 61}},
        {115, new List<int>{48, 61}},
        {117,new List<int>{48, 61}},
        {118, new List<int>{52, 48, 55, 61}},
        {120, new List<int>()},
        {125, new List<int>{61}},
        { 147, new List<int>{67} }
};
    }
}
