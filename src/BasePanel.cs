using DG.Tweening;
using UnityEngine;

/// <summary>
/// A panel that UIManager opens and closes. A panel that carries a gdk_dotween slides in on enter
/// and out on exit.
/// </summary>
public class BasePanel : MonoBehaviour {
    gdk_dotween dotween;

    protected virtual void Awake () {
        dotween = GetComponent<gdk_dotween> ();
    }

    public virtual void OnEnter () {
        gameObject.SetActive (true);
        if (dotween != null) {
            transform.DOKill ();
            transform.localPosition = GetOutPos (dotween.getShowType ());
            transform.DOLocalMove (Vector3.zero, 0.3f).SetEase (dotween.getShowEase ());
        }
    }

    public virtual void OnPause () {
    }

    public virtual void OnResume () {
    }

    public virtual void OnExit () {
        if (dotween != null) {
            transform.DOKill ();
            transform.DOLocalMove (GetOutPos (dotween.getHideType ()), 0.3f).SetEase (dotween.getHideEase ()).OnComplete (() => {
                gameObject.SetActive (false);
            });
        } else {
            gameObject.SetActive (false);
        }
    }

    Vector3 GetOutPos (gdk_dotween_type type) {
        return new Vector3 (-Screen.width, 0, 0);
    }
}
