/*
 * Handles one fired bullet. It flies forward and plays sounds on collisions. On hitting an
 * obstacle it either breaks it in super mode, or ends the round by arcing back to the cannon and
 * starting the game-over sequence. BulletManager tracks and destroys bullets, and GameControl
 * supplies the mode and state.
 */
using DG.Tweening;
using UnityEngine;

public class Bullet : MonoBehaviour {
    private GameControl control;
    public bool canAcceptCall = true;
    // Start is called before the first frame update
    void Start () {
        control = GameObject.Find ("GameControl").GetComponent<GameControl> ();

    }

    private void OnCollisionEnter (Collision other) {
        if (other.collider.tag == "obstacle") {

        } else if (other.collider.tag == "platform") {} else if (other.collider.tag == "coin") {
            CustomSoundManager.Instance.playAudio (2);
        } else {
            CustomSoundManager.Instance.playAudio (0);
            Recycle ();
        }
    }

    private void OnCollisionExit (Collision other) {
    }
    private void OnTriggerEnter (Collider other) {
        if (other.tag == "obstacle") {
            // The collider is disabled first so the same bullet cannot trigger again while it
            // tweens.
            gameObject.GetComponent<Collider> ().enabled = false;
            if (control.GetGameMode () == 1) {
                other.transform.parent.gameObject.SetActive (false);
                control.gameMode = 0;
                control.pao.superTime = 0;
                Hit ();
                return;
            }
            if (control.GetGameState () == -1) {
                return;
            }
            // canAcceptCall makes the failure path run at most once per bullet.
            if (canAcceptCall == false) {
                return;
            }
            canAcceptCall = false;
            CustomSoundManager.Instance.playAudio (1);
            Handheld.Vibrate ();
            control.GameStop ();
            // Hit drops this bullet from the manager's list before Clean runs, so the other
            // bullets are destroyed but this one stays to fly back.
            Hit ();
            Vector3 paoPositon = control.GetPaoPosition ();

            float p_x = transform.position.x + paoPositon.x;
            float p_y = transform.position.y + paoPositon.y;
            float p_z = transform.position.z + paoPositon.z;
            // The curve's control point is the midpoint raised by 6. For example, bullet (2,0,10)
            // and cannon (0,0,0) give (1,6,5).
            Vector3 mid = new Vector3 (p_x / 2, p_y / 2 + 6, p_z / 2);
            Vector3[] wayPoints = Utils.GetBeizerList (transform.position, mid, paoPositon, 20);
            // Stops the forward Shot tween so it does not fight the return path.
            transform.DOKill ();
            Sequence seq = DOTween.Sequence ();
            for (int i = 0; i < wayPoints.Length; i++) {
                seq.Append (transform.DOMove (wayPoints[i], 0.02f));
            }
            seq.AppendCallback (() => {
                var color = GetComponent<Renderer> ().material.color;
                GameObject.Find("Pao").GetComponent<Pao>().Explosion(color);
                Recycle ();
                BulletManager.Instance.Clean ();
                Utils.Shake (40);
                control.GameOver ();
            });
        }
    }

    private void Hit () {
        BulletManager.Instance.Hit (this.gameObject);
        BulletManager.Instance.Clean ();
    }

    private void Recycle () {
        BulletManager.Instance.Explosion (gameObject);
    }

    public void Shot () {
        // Speed-based: 15 units at 40 units per second takes 0.375 s, then the bullet is destroyed
        // through the manager.
        transform.DOLocalMove (transform.localPosition + transform.forward * 15, 40).SetSpeedBased (true).SetEase (Ease.Linear).OnComplete (Recycle);
    }
}
