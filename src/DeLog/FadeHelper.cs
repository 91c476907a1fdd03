/*
 * Fades a GameObject's alpha to 1 or 0 with a TweenAlpha lasting 1/speed seconds. It then runs the
 * optional callback and, by default, destroys the tween; a speed of 2 gives a half-second fade.
 */
using UnityEngine;

namespace DeLog {
	public static class FadeHelper {
		public delegate void FadeHelperCallback ();

		public static void FadeIn (GameObject go, float speed, FadeHelperCallback cb = null, bool destroyTweenAlpha = true) {
			Fade(go, speed, 1f, cb, destroyTweenAlpha);
		}

		public static void FadeOut (GameObject go, float speed, FadeHelperCallback cb = null, bool destroyTweenAlpha = true) {
			Fade(go, speed, 0f, cb, destroyTweenAlpha);
		}

		private static void Fade (GameObject go, float speed, float alpha, FadeHelperCallback cb, bool destroyTweenAlpha) {
			TweenAlpha tween = TweenAlpha.Begin(go, 1f / speed, alpha);
			tween.onFinished.Add(delegate () {
				if (cb != null) {
					cb();
				}
				if (destroyTweenAlpha) {
					Object.Destroy(tween);
				}
			});
		}
	}
}
