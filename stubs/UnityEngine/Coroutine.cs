// Stand-in for Unity's coroutines and yield instructions (Coroutine, WaitForSeconds,
// WaitForFixedUpdate, WaitForEndOfFrame): steps started routines once a frame as Unity does.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A Coroutine steps a stack of enumerators: a yielded IEnumerator is pushed and run, and the
	/// outer one resumes when it ends.
	/// </summary>
	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForFixedUpdate : YieldInstruction
	{
	}

	/// <summary>
	/// Resumes at the next Tick, as any yield it does not know; Unity resumes it at the end of the
	/// current frame.
	/// </summary>
	public class WaitForEndOfFrame : YieldInstruction
	{
	}

	public class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		internal readonly string methodName;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		float waitUntil = -1f;
		object waitFor;
		internal bool finished;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			root = routine;
			this.methodName = methodName;
			stack.Push(routine);
		}

		internal void Stop()
		{
			finished = true;
			owner.coroutines.Remove(this);
		}

		internal void Tick()
		{
			if (finished)
				return;
			if (waitUntil >= 0f && Time.time < waitUntil - 1e-5f)
				return;
			if (waitFor is Coroutine c && !c.finished)
				return;
			if (waitFor is AsyncOperation op && !op.isDone)
				return;
			Step();
		}

		internal void Step()
		{
			waitUntil = -1f;
			waitFor = null;
			while (!finished && stack.Count > 0)
			{
				var top = stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (System.Exception e)
				{
					// As Unity does: the exception is logged and the coroutine ends.
					Debug.LogError(e);
					Stop();
					return;
				}
				if (!moved)
				{
					stack.Pop();
					continue;
				}
				if (finished)
					return;
				var y = top.Current;
				if (y is IEnumerator nested)
				{
					stack.Push(nested);
					continue;
				}
				if (y is WaitForSeconds w)
					waitUntil = Time.time + w.seconds;
				else
					waitFor = y;
				return;
			}
			if (!finished)
				Stop();
		}
	}
}
