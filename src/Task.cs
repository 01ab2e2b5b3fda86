using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Coroutine scheduler stepped by UpdateAll (App calls it every frame with Time.time in ms).
/// What a coroutine yields: null = go on at the next UpdateAll; an int N = wait N ms;
/// the Task that Task.Call returned = wait until that coroutine ends (it goes on at once then).
/// </summary>
public class Task
{
    /// <summary>Gets an exception thrown by a coroutine; true = handled, false = it is rethrown.</summary>
    public static Func<Exception, bool> ExceptionHandler;

    static List<Task> s_tasks = new List<Task>();
    static Task s_current;
    static int s_now_ms;

    bool _run_at_once;
    IEnumerator _co;
    int _wake_ms;
    Task _waiting;      // the task that yielded this one, going on when this one ends
    Action _leave;

    /// <summary>run_at_once: Start runs the first step at once, else at the next UpdateAll.</summary>
    public Task(bool run_at_once)
    {
        _run_at_once = run_at_once;
    }

    internal bool IsDone { get { return _co == null; } }

    public void Start(IEnumerator co)
    {
        _co = co;
        _wake_ms = int.MinValue;
        s_tasks.Add(this);
        if (_run_at_once)
            Step();
    }

    /// <summary>Starts co; its first step runs at once.</summary>
    public static Task Run(IEnumerator co)
    {
        var task = new Task(true);
        task.Start(co);
        return task;
    }

    /// <summary>Starts co at once; yield the result to wait until co ends.</summary>
    public static Task Call(IEnumerator co)
    {
        return Run(co);
    }

    /// <summary>Calls leave once when the running coroutine ends (finished, broken off or thrown).</summary>
    public static void SetLeave(Action leave)
    {
        if (s_current == null)
            throw new InvalidOperationException("Task.SetLeave outside a running task");
        s_current._leave += leave;
    }

    public static void UpdateAll(int now_ms)
    {
        // A clock set back (a new run of the engine loop) keeps the waits that are left.
        foreach (var task in s_tasks)
            if (now_ms < s_now_ms && task._wake_ms != int.MinValue)
                task._wake_ms -= s_now_ms - now_ms;
        s_now_ms = now_ms;
        foreach (var task in s_tasks.ToArray())
        {
            if (task._co != null && task._wake_ms <= now_ms && !IsWaiting(task))
                task.Step();
        }
    }

    static bool IsWaiting(Task task)
    {
        var child = task._co.Current as Task;
        return child != null && !child.IsDone;
    }

    void Step()
    {
        var last = s_current;
        s_current = this;
        try
        {
            while (true)
            {
                bool more;
                try
                {
                    more = _co.MoveNext();
                }
                catch (Exception e)
                {
                    End();
                    if (ExceptionHandler == null || !ExceptionHandler(e))
                        throw;
                    return;
                }
                if (!more)
                {
                    End();
                    return;
                }
                var cur = _co.Current;
                var child = cur as Task;
                if (child != null)
                {
                    if (child.IsDone)
                        continue;
                    child._waiting = this;
                    return;
                }
                _wake_ms = cur is int ? s_now_ms + (int)cur : int.MinValue;
                return;
            }
        }
        finally
        {
            s_current = last;
        }
    }

    void End()
    {
        _co = null;
        s_tasks.Remove(this);
        var leave = _leave;
        _leave = null;
        if (leave != null)
            leave();
        var waiting = _waiting;
        _waiting = null;
        if (waiting != null && waiting._co != null)
            waiting.Step();
    }
}
