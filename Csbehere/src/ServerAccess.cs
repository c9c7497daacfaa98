/*
 * Runs calls against the shared server connection instance with retry. The async core retries a
 * failing call and rethrows once its attempts run out. The no-throw variants wrap that core, or
 * for synchronous callbacks try exactly twice, and turn a final failure into an error prompt plus
 * a false success flag. Overloads taking a delegate without a result are adapted to the generic
 * ones by returning a dummy 0.
 */
using Csbehere.Dialogs.ExceptionViewer;
using System;
using System.Threading.Tasks;
using CalteTo;


namespace Csbehere
{
    public static class ServerAccess
    {

        /// <summary>
        /// Makes retries + 1 attempts in total, and an exception of any type counts as a failure.
        /// </summary>
        public static async Task<T> InvokeRetryAsync<T>(Func<ICSBehereSrvConnection, Task<T>> action, uint retries = 1)
        {
            while (true)
            {
                try
                {
                    return await action.Invoke(CSBehereSrvConnection.Instance);
                }
                catch (Exception)
                {
                    // The postfix decrement compares the old value: with retries = 1, the first
                    // failure sees 1 and loops again, and the second sees 0 and rethrows the
                    // original exception.
                    if (retries-- == 0)
                    {
                        throw;
                    }
                }
            }
        }

        public static async Task InvokeRetryAsync(Func<ICSBehereSrvConnection, Task> action, uint retries = 1)
        {
            await ServerAccess.InvokeRetryAsync<int>(async (cbha) => { await action(cbha); return 0; }, retries);
        }

        /// <summary>
        /// Returns (true, result) on success. Once all attempts fail, it shows the exception prompt
        /// and returns (false, default(T)), so the value is null or 0.
        /// </summary>
        public static async Task<(bool, T)> InvokeNoThrowAsync<T>(Func<ICSBehereSrvConnection, Task<T>> action, uint retries = 1)
        {
            try
            {
                T t = await ServerAccess.InvokeRetryAsync(action, retries);
                return (true, t);
            }
            catch (Exception e)
            {
                ExceptionViewerPrompt.PromptUserAsync(e, "Nepodařilo se navázat spojení k serveru, akce selhala. Zobrazit detaily výjimky?", "Chyba komunikace se serverem", ExceptionPropagation.LogAndBT);
                return (false, default(T));
            }
        }

        public static async Task<bool> InvokeNoThrowAsync(Func<ICSBehereSrvConnection, Task> action, uint retries = 1)
        {
            return (await ServerAccess.InvokeNoThrowAsync<int>(async (cbha) => { await action(cbha); return 0; }, retries)).Item1;
        }

        /// <summary>
        /// This synchronous variant tries the action at most twice, with no retry count, and
        /// prompts only if the second attempt also fails.
        /// </summary>
        public static bool InvokeNoThrow(Action<ICSBehereSrvConnection> action)
        {
            try
            {
                action(CSBehereSrvConnection.Instance);
                return true;
            }
            catch (Exception )
            {
                try
                {
                    action(CSBehereSrvConnection.Instance); // Dvakrát pro poctivost:
                    return true;
                }
                catch (Exception e)
                {
                    ExceptionViewerPrompt.PromptUserAsync(e, "Nepodařilo se navázat spojení k serveru, akce selhala. Zobrazit detaily výjimky?", "Chyba komunikace se serverem", ExceptionPropagation.LogAndBT);
                    return false;
                }
            }
        }

        /// <summary>
        /// Uses the same two-attempt scheme as the non-generic overload and pairs the action's
        /// result with a success flag.
        /// </summary>
        public static (bool, T) InvokeNoThrow<T>(Func<ICSBehereSrvConnection, T> action)
        {
            try
            {
                return (true, action(CSBehereSrvConnection.Instance));
            }
            catch (Exception )
            {
                try
                {
                    return (true, action(CSBehereSrvConnection.Instance)); // Dvakrát pro poctivost:
                }
                catch (Exception e)
                {
                    ExceptionViewerPrompt.PromptUserAsync(e, "Nepodařilo se navázat spojení k serveru, akce selhala. Zobrazit detaily výjimky?", "Chyba komunikace se serverem", ExceptionPropagation.LogAndBT);
                    return (false, default(T));
                }
            }

        }
    }
}
