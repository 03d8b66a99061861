/*
 * A chest that stands on top of the tower and reacts to collisions. Start tints its materials from
 * the current theme. Each hit lowers hp. While hp stays above zero, a collider-less copy is
 * spawned and handed to its BuildingUnit. When hp reaches zero, the game stops, the unit count is
 * set to 0, and a tween sequence spins the chest, opens the lid, spawns coins and settles the
 * score.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 箱子
/// </summary>
[RequireComponent(typeof(BuildingUnit))]
public class Box : MonoBehaviour {
    public int hp = 1;
    // 方向
    private int dir = 1;
    
    private BuildingUnit baseUnit;
    private GameControl control;
    
    public Transform boxLid;

    void Start() {
        control = GameObject.Find("GameControl").GetComponent<GameControl>();
        baseUnit = GetComponent<BuildingUnit>();

        var theme = ThemeManager.Instance.GetTheme();
        var meshRenderers = transform.GetComponentsInChildren<MeshRenderer>();
        var firstRenderer = true;
        for (int i = 0; i < meshRenderers.Length; i++) {
            var materials = meshRenderers[i].materials;
            for (int j = 0; j < materials.Length; j++) {
                if (firstRenderer)
                {
                    // The first renderer takes the chest colours in reverse order. For example,
                    // with 3 materials, material 0 gets chestColorArr[2] and material 2 gets
                    // chestColorArr[0]; every later renderer uses the matching index.
                    materials[j].color = Utils.TransformHexToRGB(theme.chestColorArr[materials.Length - j - 1]);
                }
                else
                {
                    materials[j].color = Utils.TransformHexToRGB(theme.chestColorArr[j]);
                }
            }

            firstRenderer = false;
        }
    }

    void Update() {
        if (baseUnit.IsRotate())
            transform.Rotate(Vector3.up * 0.5f * dir, Space.World);
    }


    void OnCollisionEnter(Collision other) {
        hp--;
        if (hp <= 0) {
            // Disabling the collider stops later collisions from running this branch again while
            // the opening animation plays.
            Collider collider = this.gameObject.GetComponent<Collider>();
            collider.enabled = false;
            control.GameStop();
            control.UpdateUnitCount(0);
            var currentPos = transform.localPosition.y;
            Sequence mySequence;
            mySequence = DOTween.Sequence();
            var targetPos = currentPos + 3f;
            // This rise is started outside the sequence, so it runs alongside the 1-second spin.
            // The sequence's next step then drops the chest back to its starting height.
            transform.DOLocalMoveY(targetPos, 1f).SetEase(Ease.OutSine);
            mySequence.Append(
                transform.DOLocalRotate(new Vector3(0, 1280f, 0), 1f, RotateMode.FastBeyond360));
            mySequence.Append(transform.DOLocalMoveY(currentPos, 0.1f).SetEase(Ease.InSine));
            // The spin is reset once the chest lands, so the lid opens from a level pose.
            mySequence.AppendCallback(() => {
                CustomSoundManager.Instance.playAudio(2);
                transform.localEulerAngles = Vector3.zero;
                control.Shake();
            });
            mySequence.Append(this.boxLid.transform.DOLocalRotate(new Vector3(0, 0, -120), 0.1f));
            mySequence.AppendCallback(() => {
                EffectManager.Instance.CoinParticle(this.control.pao.transform.eulerAngles, transform.position);
                control.UpdateScore();
                control.Balance();
            });
        } else {
            // When hp is still above zero, a copy of the box prefab is placed at the same pose,
            // and its collider is removed so the copy cannot trigger another hit.
            GameObject box = (GameObject)Instantiate(Resources.Load("prefabs/box"));
            box.transform.position = transform.position;
            box.transform.localEulerAngles = transform.localEulerAngles;
            Destroy(box.GetComponent<Collider>());
            box.GetComponent<BuildingUnit>().Hit(0, true);
        }

        // Runs on every collision, whether or not the chest opened.
        Utils.Shake(30);
    }


    public void Dispose() {
        Destroy(this.gameObject);
    }
}
