// Replacement for the HOTween tween library: a tween of one field or property. Floats and Vector3s
// are interpolated as they are; a Quaternion is given and interpolated as Euler angles (720 spins
// twice); a PlugVector3X/Y/Z moves one axis and leaves the others to whoever else moves them.
using System;
using System.Reflection;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins.Core;
using UnityEngine;

namespace Holoville.HOTween
{
	public class Tweener : ABSTween
	{
		internal object target;
		internal string prop;
		readonly float length;
		readonly EaseType ease;
		readonly FieldInfo fieldInfo;
		readonly PropertyInfo propertyInfo;
		readonly int axis = -1;
		float[] start, end;

		internal Tweener(object target, float duration, TweenParms parms)
		{
			this.target = target;
			length = duration;
			prop = parms.prop;
			ease = parms.ease;
			delay = parms.delay;
			loops = parms.loops;
			loopType = parms.loopType;
			onComplete = parms.onComplete;
			fieldInfo = target.GetType().GetField(prop);
			propertyInfo = target.GetType().GetProperty(prop);
			if (parms.value is ABSTweenPlugin plug)
			{
				axis = plug.axis;
				end = new[] { plug.value };
			}
			else end = Floats(parms.value);
		}

		internal override float duration { get { return length; } }

		object Value
		{
			get { return fieldInfo != null ? fieldInfo.GetValue(target) : propertyInfo.GetValue(target); }
			set { if (fieldInfo != null) fieldInfo.SetValue(target, value); else propertyInfo.SetValue(target, value); }
		}

		static float[] Floats(object v)
		{
			if (v is float f) return new[] { f };
			Vector3 e = v is Quaternion q ? q.eulerAngles : (Vector3)v;
			return new[] { e.x, e.y, e.z };
		}

		float[] Read()
		{
			object v = Value;
			if (axis < 0) return Floats(v);
			return new[] { Floats(v)[axis] };
		}

		void Write(float[] a)
		{
			object cur = Value;
			if (cur is float) Value = a[0];
			else if (cur is Quaternion) Value = Quaternion.Euler(new Vector3(a[0], a[1], a[2]));
			else
			{
				float[] v = axis < 0 ? a : Floats(cur);
				if (axis >= 0) v[axis] = a[0];
				Value = new Vector3(v[0], v[1], v[2]);
			}
		}

		internal override void OnStart()
		{
			base.OnStart();
			start = Read();
			// Angles read back from a rotation take the short way to the end value.
			if (Value is Quaternion)
				for (int i = 0; i < 3; i++) start[i] = end[i] + (float)Math.IEEERemainder(start[i] - end[i], 360.0);
			if (!inSequence && HOTween.overwrite)
				foreach (ABSTween other in HOTween.running)
				{
					if (other == this) break;
					if (other.started && other is Tweener o && o.target == target && o.prop == prop) other.killed = true;
				}
		}

		internal void StartFrom()
		{
			OnStart();
			float[] from = end;
			end = Read();
			start = from;
			Write(start);
		}

		internal override void Goto(float t)
		{
			float x = length > 0 ? Math.Clamp(t / length, 0f, 1f) : 1f;
			if (ease == EaseType.EaseInCubic) x = x * x * x;
			else if (ease == EaseType.EaseOutCubic) x = 1 - (1 - x) * (1 - x) * (1 - x);
			var v = new float[end.Length];
			for (int i = 0; i < v.Length; i++) v[i] = start[i] + (end[i] - start[i]) * x;
			Write(v);
		}

		internal override bool TargetGone()
		{
			return target is Component c ? c.destroyed || c.gameObject.destroyed : target is UnityEngine.Object o && o.destroyed;
		}
	}
}
