/*
 * A building block that takes hits. Each collision costs one hp and calls Utils.Shake, and at zero
 * hp it triggers the split effect, the score update, the building fall and the hit effect. Init
 * sets its spin and scale from its id and must run before Start, which passes that id on to the
 * BuildingUnit.
 */
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(BuildingUnit))]
public class Polygon : MonoBehaviour {
    [Range(1, 10)]
    public int hp = 1;
    private int id;
    BuildingUnit baseUnit;
    GameControl control;
    // Use this for initialization
    void Start() {
        control = GameObject.Find("GameControl").GetComponent<GameControl>();
        baseUnit = gameObject.GetComponent<BuildingUnit>();
        baseUnit.Init(id);
    }

    void OnCollisionEnter(Collision other) {
        hp--;
        // The check is <= 0, so any collision after hp reaches zero repeats the whole breakage
        // sequence.
        if (hp <= 0) {
            EffectManager.Instance.MoziSplit(control.pao.transform.eulerAngles, transform.position);
            control.UpdateScore();
            GameObject.Find("building").GetComponent<Building>().Fall();
            EffectManager.Instance.Hit(gameObject, control.GetBornPos());
        }
        Utils.Shake(30);
    }
    void OnCollisionExit(Collision other) {
    }

    public void Dispose() {
        Destroy(this.gameObject);
    }

    public void Init(int id) {
        this.id = id;
        if (id % 2 == 1) {
            // Odd ids get a start yaw chosen by gameObject.name, with 90 for unlisted names. They
            // then spin -360 degrees every 18 seconds, looping forever.
            switch (gameObject.name) {
                case "fivestar":
                    transform.localEulerAngles = new Vector3(0, 36, 0);
                    transform.DOLocalRotate(new Vector3(0, -360, 0), 18, RotateMode.LocalAxisAdd)
                        .SetEase(Ease.Linear).SetLoops(-1);
                    break;
                case "lingxing":
                    transform.localEulerAngles = new Vector3(0, 90, 0);
                    transform.DOLocalRotate(new Vector3(0, -360, 0), 18, RotateMode.LocalAxisAdd)
                        .SetEase(Ease.Linear).SetLoops(-1);
                    break;
                case "hex":
                    transform.localEulerAngles = new Vector3(0, 30, 0);
                    transform.DOLocalRotate(new Vector3(0, -360, 0), 18, RotateMode.LocalAxisAdd)
                        .SetEase(Ease.Linear).SetLoops(-1);
                    break;
                case "polygon10":
                    transform.localEulerAngles = new Vector3(0, 45, 0);
                    transform.DOLocalRotate(new Vector3(0, -360, 0), 18, RotateMode.LocalAxisAdd)
                        .SetEase(Ease.Linear).SetLoops(-1);
                    break;
                case "moon":
                    transform.localEulerAngles = new Vector3(0, 90, 0);
                    transform.DOLocalRotate(new Vector3(0, -360, 0), 18, RotateMode.LocalAxisAdd)
                        .SetEase(Ease.Linear).SetLoops(-1);
                    break;
                case "mouse":
                    transform.localEulerAngles = new Vector3(0, 180, 0);
                    transform.DOLocalRotate(new Vector3(0, -360, 0), 18, RotateMode.LocalAxisAdd)
                        .SetEase(Ease.Linear).SetLoops(-1);
                    break;
                default:
                    transform.localEulerAngles = new Vector3(0, 90, 0);
                    transform.DOLocalRotate(new Vector3(0, -360, 0), 18, RotateMode.LocalAxisAdd)
                        .SetEase(Ease.Linear).SetLoops(-1);
                    break;
            }
        } else {
            // Even ids keep their yaw and spin the other way at the same rate, so neighbouring ids
            // counter-rotate.
            transform.DOLocalRotate(new Vector3(0, 360, 0), 18, RotateMode.LocalAxisAdd)
                .SetEase(Ease.Linear).SetLoops(-1);
        }
        //change scale
        float ds = id / 3.14f;
        // scale runs from -0.4 to 0, and id 0 gives sin(0) * 0.2 - 0.2 = -0.2.
        float scale = Mathf.Sin(2 * ds) * 0.2f - 0.2f;
        // The normalised (1,0,1) is about (0.707, 0, 0.707), so only X and Z shrink while Y stays
        // 1. For id 0, X and Z become 1 - 0.141 = 0.859, and over all ids they range from about
        // 0.717 to 1.
        transform.localScale = new Vector3(1, 1, 1) + new Vector3(1, 0, 1).normalized*scale;
    }
}
