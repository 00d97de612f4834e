/*
 * When the cohort is set, copies the integer named by intName into a shared Variable_Int and then
 * fires invokeOnChange.
 */
using UnityEngine;

public class Cohort_ScriptableInt : Juicy.CohortBehaviour
{
    public Variable_Int variableIntToSet;
    public string intName;
    public UnityEvent_Base invokeOnChange;

    protected override void OnCohortSet(Juicy.Cohort cohort)
    {
        int _goodInt = cohort.GetInt(intName);
        variableIntToSet.runtimeValue = _goodInt;
        invokeOnChange.Invoke();
    }
}
