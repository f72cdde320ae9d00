/*
 * Splits text into words and marks those that sit inside bold tags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Reports.Helper
{
    public class Words : List<Word>
    {
        internal static Words Parse(string tekst)
        {
            var werte = new Words();


            // The capturing group keeps bold segments in the result. For example, "a <b>big
            // dog</b> ran" gives "a ", "<b>big dog</b>" and " ran", which yields the words "a",
            // "", "big", "dog" (both bold), "" and "ran".
            string[] regexString = Regex.Split(  tekst, @"(<b>[\s\S]+?<\/b>)").Where(l=>  l != string.Empty ).ToArray();
            
            bool isBold = false;
            foreach (var item in regexString)
            {
                isBold = item.StartsWith("<b>");
                foreach (var innerItem in item.Split(' '))
                {
                    werte.Add(new Word(innerItem.Replace("<b>","").Replace("</b>", ""), isBold));
                }
            }

            return werte;
        }
    }
}
