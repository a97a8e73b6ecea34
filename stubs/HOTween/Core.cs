// Replacement for the HOTween tween library (namespace Holoville.HOTween.Core): what tweens and
// sequences share, and the behaviour that drives them on scaled time.
using System;
using UnityEngine;

namespace Holoville.HOTween.Core
{
	public abstract class ABSTween
	{
		internal const float Eps = 0.0001f;
		internal float elapsed, delay;
		internal bool paused, killed, started, inSequence;
		internal int loops = 1;
		internal LoopType loopType;
		internal Action onComplete;

		public void Play() { paused = false; }

		public void Pause() { paused = true; }

		public void Kill() { killed = true; }

		internal abstract float duration { get; }

		internal abstract void Goto(float t);

		internal abstract bool TargetGone();

		internal virtual void OnStart() { started = true; }

		internal virtual void Complete()
		{
			if (onComplete != null) onComplete();
		}

		/// <summary>Moves the tween on by dt after its delay; true once its last loop is done.</summary>
		internal bool Advance(float dt)
		{
			if (paused) return false;
			elapsed += dt;
			if (elapsed < delay - Eps) return false;
			if (!started) OnStart();
			float t = elapsed - delay;
			bool done = loops >= 0 && t >= duration * loops - Eps;
			int loop = done ? loops - 1 : duration > 0 ? (int)(t / duration) : 0;
			float local = done ? duration : t - loop * duration;
			if (loopType == LoopType.Yoyo && loop % 2 == 1) local = duration - local;
			Goto(local);
			return done;
		}
	}

	internal class TweenRunner : MonoBehaviour
	{
		void Update()
		{
			HOTween.Update(Time.deltaTime);
		}
	}
}
