// Stand-in for the DOTween tweening library (DG.Tweening): tweens and sequences that the stand-in
// player advances each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease
	{
		Unset,
		Linear,
		InQuad,
		OutQuad,
		InQuint,
	}

	public enum LoopType
	{
		Restart,
		Yoyo,
	}

	public abstract class Tween
	{
		internal object target;
		internal float duration, elapsed;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease;
		internal Action onComplete;
		internal bool started, complete, killed;

		internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;

		/// <summary>A tween whose target was destroyed is dead, and stops silently.</summary>
		internal bool Dead => killed || target is UnityEngine.Object o && !o;

		/// <summary>Moves the tween to a time; the first move starts it, taking its start value.</summary>
		internal void Goto(float time)
		{
			if (complete || Dead) return;
			if (!started)
			{
				started = true;
				Startup();
			}
			time = Math.Min(time, FullDuration);
			Render(time);
			if (time >= FullDuration)
			{
				complete = true;
				onComplete?.Invoke();
			}
		}

		internal abstract void Startup();
		internal abstract void Render(float time);

		public CustomYieldInstruction WaitForCompletion() => new Completion(this);

		sealed class Completion : CustomYieldInstruction
		{
			readonly Tween tween;

			public Completion(Tween tween) => this.tween = tween;

			public override bool keepWaiting => !tween.complete && !tween.Dead;
		}
	}

	public sealed class Tweener : Tween
	{
		readonly Func<Action<float>> setup;
		Action<float> apply;

		/// <summary>setup takes the start value and returns what applies an eased progress.</summary>
		internal Tweener(object target, float duration, Func<Action<float>> setup)
		{
			this.target = target;
			this.duration = duration;
			this.setup = setup;
			DOTween.running.Add(this);
		}

		internal override void Startup() => apply = setup();

		internal override void Render(float time)
		{
			var progress = loopType == LoopType.Yoyo && loops % 2 == 0 ? 0f : 1f;
			if (duration > 0 && time < FullDuration)
			{
				var pass = (int)(time / duration);
				progress = time / duration - pass;
				if (loopType == LoopType.Yoyo && pass % 2 == 1) progress = 1 - progress;
			}
			apply(Evaluate(progress));
		}

		float Evaluate(float p)
		{
			switch (ease)
			{
				case Ease.Linear: return p;
				case Ease.InQuad: return p * p;
				case Ease.InQuint: return p * p * p * p * p;
				default: return p * (2 - p);
			}
		}
	}

	public sealed class Sequence : Tween
	{
		readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();
		float lastStart;

		internal Sequence() => DOTween.running.Add(this);

		public Sequence Append(Tween tween) => Insert(lastStart = duration, tween);

		/// <summary>Starts beside the last tween, callback or interval added.</summary>
		public Sequence Join(Tween tween) => Insert(lastStart, tween);

		public Sequence AppendInterval(float interval)
		{
			lastStart = duration;
			duration += interval;
			return this;
		}

		public Sequence AppendCallback(Action callback) => Append(new Tweener(null, 0, () => _ => callback()));

		Sequence Insert(float at, Tween tween)
		{
			DOTween.running.Remove(tween);
			items.Add((at, tween));
			duration = Math.Max(duration, at + tween.FullDuration);
			return this;
		}

		internal override void Startup()
		{
		}

		/// <summary>
		/// Loops and ease set on a sequence are ignored here: its items play once, and the sequence
		/// then holds until FullDuration ends it, whereas DOTween replays and eases a sequence's
		/// timeline.
		/// </summary>
		internal override void Render(float time)
		{
			foreach (var (at, tween) in items)
				if (at <= time) tween.Goto(time - at);
		}
	}

	public static class DOTween
	{
		internal static readonly List<Tween> running = new List<Tween>();

		public static Sequence Sequence() => new Sequence();

		public static Tweener To(Func<Color> getter, Action<Color> setter, Color endValue, float duration) =>
			new Tweener(null, duration, () =>
			{
				var start = getter();
				return p => setter(Mix(start, endValue, p));
			});

		internal static Color Mix(Color a, Color b, float p) => new Color(a.r + (b.r - a.r) * p, a.g + (b.g - a.g) * p, a.b + (b.b - a.b) * p, a.a + (b.a - a.a) * p);

		/// <summary>One frame: a tween's first tick starts it at time zero, later ticks advance it.</summary>
		internal static void Tick(float deltaTime)
		{
			foreach (var tween in running.ToArray())
				tween.Goto(tween.started ? tween.elapsed += deltaTime : 0);
			running.RemoveAll(t => t.complete || t.Dead);
		}

		internal static void ForTarget(object target, Action<Tween> action)
		{
			foreach (var tween in running.ToArray())
				if (ReferenceEquals(tween.target, target)) action(tween);
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T tween, Ease ease) where T : Tween
		{
			tween.ease = ease;
			return tween;
		}

		public static T SetLoops<T>(this T tween, int loops, LoopType loopType = LoopType.Restart) where T : Tween
		{
			tween.loops = loops;
			tween.loopType = loopType;
			return tween;
		}

		/// <summary>
		/// Takes an Action here, where DOTween takes its TweenCallback delegate.
		/// </summary>
		public static T OnComplete<T>(this T tween, Action action) where T : Tween
		{
			tween.onComplete = action;
			return tween;
		}
	}

	public static class ShortcutExtensions
	{
		static Tweener Vector(Transform target, float duration, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end, bool snapping = false) =>
			new Tweener(target, duration, () =>
			{
				var start = get();
				var to = end(start);
				return p =>
				{
					var v = start + (to - start) * p;
					set(snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v);
				};
			});

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
			Vector(target, duration, () => target.position, v => target.position = v, _ => endValue, snapping);

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
			Vector(target, duration, () => target.localPosition, v => target.localPosition = v, _ => endValue);

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
			Vector(target, duration, () => target.localPosition, v => target.localPosition = v, s => new Vector3(endValue, s.y, s.z), snapping);

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
			Vector(target, duration, () => target.localPosition, v => target.localPosition = v, s => new Vector3(s.x, endValue, s.z), snapping);

		public static Tweener DOScale(this Transform target, float endValue, float duration) => target.DOScale(new Vector3(endValue, endValue, endValue), duration);

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
			Vector(target, duration, () => target.localScale, v => target.localScale = v, _ => endValue);

		public static Tweener DOScaleY(this Transform target, float endValue, float duration) =>
			Vector(target, duration, () => target.localScale, v => target.localScale = v, s => new Vector3(s.x, endValue, s.z));

		/// <summary>Random offsets that shrink to nothing, so the shake ends where it began.</summary>
		static Tweener Shake(Transform target, float duration, float strength, Func<Vector3> get, Action<Vector3> set) =>
			new Tweener(target, duration, () =>
			{
				var start = get();
				return p => set(start + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), 0) * (strength * (1 - p)));
			});

		/// <summary>
		/// vibrato, randomness, snapping and fadeOut are ignored here: the offset always shrinks to
		/// zero over the tween. DOTween uses these arguments to shape the shake.
		/// </summary>
		public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true) =>
			Shake(target, duration, strength, () => target.localPosition, v => target.localPosition = v);

		public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool fadeOut = true) =>
			Shake(target, duration, strength, () => target.localScale, v => target.localScale = v);

		static Tweener Float(object target, float duration, Func<float> get, Action<float> set, float endValue) =>
			new Tweener(target, duration, () =>
			{
				var start = get();
				return p => set(start + (endValue - start) * p);
			});

		public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) =>
			Float(target, duration, () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue);

		public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration) =>
			new Tweener(target, duration, () =>
			{
				var start = target.color;
				return p => target.color = DOTween.Mix(start, endValue, p);
			});

		public static Tweener DOFade(this AudioSource target, float endValue, float duration) =>
			Float(target, duration, () => target.volume, v => target.volume = v, endValue);

		public static Tweener DOIntensity(this Light target, float endValue, float duration) =>
			Float(target, duration, () => target.intensity, v => target.intensity = v, endValue);

		/// <summary>
		/// Returns nothing here, whereas DOTween's DOKill and DOComplete return how many tweens
		/// they affected.
		/// </summary>
		public static void DOKill(this Component target, bool complete = false) => DOTween.ForTarget(target, tween =>
		{
			if (complete) tween.DOCompleteTween();
			tween.killed = true;
		});

		public static void DOComplete(this Component target) => DOTween.ForTarget(target, tween => tween.DOCompleteTween());

		/// <summary>Jumps to the end; a tween that loops forever has none.</summary>
		static void DOCompleteTween(this Tween tween)
		{
			if (tween.loops >= 0) tween.Goto(tween.FullDuration);
		}
	}
}
