/*
 * When the ball enters the trigger during active, unpaused play, the key plays its sound and tilts
 * briefly with a rotation tween. It also swaps to the hit material and shows a light line that
 * grows and then hides. Keys tagged Fail ignore the ball; if PlayEffect is called on one, only the
 * light line runs. Materials, curves and colours come from the PlatformManager instance.
 * DestroyPlatform stops both tweens and restores the rotation, line scale and material.
 */
using UnityEngine;

public class PianoKey : MonoBehaviour {

	public PianoType keySoundType = PianoType.piano_01;

	MeshRenderer lightLineMeshRenderer;

	Transform pianoKey;
	Transform lightLine;

	TweenScale lightLineTS;
	TweenRotation tr;		//按钮压下
	bool isFail;

	MeshRenderer mMeshRenderer;
	Material oriMat;
	Material beMat;

	EventDelegate ed;
	EventDelegate ed1;

	void Awake()
	{
		pianoKey = transform;
		if (gameObject.CompareTag("Fail")) {
			isFail = true;
		}
		mMeshRenderer = GetComponent<MeshRenderer>();
		lightLine = transform.Find("LightLine");
		if (lightLine != null) lightLineMeshRenderer = lightLine.GetComponent<MeshRenderer>();
		beMat = PlatformManager.Instance.pianoKeyBeHitMat;
		oriMat = PlatformManager.Instance.pianoKeyOriMat;

		// The delegates are built once so the Contains checks can find them, and a hit never adds
		// the same callback twice to a reused tween.
		ed = new EventDelegate(HideLightLineRenderer);
		ed1 = new EventDelegate(BeOriPianoKeyMat);
	}
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("Ball") && !isFail && collider.enabled
		    && GameController.IsGameActive && !GameController.isPauseUI)
		{
			SoundController.Instance.PlayPianoKey(keySoundType);
			PlayEffect();
			mMeshRenderer.material = beMat;
			if (tr != null) 
			{
				// The hit material lasts until the tilt tween finishes, then BeOriPianoKeyMat
				// restores the original.
				if (!tr.onFinished.Contains(ed1)) {
					tr.AddOnFinished (ed1);
				}
			}
		}
	}

	void BeOriPianoKeyMat()
	{
		mMeshRenderer.material = oriMat;
	}

	public void PlayEffect()
	{
		PianoKeyPlay();
		LightLinePlay();
	}

	void PianoKeyPlay()
	{
		if (pianoKey == null || isFail)	return;
		tr = UITweener.Begin<TweenRotation>(pianoKey.gameObject, 0.15f);
		// A 3.5-degree tilt about x over 0.15 s that keeps the current y rotation; x and z start
		// from 0.
		tr.from = pianoKey.localEulerAngles.y*Vector3.up;
		tr.to = pianoKey.localEulerAngles.y*Vector3.up + Vector3.right*3.5f;
		tr.animationCurve = PlatformManager.Instance.pianoKeyAnimaCurve;
	}
	void LightLinePlay()
	{
		if (lightLine == null)	return;
		lightLineMeshRenderer.enabled = true;
		lightLineTS = UITweener.Begin<TweenScale>(lightLineMeshRenderer.gameObject, 1.5f);
		// Only the y scale grows, from 0 to 0.75 over 1.5 s; after that, HideLightLineRenderer
		// hides the line.
		lightLineTS.from = new Vector3(1, 0, 1);
		lightLineTS.to = new Vector3(1, 0.75f, 1);
		lightLineTS.animationCurve = PlatformManager.Instance.pianoLightLineAnimaCurve;
		if (!lightLineTS.onFinished.Contains(ed)) {
			lightLineTS.AddOnFinished(ed);
		}
		// Picks a random tint from the array and skips this step when the array is empty.
		if (PlatformManager.Instance.lightLineColorArr.Length > 0) {
			lightLineMeshRenderer.material.SetColor("_TintColor", PlatformManager.Instance.lightLineColorArr[Random.Range(0, PlatformManager.Instance.lightLineColorArr.Length)]);
		}
	}
	void HideLightLineRenderer()
	{
		lightLineMeshRenderer.enabled = false;
	}

	public void DestroyPlatform()
	{
		if (lightLineMeshRenderer != null) {
			lightLineMeshRenderer.enabled = false;
		}
		if (lightLineTS != null) {
			lightLineTS.enabled = false;
			lightLine.localScale = new Vector3(1, 0, 1);
		}
		if (tr != null) {
			tr.enabled = false;
			// Keeps only the y rotation, which undoes any tilt left by the stopped tween.
			pianoKey.localRotation = Quaternion.Euler(Vector3.up*pianoKey.localEulerAngles.y);
		}
		if (!isFail) {
			mMeshRenderer.material = oriMat;
		}
	}
}
