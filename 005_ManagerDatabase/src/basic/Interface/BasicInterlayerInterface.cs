namespace basic.Interface
{
    /// <summary>
    /// What a formula script can call on the data it runs against. The interpreter calls these
    /// methods by name; members are addressed by string (see BasicImplementationMvvCollection).
    /// </summary>
    public interface BasicInterlayerInterface
    {
        /// <summary>
        /// Set when a script has set the function's overall status through global_status_set.
        /// </summary>
        bool IsGlobalStatusSet { get; set; }

        int fid();
        int instrument();
        int? compare(string member1, string @operator, string member2);
        int compare_percent(string member1, string memberPercent, string memberNominal);
        int ComparePercentLoHi(string member1, string memberPercentLo, string memberPercentHi, string memberNominal);
        void member_attribute_set_avaliable(string member, string attribute);
        void member_attribute_set_not_avaliable(string member, string attribute);
        void set_avaliable(string member);
        void set_not_avaliable(string member);
        void member_set(string member1, string member2);
        void TableValue(string tabelaMember, string currentMember, string timeMember, string memberTo);
        void global_status_set(int s);
        void result_status_set(string member, int s);
        int result_status_get(string member);
        void multiply(string memberTo, string member1, string member2);
        void divide(string memberTo, string member1, string member2);
        void ResultLimitLink(string memberResult, string memberLimit);
        void ResultLimitUnLink(string memberResult, string memberLimit);
        void hard_coded_repair_rV();
    }
}
