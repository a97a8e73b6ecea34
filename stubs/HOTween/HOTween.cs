// Replacement for the HOTween tween library (namespace Holoville.HOTween), written from the game's
// calls: tweens move a public field or property of a target by name, on scaled time, driven by a
// behaviour that the library creates.
using System;
using System.Collections.Generic;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween
{
	public enum EaseType { Linear, EaseInCubic, EaseOutCubic }

	public enum LoopType { Restart, Yoyo }

	public class HOTween
	{
		internal static List<ABSTween> running = new List<ABSTween>();
		internal static bool overwrite;
		static GameObject runner;

		/// <summary>The first call sets up the driving behaviour; later calls change nothing.</summary>
		public static void Init(bool permanentInstances, bool renameInstance, bool allowTweenAll)
		{
			if (runner != null && !runner.destroyed) return;
			running.Clear();
			runner = new GameObject("HOTween") { keepOnLoad = true };
			runner.AddComponent<TweenRunner>();
		}

		/// <summary>With it on, a tween that starts stops older running tweens of the same property on the same target.</summary>
		public static void EnableOverwriteManager(bool enable)
		{
			overwrite = enable;
		}

		public static Tweener To(object target, float duration, TweenParms parms)
		{
			var tw = new Tweener(target, duration, parms);
			running.Add(tw);
			return tw;
		}

		/// <summary>Jumps to the given value now and tweens back to the current one.</summary>
		public static Tweener From(object target, float duration, TweenParms parms)
		{
			Tweener tw = To(target, duration, parms);
			tw.StartFrom();
			return tw;
		}

		internal static void Update(float dt)
		{
			foreach (ABSTween tw in running.ToArray())
			{
				if (!tw.killed && tw.TargetGone()) tw.killed = true;
				if (tw.killed)
				{
					running.Remove(tw);
					continue;
				}
				if (tw.Advance(dt))
				{
					running.Remove(tw);
					tw.Complete();
				}
			}
		}
	}

	public class TweenParms
	{
		internal string prop;
		internal object value;
		internal EaseType ease;
		internal float delay;
		internal int loops = 1;
		internal LoopType loopType;
		internal Action onComplete;

		public TweenParms Prop(string propName, object endValue)
		{
			prop = propName;
			value = endValue;
			return this;
		}

		public TweenParms NewProp(string propName, object endValue)
		{
			return Prop(propName, endValue);
		}

		public TweenParms Ease(EaseType easeType)
		{
			ease = easeType;
			return this;
		}

		public TweenParms Delay(float seconds)
		{
			delay = seconds;
			return this;
		}

		/// <summary>-1 repeats for ever.</summary>
		public TweenParms Loops(int count, LoopType type = LoopType.Restart)
		{
			loops = count;
			loopType = type;
			return this;
		}

		/// <summary>Runs once at the very end, never after Kill or an overwrite.</summary>
		public TweenParms OnComplete(Action callback)
		{
			onComplete = callback;
			return this;
		}
	}

	public class SequenceParms
	{
		internal int loops = 1;
		internal LoopType loopType;

		public SequenceParms Loops(int count, LoopType type)
		{
			loops = count;
			loopType = type;
			return this;
		}
	}
}
