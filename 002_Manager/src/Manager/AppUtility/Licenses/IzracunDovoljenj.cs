/*
 * Derives license keys from instrument serial numbers and checks stored or entered keys against
 * them. IzracunDovoljenjaPrekoSerijske is the single key function: IzracunDovoljenja wraps it, and
 * izracunStaregaDovoljenja prefixes its undashed result with a set flag and two profile codes.
 * ObstajaStaroProDovoljenje and IsValidOldKey recompute it to compare. The class holds no state,
 * and Dispose does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InterLayer;
using InterLayer.Instruments;
using AppUtility.Licenses;

namespace Manager.AppUtility.Licenses
{
    public class IzracunDovoljenj:IDisposable
    {
        public void Dispose()
        {

        }

        public string IzracunDovoljenja(string serial)
        {
            return IzracunDovoljenjaPrekoSerijske(serial);
        }

        /// <summary>
        /// Pads the serial with leading '0' characters to at least eight, then mixes only its last
        /// eight character codes into two integer accumulators, so a longer serial gives the same
        /// key as its last eight characters; a null serial throws at the length check.
        /// </summary>
        private string IzracunDovoljenjaPrekoSerijske(string serial)
        {
            int tmp;
            string output;

            int k1 = 0, k2 = 0;
            int i = 0;
            for (; serial.Length < 8; )
                serial = "0" + serial;

            int sl = serial.Length;
            tmp = System.Convert.ToInt16(serial[sl - 1]) - System.Convert.ToInt16('0');
            i = tmp * 412 + (tmp * tmp * tmp * tmp * tmp);
            k1 = k1 + i + (i * 10);
            k2 = k2 + (i / 4);
            tmp = System.Convert.ToInt16(serial[sl - 2]);
            i = (tmp ^ (System.Convert.ToInt32("A5", 16))) * 712678;
            k1 = k1 + i;
            k2 = k2 + ((i % 7) * 431);
            tmp = System.Convert.ToInt16(serial[sl - 3]);
            i = (tmp ^ System.Convert.ToInt32("55", 16)) * 112233;
            k1 = k1 + i;
            k2 = k2 + (i ^ System.Convert.ToInt32("673865", 16));
            tmp = System.Convert.ToInt32(serial[sl - 4]);
            i = tmp;
            tmp = System.Convert.ToInt32(serial[sl - 5]);
            i = i * 250 + (tmp);
            tmp = System.Convert.ToInt32(serial[sl - 6]);
            i = i * 260 + (tmp);
            k1 = k1 ^ i;
            k2 = k2 ^ (i / 13);
            tmp = System.Convert.ToInt32(serial[sl - 7]);
            i = tmp;
            tmp = System.Convert.ToInt32(serial[sl - 8]);
            i = tmp * 300 + i;
            k1 = k1 + i;
            k2 = k2 + (i / 13);
            i = (System.Convert.ToInt32(serial[sl - 1]) + 5) * 7778;
            k2 = k2 + i;
            i = k1 % 1235567;
            i = 9999999 - i;
            k2 = k2 + i;
            i = k2 % 34567764;
            i = 8727681 - i;
            k1 = k1 + i;
            // The digit loops below use k % 10 as an offset from '0', which needs non-negative
            // accumulators.
            if (k1 < 0)
                k1 = k1 * (-1);
            if (k2 < 0)
                k2 = k2 * (-1);

            // Writes the eight lowest decimal digits of k1, least significant first, with a dash
            // after the fourth, then a dash, then eight digits of k2 the same way except that the
            // seventh is the literal '6', giving the form dddd-dddd-dddd-dddd.
            output = string.Empty;
            for (int x = 1; x < 9; x++)
            {
                output = output + ((char)((k1 % 10) + 48)).ToString();
                if (x == 4)
                    output += "-";
                k1 = k1 / 10;
            }
            output += "-";
            for (int x = 1; x < 9; x++)
            {
                if (x != 7)
                    output = output + ((char)((k2 % 10) + 48)).ToString();
                else
                    output += "6";
                if (x == 4)
                    output += "-";
                k2 = k2 / 10;
            }
            return output;
        }


        /// <summary>
        /// Builds a key in the layout License parses: "0" for a Pro set or "1" otherwise, then
        /// profilCode, then the set's ProfilCode, then the undashed key; for non-Pro sets the key
        /// comes from the serial with "1" appended.
        /// </summary>
        internal string izracunStaregaDovoljenja(string serialNumber, FeatureSet swSet, string profilCode)
        {
            string dodatek = "";

            if (swSet.SetType == FeatureSetEnums.FeatureSetType.Pro)
                dodatek = "";
            else dodatek = "1";

            string key = IzracunDovoljenjaPrekoSerijske(serialNumber + dodatek);

            return (dodatek == "" ? "0" : "1") + profilCode + swSet.ProfilCode + key.Replace("-", "");
        }


        /// <summary>
        /// Each tuple is read as serial then key; the first key equal to the dashed key computed
        /// from its serial as given, with no "1" suffix, is returned through oldKey; an empty
        /// sequence yields false and an empty oldKey.
        /// </summary>
        public bool ObstajaStaroProDovoljenje(IEnumerable<Tuple<string, string>> keys, out string oldKey)
        {
            oldKey = "";
            foreach (var key in keys)
            {
                if (key.Item2.Equals(this.IzracunDovoljenjaPrekoSerijske(key.Item1)))
                {
                    oldKey = key.Item2;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns 1 or 0 rather than bool. After removing dashes, characters 1 to 4 must match a
        /// profile code of some instrument whose isNew is false; then everything from index 9 is
        /// compared with the key recomputed from the serial plus the suffix chosen by the first
        /// character.
        /// </summary>
        public int IsValidOldKey(string serial, string key)
        {
            string eliminatedKey = key.Replace("-", "");
            if (InterLayer.InterLayer.IntLayer.Instruments.Where(x => !x.isNew).SelectMany(x => x.Profiles).Any(x => x.ProfileCode == eliminatedKey.Substring(1, 4)))
            {
                return Convert.ToInt32(eliminatedKey.Substring(9).Equals(this.IzracunDovoljenja(serial + getAddedString(eliminatedKey[0])).Replace("-", "")));
            }
            return 0;
        }

        /// <summary>
        /// Mirrors izracunStaregaDovoljenja: '0' means no suffix, and any other character means
        /// "1".
        /// </summary>
        private string getAddedString(char firstChar)
        {
            if (firstChar == '0')
                return string.Empty;

            return "1";
        }
    }
}
