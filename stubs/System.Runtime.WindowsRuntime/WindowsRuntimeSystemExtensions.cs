// Stand-in for System.Runtime.WindowsRuntime.dll: the GetAwaiter extensions that let C# await the
// operations of the Windows Runtime stand-in (stubs/Windows).
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Windows.Foundation;

namespace System
{
    public static class WindowsRuntimeSystemExtensions
    {
        public static TaskAwaiter<TResult> GetAwaiter<TResult>(this IAsyncOperation<TResult> source)
        {
            var done = new TaskCompletionSource<TResult>();
            source.Completed = (operation, status) => Finish(done, status, operation.GetResults);
            return done.Task.GetAwaiter();
        }

        public static TaskAwaiter GetAwaiter(this IAsyncAction source)
        {
            var done = new TaskCompletionSource<bool>();
            source.Completed = (action, status) => Finish(done, status, () => { action.GetResults(); return true; });
            return ((Task)done.Task).GetAwaiter();
        }

        private static void Finish<TResult>(TaskCompletionSource<TResult> done, AsyncStatus status, Func<TResult> results)
        {
            if (status == AsyncStatus.Canceled)
            {
                done.SetCanceled();
                return;
            }
            try { done.SetResult(results()); }
            catch (Exception e) { done.SetException(e); }
        }
    }
}
