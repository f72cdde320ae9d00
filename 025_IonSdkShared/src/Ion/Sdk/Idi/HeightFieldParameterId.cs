namespace Ion.Sdk.Idi
{
    /// <summary>
    /// The parameters of a PV module, as a PV module carries them (ContainedParameters' BaseId).
    /// PvModuleName is the module object itself.
    /// </summary>
    public enum HeightFieldParameterId
    {
        PvModuleName = 1,
        PvModuleGUId,
        PvModuleShortName,
        PvModuleType,
        PvModuleTemperatureCoefficientManufacturer,
        PvModuleNominalPower,
        PvModuleVmpp,
        PvModuleImpp,
        PvModuleVoc,
        PvModuleIsc,
        PvModuleNoct,
        PvModuleCurrentCoefficient,
        PvModuleVoltageCoefficient,
        PvModulePowerCoefficient,
        PvModuleSerialResistance,
        PvModuleBifacialityFactor
    }
}
