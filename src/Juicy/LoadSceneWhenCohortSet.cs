/*
 * Loads the scene named by sceneName once the cohort is set, through the CohortBehaviour hook. Its
 * execution order of -31900 puts it just before AdMobManager at -31899.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


namespace Juicy
{
    [AddComponentMenu("JalvaTix/LoadSceneWhenCohortSet")]

    [DefaultExecutionOrder(-31900)]
    public class LoadSceneWhenCohortSet : CohortBehaviour
    {
        public string sceneName;


        #region CohortBehaviour
        protected override void OnCohortSet(Cohort cohort)
        {
            SceneManager.LoadScene(sceneName);
        }
        #endregion CohortBehaviour
    }

}
