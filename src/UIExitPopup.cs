/*
 * Shows an exit popup anchored to the first UI root; closing it plays its scale tween backwards.
 */
using UnityEngine;

public class UIExitPopup : MonoBehaviour {

	public UIButton mYes;
	public UIButton mNo;
	public UIToggle mShowOffer;
	public UIButton mBackgroud;

	private static BackButton.Action cw;

	void Start() {
		mBackgroud.GetComponent<UIWidget>().SetAnchor(UIRoot.list[0].transform);

		BackButton.AddAction(()=>{});
	}

	public void Close() {
		OnCancel();
	}

	void OnCancel() {
		TweenScale animation = GetComponent<TweenScale>();

		// Added before the tween plays so the popup is destroyed once the reverse animation
		// finishes.
		EventDelegate.Add(animation.onFinished, delegate() { 
			Destroy(gameObject); 
		});
		BackButton.RemoveLastAction();
		animation.PlayReverse();
	}
}
