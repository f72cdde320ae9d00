/*
 * Extension that turns a FuseValueType into a readable label. Any value other than the two handled
 * cases gives "NoData".
 */
namespace InterLayer.Fuses
{
    public static class ToFormatedClass
    {
	    public static string ToFormated(this FuseValueType typeIn)
	    {
		    string strOut = "NoData";
		    switch (typeIn)
		    {
			    case FuseValueType.ShortCircuitCurrent:
				    strOut = "Short Circuit Current";
				    break;
			    case FuseValueType.LoopImpedance:
				    strOut = "Loop Impedance";
				    break;
			    default:
				    break;
		    }
		    return strOut;
	    }
    }
}
