using System;

namespace DraneVan
{

    /// <summary>
    /// One named value sent with an analytics event.
    /// </summary>
    [Serializable]
    public class EventProperty
    {

        public string name;
        public object value;

        /// <summary>
        /// Appends " | name = value" for each property, e.g. "event | level = 3".
        /// </summary>
        public static string AddToString(string text, EventProperty[] eventProperties)
        {
            if (eventProperties == null)
            {
                return text;
            }

            foreach (EventProperty eventProperty in eventProperties)
            {
                text += " | " + eventProperty.name + " = " + eventProperty.value;
            }
            return text;
        }

    }

}
