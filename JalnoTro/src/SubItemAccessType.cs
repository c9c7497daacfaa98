namespace JalnoTro
{
    /// <summary>
    /// Zero stays Reserved, so a default value means neither All nor OnlySelected.
    /// </summary>
    public enum SubItemAccessType : short
    {
        Reserved = 0,
        All = 1,
        OnlySelected =2,
        // Names the admin client uses for the same values.
        AllSubItems = All,
        SelectedSubItems = OnlySelected,
        ItemOnly = 3,
        BlackList = 4,
    }
}
