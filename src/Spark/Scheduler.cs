using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spark
{
	/// <summary>
	/// Callbacks stepped once a frame, with times in milliseconds. Tasks are made through a Proxy,
	/// which removes all of its own when it is disposed.
	/// </summary>
	public static class Scheduler
	{
		class Task
		{
			public Proxy owner;
			public int id;
			public Action callback;
			public int interval;
			public int times;
			public bool unscaled;
			public float due;
			public bool removed;
		}

		// Steps the scheduler each frame.
		class Runner : MonoBehaviour
		{
			void Update()
			{
				Step();
			}
		}

		static readonly List<Task> tasks = new List<Task>();
		static Runner runner;
		static int lastId;
		static float now, unscaledNow;

		static void Step()
		{
			now += Time.deltaTime * 1000;
			unscaledNow += Time.unscaledDeltaTime * 1000;
			foreach (Task t in tasks.ToArray())
			{
				if (t.removed || (t.unscaled ? unscaledNow : now) < t.due)
					continue;
				if (t.times > 0 && --t.times == 0)
					Remove(x => x == t);
				t.due += t.interval;
				try
				{
					t.callback();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}

		// times: how often it fires, 0 for ever.
		static int Add(Proxy owner, Action callback, int delay, int interval, int times, bool unscaled)
		{
			if (callback == null)
				throw new ArgumentNullException("callback");
			if (runner == null)
			{
				var go = new GameObject("Spark.Scheduler");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<Runner>();
			}
			var task = new Task { owner = owner, id = ++lastId, callback = callback, interval = interval, times = times, unscaled = unscaled };
			task.due = (unscaled ? unscaledNow : now) + delay;
			tasks.Add(task);
			return task.id;
		}

		static bool Remove(Predicate<Task> match)
		{
			bool found = false;
			foreach (Task t in tasks)
				if (match(t))
					found = t.removed = true;
			tasks.RemoveAll(match);
			return found;
		}

		/// <summary>
		/// The tasks of one owner (e.g. a Lua view). Each method returns the task's id.
		/// </summary>
		public class Proxy : Disposable
		{
			// Every frame.
			public int Update(Action callback)
			{
				return Add(this, callback, 0, 0, 0, false);
			}

			public int Timeout(Action callback)
			{
				return Timeout(callback, 0, false);
			}

			public int Timeout(Action callback, int delay)
			{
				return Timeout(callback, delay, false);
			}

			// Once, after delay ms (of unscaled time when unscaled is set).
			public int Timeout(Action callback, int delay, bool unscaled)
			{
				return Add(this, callback, delay, 0, 1, unscaled);
			}

			public int Interval(Action callback, int interval)
			{
				return Interval(callback, interval, 0, false);
			}

			public int Interval(Action callback, int interval, int times)
			{
				return Interval(callback, interval, times, false);
			}

			public int Interval(Action callback, int interval, bool unscaled)
			{
				return Interval(callback, interval, 0, unscaled);
			}

			// Every interval ms, times times (0 for ever).
			public int Interval(Action callback, int interval, int times, bool unscaled)
			{
				return Add(this, callback, interval, interval, times, unscaled);
			}

			// Removes this proxy's tasks of that callback.
			public bool Remove(Action callback)
			{
				return Scheduler.Remove(t => t.owner == this && t.callback == callback);
			}

			// Removes the task of that id and clears the id.
			public bool Remove(ref int id)
			{
				int removing = id;
				id = 0;
				return Scheduler.Remove(t => t.owner == this && t.id == removing);
			}

			protected override void OnDispose()
			{
				Scheduler.Remove(t => t.owner == this);
			}
		}
	}
}
