/*
 * Defines a lookup list of markup tag templates and renders text wrapped in them. Each DevHtmlTag
 * holds a start tag and an end tag; tags that take an attribute carry a {0} placeholder that
 * string.Format fills in. The collection constructor registers one template per HtmlTagNames value
 * it supports, and the indexer finds a template by name. Callers then call one of the ToHtml
 * overloads, either on stored Value and AttributeValue or on passed-in strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Manager.Main.Rss
{
    public class DevHtmlTags : List<DevHtmlTag>, IDisposable
    {
        /// <summary>
        /// Tags with an empty EndTag render as the start tag followed directly by the value.
        /// </summary>
        public DevHtmlTags()
        {
            //LineBreak => <br> does not have EndTag
            this.Add(new DevHtmlTag(HtmlTagNames.LineBreak, "<br>", "", false));
            //Color => <color="red"> ... </color>
            this.Add(new DevHtmlTag(HtmlTagNames.Color, "<color={0}>", "</color>", true));
            //BackColor => <backcolor="#0000FF"> ... </backcolor="#0000FF">
            this.Add(new DevHtmlTag(HtmlTagNames.BackColor, "<backcolor={0}>", "</backcolor={0}>", true));
            //Size => <size="12"> ... </size>
            this.Add(new DevHtmlTag(HtmlTagNames.Size, "<size={0}>", "</size>", true));
            //Bold => <b> ... </b>
            this.Add(new DevHtmlTag(HtmlTagNames.Bold, "<b>", "</b>", false));
            //Italic => <i> ... </i>
            this.Add(new DevHtmlTag(HtmlTagNames.Italic, "<i>", "</i>", false));
            //Strikethrought => <s> ... </s>
            this.Add(new DevHtmlTag(HtmlTagNames.Strikethrought, "<s>", "</s>", false));
            //Underline => <u> ... </u>
            this.Add(new DevHtmlTag(HtmlTagNames.Underline, "<u>", "</u>", false));
            //Image => <image="1"> does not have EndTag
            this.Add(new DevHtmlTag(HtmlTagNames.Image, "<image={0}>", "", true));
            //Link => <link="http://www.devexpress.com/company/about.xml"> ... </link>
            this.Add(new DevHtmlTag(HtmlTagNames.Link, "<a href={0}>", "</a>", true));
            //NonBreakingSpaceCharacter => <nbsp> does not have EndTag
            this.Add(new DevHtmlTag(HtmlTagNames.NonBreakingSpaceCharacter, "<nbsp>", "", false));
        }

        /// <summary>
        /// Returns the first template whose Name matches, or null when no template was added for
        /// that name.
        /// </summary>
        public DevHtmlTag this[HtmlTagNames name]
        {
            get
            {
                return this.FirstOrDefault(x => x.Name == name);
            }
        }

        /// <summary>
        /// Dispose only empties the list and holds no other resources.
        /// </summary>
        public void Dispose()
        {
            this.Clear();
        }
    }

    public class DevHtmlTag
    {
        public HtmlTagNames Name { get; set; }

        public string StartTag { get; set; }

        public string EndTag { get; set; }

        public bool HasAttribute { get; set; }

        public string AttributeValue { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// Value and AttributeValue start out null and are filled in separately before ToHtml() is
        /// called.
        /// </summary>
        public DevHtmlTag(HtmlTagNames name, string _startTag, string _EndTag, bool _hasAttribute)
        {
            this.Name = name;
            this.StartTag = _startTag;
            this.EndTag = _EndTag;
            this.HasAttribute = _hasAttribute;
        }

        public string ToHtml()
        {
            if (this.HasAttribute)
            {
                // Value is formatted together with the tags, so braces in Value count as format
                // items and unbalanced ones make string.Format throw FormatException. Example:
                // Color with Value "hi" and AttributeValue "red" gives <color=red>hi</color>; for
                // BackColor the attribute appears in both tags.
                return string.Format(this.StartTag + this.Value + this.EndTag, this.AttributeValue);
            }

            return this.StartTag + this.Value + this.EndTag;
        }

        /// <summary>
        /// Same rendering as ToHtml(), but it takes the text and attribute as arguments and leaves
        /// the stored Value and AttributeValue untouched.
        /// </summary>
        public string ToHtml(string value, string attributeValue)
        {
            if (this.HasAttribute)
            {
                return string.Format(this.StartTag + value + this.EndTag, attributeValue);
            }

            return this.StartTag + value + this.EndTag;
        }

        /// <summary>
        /// Concatenates without formatting, so for templates whose HasAttribute is true the literal
        /// {0} stays in the output.
        /// </summary>
        public string ToHtml(string value)
        {
            return this.StartTag + value + this.EndTag;
        }
    }
}
