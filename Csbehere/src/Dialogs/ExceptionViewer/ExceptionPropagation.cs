/*
 * Declares the three exception propagation choices None, Log and LogAndBT.
 */
namespace Csbehere.Dialogs.ExceptionViewer
{
    public enum ExceptionPropagation { None, Log, LogAndBT }
}
