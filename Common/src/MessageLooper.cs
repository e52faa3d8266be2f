/*
 * Queues actions posted from any thread and runs them on whichever thread pumps the queue, either
 * by blocking in Run until Exit or by draining it in RunOnce. Exit completes the queue; once the
 * buffered actions are consumed, the completion cancels the token that keeps Run looping.
 */
using System;
using System.Threading;
using System.Threading.Tasks.Dataflow;

namespace Common
{
    /// <summary>
    /// 消息循环器。
    /// 线程安全。
    /// </summary>
    public class MessageLooper : Singleton<MessageLooper>
    {
        /// <summary>
        /// 取消标识。
        /// </summary>
        readonly CancellationTokenSource _source = new CancellationTokenSource();

        /// <summary>
        /// Action 消息队列。
        /// </summary>
        readonly BufferBlock<Action> _queue = new BufferBlock<Action>();

        /// <summary>
        /// 启动。
        /// </summary>
        public void Run()
        {
            while (!_source.IsCancellationRequested)
            {
                try
                {
                    // Receive blocks until an action arrives or the token is cancelled; a
                    // cancellation comes out as an exception, which is caught below.
                    var cb = _queue.Receive(_source.Token);

                    if (cb != null)
                    {
                        cb();
                    }
                }
                catch (Exception ex)
                {
                    // An exception from an action is logged and the loop goes on, so one failing
                    // action does not stop the looper.
                    Logger.Instance.LogException(ex);
                    continue;
                }
            }

            // The token source is disposed here, so Run can be used only once per instance.
            _source.Dispose();
        }

        /// <summary>
        /// 运行一次消息。
        /// </summary>
        public void RunOnce()
        {
            while (true)
            {
                Action cb;

                if (!_queue.TryReceive(out cb))
                {
                    break;
                }

                if (cb != null)
                {
                    // Nothing is caught here: an action that throws passes its exception to the
                    // caller, and the remaining actions stay queued.
                    cb();
                }
            }
        }

        /// <summary>
        /// 运行一次消息。
        /// </summary>
        /// <param name="maxTimeout">最大执行时间（秒）。</param>
        public void RunOnce(double maxTimeout)
        {
            var begin = DateTime.Now;

            while (true)
            {
                Action cb;

                if (!_queue.TryReceive(out cb))
                {
                    break;
                }

                if (cb != null)
                {
                    cb();
                }

                var elapsed = DateTime.Now - begin;

                // The limit is checked only after an action has run, so at least one action runs
                // and the last one may overrun the limit.
                if (elapsed.TotalSeconds > maxTimeout)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// 退出。
        /// </summary>
        public void Exit()
        {
            _queue.Complete();
            _queue.Completion.ContinueWith((task) =>
            {
                _source.Cancel();
            });
        }

        /// <summary>
        /// 投递 Action 消息。
        /// </summary>
        public void Post(Action action)
        {
            if (action != null)
            {
                // Null actions are dropped; after Exit the completed BufferBlock declines new
                // posts.
                _queue.Post(action);
            }
        }
    }
}
