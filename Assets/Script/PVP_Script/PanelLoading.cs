/*
 * Starts a coroutine that turns the loading sprite every frame, about 500 degrees per second in
 * the negative direction around the z axis.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Panel loading.
/// </summary>
public class PanelLoading : MonoBehaviour {
	public UISprite LoadingSprite;
	private void Start() {
		StartCoroutine(DoLoading());
	}

	private void Update() {
	}

	private IEnumerator DoLoading() {
		while (true) {
			LoadingSprite.transform.Rotate(-Vector3.forward * (Time.deltaTime * 500));
			yield return 0;
		}
	}
}
