namespace Reports.VDE
{
	/// <summary>
	/// Ids of the structure objects of the VDE/ZVEH structure, as VDEClass.fillStructureCollection
	/// handles them: 1 opens a page, 2 a Prüfling with its own page, 13 is transparent, 9 to 52
	/// the instrument rows of table 1, 15 to 28 the autotest records whose results are added.
	/// Durchflussmesser and Manometer take the two ids below 9 that VDEClass does not handle.
	/// </summary>
	public enum eStructureObject
	{
		Prüfobjekt = 1,
		Prüfling = 2,
		Durchflussmesser = 3,
		Manometer = 4,
		Hauptprüfmittel = 9,
		Barometer = 10,
		Hygrometer = 12,
		Prüfpunkt = 13,
		Autotest_Datensatz = 15,
		Autotest_Datensatz_1bar = 16,
		Autotest_Datensatz_10bar = 17,
		Autotest_Datensatz_40bar = 18,
		Autotest_Datensatz_318bar = 19,
		Autotest_Datensatz_400bar = 20,
		Autotest_Datensatz_500mbar = 21,
		Autotest_Datensatz_res = 22,
		Autotest_Datensatz_res_1bar = 23,
		Autotest_Datensatz_res_10bar = 24,
		Autotest_Datensatz_res_40bar = 25,
		Autotest_Datensatz_res_318bar = 26,
		Autotest_Datensatz_res_400bar = 27,
		Autotest_Datensatz_res_500mbar = 28,
		Thermometer = 46,
		Temp_Messkanal = 48,
		Druck_Messkanal = 50,
		Feuchte_Messkanal = 52
	}
}
