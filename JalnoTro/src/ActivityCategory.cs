namespace JalnoTro
{
    /// <summary>
    /// Known activitycategory.actcatid values; category 1 holds the after-school club's activities.
    /// </summary>
    public enum ActivityCategory : short
    {
        School = 1,
    }
}
