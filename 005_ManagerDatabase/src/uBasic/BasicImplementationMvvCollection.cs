/*
 * Carries out the operations a script can call against one ObjectFunctionViewData: reading and
 * writing members, comparing them, multiplying and dividing them, showing or hiding attributes,
 * setting availability, linking limits to results and setting statuses. Each member is a string
 * whose first character picks its kind: S for a socket slot held in this object, a quote for a
 * literal, L, P or R for a view value found by ObjectPresenter, and + or - for a signed literal.
 * Reads go through getValueMember, which turns any kind into a caption and StoredValue pair;
 * writes go through member_set or the arithmetic methods. The compare methods return 0 when a
 * value can't be evaluated, 1 on a match, 2 on a mismatch and 5 for an R member with no caption,
 * which are the codes result_status_set maps to statuses. The methods that change the view data
 * set its IsLoading flag to true before their lookups and set it to false again at the end of the
 * method.
 */
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using InterLayer.Common.UnitsAndPrefixes;
using InterLayer.Common.CommonSimpleNodes;
using Manager.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using InterLayer.Fuses;
using InterLayer.Common.Statuses;
using Manager.Database;

namespace Manager.Database.uBasic
{
    /// <summary>
    /// Script-facing implementation of the basic interlayer and print interfaces for one function's
    /// view data. Its state is the wrapped view data, the socket slots, the global-status flag and
    /// the success flag that TableValue leaves for multiply.
    /// </summary>
    public class BasicImplementationMvvCollection : basic.Interface.BasicInterlayerInterface, basic.Interface.PrintInterface
    {

        private const bool D = false;
        /// <summary>
        /// TableValue sets this to false when no fuse matches. multiply reads it and substitutes 1
        /// for a missing operand only while it is true. It starts true and stays true until a table
        /// lookup fails.
        /// </summary>
        private bool success = true;

        private const bool D_COMPARE = false;

        /// <summary>
        /// The view data that every lookup searches. L, P and R members are matched against its
        /// Values by ObjectPresenter, and its IsLoading and TempStatus are written here.
        /// </summary>
        private ObjectFunctionViewData objectFunctionViewData;

        /// <summary>
        /// Set to true by global_status_set. No method in this class sets it back to false, so only
        /// the public setter can clear it.
        /// </summary>
        private bool _IsGlobalStatusSet;

        public virtual bool IsGlobalStatusSet
        {
            get { return _IsGlobalStatusSet; }
            set { _IsGlobalStatusSet = value; }
        }

        /// <summary>
        /// Socket slots keyed S0 to S98, all null after construction. Reading a key outside that
        /// set through the indexer throws, while writing one, as member_set and multiply do, adds
        /// it.
        /// </summary>
        private Dictionary<string, object> sockets = new Dictionary<string, object>();
        /// <summary>
        /// Returns the live dictionary, so changes made through it show up in later socket reads
        /// here.
        /// </summary>
        public Dictionary<string, object> Sockets
        {
            get { return sockets; }
        }

        public ObjectFunctionViewData FunctionObject
        {
            get { return objectFunctionViewData; }
            set { objectFunctionViewData = value; }
        }
        /// <summary>
        /// Preloads the 99 socket keys so S0..S98 can be read without a missing-key exception. The
        /// public constructor chains here first.
        /// </summary>
        private BasicImplementationMvvCollection()
        {
            for (int i = 0; i < 99; i++)
            {
                sockets.Add("S" + i, null);
            }
        }
        /// <summary>
        /// Binds the view data after the sockets exist. mvvColl is not checked for null, and every
        /// later lookup goes through it.
        /// </summary>
        public BasicImplementationMvvCollection(ObjectFunctionViewData mvvColl)
            : this()
        {
            this.objectFunctionViewData = mvvColl;
        }

