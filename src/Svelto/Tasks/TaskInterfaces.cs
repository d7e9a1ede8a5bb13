/*
 * Task interfaces: plain tasks with an isDone flag, chained tasks that take a token, exception
 * holders, and pausable routines that are built through chained setters and then started, paused,
 * resumed or stopped.
 */
using System;
using System.Collections;

namespace Svelto.Tasks
{
    public interface IAbstractTask
    {
        bool isDone { get; }
    }

    public interface ITask : IAbstractTask
    {
        void Execute();
    }

    public interface ITaskExceptionHandler
    {
        Exception throwException { get; }
    }

    /// <summary>
    /// Setters return the routine itself so calls can be chained; both start methods take optional
    /// failure and stop callbacks and return an IEnumerator.
    /// </summary>
    public interface ITaskRoutine
    {
        ITaskRoutine SetEnumeratorProvider(Func<IEnumerator> taskGenerator);
        ITaskRoutine SetEnumerator(IEnumerator taskGenerator);
        ITaskRoutine SetScheduler(IRunner runner);
        IEnumerator Start(Action<PausableTaskException> onFail = null, Action onStop = null);
        IEnumerator ThreadSafeStart(Action<PausableTaskException> onFail = null, Action onStop = null);
        void Pause();
        void Resume();
        void Stop();
    }
}

namespace Svelto.Tasks.Experimental
{
    internal interface IChainLink<Token>
    {
        Token token { set; }
    }

    public interface ITaskChain<in Token> : IAbstractTask
    {
        void Execute(Token token);
    }
}

namespace Svelto.Tasks.Internal
{
    /// <summary>
    /// Pool contract for retrieving pausable tasks and pushing them back.
    /// </summary>
    internal interface IPausableTaskPool
    {
        ITaskRoutine RetrieveTaskFromPool();
        void PushTaskBack(PausableTask task);
    }
}
