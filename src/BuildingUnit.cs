/*
 * Drives one building piece's visuals: it tints the piece from the current theme by id, fades or
 * swaps its materials, and plays a pop-and-destroy hit tween. It also drops the piece by half a
 * unit and sets a rotate flag that Coin reads each frame. Hit always ends by destroying the object
 * through Dispose.
 */
using DG.Tweening;
using UnityEngine;

public class BuildingUnit : MonoBehaviour {
    /// <summary>
    /// Set by Rotate and never cleared here; Coin spins the object while it is true.
    /// </summary>
    private bool bRoate = false;

    void Update () {
    }

    void Start () {
    }

    public bool IsRotate () {
        return bRoate;
    }
    public void Rotate () {
        bRoate = true;
    }

    /// <summary>
    /// Switches each material's rendering mode, puts it in render queue 3001 and tweens its alpha
    /// to a over t seconds.
    /// </summary>
    void Fade (MeshRenderer render, float a = 0, float t = 0.2f, RenderingMode mode = RenderingMode.Fade) {
        for (int i = 0; i < render.materials.Length; i++) {
            var m = render.materials[i];
            Utils.SetMaterialRenderingMode (m, mode);
            m.renderQueue = 3001;
            m.DOFade (a, t);
        }
    }
    void Fade (float a = 0, float t = 0.2f, RenderingMode mode = RenderingMode.Fade) {
        var mrs = GetComponents<MeshRenderer> ();
        // Falls back to child renderers only when the object itself has none.
        if (mrs.Length <= 0) {
            mrs = GetComponentsInChildren<MeshRenderer> ();
        }
        for (int i = 0; i < mrs.Length; i++) {
            var render = mrs[i];
            Fade (render, a, t, mode);
        }
    }

    void ChangeMaterail () {
        var m = GetComponent<MeshRenderer> ().material;
        var mat = Utils.ChangeMaterail (m);
        GetComponent<MeshRenderer> ().material = mat;
        GetComponent<MeshRenderer> ().material.DOFade (0, 0.2f);
    }

    void FadeChange (float a = 0, float t = 0.2f) {
        var mrs = GetComponents<MeshRenderer> ();
        if (mrs.Length <= 0) {
            Fade (a, t);
        } else {
            ChangeMaterail ();
        }
    }

    public void Hit (float a = 0.4f, bool isRemove = false) {
        Sequence seq = DOTween.Sequence ();
        // On removal the piece also pops taller, with y growing by 1.4 like x and z; otherwise y
        // keeps its height. After the 0.2 s tween the object is destroyed.
        var h = isRemove == false ? 1f : 1.4f;
        Vector3 scale = transform.localScale;
        scale.x = scale.x * 1.4f;
        scale.y = scale.y * h;
        scale.z = scale.z * 1.4f;
        seq.Append (transform.DOScale (scale, 0.2f).SetEase (Ease.OutSine));
        seq.AppendCallback (() => {
            Dispose ();

        });

    }

    public void Fall () {
        transform.position = transform.position - new Vector3 (0, 0.5f, 0);
    }

    public void Dispose () {
        Destroy (gameObject);
    }

    private void Recycle () {
        ObjectPool.Instance.Put (gameObject);
    }

    public void ChangeColor (Color c) {
        // Only renderers on this object are tinted, not its children. Reading materials gives the
        // renderer its own material instances.
        Renderer[] mrs = GetComponents<Renderer> ();

        for (int r = 0; r < mrs.Length; r++) {
            foreach (Material m in mrs[r].materials) {
                m.color = c;
            }
        }
    }

    private Color[] GetColors (ThemeItem item) {
        Color[] rs = new Color[2];
        var targetColorArr = item.targetColorArr;

        rs[0] = Utils.TransformHexToRGB (targetColorArr[0]);
        rs[1] = Utils.TransformHexToRGB (targetColorArr[1]);

        return rs;
    }

    public void Init (int id) {
        var theme = ThemeManager.Instance.GetTheme ();
        var colors = GetColors (theme);
        // Odd ids take the theme's second colour and even ids the first, so neighbouring ids
        // alternate. A negative odd id gives -1 here and so takes the first colour.
        if (id % 2 == 1) {
            ChangeColor (colors[1]);
        } else {
            ChangeColor (colors[0]);
        }
    }
}