        /// <summary>
        /// Reads the Id through FunctionObject, so the result follows any view data assigned
        /// through the setter.
        /// </summary>
        public virtual int fid()
        {
            return FunctionObject.FunctionDefinition.Id;
        }
        public virtual int instrument()
        {
            return 0;
        }
        /// <summary>
        /// if(compare<<>>x)  return 0 not success
        /// return 1 compare success
        /// return 2 compare not success 
        /// </summary>
        /// <param name="member1"></param>
        /// <param name="operator"></param>
        /// <param name="member2"></param>
        /// <returns></returns>
        public virtual int? compare(string member1, string @operator, string member2)
        {
            // Resolves both members through getValueMember, then picks a numeric or a text
            // comparison. For example, compare("R3", "<", "'5'") with R3 holding 3 takes the
            // numeric path, 3 < 5, and returns 1. With R3 holding 7 it returns 2.
            try
            {

                CaptionValuePair<StoredValue> value1 = getValueMember(member1);
                CaptionValuePair<StoredValue> value2 = getValueMember(member2);

                // An R member whose value is missing or has an empty caption reports 5 before any
                // other check. result_status_set turns 5 into NotTested.
                if (member1.StartsWith("R"))
                {
                    if(string.IsNullOrEmpty(value1?.Caption))
                    {
                        return 5;
                    }
                }

                // Any other missing side gives 0. This includes an empty socket or a member that
                // getValueMember can't resolve.
                if (value1?.Caption == null || value2?.Caption == null)
                {
                    return 0;
                }

                //+provera ukoliko su prazni da ne radi nista
                if (@operator.Equals("<") || @operator.Equals(">") || @operator.Equals("<=") || @operator.Equals(">="))
                {
                    if (string.IsNullOrEmpty(value1.Value.ToString()) || string.IsNullOrEmpty(value2.ToString()))
                    {
                        return 0;
                    }
                }
                else if (@operator.Equals("="))
                {
                }
                else
                {
                    // Any operator other than <, >, <=, >= or = is logged and treated as not
                    // evaluable.
                    ERROR_LOG(string.Format("Not supported: {0}", @operator));
                    return 0;
                }

                // If either side is a number, both sides are converted by ToBaseNumberValue and
                // compared as decimals. Otherwise the two pairs' strings are compared as text.
                if (value1.Value.IsFloat || value2.Value.IsFloat)
                {
                    if (string.IsNullOrEmpty(value1.Value.ToString()) || string.IsNullOrEmpty(value2.ToString()))
                    {
                        return 0;
                    }
                    return doDoubleCompare(@operator, value1.Value.ToBaseNumberValue(), value2.Value.ToBaseNumberValue());

                }
                else
                {
                    // A text comparison decides only equality. Whatever the operator, equal
                    // strings give 1 and different ones give 2.
                    return doStringCompare( value1.ToString(), @operator, value2.ToString()); 
                }
            }
            catch (Exception ex)
            {
                // Any exception from the lookup or the conversion is written to the console and
                // reported as 0, the same result as a missing value.
                Console.WriteLine(ex.StackTrace);
                return 0;
            }

        }

        private int? doNumberCompare(string member1, string @operator, string member2)
        {
            decimal value1 = default(decimal);
            decimal value2 = default(decimal);

            if (string.IsNullOrEmpty(member1) || string.IsNullOrEmpty(member2))
            {
                return 0;
            }

            if (!(decimal.TryParse(member1, out value1)))
            {
                return 0;
            }
            if (!(decimal.TryParse(member2, out value2)))
            {
                return 0;
            }

            return doDoubleCompare(@operator, value1, value2);

        }

