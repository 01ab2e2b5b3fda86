/*
 * Runs parse handlers on one background thread. Add enqueues under a lock and signals the event.
 * The worker dequeues one item at a time, times the handler and logs its duration.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;

internal class ParseDataThread
{
    private class DataInfo
    {
        public string name;
        public byte[] data;
        public ParseDataHandler handler;
    }

    private Queue<DataInfo> _data_list;
    /// <summary>
    /// Auto-reset, so one Set wakes the worker once. Items added meanwhile are drained by the loop.
    /// </summary>
    private AutoResetEvent _has_data_event;
    private Thread _thread;
    private bool _can_stop;

    public ParseDataThread()
    {
        _data_list = new Queue<DataInfo>();
        _thread = new Thread(_ParseDataFunc);
        _has_data_event = new AutoResetEvent(false);
        _can_stop = false;
        _thread.Start();
    }

    public void Add(string name, byte[] data, ParseDataHandler handler)
    {
        var info = new DataInfo();
        info.name = name;
        info.data = data;
        info.handler = handler;
        lock (_data_list)
        {
            _data_list.Enqueue(info);
        }
        _has_data_event.Set();
    }

    /// <summary>
    /// Items still queued are parsed before exit, because the stop flag is only checked when the
    /// queue is empty.
    /// </summary>
    public void Destroy()
    {
        _can_stop = true;
        _has_data_event.Set();
    }

    /// <summary>
    /// WaitOne(1000) means the loop rechecks the queue and stop flag at least once a second even
    /// without a signal. A handler exception is logged by message, and the loop moves on.
    /// </summary>
    private void _ParseDataFunc(object param)
    {
        Log.LogGameState("_ParseDataFunc, start");
        var sw = new Stopwatch();
        while (true)
        {
            DataInfo info = null;
            lock (_data_list)
            {
                if (_data_list.Count > 0)
                {
                    info = _data_list.Dequeue();
                }
            }

            // if no task
            if (info == null)
            {
                if (_can_stop)
                    break;
                _has_data_event.WaitOne(1000);
                continue;
            }

            sw.Reset();
            sw.Start();
            try
            {
                info.handler(info.name, info.data);
            }
            catch (Exception e)
            {
                Log.LogError("parse error! name:{0}, error:{1}", info.name, e.Message);
            }
            sw.Stop();
			Log.LogGameState("_ParseDataFunc, parse, name:{0}, time:{1}", info.name, sw.ElapsedMilliseconds);
        }
        Log.LogGameState("_ParseDataFunc, done");
    }
}
