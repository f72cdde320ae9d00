/*
 * Turns the exported structure objects into flat, line-oriented debug text. Every line repeats the
 * full path of ids down to it, for example SO[Id=0007].SP[Id=0012].V=[a|b]. TxtExpBaseObject
 * produces the SO block and hands its own line to the inspection, measurement and result
 * formatters as a prefix. Those nested formatters return multi-line strings that are already
 * newline-terminated. Ids are zero-padded to four digits, and statuses are printed by name through
 * a lookup table built once from the general status infos.
 */
namespace IxvoTro.StructureTranslator.DebugTxtExporter {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

   



    public class TxtExpIdGuId : IToFormattedText {
        /// <summary>
        /// -1 marks an id that was never set. TxtExpBaseObject suppresses its .Parent line for that
        /// value.
        /// </summary>
        public int Id { get; set; } = -1;
        public string GuId { get; set; }

        public TxtExpIdGuId() { }

        public TxtExpIdGuId(int id, string guId) {
            this.Id = id;
            this.GuId = guId;
        }


        public virtual string ToFormattedText(string mType, string prependix = null) {
            // For example, mType SO with Id 7 yields SO[Id=0007]. A prependix is glued on in front
            // with no separator.
            var result = mType + "[Id=" + this.Id.ToIdInt() + "]";
            if (prependix != null) {
                result = prependix + result;
            }
            return result;
        }

        public bool IsGuIdUsed() {
            // True only for a non-empty GuId.
            if (string.IsNullOrEmpty(this.GuId)) {
                return false;
            }

            return true;
        }
    }

    public class TxtExpIdValues : IToFormattedText {
        public int Id { get; set; } = -1;
        public List<string> Values { get; set; } = new List<string>();

        public TxtExpIdValues() {
        }

        public TxtExpIdValues(int id) {
            this.Id = id;
        }


        public string ToFormattedText(string mType, string prependix = null) {
            var values = string.Join("|", this.Values);

            // Values [a, b] with Id 12 and mType .SP give .SP[Id=0012].V=[a|b]. TrimEnd drops
            // trailing pipes, so [a, ""] prints as V=[a].
            var result = mType + "[Id=" + this.Id.ToIdInt() + "].V=[" + values.TrimEnd('|') + "]";
            if (prependix != null) {
                result = prependix + result;
            }
            return result;
        }

        public bool IsGuIdUsed() {
            return false;
        }
    }

    public class TxtExpBaseObject : TxtExpIdGuId, IToFormattedText {
        public TxtExpIdGuId Parent { get; set; }
        public List<TxtExpIdValues> Parameters { get; set; } = new List<TxtExpIdValues>();
        public List<TxtExpMeasurement> Measurements { get; set; } = new List<TxtExpMeasurement>();
        public List<TxtExpInspection> Inspections { get; set; } = new List<TxtExpInspection>();

        public TxtExpBaseObject() {
        }

        public TxtExpBaseObject(int id, string guId) : base(id, guId) {
        }

        public string ToFormattedText() {
            StringBuilder sb = new StringBuilder();
            var mType = "SO";
            var cur = base.ToFormattedText(mType);

            sb.AppendLine(cur);


            // A null Parent makes the lifted comparison false, so root objects get no .Parent
            // line. A parent also needs a non-empty GuId to be printed.
            if (this.Parent?.Id > -1) {
                if (!string.IsNullOrEmpty(this.Parent?.GuId)) {
                    sb.AppendLine(cur + this.Parent?.ToFormattedText(".Parent"));
                }
            }
            foreach (var param in this.Parameters) {
                sb.AppendLine(cur + param.ToFormattedText(".SP"));
            }

            foreach (var insp in this.Inspections) {
                // Append rather than AppendLine, because the inspection and measurement blocks
                // already end each of their lines.
                sb.Append(insp.ToFormattedText(".MI", cur));
            }

            foreach (var meas in this.Measurements) {
                sb.Append(meas.ToFormattedText(".M", cur));
            }

            return sb.ToString();
        }
    }

    public class TxtExpInspection : TxtExpIdGuId, IToFormattedText {
        public List<TxtExpInspection> Children { get; } = new List<TxtExpInspection>();
        public int Status { get; set; }

        public TxtExpInspection(int id, string guId) : base(id, guId) {
        }

        public override string ToFormattedText(string mType, string prependix = null) {
            StringBuilder sb = new StringBuilder();
            var cur = base.ToFormattedText(mType);
            if (prependix != null) {
                cur = prependix + cur;
            }
            // Only a top-level inspection gets a .Id line with its GuId. Child lines written by
            // RecursiveAddChilder carry status only.
            sb.AppendLine(cur + ".Id=[" + this.GuId + "]");
            sb.AppendLine(cur + ".S=[" + this.Status.ToStatusEnumString() + "]");

            foreach (var child in this.Children) {
                sb.Append(this.RecursiveAddChilder(child, mType, cur));
            }

            return sb.ToString();
        }

        private string ToLocalFormattedText(TxtExpInspection inspection, string mType, string prependix = null) {
            var result = mType + "[Id=" + inspection.Id.ToIdInt() + "]";
            if (prependix != null) {
                result = prependix + result;
            }
            return result;
        }

