/*
 * Plain property bag holding the title, message and three button captions of a rating box.
 */
namespace PaperPlaneTools
{

    public class RateBoxTextSettings
    {
        public string Title { get; set; }

        public string Message { get; set; }

        public string RateButtonTitle { get; set; }

        public string PostponeButtonTitle { get; set; }

        public string RejectButtonTitle { get; set; }
    }
}
