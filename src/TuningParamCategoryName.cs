/*
 * Holds the category name "General" as one shared read-only string.
 */
namespace Main_App
{
    public static class TuningParamCategoryName
    {
        public static readonly string CATEGORY_NAME_IS_GENERAL = "General";
    }
}
