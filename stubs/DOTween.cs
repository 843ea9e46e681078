/*
 * Replacement of the tween library (DG.Tweening), written for this game's calls. Tweens run on the
 * engine stand-in's frame loop: each waits out its delay, takes the value it starts from, moves it
 * to the target over its duration (every ease is linear here) and then calls OnComplete. A sequence
 * plays its parts in order. Kill stops a target's tweens without completing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { Linear, Flash }
	public enum PathType { Linear, CatmullRom }
	public enum PathMode { Full3D }

	public class Tween
	{
		internal object _target;
		internal float _duration, _delay, _elapsed, _lookAhead;
		internal int _loops = 1, _loopsDone;
		internal bool _closePath;
		internal TweenCallback _onComplete;
		internal Func<Tween, Action<float>> _begin;
		Action<float> _apply;

		internal virtual bool HasTarget(object target) { return ReferenceEquals(_target, target); }

		/// <summary>Advances the tween; true once it has finished.</summary>
		internal virtual bool Step(float deltaTime)
		{
			if (_target is UnityEngine.Object o && o == null) return true;
			_elapsed += deltaTime;
			if (_elapsed < _delay) return false;
			if (_apply == null) _apply = _begin(this);
			float t = _duration <= 0 ? 1 : Math.Min(1f, (_elapsed - _delay) / _duration);
			_apply(t);
			if (t < 1) return false;
			if (_loops < 0 || ++_loopsDone < _loops)
			{
				_elapsed = _delay;
				return false;
			}
			_onComplete?.Invoke();
			return true;
		}
	}

	public class Tweener : Tween { }

	public class Sequence : Tween
	{
		internal List<object> _listPart = new List<object>();
		int _nPart;

		internal override bool HasTarget(object target)
		{
			return _listPart.OfType<Tween>().Any(t => t.HasTarget(target));
		}

		internal override bool Step(float deltaTime)
		{
			_elapsed += deltaTime;
			if (_elapsed < _delay) return false;
			while (_nPart < _listPart.Count)
			{
				if (_listPart[_nPart] is TweenCallback callback)
				{
					_nPart++;
					callback();
					continue;
				}
				if (!((Tween)_listPart[_nPart]).Step(deltaTime)) return false;
				_nPart++;
				deltaTime = 0;
			}
			_onComplete?.Invoke();
			return true;
		}
	}

	public static class DOTween
	{
		static List<Tween> _listActive = new List<Tween>();

		public static void Init() { }

		public static Sequence Sequence() { return Add(new Sequence()); }

		public static int Kill(object targetOrId)
		{
			return _listActive.RemoveAll(t => t.HasTarget(targetOrId));
		}

		public static int TotalPlayingTweens() { return _listActive.Count; }

		internal static T Add<T>(T tween) where T : Tween
		{
			_listActive.Add(tween);
			return tween;
		}

		internal static void Remove(Tween tween) { _listActive.Remove(tween); }

		internal static void Update(float deltaTime)
		{
			foreach (Tween t in _listActive.ToList())
			{
				if (!_listActive.Contains(t)) continue;
				bool bDone = true;
				Engine.Guard(() => bDone = t.Step(deltaTime));
				if (bDone) _listActive.Remove(t);
			}
		}

		internal static Tweener To(object target, float duration, Func<Tween, Action<float>> begin)
		{
			return Add(new Tweener { _target = target, _duration = duration, _begin = begin });
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t._delay = delay; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t._onComplete = action; return t; }
		public static T SetLoops<T>(this T t, int loops) where T : Tween { t._loops = loops; return t; }
		public static T SetOptions<T>(this T t, bool closePath) where T : Tween { t._closePath = closePath; return t; }
		public static T SetLookAt<T>(this T t, float lookAhead) where T : Tween { t._lookAhead = lookAhead; return t; }

		public static Sequence Append(this Sequence s, Tween t)
		{
			DOTween.Remove(t);
			s._listPart.Add(t);
			return s;
		}

		public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
		{
			s._listPart.Add(callback);
			return s;
		}
	}

	public static class ShortcutExtensions
	{
		static Tweener Move(Transform t, float duration, bool bLocal, Func<Vector3, Vector3> end)
		{
			return DOTween.To(t, duration, tw =>
			{
				Vector3 from = bLocal ? t.localPosition : t.position, to = end(from);
				return k =>
				{
					if (bLocal) t.localPosition = Vector3.Lerp(from, to, k);
					else t.position = Vector3.Lerp(from, to, k);
				};
			});
		}

		public static Tweener DOMove(this Transform t, Vector3 end, float duration) { return Move(t, duration, false, v => end); }
		public static Tweener DOMoveX(this Transform t, float x, float duration) { return Move(t, duration, false, v => new Vector3(x, v.y, v.z)); }
		public static Tweener DOMoveY(this Transform t, float y, float duration) { return Move(t, duration, false, v => new Vector3(v.x, y, v.z)); }
		public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration) { return Move(t, duration, true, v => end); }
		public static Tweener DOLocalMoveX(this Transform t, float x, float duration) { return Move(t, duration, true, v => new Vector3(x, v.y, v.z)); }
		public static Tweener DOLocalMoveY(this Transform t, float y, float duration) { return Move(t, duration, true, v => new Vector3(v.x, y, v.z)); }

		public static Tweener DORotate(this Transform t, Vector3 end, float duration)
		{
			return DOTween.To(t, duration, tw => { Vector3 from = t.eulerAngles; return k => t.eulerAngles = Vector3.Lerp(from, end, k); });
		}

		public static Tweener DOScale(this Transform t, Vector3 end, float duration)
		{
			return DOTween.To(t, duration, tw => { Vector3 from = t.localScale; return k => t.localScale = Vector3.Lerp(from, end, k); });
		}

		public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
		{
			System.Random random = new System.Random();
			return DOTween.To(t, duration, tw =>
			{
				Vector3 from = t.position;
				return k =>
				{
					float s = k >= 1 ? 0 : strength * (fadeOut ? 1 - k : 1);
					t.position = from + new Vector3((float)(random.NextDouble() * 2 - 1) * s, (float)(random.NextDouble() * 2 - 1) * s, 0);
				};
			});
		}

		public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D)
		{
			return DOTween.To(t, duration, tw =>
			{
				List<Vector3> points = new List<Vector3> { t.position };
				points.AddRange(path);
				if (tw._closePath) points.Add(points[0]);
				return k =>
				{
					t.position = PointOnPath(points, k);
					if (tw._lookAhead > 0)
					{
						Vector3 d = PointOnPath(points, Math.Min(1f, k + tw._lookAhead)) - t.position;
						double dLength = Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
						if (dLength > 0)
							t.eulerAngles = new Vector3((float)(-Math.Asin(d.y / dLength) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
					}
				};
			});
		}

		static Vector3 PointOnPath(List<Vector3> points, float k)
		{
			float fTotal = 0;
			for (int i = 1; i < points.Count; i++) fTotal += Vector3.Distance(points[i - 1], points[i]);
			float fLeft = k * fTotal;
			for (int i = 1; i < points.Count; i++)
			{
				float fSegment = Vector3.Distance(points[i - 1], points[i]);
				if (fLeft <= fSegment && fSegment > 0) return Vector3.Lerp(points[i - 1], points[i], fLeft / fSegment);
				fLeft -= fSegment;
			}
			return points[points.Count - 1];
		}

		public static Tweener DOFade(this Image image, float endAlpha, float duration)
		{
			return DOTween.To(image, duration, tw =>
			{
				float from = image.color.a;
				return k => image.color = new Color(image.color.r, image.color.g, image.color.b, from + (endAlpha - from) * k);
			});
		}
	}
}
