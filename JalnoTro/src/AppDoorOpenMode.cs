/*
 * Only two values, 0 and 1; every other member is an alias of one of them.
 */
namespace JalnoTro {
    public enum AppDoorOpenMode : short {
        AllAccessibleControllers = 0,
        OnlyFavouriteControllers = 1,
        AllAccessible = AllAccessibleControllers,
        ManuallyDefinedFavourites = OnlyFavouriteControllers,
        AllWithAUthority = AllAccessibleControllers, OnlySelected = OnlyFavouriteControllers,
    }
}
