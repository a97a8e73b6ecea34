// Replacement for the HOTween tween library: a sequence of tweens inserted at given times. An
// inserted tween is driven by the sequence only; it reads its start value the first time the
// sequence reaches it, and its OnComplete runs when the whole sequence ends.
using System;
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
	public class Sequence : ABSTween
	{
		readonly List<(float time, Tweener tween)> items = new List<(float, Tweener)>();

		public Sequence(SequenceParms parms)
		{
			loops = parms.loops;
			loopType = parms.loopType;
			paused = true;
			HOTween.running.Add(this);
		}

		public void Insert(float time, Tweener tweener)
		{
			HOTween.running.Remove(tweener);
			tweener.inSequence = true;
			items.Add((time, tweener));
		}

		internal override float duration
		{
			get
			{
				float d = 0;
				foreach (var item in items) d = Math.Max(d, item.time + item.tween.duration);
				return d;
			}
		}

		internal override void Goto(float t)
		{
			foreach (var item in items)
			{
				if (t < item.time - Eps) continue;
				if (!item.tween.started) item.tween.OnStart();
				item.tween.Goto(t - item.time);
			}
		}

		internal override void Complete()
		{
			foreach (var item in items) item.tween.Complete();
			base.Complete();
		}

		internal override bool TargetGone()
		{
			return items.Exists(i => i.tween.TargetGone());
		}
	}
}
