/*
 * Drives the player's cannon. It reads mouse input and fires bullets on a click, at intervals
 * while the button is held, and on a timer in super mode. It also feeds power to GameControl and
 * Circle3D and tints the aim arrow after casting forward for obstacles. Moving and Born place and
 * turn the cannon between rounds using positions and angles from GameControl, and bMove blocks
 * shooting while that travel runs. OnInit must supply the GameControl before the first Update.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Pao : MonoBehaviour {
    internal bool bMove;
    internal bool pressed;
    /// <summary>
    /// Counted in frames, not seconds, because Update subtracts 1 each frame.
    /// </summary>
    internal float timer = 4;
    internal int superTime;
    public Camera myCamera;
    GameControl control;
    public GameObject paoGameObject;
    public GameObject circle3D;
    Circle3D circle3DControl;
    String paoName = string.Empty;
    public void OnInit(GameControl c) {
        control = c;
    }
    void Start() {
        circle3DControl = circle3D.GetComponent<Circle3D>();
    }
    #region Update
    void Update() {
        CheckObstacle();
        // Super mode, started by SuperTime, fires every 3 frames for 60 frames whatever the input.
        // SuperTime zeroes the timer, so the first shot comes on the very next frame.
        if (superTime > 0) {
            superTime--;
            timer -= 1;
            if (timer <= 0) {
                timer = 3;
                Shot();
            }
            if (control.CanShot()) {
                circle3DControl.AddPower(true);
                control.AddPower(true);
            }
            return;
        } else {
            superTime = 0;
            // Every frame outside super mode resets gameMode to 0.
            control.gameMode = 0;
            if (pressed) {
                timer -= 1;
                if (timer <= 0) {
                    timer = 4;
                    Shot();
                }
                if (control.CanShot()) {
                    circle3DControl.AddPower(true);
                    control.AddPower(true);
                }
            } else {
                circle3DControl.AddPower(false);
                control.AddPower(false);
            }
            // Release and press both clear pressed. GetMouseButton is also true on the press
            // frame, so the check below sets pressed again, and held shots then follow every 4
            // frames.
            if (Input.GetMouseButtonUp(0) && IsScreen()) {
                timer = 4;
                pressed = false;
            }
            if (Input.GetMouseButtonDown(0) && IsScreen()) {
                Shot();
                timer = 4;
                pressed = false;
            }
            if (Input.GetMouseButton(0) && IsScreen()) {
                pressed = true;
            } else {

            }
        }
    }
    private bool IsScreen() {
        // A selected UI element counts as off-screen, so clicks on buttons do not fire the cannon.
        if (EventSystem.current.currentSelectedGameObject != null) {
            return false;
        }
        return true;
    }
    #endregion
    void OnGUI() {

    }
    public void SuperTime() {
        superTime = 60;
        timer = 0;
    }

    void CheckObstacle() {
        if (control.CanShot()) {
            RaycastHit hit;
            // Casts a sphere of radius 0.1 for 8 units ahead against layer mask 5. A hit sets the
            // arrow to its false state, and so does being unable to shoot.
            if (Physics.SphereCast(transform.localPosition, 0.1f, transform.forward, out hit, 8, 5)) {
                control.ChangeArrowColor(false);
            } else {
                control.ChangeArrowColor(true);
            }
        } else {
            control.ChangeArrowColor(false);
        }
    }
    void Shot() {
        if (control.CanShot()) {
            BulletManager.Instance.Shot(transform);
            Shake();
        } else {

        }
    }
    private void Shake() {
        Sequence s = DOTween.Sequence();
        // Recoil: the barrel kicks back 0.2 along local Z and then returns, taking 0.05 seconds
        // each way.
        s.Append(paoGameObject.transform.DOLocalMoveZ(-0.2f, 0.05f));
        s.Append(paoGameObject.transform.DOLocalMoveZ(0, 0.05f));
    }

    public void Moving(int round) {
        bMove = true;
        // The angle for the next round is read once, before the sequence starts.
        Vector3 angle = GetDesAngle(round + 1);
        Vector3 endPos = GetDesPos(0);
        Sequence s2 = DOTween.Sequence();
        // Tweening to the current position acts as a 0.5 second pause. The whole sequence lasts
        // 2.5 seconds before NextRound runs.
        s2.Append(transform.DOMove(transform.position, 0.5f));
        s2.Append(transform.DOMove(endPos, 0.8f));
        s2.Append(transform.DORotate(angle, 0.4f, RotateMode.Fast));
        endPos = GetDesPos(1);
        s2.Append(transform.DOMove(endPos, 0.8f));
        s2.AppendCallback(delegate {
            bMove = false;
            control.NextRound();
        });
    }
    Vector3 GetDesPos(int step) {
        return control.GetMovePos(step);
    }
    Vector3 GetDesAngle(int step) {
        return control.GetDesAngle(step);
    }
    public void Born(Vector3 pos, int round = 0) {
        paoGameObject.SetActive(true);
        transform.position = pos;
        // Snaps to the round's angle in world space, then tweens the local rotation back to zero.
        transform.eulerAngles = GetDesAngle(round);
        transform.DOLocalRotate(new Vector3(0, 0, 0), 0.5f, RotateMode.Fast);
    }
    public void Explosion(Color c) {
        paoGameObject.SetActive(false);
        EffectManager.Instance.CubeExplosion(gameObject, c);
    }
    public bool CanShot() {
        return !bMove;
    }
    public void ShakeCamera() {
        myCamera.transform.DOShakePosition(0.2f, new Vector3(0, 0.2f, 0), 30, 90, false, true);
    }
    public void MoveCamera() {
    }
    public void ChangeSkin(String colorName) {
        if (paoName == colorName) {
            return;
        }
        paoName = colorName;
        // Replaces the child named "pao" with the colour's prefab at the same pose and gives it
        // the same name so the next swap can find it. Asking for the current colour again does
        // nothing.
        GameObject cur = transform.Find("pao").gameObject;
        GameObject newPao = Instantiate(Resources.Load<GameObject>("pao/pao_" + colorName));
        newPao.transform.position = cur.transform.position;
        newPao.transform.eulerAngles = cur.transform.eulerAngles;
        newPao.transform.parent = transform;
        GameObject.Destroy(cur);
        paoGameObject = newPao;
        newPao.name = "pao";
    }
}