        /// <summary>
        /// Maps decimal CompareTo onto the status codes: 1 when the relation holds, 2 when it does
        /// not, and 0 for an operator it doesn't know. With value1 = 4 and value2 = 4, &gt;= and
        /// &lt;= give 1, while &lt; and &gt; give 2.
        /// </summary>
        private int? doDoubleCompare(string @operator, decimal value1, decimal value2)
        {
            int comparison = value1.CompareTo(value2);
            if (@operator.Equals("<"))
            {
                if (comparison < 0)
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
            }
            else if (@operator.Equals("="))
            {
                if (comparison == 0)
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
            }
            else if (@operator.Equals(">"))
            {
                if (comparison > 0)
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
            }
            else if (@operator.Equals(">="))
            {
                if (comparison >= 0)
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
            }
            else if (@operator.Equals("<="))
            {
                if (comparison <= 0)
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Ignores the operator and tests only equality with string.Compare, which is
        /// case-sensitive and follows the current culture. Two nulls count as equal and give 1. A
        /// null against a string, or a string against a null, gives 2.
        /// </summary>
        private int? doStringCompare(String member1, string @operator, String member2)
        {
            try
            {
                if (member1 == null)
                {
                    if (member2 == null)
                    {
                        return 1;
                    }
                    else
                    {
                        return 2;
                    }
                }
                else
                {
                    if (string.Compare(member1, member2) == 0)
                    {
                        return 1;
                    }
                    return 2;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return 0;
            }
        }

        /// <summary>
        /// Checks whether member1 lies strictly inside nominal plus or minus percent of nominal.
        /// With nominal 100 and percent 5 the band is 95 to 105, so 100 gives 1, while 95 or 105
        /// gives 2 because both bounds are excluded. Missing or non-numeric inputs give 0, and an R
        /// member1 without a caption gives 5.
        /// </summary>
        public virtual int compare_percent(string member1, string memberPercent, string memberNominal)
        {
            CaptionValuePair<StoredValue> value1 = getValueMember(member1);
            CaptionValuePair<StoredValue> percent = getValueMember(memberPercent);
            CaptionValuePair<StoredValue> nom = getValueMember(memberNominal);

            if (member1.StartsWith("R"))
            {
                if (string.IsNullOrEmpty(value1?.Caption))
                {
                    return 5;
                }
            }

            if (value1?.Caption == null)
            {
                return 0;
            }
            // member1 must be a number. The percent and nominal members are checked the same way
            // below, and each failure traces or logs a message before returning 0.
            if (!value1.Value.IsFloat)
            {
                MLogger.WriteTrace("member1 is not double");
                return 0;
            }
            // A missing percent or nom member returns 0.
            if (percent?.Value == null || !percent.Value.IsFloat)
            {
                MLogger.WriteTrace("memberPercent is not double");
                return 0;
            }
            if (nom?.Value == null || !nom.Value.IsFloat)
            {
                MLogger.WriteError("memberPercent is not double", true);
                return 0;
            }

            // The band is symmetric around nom. Dividing percent by 100m keeps the arithmetic in
            // decimal.
            decimal dLo = nom.Value.FloatValue - nom.Value.FloatValue * (percent.Value.FloatValue / 100m);
            decimal dHi = nom.Value.FloatValue + nom.Value.FloatValue * (percent.Value.FloatValue / 100m);


            if (value1.Value.FloatValue > dLo && value1.Value.FloatValue < dHi)
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }

        /// <summary>
        /// Works like compare_percent, but with separate signed offsets. Each bound is nominal plus
        /// nominal times its percent over 100. With nominal 200, lo -10 and hi 5 the band runs from
        /// 180 to 210, exclusive at both ends, so 180 gives 2 and 190 gives 1.
        /// </summary>
        public virtual int ComparePercentLoHi(string member1, string memberPercentLo, string memberPercentHi, string memberNominal)
        {
            CaptionValuePair<StoredValue> value1 = getValueMember(member1);
            CaptionValuePair<StoredValue> percentLo = getValueMember(memberPercentLo);
            CaptionValuePair<StoredValue> percentHi = getValueMember(memberPercentHi);
            CaptionValuePair<StoredValue> nom = getValueMember(memberNominal);

            if (member1.StartsWith("R"))
            {
                if (string.IsNullOrEmpty(value1?.Caption))
                {
                    return 5;
                }
            }

            // Unlike compare_percent, an empty caption also counts as missing here. A non-R
            // member1 holding an empty value therefore gives 0.
            if (string.IsNullOrEmpty(value1?.Caption))
            {
                return 0;
            }
            if (!value1.Value.IsFloat)
            {
                MLogger.WriteTrace("member1 is not double");
                return 0;
            }
            if (percentLo?.Value == null || !percentLo.Value.IsFloat)
            {
                MLogger.WriteTrace("memberPercentLo is not double");
                return 0;
            }
            if (percentHi?.Value == null || !percentHi.Value.IsFloat)
            {
                MLogger.WriteTrace("memberPercentHi is not double");
                return 0;
            }
            if (nom?.Value == null || !nom.Value.IsFloat)
            {
                MLogger.WriteTrace("memberPercent is not double");
                return 0;
            }

            // Both bounds are added to nom, so with a positive nominal the lower offset must be
            // negative to fall below nominal. If lo is not below hi, the band is empty and every
            // value gives 2.
            decimal dLo = nom.Value.FloatValue + nom.Value.FloatValue * (percentLo.Value.FloatValue / 100m);
            decimal dHi = nom.Value.FloatValue + nom.Value.FloatValue * (percentHi.Value.FloatValue / 100m);

            if (value1.Value.FloatValue > dLo && value1.Value.FloatValue < dHi)
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }

        /// <summary>
        /// Shows an attribute on the view value whose ObjectPresenter equals member. The attribute
        /// name is itself resolved through getValueMember, so it may be a literal or another
        /// member's value. An unresolved name passes null to SetAttributeVisible.
        /// </summary>
        public virtual void member_attribute_set_avaliable(string member, string attribute)
        {
            objectFunctionViewData.IsLoading = true;
            // Only the first view value with a matching ObjectPresenter is used. If none matches,
            // a trace is written and nothing changes.
            IMeasurementViewValue mvv = objectFunctionViewData.Values.Where(x => x.ObjectPresenter == member).FirstOrDefault();
            var value1 = getValueMember(attribute)?.ToString();
            if (mvv != null)
            {
                mvv.SetAttributeVisible(value1, true);
            }
            else
            {
                MLogger.WriteTrace("can not find member1 in member_attribute_set_avaliable " + member);
            }
            objectFunctionViewData.IsLoading = false;
        }



        /// <summary>
        /// Counterpart of member_attribute_set_avaliable that hides the attribute. A member that
        /// isn't found is reported through ShowErrorinDebug instead of a trace.
        /// </summary>
        public virtual void member_attribute_set_not_avaliable(string member, string attribute)
        {
            objectFunctionViewData.IsLoading = true;
            IMeasurementViewValue mvv = objectFunctionViewData.Values.Where(x => x.ObjectPresenter == member).FirstOrDefault();
            getValueMember(attribute);
            var value1 = getValueMember(attribute)?.ToString();
            if (mvv != null)
            {
                mvv.SetAttributeVisible(value1, false);
            }
            else
            {
                MLogger.ShowErrorinDebug("can not find member1 in member_attribute_set_not_avaliable " + member);
            }
            objectFunctionViewData.IsLoading = false;
        }

        /// <summary>
        /// Sets Available on the first view value matching member. A member that isn't found only
        /// writes a trace.
        /// </summary>
        public virtual void set_avaliable(string member)
        {
            objectFunctionViewData.IsLoading = true;
            IMeasurementViewValue mvv = objectFunctionViewData.Values.Where(x => x.ObjectPresenter == member).FirstOrDefault();
            if (mvv != null)
            {
                mvv.Available = true;
            }
            else
            {
                MLogger.WriteTrace("can not find member1 in set_avaliable " + member);
            }
            objectFunctionViewData.IsLoading = false;
        }

        /// <summary>
        /// Clears Available on the matched view value, using the same lookup and trace as
        /// set_avaliable.
        /// </summary>
        public virtual void set_not_avaliable(string member)
        {
            objectFunctionViewData.IsLoading = true;
            IMeasurementViewValue mvv = objectFunctionViewData.Values.Where(x => x.ObjectPresenter == member).FirstOrDefault();
            if (mvv != null)
            {
                mvv.Available = false;
            }
            else
            {
                MLogger.WriteTrace("can not find member1 in set_not_avaliable " + member);
            }
            objectFunctionViewData.IsLoading = false;
        }

        /// <summary>
        /// Copies the value named by member2 into member1. The source is resolved first: a socket's
        /// stored object, a quoted literal without its quotes, the temp value of an L, P or R view
        /// value, a + or - literal with every plus sign removed, or any other string as it stands.
        /// A null member2 leaves the source null, which clears the target.
        /// </summary>
        public virtual void member_set(string member1, string member2)
        {
            objectFunctionViewData.IsLoading = true;

            object value2 = null;
            if (member2 != null)
            {

                // An empty member2 has no first character, so indexing it throws. For example, +5
                // becomes 5 while -5 stays -5. S7 reads socket S7, and a socket key outside the
                // preloaded set throws KeyNotFoundException.
                switch (member2[0])
                {
                    case 'S':
                        value2 = sockets[member2];
                        break;
                    case '\'':
                        value2 = member2.Replace("'", "");
                        break;
                    case 'L':
                    case 'P':
                    case 'R':
                        // If the view value isn't found, a trace is written and the source becomes
                        // null, so the target is still overwritten with null.
                        IMeasurementViewValue mvv1 = objectFunctionViewData.Values.Where(x => x.ObjectPresenter.Equals(member2)).FirstOrDefault();
                        if (mvv1 == null)
                        {
                            MLogger.WriteTrace("Can not find " + member2);
                        }
                        value2 = mvv1?.GetTempValue();
                        break;
                    case '+':
                    case '-':
                        value2 = member2.Replace("+", "");
                        break;
                    default:
                        value2 = member2;
                        break;
                }
            }

            if (member1 != null)
            {
                // Only sockets and L, P or R view values can be written. A literal target throws,
                // and any other first character does nothing.
                switch (member1[0])
                {
                    case 'S':
                        {
                            // Assigning through the indexer adds the key if it is not one of
                            // S0..S98.
                            sockets[member1] = value2;
                            break;
                        }
                    case 'L':
                    case 'P':
                    case 'R':
                        {
                            IMeasurementViewValue mvv = objectFunctionViewData.Values.Where(x => x.ObjectPresenter.Equals(member1)).FirstOrDefault();
                            // If no view value matches the target, a trace is written and the
                            // method returns without writing anything.
                            if (mvv == null)
                            {
                                MLogger.WriteTrace("Can not find " + member1);
                                return;
                            }
                            // SetTempValue receives whatever object the source resolved to, such
                            // as a string from a literal, the socket's object, another view
                            // value's temp value, or null.
                            mvv.SetTempValue(value2);
                            break;
                        }
                    case '\'':
                    case '+':
                    case '-':
                        throw new Exception("Not correct implementation of formula member_set");
                    default:
                        break;
                }
            }
            objectFunctionViewData.IsLoading = false;
        }

        /// <summary>
        /// Finds a fuse in the fuse table named by tabelaMember. It picks the entry whose rated
        /// current and disconnection time equal the values of currentMember and timeMember, and
        /// writes that entry's value, a space and the table unit into memberTo. If nothing matches,
        /// it writes null to memberTo and clears success for the next multiply.
        /// </summary>
        public virtual void TableValue(string tabelaMember, string currentMember, string timeMember, string memberTo)
        {
            // success is reset on every call, so only the latest table lookup affects multiply.
            success = true;
            try
            {
                IMeasurementViewValue mvvTableName = objectFunctionViewData.Values.Where(x => x.ObjectPresenter.Equals(tabelaMember)).FirstOrDefault();
                IMeasurementViewValue mvvcurrent = objectFunctionViewData.Values.Where(x => x.ObjectPresenter.Equals(currentMember)).FirstOrDefault();
                IMeasurementViewValue mvvtime = objectFunctionViewData.Values.Where(x => x.ObjectPresenter.Equals(timeMember)).FirstOrDefault();

                // The table member's temp value is turned into its key string and matched against
                // that member's own option list. The matching SimpleNode's DataParameterChild must
                // be a FuseType.
                FuseType table = (mvvTableName.Values.Where(x => x.KeyStringName.Equals(DatasourceHelper.ValueToString(mvvTableName.TempValue,mvvTableName.ValueType)))
                    .FirstOrDefault() as SimpleNode)?.DataParameterChild as FuseType;
                if (table == null)
                {
                    // This exception is caught below and only logged, as is a null reference when
                    // one of the three members can't be found. In both cases memberTo is left
                    // unchanged.
                    throw new Exception("uBasic: TableValue: Can not find fuse table for " + mvvTableName);
                }

                // The match uses Equals on each temp value's FloatValue cast to double?. A temp
                // value that is not a StoredValue gives null and matches no fuse, and a numeric
                // value must equal the fuse's figure exactly.
                Fuse curentFuse = table != null ? table.Fuses.Where(x => x.RatedCurrent.Equals((double?)(mvvcurrent?.TempValue as StoredValue)?.FloatValue)
                            && x.DisconnectionTime.Equals((double?)(mvvtime?.TempValue as StoredValue)?.FloatValue))
                            .FirstOrDefault() : null;

                if(curentFuse == null)
                {
                    success = false;
                    member_set(memberTo, null);
                }
                else
                {
                    // A value that starts with a digit falls through member_set's default case and
                    // is stored as a plain string. For example, a value of 10 with unit A is
                    // stored as "10 A".
                    member_set(memberTo, curentFuse?.Value + " " + table.Unit);
                }
            }
            catch(Exception ex)
            {
                MLogger.WriteError("Error on uBasic TableView.", ex, true);
            }
        }


        /// <summary>
        /// Stores s as the function's overall temporary status and sets IsGlobalStatusSet. The int
        /// goes to GeneralStatusWraper as it stands, without the code mapping that
        /// result_status_set applies.
        /// </summary>
        public virtual void global_status_set(int s)
        {
            objectFunctionViewData.IsLoading = true;
            objectFunctionViewData.TempStatus = new InterLayer.Common.Statuses.GeneralStatusWraper(s);
            IsGlobalStatusSet = true;
            objectFunctionViewData.IsLoading = false;
        }

        public virtual void result_status_set(string member, int s)
        {
            objectFunctionViewData.IsLoading = true;
            IMeasurementViewValue mvv = objectFunctionViewData.Values.Where(x => x.ObjectPresenter.Equals(member)).FirstOrDefault();
            if (mvv != null)
            {
                // Maps a compare result code onto the member's temp status: 0 becomes None, 1
                // Passed, 2 Failed and 5 NotTested. Any other code leaves the status as it was.
                switch (s)
                {
                    case 0:
                        mvv.SetTempStatus(new GeneralStatusWraper(GeneralStatus.None));
                        break;
                    case 1:
                        mvv.SetTempStatus(new GeneralStatusWraper(GeneralStatus.Passed));
                        break;
                    case 2:
                        mvv.SetTempStatus(new GeneralStatusWraper(GeneralStatus.Failed));
                        break;
                    case 5:
                        mvv.SetTempStatus(new GeneralStatusWraper(GeneralStatus.NotTested));
                        break;
                    default:
                        break;
                }
            }
            else
            {
                MLogger.ShowErrorinDebug("can not find member1 in result_status_set");
            }
            objectFunctionViewData.IsLoading = false;
        }

        /// <summary>
        /// This method sets IsLoading and clears it before returning, on either path.
        /// </summary>
        public virtual int result_status_get(string member)
        {
            objectFunctionViewData.IsLoading = true;
            IMeasurementViewValue mvv = objectFunctionViewData.Values.Where(x => x.ObjectPresenter.Equals(member)).FirstOrDefault();
            if (mvv != null)
            {
                // The status enum is cast straight to int, so the number returned is its
                // underlying value, not necessarily the code that was passed to result_status_set.
                // If the member isn't found, an error is logged and 0 is returned.
                int result = (int)mvv.TempStatus.Value;
                objectFunctionViewData.IsLoading = false;
                return result;
            }
            else
            {
                MLogger.WriteError("Can not find " + member + " in result_status_get", true);
                objectFunctionViewData.IsLoading = false;
                return 0;
            }
        }

        /// <summary>
        /// Computes memberTo = member1 × member2. Operands may be L, P or R view values or sockets,
        /// and member2 may also be a numeric literal, parsed with Double.TryParse after its quotes
        /// are removed. A literal member1 throws, and an empty string for any member throws when
        /// its first character is read.
        /// </summary>
        public virtual void multiply(string memberTo, string member1, string member2)
        {
            objectFunctionViewData.IsLoading = true;
            Manager.Util.StoredValue value1 = null;
            Manager.Util.StoredValue value2 = null;

            switch (member1[0])
            {
                case 'L':
                case 'P':
                case 'R':
                    IMeasurementViewValue mvv1 = objectFunctionViewData.Values.Where(x => x.ObjectPresenter.Equals(member1)).FirstOrDefault();
                    if (mvv1 != null)
                    {
                        value1 = new StoredValue(mvv1.GetTempValue()?.ToString());
                    }
                    break;
                case 'S':
                    // A socket that holds something non-numeric is set to null, the same as an
                    // empty socket.
                    if (sockets[member1] != null)
                    {
                        value1 = new StoredValue(sockets[member1]?.ToString());
                        if (!value1.IsFloat)
                        {
                            value1 = null;
                        }
                    }
                    break;
                case '\'':
                case '+':
                case '-':
                    throw new Exception("When we divide, first value can not be a constant");
            }

            switch (member2[0])
            {
                case 'L':
                case 'P':
                case 'R':
                    IMeasurementViewValue mvv2 = objectFunctionViewData.Values.Where(x => x.ObjectPresenter.Equals(member2)).FirstOrDefault();

                    if (mvv2 != null)
                    {
                        value2 = new StoredValue(mvv2.GetTempValue()?.ToString());
                    }
                    break;
                case 'S':
                    if (sockets[member2] != null)
                    {
                        value2 = new StoredValue(sockets[member2].ToString());
                        if (!value2.IsFloat)
                        {
                            value2 = null;
                        }
                    }
                    break;
                case '\'':
                case '+':
                case '-':
                    member2 = member2.Replace("'", "");
                    Double db2;
                    // An unparsable literal is logged and leaves value2 null.
                    if (Double.TryParse(member2, out db2))
                    {
                        value2 = new StoredValue(db2.ToString());
                    }
                    else
                    {
                        MLogger.WriteError("can not parse member1 to double", true);
                    }
                    break;
            }

            // While success is true, a missing operand becomes 1, so multiplying an empty R member
            // by 3 stores 3. After a failed TableValue the operand stays null and no product is
            // formed.
            if (success)
            {
                if (value1 == null) value1 = new StoredValue("1");
                if (value2 == null) value2 = new StoredValue("1");
            }

            // The result unit comes from member1, and only when member2 has no unit; two numbers
            // without a unit give a number without one. If member2 carries a unit, nothing is
            // written. For example, 2 mA × 3 gives 6 mA and 2 × 3 gives 6, but 2 mA × 3 V writes
            // nothing.
            UnitsAndPrefixesHashHelpers.UnitAndPrefix unitAndPrefix = value2?.UnitPrefix == null ? value1?.UnitPrefix : null;

            // A target that is not L, P, R, S or Q is ignored. Q is accepted and does nothing.
            switch (memberTo[0])
            {
                case 'L':
                case 'P':
                case 'R':
                    IMeasurementViewValue mvvTo = objectFunctionViewData.Values.Where(x => x.ObjectPresenter.Equals(memberTo)).FirstOrDefault();

                    // The product is first wrapped with the unit and prefix that GetUnitAndPrefix
                    // returns for the unit's coded value. ConvertToNewPrefix then expresses it in
                    // member1's unit and prefix.
                    if (value1 != null && value2 != null && (unitAndPrefix != null || value1.IsFloat && value2.IsFloat && value2.UnitPrefix == null))
                    {
                        UnitsAndPrefixesHashHelpers.UnitAndPrefix unitAndPrefixCoeff = UnitsAndPrefixesHashHelpers.GetUnitAndPrefix(unitAndPrefix?.Unit.CodedValue);

                        StoredValue sv = new StoredValue(value1 * value2, unitAndPrefixCoeff);

                        mvvTo.SetTempValue(sv.ConvertToNewPrefix(unitAndPrefix));
                    }
                    break;
                case 'S':
                    if (value1 != null && value2 != null && (unitAndPrefix != null || value1.IsFloat && value2.IsFloat && value2.UnitPrefix == null))
                    {
                        UnitsAndPrefixesHashHelpers.UnitAndPrefix unitAndPrefixCoeff = UnitsAndPrefixesHashHelpers.GetUnitAndPrefix(unitAndPrefix?.Unit.CodedValue);

                        StoredValue sv = new StoredValue(value1 * value2, unitAndPrefixCoeff);

                        sockets[memberTo] = sv.ConvertToNewPrefix(unitAndPrefix);
                    }
                    else
                    {
                        // For a socket target, a product that can't be formed writes null. The L,
                        // P, R branch instead leaves its target as it was.
                        sockets[memberTo] = null;
                    }
                    break;
                case 'Q':
                    break;
            }
            objectFunctionViewData.IsLoading = false;
        }



        /// <summary>
        /// memberTo = member1 / member2. Nothing is written when either operand is missing. In that
        /// case the early return clears IsLoading first.
        /// </summary>
        public virtual void divide(string memberTo, string member1, string member2)
        {
            objectFunctionViewData.IsLoading = true;
            Manager.Util.StoredValue value1 = null;
            Manager.Util.StoredValue value2 = null;

            switch (member1[0])
            {
                case 'L':
                case 'P':
                case 'R':
                    IMeasurementViewValue mvv1 = objectFunctionViewData.Values.Where(x => x.ObjectPresenter.Equals(member1)).FirstOrDefault();
                    if (mvv1 != null)
                    {
                        // Here, an L, P or R member1 whose temp value is null stays null, so the
                        // early return below skips the division. member2 is not treated this way.
                        if (mvv1.GetTempValue() != null)
                        {
                            value1 = new StoredValue(mvv1.GetTempValue()?.ToString());
                        }
                    }
                    break;
                case 'S':
                    if (sockets[member1] != null)
                    {
                        value1 = new StoredValue(sockets[member1].ToString());
                        if (!value1.IsFloat)
                        {
                            value1 = null;
                        }
                    }
                    break;
                case '\'':
                case '+':
                case '-':
                    throw new Exception("When we divide, first value can not be a constant");
            }

            switch (member2[0])
            {
                case 'L':
                case 'P':
                case 'R':
                    IMeasurementViewValue mvv2 = objectFunctionViewData.Values.Where(x => x.ObjectPresenter.Equals(member2)).FirstOrDefault();

                    if (mvv2 != null)
                    {
                        value2 = new StoredValue(mvv2.GetTempValue()?.ToString());
                    }
                    break;
                case 'S':
                    if (sockets[member2] != null)
                    {
                        value2 = new StoredValue(sockets[member2].ToString());
                        if (!value2.IsFloat)
                        {
                            value2 = null;
                        }
                    }
                    break;
                case '\'':
                case '+':
                case '-':
                    // The quotes are stripped and the rest is wrapped as a StoredValue, whether or
                    // not it is a number.
                    member2 = member2.Replace("'", "");
                    if (MString.IsNumber(member2))
                    {
                        value2 = new StoredValue(member2);
                    }
                    else
                    {
                        value2 = new StoredValue(member2);
                    }
                    break;
            }

            if (value1 == null || value2 == null)
            {
                objectFunctionViewData.IsLoading = false;
                return;
            }

            // As in multiply, the unit of member1 is kept only when member2 has none. Unlike
            // multiply, a null prefix is still written when member2 carries a unit, so V / A yields
            // a bare number.
            UnitsAndPrefixesHashHelpers.UnitAndPrefix unitAndPrefix = value2?.UnitPrefix != null ? null : value1.UnitPrefix;

            switch (memberTo[0])
            {
                case 'L':
                case 'P':
                case 'R':
                    IMeasurementViewValue mvvTo = objectFunctionViewData.Values.Where(x => x.ObjectPresenter.Equals(memberTo)).FirstOrDefault();
                    if (value2 != null)
                    {
                        // A divisor that ToBaseNumberValue reads as zero stores
                        // double.PositiveInfinity instead of a StoredValue. For example, 10
                        // divided by '0' gives positive infinity, and so does -10.
                        if (value2.ToBaseNumberValue() == default(decimal))
                        {
                            if (mvvTo != null)
                            {
                                mvvTo.SetTempValue(double.PositiveInfinity);

                            }
                            break;
                        }
                    }
                    if (mvvTo != null)
                    {
                        // For example, R1 holding 10 with unit V divided by '2' stores the
                        // quotient 5 with member1's unit and prefix. If the target view value
                        // isn't found, nothing is written.
                        mvvTo.SetTempValue(new StoredValue(value1 / value2, unitAndPrefix));
                    }
                    break;
                case 'S':
                    if (value1 != null && value2 != null)
                    {
                        if (value2 != null)
                        {
                            if (value2.ToBaseNumberValue() == default(decimal))
                            {
                                // Sockets get the same zero check. They receive the same infinity
                                // or quotient as a view-value target.
                                sockets[memberTo] = double.PositiveInfinity;
                                break;
                            }
                        }
                        sockets[memberTo] = new StoredValue(value1 / value2, unitAndPrefix);
                    }

                    break;
                case 'Q':
                    break;
            }
            objectFunctionViewData.IsLoading = false;
        }

        /// <summary>
        /// Attaches a limit to a result only once. Both members must be found, the result must be
        /// an MvvResult and the limit an MvvLimit. The result's status is recalculated only when
        /// the limit was newly added.
        /// </summary>
        public virtual void ResultLimitLink(string memberResult, string memberLimit)
        {
            objectFunctionViewData.IsLoading = true;
            IMeasurementViewValue mvvResult = objectFunctionViewData.Values.Where(x => x.ObjectPresenter == memberResult).FirstOrDefault();
            MvvLimit mvvLimit = objectFunctionViewData.Values.Where(x => x.ObjectPresenter == memberLimit).FirstOrDefault() as MvvLimit;
            if (mvvResult is MvvResult && mvvLimit != null)
            {
                if (!(mvvResult as MvvResult).Limits.Contains(mvvLimit))
                {
                    (mvvResult as MvvResult).Limits.Add(mvvLimit);
                    objectFunctionViewData.CalculateStatusOfItem(mvvResult);
                }
            }
            objectFunctionViewData.IsLoading = false;
        }

        /// <summary>
        /// Detaches the limit and recalculates the result's status even when the limit was not
        /// attached. Here the limit only has to be a view value, not an MvvLimit.
        /// </summary>
        public virtual void ResultLimitUnLink(string memberResult, string memberLimit)
        {
            objectFunctionViewData.IsLoading = true;
            IMeasurementViewValue mvvResult = objectFunctionViewData.Values.Where(x => x.ObjectPresenter == memberResult).FirstOrDefault();
            IMeasurementViewValue mvvLimit = objectFunctionViewData.Values.Where(x => x.ObjectPresenter == memberLimit).FirstOrDefault();
            if (mvvResult is MvvResult && mvvLimit != null)
            {
                (mvvResult as MvvResult).Limits.Remove(mvvLimit);
                objectFunctionViewData.CalculateStatusOfItem(mvvResult);
            }
            objectFunctionViewData.IsLoading = false;
        }
        public virtual void hard_coded_repair_rV()
        {
        }
        /// <summary>
        /// Forwards to MLogger.WriteError. compare calls it for an operator it does not support.
        /// </summary>
        public virtual void ERROR_LOG(string msg)
        {
            MLogger.WriteError(msg, true);
        }

        /// <summary> 
        /// vraca null ukoliko ne postoji
        /// </summary>
        /// <param name="member"></param>
        /// <returns></returns>
        private CaptionValuePair<StoredValue> getValueMember(string member)
        {
            // Turns a member reference into a caption and StoredValue pair, or null when it can't.
            // Sockets use the stored object's string form, quoted and signed literals are parsed
            // from their text, and L, P or R members read the view value's temp value. Any other
            // first character, a null or empty member, or an exception gives null.
            try
            {
                if (!String.IsNullOrEmpty(member))
                {
                    switch (member[0])
                    {
                        case 'S':
                            // An empty socket makes ToString throw, and so does a key outside the
                            // socket set. Both exceptions are caught below and give null, which
                            // callers treat as a missing value.
                            StoredValue sv = new StoredValue(sockets[member].ToString());
                            return new CaptionValuePair<StoredValue>(sv.ToString(false), sv);
                        case '\'':
                            StoredValue sv1 = new StoredValue(member.Replace("'", ""));
                            // The caption is the text without its quotes, so 'abc' compares as
                            // abc.
                            return new CaptionValuePair<StoredValue>(member.Replace("'", ""), sv1);
                        case 'L':
                        case 'P':
                        case 'R':
                            IMeasurementViewValue mvvu = objectFunctionViewData.Values.Where(x => x.ObjectPresenter.Equals(member)).FirstOrDefault();
                            if (mvvu == null)
                            {
                                // If no top-level view value matches, the child MvvParameter of
                                // each view value is searched, so parameters nested under another
                                // view value can also be reached.
                                var mvvPar = objectFunctionViewData.Values.Select(x => x.GetChildViewValue() as MvvParameter)
                                    .Where(y => y != null && y.ObjectPresenter.Equals(member)).FirstOrDefault();
                                mvvu = mvvPar;
                            }
                            if (mvvu != null)
                            {
                                object val2 = mvvu.GetTempValue();
                                // A StoredValue is used as it is, with its default string as the
                                // caption. A CaptionNamePair gives its Name to both the caption
                                // and the value, so a selection compares by name. Anything else is
                                // reparsed from its string form, and a null temp value gives null.
                                if (val2 is StoredValue)
                                {
                                    return new CaptionValuePair<StoredValue>(val2.ToString(), val2 as StoredValue);
                                }
                                else if (val2 is Manager.Util.CaptionNamePair)
                                {
                                    Manager.Util.CaptionNamePair cv = val2 as Manager.Util.CaptionNamePair;
                                    return new CaptionValuePair<StoredValue>(cv.Name, new StoredValue(cv.Name));
                                }
                                else
                                {
                                    if(mvvu.GetTempValue() == null)
                                    {
                                        return null;
                                    }
                                    StoredValue sv2 = new StoredValue(mvvu.GetTempValue()?.ToString());
                                    return new CaptionValuePair<StoredValue>(sv2.ToString(false), sv2);
                                }
                            }
                            return null;
                        case '+':
                        case '-':
                            // Signed literals keep their sign in both the caption and the value,
                            // so -5 stays -5.
                            return new CaptionValuePair<StoredValue>(member, new StoredValue(member));
                        default:
                            break;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                // Errors are printed to the console and swallowed, so every caller sees a plain
                // null.
                Console.WriteLine(ex.StackTrace);
                return null;
            }
        }
    }
}
