// Stand-in for DataGridExtensions' DataGridFilter: the type that the filter templates of columns are keyed by
// (ComponentResourceKey(typeof(DataGridFilter), column type)).
namespace DataGridExtensions
{
    public static class DataGridFilter
    {
    }
}
