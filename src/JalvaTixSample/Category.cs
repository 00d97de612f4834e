namespace JalvaTixSample
{

    /// <summary>
    /// Component-menu name of the sample's components.
    /// </summary>
    public static class Category
    {

        public const string JalvaTixSample = "JalvaTixSample";

    }

}
