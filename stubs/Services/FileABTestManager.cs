// Stand-in of the remote-config A/B test server: the cohort is read from a JSON file in the form of
// Cohort's lists; with no file there is no cohort, as when no experiment runs.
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

            if (string.IsNullOrEmpty(cohortPath) || !File.Exists(cohortPath))
            {
                JalvaTixLog.Log("FileABTestManager : Initialize : no cohort file");
                return;
            }

            Cohort cohort;
            try
            {
                cohort = JsonSerializer.Deserialize<Cohort>(File.ReadAllText(cohortPath), new JsonSerializerOptions { IncludeFields = true });
            }
            catch (JsonException exception)
            {
                Debug.LogError("FileABTestManager : Initialize : " + cohortPath + " : " + exception.Message);
                return;
            }

            cohort.Initialize();
            SetCohort(cohort);
        }
    }
}