        private string RecursiveAddChilder(TxtExpInspection inspection, string mType, string prependix) {
            StringBuilder sb = new StringBuilder();
            var cur = this.ToLocalFormattedText(inspection, mType);
            if (prependix != null) {
                cur = prependix + cur;
            }
            sb.AppendLine(cur + ".S=[" + inspection.Status.ToStatusEnumString() + "]");

            foreach (var child in inspection.Children) {
                // Descendants receive the top-level inspection's prefix, not their own parent's. A
                // grandchild 3 under child 2 of inspection 1 therefore prints as
                // SO[Id=0007].MI[Id=0001].MI[Id=0003].S=[...], one level below the top.
                sb.Append(this.RecursiveAddChilder(child, mType, prependix));
            }

            return sb.ToString();
        }
    }

    public class TxtExpMeasurement : TxtExpIdGuId, IToFormattedText {
        public int MeasurementStatus { get; set; }
        public List<TxtExpIdValues> MeasurementParameters { get; set; } = new List<TxtExpIdValues>();
        public List<TxtExpResultWithLimits> ResultsWithLimits { get; set; } = new List<TxtExpResultWithLimits>();
        public List<TxtExpResultWithLimits> SubResultsWithLimits { get; set; } = new List<TxtExpResultWithLimits>();

        public TxtExpMeasurement() {
        }

        public TxtExpMeasurement(int id, string guId) : base(id, guId) {
        }

        public override string ToFormattedText(string mType, string prependix = null) {
            StringBuilder sb = new StringBuilder();
            var cur = base.ToFormattedText(mType);
            if (prependix != null) {
                cur = prependix + cur;
            }

            sb.AppendLine(cur + ".Id=[" + this.GuId + "]");
            sb.AppendLine(cur + ".S=[" + this.MeasurementStatus.ToStatusEnumString() + "]");

            foreach (var paramz in this.MeasurementParameters) {
                sb.AppendLine(cur + paramz.ToFormattedText(".MP"));
            }

            // Results and sub-results are sorted by result id here, independently of the order the
            // exporter added them.
            foreach (var resultz in this.ResultsWithLimits.OrderBy(i => i.Result.Id)) {
                var ss = resultz.ToFormattedText(".MR", cur);
                sb.Append(ss);
            }

            foreach (var subresultz in this.SubResultsWithLimits.OrderBy(i => i.Result.Id)) {
                var ss = subresultz.ToFormattedText(".SMR", cur);
                sb.Append(ss);
            }

            return sb.ToString();
        }
    }


    public class TxtExpResultWithLimits : TxtExpIdGuId {
        public TxtExpIdValues Result { get; set; }
        public List<TxtExpIdValues> Limits { get; set; } = new List<TxtExpIdValues>();

        public TxtExpResultWithLimits() {
        }

        public override string ToFormattedText(string mType, string prependix = null) {
            StringBuilder sb = new StringBuilder();
            // Result must be set before formatting, since it supplies both the result line and the
            // RId of every limit line.
            var cur = this.Result.ToFormattedText(mType);
            if (prependix != null) {
                cur = prependix + cur;
            }

            sb.AppendLine(cur);

            foreach (var limit in this.Limits.OrderBy(i => i.Id)) {
                // .MR becomes .ML and .SMR becomes .SML. .SMR holds no .MR substring, so the first
                // Replace leaves it intact.
                var limittype = mType.Replace(".MR", ".ML").Replace(".SMR", ".SML");
                var curl = LimitFormattedText(limittype, limit);
                if (prependix != null) {
                    curl = prependix + curl;
                }

                sb.AppendLine(curl);
            }

            return sb.ToString();
        }

        private string LimitFormattedText(string prep, TxtExpIdValues limit) {
            var values = string.Join("|", limit.Values);
            // Limit 2 of result 5 formats as .ML[Id=0002|RId=0005].V=[...], padded like ToIdInt.
            return $"{prep}[Id={limit.Id:D4}|RId={this.Result.Id:D4}].V=[{values.TrimEnd('|')}]";
        }
    }

    public static class GuIdToStringHelper {
        public static string ToIdInt(this int val) {
            // D4 pads to at least four digits: 7 gives 0007, -1 gives -0001, and 12345 stays
            // 12345.
            return val.ToString("D4");
        }
    }

    public static class StatusToStringHelper {
        /// <summary>
        /// Built once, on first use. Dictionary.Add throws if two general status infos share an id.
        /// </summary>
        private static readonly Lazy<Dictionary<int, string>> lazyLoad = new Lazy<Dictionary<int, string>>(() => {
            var list = Ion.Sdk.Ddr.DataDisplayInfos.GeneralStatusesInfoList.ToList();
            var dict = new Dictionary<int, string>();
            foreach (var info in list) {
                dict.Add(info.Id, info.Name);
            }

            return dict;
        });

        public static string ToStatusEnumString(this int val) {
            // An int with no matching status id throws KeyNotFoundException.
            return lazyLoad.Value[val];
        }
    }
}
