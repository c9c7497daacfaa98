/*
 * Lists job states; Unknown comes first, so it is the default value.
 */
namespace Csbehere.Modules.Scheduling
{
    public enum JobState { Unknown, LoadingFailed, New, Expired, OK };
}
