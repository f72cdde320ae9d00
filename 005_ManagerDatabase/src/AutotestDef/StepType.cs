/*
 * Names a step's position in an autotest: first, single test or last.
 */
using Manager.Util;

namespace Manager.Database.AutotestDef
{
    public enum StepType
    {
        FirstStep,
        SingleTestStep,        
        LastStep,        
    }  
}
