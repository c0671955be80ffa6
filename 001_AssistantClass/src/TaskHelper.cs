/*
 * Keeps two per-thread stores keyed by the managed thread id: a count of pending tasks and a list
 * of tracked exceptions. Each method reads the calling thread's id and touches only that thread's
 * entry, so callers on one thread must increase, reduce and remove on that same thread. The
 * counter dictionary is guarded by one lock object and the exception dictionary by locking the
 * dictionary itself. Remove calls drop a thread's entry, after which the count reads as zero and a
 * new empty exception list is created on the next request.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AssistantClass {
    /// <summary>
    /// Description: 任务计数与运行时错误辅助
    /// </summary>
    public class TaskHelper {

        #region 任务计数与运行时错误
        //互斥对象
        private static object waitTaskLocker = new object();
        //任务线程队列
        private static System.Collections.Generic.Dictionary<int, int> waitTaskPool = new System.Collections.Generic.Dictionary<int, int>();
        //线程异常队列
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.IList<Exception>> exceptionTrackPool = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.IList<Exception>>();

        /// <summary>
        /// 添加新的计数器
        /// </summary>
        public static void IncreaseWaitTask() {
            lock (waitTaskLocker) {
                int threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
                // GetWaitTaskCount takes the same lock again; C# monitors are re-entrant on the
                // owning thread, so this nested call does not block. A thread with no entry starts
                // from 0, so the first increase stores 1.
                int waitTask = GetWaitTaskCount();
                waitTask++;
                waitTaskPool[threadId] = waitTask;
                System.Diagnostics.Debug.Assert(waitTask >= 0, "任务队列异常！");
                System.Diagnostics.Debug.WriteLine(string.Format("增加等待任务，完成后状态（线程ID：任务数）{0}:{1}", threadId, waitTask), "INFO");
            }
        }

        /// <summary>
        /// 减少计数器，计数器尝试归零
        /// </summary>
        public static void ReduceWaitTask() {
            lock (waitTaskLocker) {
                int threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
                int waitTask = GetWaitTaskCount();
                // A thread must have increased before it can reduce; with no entry this throws
                // rather than storing -1. The count is read before the check but is only used
                // after it passes.
                if (!waitTaskPool.ContainsKey(threadId)) {
                    throw new Exception("没有找到等待任务队列计数器！");
                }
                // Trace: two increases then one reduce on thread 7 leaves 7 mapped to 1. The entry
                // stays in the pool even at 0 until RemoveWaitTask is called.
                waitTask--;
                waitTaskPool[threadId] = waitTask;
                // The assertion only acts in debug builds, where it flags a count that has gone
                // below zero.
                System.Diagnostics.Debug.Assert(waitTask >= 0, "任务队列异常！");
                System.Diagnostics.Debug.WriteLine(string.Format("减少等待任务，完成后状态（线程ID：任务数）{0}:{1}", threadId, waitTask), "INFO");
                
            }
        }

        /// <summary>
        /// 移除任务队列计数
        /// </summary>
        public static void RemoveWaitTask() {
            lock (waitTaskLocker) {
                int threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
                // Removing a thread that never increased is a no-op, so this may be called
                // unconditionally at the end of a thread's work.
                if (waitTaskPool.ContainsKey(threadId)) {
                    waitTaskPool.Remove(threadId);
                    System.Diagnostics.Debug.WriteLine(string.Format("移除任务队列(线程ID)：{0}", threadId), "INFO");
                }
            }
        }

        /// <summary>
        /// 取得计数器的值
        /// </summary>
        public static int GetWaitTaskCount() {
            lock (waitTaskLocker) {
                int threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
                // A missing entry reads as 0, so a removed thread and a thread that never started
                // look the same.
                int waitTask = 0;
                if (waitTaskPool.ContainsKey(threadId)) {
                    waitTask = waitTaskPool[threadId];
                }
                return waitTask;
            }
        }

        /// <summary>
        /// 取得异常信息队列
        /// </summary>
        public static System.Collections.Generic.IList<Exception> GetExceptionTrack() {
            int threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
            // The list is created on first request, so callers never get null; the pool is only
            // read and written under the lock, since other threads add and remove their entries.
            lock (exceptionTrackPool) {
                if (!exceptionTrackPool.ContainsKey(threadId)) {
                    exceptionTrackPool[threadId] = new List<Exception>();
                }
                return exceptionTrackPool[threadId];
            }
        }

        /// <summary>
        /// 添加异常信息跟踪
        /// </summary>
        public static void AddExceptionTrack(Exception ex) {
            int threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
            IList<Exception> list = GetExceptionTrack();
            // The unlocked check skips the lock when the exception is already tracked; the second
            // check inside the lock keeps one exception from being added twice.
            if (!list.Contains(ex)) {
                lock (exceptionTrackPool) {
                    if (!list.Contains(ex)) {
                        list.Add(ex);
                    }
                }
                System.Diagnostics.Debug.Assert(ex != null, "ex未初始化！");
                System.Diagnostics.Debug.WriteLine(string.Format("增加异常信息跟踪队列，完成后状态（线程ID：异常数）{0}:{1}", threadId, list.Count), "INFO");
            }
        }

        /// <summary>
        /// 移除异常信息跟踪
        /// </summary>
        public static void RemoveExceptionTrack() {
            int threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
            // Discards the whole list for this thread, so lists obtained earlier from
            // GetExceptionTrack are no longer in the pool.
            lock (exceptionTrackPool) {
                if (exceptionTrackPool.ContainsKey(threadId)) {
                    exceptionTrackPool.Remove(threadId);
                    System.Diagnostics.Debug.WriteLine(string.Format("移除异常信息跟踪队列，完成后状态（线程ID：异常数）{0}:{1}", threadId, 0), "INFO");
                }
            }
        }

        #endregion


    }
}
