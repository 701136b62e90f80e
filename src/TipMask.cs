using UnityEngine;

/// <summary>
/// Marks the piece that killed the ball; hidden again when a level starts or the ball revives.
/// </summary>
public class TipMask : MSingleton<TipMask> {

	public GameObject mask;

	protected override void Awake ()
	{
		base.Awake ();
		Messenger.AddListener ("Messenger_StartGame", Hide);
		Messenger.AddListener ("Messenger_Revive", Hide);
	}

	public void SetMaskPos (GameObject go)
	{
		mask.transform.position = go.transform.position;
		mask.transform.rotation = go.transform.rotation;
		NGUITools.SetActive (mask, true);
	}

	void Hide ()
	{
		NGUITools.SetActive (mask, false);
	}
}
