using System;

namespace MilaLio.Utils
{
    /// <summary>
    /// A span of time from From to To.
    /// </summary>
    public interface IInterval
    {
        DateTime From { get; }
        DateTime To { get; }
        TimeSpan Length { get; }
    }
}
