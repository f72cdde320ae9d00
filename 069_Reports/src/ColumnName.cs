namespace Reports
{
    /// <summary>
    /// The column names a report page's table controls carry as the first part of their Tag
    /// (ReportUtils.UpdateColumn gives the column its caption by this name).
    /// </summary>
    public enum ColumnName
    {
        Name,
        Status,
        Type,
        TestDate,
        RetestDate,
        Comment,
        TestSite,
        Serial,
        User,
        ApplianceID,
        EquipmentUser,
        Location,
        InventoryNumber,
        RetestPeriod,
        NextTest,
        Group,
        Producer,
        YearOfProduction,
        NominalVoltage,
        NominalFrequency,
        NominalPower,
        FuseRating,
        Current,
        CosPhi,
        NumberOfPhases,
        Inspector,
        TestStandard,
        MeansOfProtection,
        RepairingCode,
        DateOfRepair,
        Signature,
        Results,
        Limits,
        Parameters
    }
}
