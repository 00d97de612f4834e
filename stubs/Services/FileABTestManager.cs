// Stand-in of the remote-config A/B test server: the cohort is read from a JSON file in the form of
// Cohort's lists; with no file there is no cohort, as when no experiment runs. Like a fetch from the
// server, the answer comes a frame after Initialize, once the scene's Start methods have run.
using System.Collections;
using System.IO;
using System.Text.Json;
using Juicy;
using UnityEngine;

namespace DraneVan
{
    [AddComponentMenu("JalvaTixInternal/FileABTestManager")]
    public class FileABTestManager : ABTestManagerBase
    {
        public static string cohortPath;

        protected override void Initialize()
        {
            base.Initialize();
            StartCoroutine(Fetch());
        }

        private IEnumerator Fetch()
        {
            yield return null;
            if (string.IsNullOrEmpty(cohortPath) || !File.Exists(cohortPath))
            {
                JalvaTixLog.Log("FileABTestManager : Fetch : no cohort file");
                yield break;
            }

            Cohort cohort;
            try
            {
                cohort = JsonSerializer.Deserialize<Cohort>(File.ReadAllText(cohortPath), new JsonSerializerOptions { IncludeFields = true });
            }
            catch (JsonException exception)
            {
                Debug.LogError("FileABTestManager : Fetch : " + cohortPath + " : " + exception.Message);
                yield break;
            }

            cohort.Initialize();
            SetCohort(cohort);
        }
    }
}
