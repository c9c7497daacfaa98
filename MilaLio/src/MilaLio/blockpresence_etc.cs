/*
 * Plain holder grouping a block presence result with a vacation and an activity.
 */
using JalnoTro;

namespace MilaLio
{
    public class blockpresence_etc
    {
        public computeblockpresence_Result bp { get; set; }
        public vacation vac { get; set; }
        public activity act { get;set; }
    }
}
