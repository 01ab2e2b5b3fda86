/*
 * Checks the Task scheduler: Task.Run runs a coroutine to its first yield at once, and each
 * Task.UpdateAll(ms) resumes it with the clock at ms. Yielding null waits one update, a number
 * waits that many milliseconds, and Task.Call(child) waits for the child to end. The SetLeave
 * callbacks and the ExceptionHandler are checked for both normal and failing ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Xunit;

public class TaskTests
{
    /// <summary>
    /// xUnit builds a new instance per test, so each test starts with an empty log.
    /// </summary>
    List<string> _log = new List<string>();

    IEnumerator Child()
    {
        _log.Add("child start");
        yield return 50;
        _log.Add("child end");
    }

    IEnumerator Parent()
    {
        _log.Add("start");
        yield return null;
        _log.Add("frame");
        yield return 100;
        _log.Add("waited");
        yield return Task.Call(Child());
        _log.Add("after child");
    }

    [Fact]
    public void WaitsForFrameMillisecondsAndCalledChild()
    {
        Task.UpdateAll(0);
        var task = Task.Run(Parent());
        Assert.Equal(new[] { "start" }, _log);
        // The 100 ms wait starts at 10, so 90 is early and 110 resumes it. The child starts in
        // that same update, and its 50 ms wait ends at 160, not 150.
        Task.UpdateAll(10);
        Assert.Equal("frame", _log[^1]);
        Task.UpdateAll(90);
        Assert.Equal("frame", _log[^1]);
        Task.UpdateAll(110);
        Assert.Equal(new[] { "start", "frame", "waited", "child start" }, _log);
        Task.UpdateAll(150);
        Assert.Equal("child start", _log[^1]);
        Task.UpdateAll(160);
        Assert.Equal(new[] { "child end", "after child" }, _log.GetRange(4, 2));
        Assert.True(task.IsDone);
    }

    IEnumerator WithLeave(bool fail)
    {
        Task.SetLeave(() => _log.Add("leave"));
        yield return null;
        if (fail)
            throw new InvalidOperationException("boom");
        _log.Add("end");
    }

    [Fact]
    public void SetLeaveFiresOnceAtTheEndAndOnAnException()
    {
        Task.Run(WithLeave(false));
        Task.UpdateAll(0);
        Task.UpdateAll(1);
        Assert.Equal(new[] { "end", "leave" }, _log);

        var caught = new List<Exception>();
        // A handler returning true swallows the exception and ends the task, while one returning
        // false makes UpdateAll rethrow. Either way the leave callback runs, giving four entries.
        Task.ExceptionHandler = e => { caught.Add(e); return true; };
        try
        {
            var task = Task.Run(WithLeave(true));
            Task.UpdateAll(2);
            Assert.True(task.IsDone);
            Assert.Single(caught);
            Assert.Equal(new[] { "end", "leave", "leave" }, _log);

            Task.ExceptionHandler = e => false;
            Task.Run(WithLeave(true));
            Assert.Throws<InvalidOperationException>(() => Task.UpdateAll(3));
            Assert.Equal(4, _log.Count);
        }
        finally
        {
            Task.ExceptionHandler = null;
        }
    }
}
