/*
 * Holds one exception-log record for display. The second constructor replaces the default tab
 * title; the first keeps it.
 */
using JalnoTro;

namespace Csbehere.Modules.ExceptionLog
{
    class ExceptionLogVM
    {
        public exceptionlog exlog { get; }
        public string TabTitle { get; } = "Detail chyby";
        public ExceptionLogVM(exceptionlog el)
        {
            exlog = el;
        }
        public ExceptionLogVM(exceptionlog el, string title)
        {
            exlog = el;
            TabTitle = title;
        }
    }
}
