// Stand-in for DOTween: delayed calls and scale tweens, advanced by the player loop by the frame
// time times Time.timeScale times DOTween.timeScale, so either scale at 0 freezes them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening;

public delegate void TweenCallback();

public static class DOTween {
	public static float timeScale = 1;
	static List<Tween> tweens = new List<Tween>();

	internal static void Add(float duration, Action<float> update, TweenCallback complete) =>
		tweens.Add(new Tween { duration = duration, update = update, complete = complete });

	internal static void Step(float deltaTime) {
		foreach (Tween t in tweens.ToArray()) {
			t.elapsed += deltaTime * timeScale;
			bool end = t.elapsed >= t.duration - 0.0001f;
			t.update?.Invoke(end ? 1 : t.elapsed / t.duration);
			if (end && tweens.Remove(t)) t.complete?.Invoke();
		}
	}

	internal static void Clear() {
		tweens.Clear();
		timeScale = 1;
	}
}

class Tween {
	public float duration, elapsed;
	public Action<float> update;
	public TweenCallback complete;
}

public static class DOVirtual {
	public static void DelayedCall(float delay, TweenCallback callback) => DOTween.Add(delay, null, callback);
}

public static class ShortcutExtensions {
	public static void DOScale(this Transform target, Vector3 endValue, float duration) {
		Vector3 from = target.localScale;
		DOTween.Add(duration, p => target.localScale = Vector3.Lerp(from, endValue, p), null);
	}
}
