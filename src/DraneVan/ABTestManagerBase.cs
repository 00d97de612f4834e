/*
 * Abstract Unity component that a Juicy A/B test manager is plugged into. Plug stores the manager
 * and then calls the overridable Initialize, so subclasses can pick a cohort there or later and
 * report it through SetCohort, which forwards it to the stored manager.
 */
using Juicy;

using UnityEngine;

namespace DraneVan
{

    [DefaultExecutionOrder(-31799)]
    [AddComponentMenu(InternalCategory.JalvaTixInternal + "/" + nameof(ABTestManagerBase))]
    public abstract class ABTestManagerBase : MonoBehaviour
    {

        JuicyABTestManager abTestManager;

        public void Plug(JuicyABTestManager abTestManager)
        {
            JalvaTixLog.Log($"{nameof(ABTestManagerBase)} : this = {this} : {nameof(Plug)}");

            this.abTestManager = abTestManager;
            Initialize();
        }

        protected void SetCohort(Cohort cohort)
        {
            JalvaTixLog.Log($"{nameof(ABTestManagerBase)} : this = {this} : {nameof(SetCohort)} : {nameof(Cohort)} = {cohort.ToString()}");
            
            // Plug must have run first, since the manager field is only assigned there.
            abTestManager.SetCohort(cohort);
        }

        protected virtual void Initialize()
        {
            JalvaTixLog.Log($"{nameof(ABTestManagerBase)} : this = {this} : {nameof(Initialize)}");
        }

    }

}
