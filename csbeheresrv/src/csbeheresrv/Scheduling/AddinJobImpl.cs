/*
 * Addin job that prints a greeting with the given argument and returns success with that text.
 */
using System;
using System.Linq;
using MilaLio.Scheduling.Jobs;

namespace csbeheresrv.Scheduling
{
    public class AddinJobImpl : AddinJob
    {
        public override (bool, string) DoJob(string testArg)
        {
            var message = $"Hello from an addin + arg '{testArg}'";
            Console.WriteLine(message);
            return (true, message);
        }
    }
}
