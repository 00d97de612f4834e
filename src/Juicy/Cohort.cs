/*
 * Holds one cohort's named configuration values of five types (string, int, float, bool and Color)
 * as serializable lists of name/value settings, and answers lookups by name from private
 * dictionaries built from those lists. Initialize copies every list entry into the dictionary for
 * its type, so it must run after the lists are filled and before any Get or TryGet call; until
 * then every lookup misses. The Try methods report a miss through their return value, while the
 * Get methods log a warning and return a fixed fallback. The copy constructor duplicates the
 * variant ID and each list but leaves the dictionaries empty, so a copy needs its own Initialize
 * call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Juicy
{
    /// <summary>
    /// A single named value; ToString prints both parts using the value's own ToString, so a
    /// setting named speed holding 2 prints as [Setting : name = speed | value = 2].
    /// </summary>
    [System.Serializable]
    public class CohortSetting<TValue>
    {
        public string name;
        public TValue value;

        /// <summary>
        /// Leaves name null and value at its type's default.
        /// </summary>
        public CohortSetting()
        {
        }

        public CohortSetting(string name, TValue value)
        {
            this.name = name;
            this.value = value;
        }

        /// <summary>
        /// Copies both fields; when TValue is a reference type, the copy and the source share the
        /// same value object.
        /// </summary>
        public CohortSetting(CohortSetting<TValue> setting)
        {
            this.name = setting.name;
            this.value = setting.value;
        }

        public override string ToString()
        {
            return "[Setting : name = " + name + " | value = " + value + "]";
        }
    }

    [System.Serializable]
    public class Cohort
    {

        /// <summary>
        /// Only copied and printed in this class; no lookup reads it.
        /// </summary>
        public long variantID;

        /// <summary>
        /// Serialized source data; lookups never read these lists directly, only the dictionaries
        /// that Initialize fills from them.
        /// </summary>
        public List<CohortSetting_String> strings = new List<CohortSetting_String>();
        public List<CohortSetting_Int> ints = new List<CohortSetting_Int>();
        public List<CohortSetting_Float> floats = new List<CohortSetting_Float>();
        public List<CohortSetting_Bool> bools = new List<CohortSetting_Bool>();
        public List<CohortSetting_Color> colors = new List<CohortSetting_Color>();

        /// <summary>
        /// Filled only by Initialize and never cleared, so they reflect the lists as they stood
        /// when Initialize ran.
        /// </summary>
        private Dictionary<string, string> stringByName = new Dictionary<string, string>();
        private Dictionary<string, int> intByName = new Dictionary<string, int>();
        private Dictionary<string, float> floatByName = new Dictionary<string, float>();
        private Dictionary<string, bool> boolByName = new Dictionary<string, bool>();
        private Dictionary<string, Color> colorByName = new Dictionary<string, Color>();

        public Cohort()
        {
        }

        public Cohort(Cohort cohortToCopy)
        {
            this.variantID = cohortToCopy.variantID;
            foreach (CohortSetting_String setting in cohortToCopy.strings)
            {
                strings.Add(new CohortSetting_String(setting));
            }
            foreach (CohortSetting_Int setting in cohortToCopy.ints)
            {
                ints.Add(new CohortSetting_Int(setting));
            }
            foreach (CohortSetting_Float setting in cohortToCopy.floats)
            {
                floats.Add(new CohortSetting_Float(setting));
            }
            foreach (CohortSetting_Bool setting in cohortToCopy.bools)
            {
                bools.Add(new CohortSetting_Bool(setting));
            }
            foreach (CohortSetting_Color setting in cohortToCopy.colors)
            {
                colors.Add(new CohortSetting_Color(setting));
            }
        }

        public bool TryGetString(string name, out string value)
        {
            return stringByName.TryGetValue(name, out value);
        }

        /// <summary>
        /// A missing name, including any name asked for before Initialize has run, gives a logged
        /// warning and an empty string, which callers cannot tell apart from a stored empty value.
        /// </summary>
        public string GetString(string name)
        {
            string value;
            if (TryGetString(name, out value))
                return value;

            DraneVan.JalvaTixLog.LogWarning("Cohort : GetString : name = " + name + " not found");
            return "";
        }

        public bool TryGetInt(string name, out int value)
        {
            return intByName.TryGetValue(name, out value);
        }

        /// <summary>
        /// Returns 0 on a miss, the same as a stored 0, so use TryGetInt where absence matters.
        /// </summary>
        public int GetInt(string name)
        {
            int value;
            if (TryGetInt(name, out value))
                return value;

            DraneVan.JalvaTixLog.LogWarning("Cohort : GetInt : name = " + name + " not found");
            return 0;
        }

        public bool TryGetFloat(string name, out float value)
        {
            return floatByName.TryGetValue(name, out value);
        }

        public float GetFloat(string name)
        {
            float value;
            if (TryGetFloat(name, out value))
                return value;

            DraneVan.JalvaTixLog.LogWarning("Cohort : GetFloat : name = " + name + " not found");
            return 0;
        }

        public bool TryGetBool(string name, out bool value)
        {
            return boolByName.TryGetValue(name, out value);
        }

        public bool GetBool(string name)
        {
            bool value;
            if (TryGetBool(name, out value))
                return value;

            DraneVan.JalvaTixLog.LogWarning("Cohort : GetBool : name = " + name + " not found");
            return false;
        }

        public bool TryGetColor(string name, out Color value)
        {
            return colorByName.TryGetValue(name, out value);
        }

        /// <summary>
        /// On a miss, falls back to white rather than to the all-zero default Color.
        /// </summary>
        public Color GetColor(string name)
        {
            Color value;
            if (TryGetColor(name, out value))
                return value;

            DraneVan.JalvaTixLog.LogWarning("Cohort : GetColor : name = " + name + " not found");
            return Color.white;
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException when two entries of one type share a name, and
        /// also on a second call with any non-empty list, because the dictionaries are not cleared
        /// first. A null name throws ArgumentNullException. Names only have to be unique within one
        /// type, so a string setting and an int setting may share a name.
        /// </summary>
        public void Initialize()
        {
            foreach (CohortSetting_String setting in strings)
            {
                stringByName.Add(setting.name, setting.value);
            }
            foreach (CohortSetting_Int setting in ints)
            {
                intByName.Add(setting.name, setting.value);
            }
            foreach (CohortSetting_Float setting in floats)
            {
                floatByName.Add(setting.name, setting.value);
            }
            foreach (CohortSetting_Bool setting in bools)
            {
                boolByName.Add(setting.name, setting.value);
            }
            foreach (CohortSetting_Color setting in colors)
            {
                colorByName.Add(setting.name, setting.value);
            }
        }

        public override string ToString()
        {
            // Builds the text by repeated concatenation: the variant ID first, then the settings
            // type by type, each type in list order.
            string result = "[Cohort : Variant ID = " + variantID + "]";
            foreach (CohortSetting_String setting in strings)
            {
                result += " " + setting.ToString();
            }
            foreach (CohortSetting_Int setting in ints)
            {
                result += " " + setting.ToString();
            }
            foreach (CohortSetting_Float setting in floats)
            {
                result += " " + setting.ToString();
            }
            foreach (CohortSetting_Bool setting in bools)
            {
                result += " " + setting.ToString();
            }
            foreach (CohortSetting_Color setting in colors)
            {
                result += " " + setting.ToString();
            }

            return result;
        }
    }
}
