using System.Collections;
using UnityEngine;

/// <summary>
/// Fades the CanvasGroup on its own object in or out, at once or over duration seconds, then calls
/// onComplete.
/// </summary>
public class UIObjectMove : MonoBehaviour {
	public float duration = 0.3f;

	public void FadeIn(bool immediately, System.Action onComplete) {
		StartCoroutine(IEFade(1, immediately, onComplete));
	}

	public void FadeOut(bool immediately, System.Action onComplete) {
		StartCoroutine(IEFade(0, immediately, onComplete));
	}

	IEnumerator IEFade(float target, bool immediately, System.Action onComplete) {
		CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
		float start = canvasGroup.alpha;
		for(float time = 0; !immediately && time < duration; time += Time.deltaTime) {
			canvasGroup.alpha = start + (target - start) * time / duration;
			yield return null;
		}
		canvasGroup.alpha = target;
		onComplete();
	}
}
