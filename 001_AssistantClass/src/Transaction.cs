/*
 * Runs database work inside one SqlTransaction per managed thread, kept in a static synchronized
 * Hashtable keyed by ManagedThreadId so that calls on the same thread find the same transaction.
 * Each TransactionProcess overload raises the TaskHelper wait-task count and calls
 * BeginTransaction, which opens a connection and transaction only if the thread has none. It then
 * runs the delegate, lowers the count and calls TryCommitTransaction, which commits only at a
 * count of zero, so nested calls share the outer transaction and only the outermost one finishes
 * it. On failure the exception goes into the TaskHelper exception track, and
 * TryRollBackTransaction rolls back when the count is at or below zero. Commit and rollback both
 * end in EndTransaction, which drops the thread's pool entry and disposes the connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Data.SqlClient;
using System.Configuration;
using System.Data;
using System.Threading;
using System.Diagnostics;

namespace AssistantClass
{
    /// <summary>
    /// 事务处理
    /// </summary>
    public class Transaction
    {
        #region 属性
        //定义事务池
        private static IDictionary TransactionPool = Hashtable.Synchronized(new Hashtable());
        /// <summary>
        /// 创建数据库连接
        /// </summary>
        private SqlConnection NewConn
        {
            get
            {
                // Each read of NewConn builds and opens a separate connection from the appSettings
                // connection string; in this class it is released only through EndTransaction,
                // reached via the transaction's Connection property.
                SqlConnection conn = new SqlConnection(ConfigurationSettings.AppSettings["key001"]);
                // A freshly constructed SqlConnection is Closed, so this branch opens it on every
                // read.
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                return conn;
            }
        }
        #endregion

        /// <summary>
        /// 开启事务
        /// </summary>
        private object BeginTransaction()
        {
            // The TransactionProcess overloads use this, so their transactions run at
            // ReadUncommitted unless the public overload was called first on the same thread with
            // another level.
            return this.BeginTransaction(IsolationLevel.ReadUncommitted);
        }

        /// <summary>
        /// 开启事务
        /// </summary>
        public object BeginTransaction(IsolationLevel isolation_level)
        {
            SqlConnection conn = null;
            SqlTransaction trans = null;

            Int32 tid = Thread.CurrentThread.ManagedThreadId; //线程ID

            // When the thread already has a pooled transaction, nothing new is opened and
            // isolation_level is ignored; the existing transaction is returned.
            if (!TransactionPool.Contains(tid))
            {
                conn = NewConn;
                trans = conn.BeginTransaction(isolation_level);
                TransactionPool.Add(tid, trans);
                Debug.WriteLine("开始事务(新建)->" + tid, "INFO");
            }
            else
            {
                Debug.WriteLine("开始事务(已存在)->" + tid, "INFO");
            }

            // Reading back through the pool makes both branches return the same stored
            // SqlTransaction, typed as object.
            return TransactionPool[tid] as SqlTransaction;
        }

        /// <summary>
        /// 提交事务
        /// </summary>
        public void CommitTransaction()
        {
            SqlConnection conn = null;

            try
            {
                // GetTransaction returns null when the thread has no entry, and it also removes an
                // entry whose transaction has lost its connection.
                SqlTransaction trans = GetTransaction();

                if (trans != null)
                {
                    Debug.WriteLine("提交事务->" + Thread.CurrentThread.ManagedThreadId, "INFO");
                    // The connection is captured before Commit because a committed SqlTransaction
                    // reports a null Connection, and the finally block needs it in order to
                    // dispose it.
                    conn = trans.Connection;
                    trans.Commit();
                }
                else
                {
                    Debug.WriteLine("提交事务(不存在此事务)->" + Thread.CurrentThread.ManagedThreadId, "INFO");
                }
            }
            finally
            {
                // This runs even when Commit throws, so the thread's pool entry is removed and the
                // connection disposed either way; with no transaction, conn is null and only the
                // entry is removed.
                EndTransaction(conn);
            }
        }

        /// <summary>
        /// 回滚事务
        /// </summary>
        public void RollBackTransaction()
        {
            SqlConnection conn = null;

            try
            {
                SqlTransaction trans = GetTransaction();

                if (trans != null)
                {
                    Debug.WriteLine("回滚事务->" + Thread.CurrentThread.ManagedThreadId, "INFO");
                    // Captured before Rollback for the same reason as in CommitTransaction, since
                    // Connection is null afterwards.
                    conn = trans.Connection;
                    trans.Rollback();
                }
                else
                {
                    Debug.WriteLine("回滚事务(不存在此事务)->" + Thread.CurrentThread.ManagedThreadId, "INFO");
                }
            }
            finally
            {
                EndTransaction(conn);
            }
        }

        /// <summary>
        /// 获取当前线程对应的事务
        /// </summary>
        /// <returns></returns>
        public SqlTransaction GetTransaction()
        {
            Int32 tid = Thread.CurrentThread.ManagedThreadId;

            if (TransactionPool.Contains(tid))
            {
                SqlTransaction trans = TransactionPool[tid] as SqlTransaction;

                // A pooled transaction with a null Connection has already been committed or rolled
                // back; dropping the entry lets the next BeginTransaction on this thread open a
                // fresh one.
                if (trans != null && trans.Connection == null)
                {
                    Debug.WriteLine("获取事务->事务的连接未初始化" + tid, "ERROR");
                    EndTransaction(null);
                    return null;
                }

                Debug.WriteLine("获取事务->" + tid, "INFO");

                return trans;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 关闭数据库连接和事务
        /// </summary>
        /// <param name="disposeConnection"></param>
        private void EndTransaction(SqlConnection disposeConnection)
        {
            Int32 tid = Thread.CurrentThread.ManagedThreadId;

            // Hashtable.Remove does not throw for a missing key, so this can run when the thread
            // has no entry.
            TransactionPool.Remove(tid);

            if (disposeConnection != null)
            {
                disposeConnection.Dispose();
            }
            Debug.WriteLine("事务池中还剩事务数->" + TransactionPool.Count, "INFO");
        }

        /// <summary>
        /// 执行带事务的操作
        /// </summary>
        public void TransactionProcess(System.Action action)
        {
            if (action == null)
            {
                return;
            }

            Debug.WriteLine(string.Format("开始PImageButtonTransactionProcess（线程ID）{0}", Thread.CurrentThread.ManagedThreadId), "INFO");

            bool complete = false;

            try
            {
                // The assert expects a count of zero, so this overload is meant to be the
                // outermost call on the thread; Debug.Assert only acts in debug builds.
                Debug.Assert(TaskHelper.GetWaitTaskCount() == 0, "PImageButtonTransactionProcess不是最外层调用！");
                TaskHelper.IncreaseWaitTask();
                BeginTransaction();

                //执行操作
                action();
            }
            catch (ThreadAbortException)
            {
                Debug.WriteLine(string.Format("  进入TransactionProcess-ThreadAbortException（线程ID）{0}", Thread.CurrentThread.ManagedThreadId), "INFO");

                // The runtime rethrows a ThreadAbortException at the end of this catch. Before
                // that, the transaction is committed only if the exception track holds nothing but
                // thread aborts; otherwise complete stays false and the finally block rolls back.
                Exception preException = TaskHelper.GetExceptionTrack().FirstOrDefault(p => !(p is ThreadAbortException));

                if (preException == null)
                {
                    complete = true;

                    TaskHelper.ReduceWaitTask();
                    TryCommitTransaction();
                }
            }
            catch
            {
                // Setting complete first keeps the finally block from lowering the count and
                // finishing the transaction a second time.
                complete = true;
                Debug.WriteLine(string.Format("  进入TransactionProcess-catch（线程ID）{0}", Thread.CurrentThread.ManagedThreadId), "INFO");

                TaskHelper.ReduceWaitTask();
                TryRollBackTransaction();

                throw;
            }
            finally
            {
                if (!complete)
                {
                    Debug.WriteLine(string.Format("完成TransactionProcess-finally（线程ID）{0}", Thread.CurrentThread.ManagedThreadId), "INFO");

                    complete = true;

                    TaskHelper.ReduceWaitTask();

                    // An exception that an inner TransactionProcess call recorded and rethrew
                    // stays in the exception track even if action caught it. A normal return can
                    // therefore still end in rollback here, with the first tracked exception
                    // wrapped in FriendlyException.
                    Exception ex = TaskHelper.GetExceptionTrack().FirstOrDefault();

                    if (ex == null)
                        TryCommitTransaction();
                    else
                    {
                        TryRollBackTransaction();
                        throw new FriendlyException(ex.Message, ex);
                    }
                }
            }
        }

        /// <summary>
        /// 执行带事务的操作
        /// </summary>
        public void TransactionProcess(System.Action action = null, System.Action callback = null, System.Action<Exception> failCallback = null)
        {
            // exception is set only in the catch block, so callback runs in finally only after
            // success, including when action is null and nothing is opened.
            Exception exception = null;

            try
            {
                if (action != null)
                {
                    // For example, an outer call raises the count to 1 and opens the transaction,
                    // and a nested call raises it to 2 and reuses it. The nested call lowers it to
                    // 1, so its TryCommitTransaction does nothing; the outer call lowers it to 0
                    // and commits.
                    TaskHelper.IncreaseWaitTask();
                    //开启事务
                    BeginTransaction();

                    //执行操作
                    action();

                    TaskHelper.ReduceWaitTask();
                    TryCommitTransaction();
                }
            }
            catch (Exception ex)
            {
                exception = ex;

                // The exception is recorded before the rollback attempt; TryRollBackTransaction
                // clears the track only when it actually rolls back, at a count of zero or below.
                TaskHelper.AddExceptionTrack(ex);

                if (action != null)
                {
                    // A failed outermost commit has already brought the count to zero.
                    if (TaskHelper.GetWaitTaskCount() > 0) TaskHelper.ReduceWaitTask();
                    // Inside a nested call the count is still positive here, so nothing is rolled
                    // back yet; the rethrow below carries the failure to the enclosing call, which
                    // rolls back the shared transaction.
                    TryRollBackTransaction();
                }

                if (failCallback != null)
                {
                    failCallback(ex);

                    // After failCallback runs, the exception is rethrown only while the count is
                    // non-zero, as inside an enclosing call; at the outermost level it is
                    // swallowed once the rollback is done.
                    if (TaskHelper.GetWaitTaskCount() != 0)
                    {
                        throw;
                    }
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                if (exception == null)
                {
                    if (callback != null)
                    {
                        callback();
                    }
                }
            }
        }

        /// <summary>
        /// 执行带事务的操作
        /// </summary>
        public void TransactionProcess<T>(Action<T> action = null, T arg = default(T), Action callback = null, Action<Exception> failCallback = null)
        {
            // This follows the same flow as the Action overload above, passing arg to action; a
            // null action still lets callback run.
            Exception exception = null;

            try
            {
                if (action != null)
                {
                    TaskHelper.IncreaseWaitTask();
                    BeginTransaction();
                    action(arg);
                    TaskHelper.ReduceWaitTask();
                    TryCommitTransaction();
                }
            }
            catch (Exception ex)
            {
                exception = ex;

                TaskHelper.AddExceptionTrack(ex);

                if (action != null)
                {
                    // A failed outermost commit has already brought the count to zero.
                    if (TaskHelper.GetWaitTaskCount() > 0) TaskHelper.ReduceWaitTask();
                    TryRollBackTransaction();
                }

                if (failCallback != null)
                {
                    failCallback(ex);

                    if (TaskHelper.GetWaitTaskCount() != 0)
                    {
                        throw;
                    }
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                if (exception == null)
                {
                    if (callback != null)
                    {
                        callback();
                    }
                }
            }
        }

        /// <summary>
        /// 执行带事务的操作
        /// </summary>
        public TResult TransactionProcess<TResult>(Func<TResult> func)
        {
            try
            {
                // When func is null nothing is opened and default(TResult) is returned.
                TResult result = default(TResult);

                if (func != null)
                {
                    TaskHelper.IncreaseWaitTask();
                    //开启事务
                    BeginTransaction();

                    //执行操作
                    result = func();

                    TaskHelper.ReduceWaitTask();
                    TryCommitTransaction();
                }

                return result;
            }
            catch (Exception ex)
            {
                TaskHelper.AddExceptionTrack(ex);

                if (func != null)
                {
                    // A failed outermost commit has already brought the count to zero.
                    if (TaskHelper.GetWaitTaskCount() > 0) TaskHelper.ReduceWaitTask();
                    TryRollBackTransaction();
                }

                // There is no failCallback here, so every failure is rethrown after the rollback
                // attempt, at every nesting level.
                throw;
            }
        }

        /// <summary>
        /// 执行带事务的操作
        /// </summary>
        public TResult TransactionProcess<T, TResult>(Func<T, TResult> func, T arg)
        {
            try
            {
                // Same flow as the Func<TResult> overload, with arg passed to func.
                TResult result = default(TResult);

                if (func != null)
                {
                    TaskHelper.IncreaseWaitTask();
                    //开启事务
                    BeginTransaction();

                    result = func(arg);

                    TaskHelper.ReduceWaitTask();
                    TryCommitTransaction();
                }

                return result;
            }
            catch (Exception ex)
            {
                TaskHelper.AddExceptionTrack(ex);

                if (func != null)
                {
                    // A failed outermost commit has already brought the count to zero.
                    if (TaskHelper.GetWaitTaskCount() > 0) TaskHelper.ReduceWaitTask();
                    TryRollBackTransaction();
                }

                throw;
            }
        }

        /// <summary>
        /// 回滚事务。仅当总任务数未发生改变时回滚
        /// </summary>
        public void TryRollBackTransaction()
        {
            Int32 tid = Thread.CurrentThread.ManagedThreadId;

            // This rolls back at zero and also when the count has gone below zero, which then
            // throws after the rollback; with a positive count it does nothing and leaves rollback
            // to the outermost call.
            int waitTaskCount = TaskHelper.GetWaitTaskCount();

            if (waitTaskCount <= 0)
            {
                try
                {
                    RollBackTransaction();
                    Debug.WriteLine(string.Format("回滚事务，完成后状态（线程ID：任务数）{0}:{1}", tid, waitTaskCount), "INFO");
                    if (waitTaskCount < 0)//清理标志有问题
                    {
                        throw new Exception(string.Format("ERROR:回滚事务，完成后状态（线程ID：任务数）{0}:{1}", tid, waitTaskCount));
                    }
                }
                finally
                {
                    // The finally block clears the wait-task and exception-track state even when
                    // RollBackTransaction or the negative-count check throws.
                    TaskHelper.RemoveWaitTask();
                    TaskHelper.RemoveExceptionTrack();
                }
            }
        }

        /// <summary>
        /// 提交事务。仅当总任务数未发生改变时提交
        /// </summary>
        public void TryCommitTransaction()
        {
            int tid = Thread.CurrentThread.ManagedThreadId;

            int waitTaskCount = TaskHelper.GetWaitTaskCount();

            // This commits only at exactly zero. If CommitTransaction throws, the clean-up below
            // is skipped; the caller's catch then reaches TryRollBackTransaction, which finds no
            // transaction and clears the state.
            if (waitTaskCount == 0)
            {
                CommitTransaction();
                Debug.WriteLine(string.Format("提交事务，完成后状态（线程ID：任务数）{0}:{1}", tid, waitTaskCount), "INFO");

                TaskHelper.RemoveWaitTask();
                TaskHelper.RemoveExceptionTrack();
            }
        }
    }
}
