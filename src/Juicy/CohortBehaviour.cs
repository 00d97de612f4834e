using DraneVan;
using UnityEngine;

namespace Juicy
{
    /// <summary>
    /// Base of the components that apply the A/B test cohort. OnCohortSet runs when
    /// JuicyABTestManager sets a cohort, and at Awake for a cohort set before.
    /// </summary>
    public abstract class CohortBehaviour : MonoBehaviour
    {
        protected abstract void OnCohortSet(Cohort cohort);

        protected virtual void OnAwake()
        {
        }

        void Awake()
        {
            OnAwake();

            JuicyABTestManager.onCohortSet += OnCohortSet;
            if (JuicyABTestManager.IsCohortSet)
            {
                OnCohortSet(JuicyABTestManager.Instance.Cohort);
            }
        }

        void OnDestroy()
        {
            JuicyABTestManager.onCohortSet -= OnCohortSet;
        }
    }
}
