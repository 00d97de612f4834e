namespace DraneVan
{

    /// <summary>
    /// Component-menu name of the SDK's internal components.
    /// </summary>
    public static class InternalCategory
    {

        public const string JalvaTixInternal = "JalvaTixInternal";

    }

}
