/*
 * Tells a dataflow block to complete and blocks the caller until it finishes; an exception from a
 * faulted or cancelled completion is swallowed, so the call simply returns.
 */
using System.Threading.Tasks.Dataflow;

namespace Common
{
    public static class IDataflowBlockExtensions
    {
        public static void WaitComplete(this IDataflowBlock dataflowBlock)
        {
            dataflowBlock.Complete();

            try
            {
                dataflowBlock.Completion.Wait();
            }
            catch
            {
            }
        }
    }
}
