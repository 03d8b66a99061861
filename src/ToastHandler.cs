/*
 * Shows a message on a background sized to its text, fades both out over 2 seconds, then runs the
 * callback and destroys the toast.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ToastHandler:MonoBehaviour {
	public Image image;
	public Text text;

	public void InitToast(string str, System.Action callback) {
		text.text = str;
		int numCount = str.Length;
		int numX = 1;
		int numY = 1;
		if(numCount > 10) {
			numX = 10;
			// For example, 23 characters give 10 columns and 3 rows, which makes a 600 by 250
			// background.
			numY = (numCount + 9) / 10;
		} else {
			numX = numCount;
		}
		image.rectTransform.sizeDelta = new Vector2(50 * numX + 100, 50 * numY + 100);
		FadeOut(callback);
	}

	public void FadeOut(System.Action callback) {
		image.DOFade(0, 2f).OnComplete(()=>{
			callback();
			Destroy(this.gameObject);
		});
		text.DOFade(0, 2f);
	}

	public void Move(float speed, int targetPos) {
		transform.DOLocalMoveY(targetPos * image.rectTransform.sizeDelta.y, speed);
	}
}
