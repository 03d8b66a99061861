/*
 * Spins a ring of obstacle prefabs around the world up axis. onInit sets speed, direction and
 * start angle from a BuildingCfg, then leaves Update to turn the ring every frame. onInitNew
 * instead turns the ring once, with a tween, toward a randomly chosen angle.
 */
using UnityEngine;
using DG.Tweening;

public class Obstacle : MonoBehaviour {
    private int isUniform;
    private float passTime;
    private float maxSpeed = 1;
    // Use this for initialization
    void Start() {

    }
    // Update is called once per frame
    void Update() {
        // With isUniform 0 the spin repeats a cycle of about 9.86 seconds. For the first 4.93
        // seconds the step is maxSpeed times cos(passTime/3.14), which falls from 1 to near 0 as
        // the argument nears 1.57. After that the step is full maxSpeed until the timer resets.
        // Each step is applied per frame, not scaled by deltaTime.
        if (isUniform == 0) {
            passTime += Time.deltaTime;
            if (passTime > 9.859601f) {
                passTime = 0;
            } else if (passTime > 4.9298) {
                transform.Rotate(Vector3.up * maxSpeed, Space.World);
            } else if (passTime > 0) {
                transform.Rotate(Vector3.up * Mathf.Cos(passTime / 3.14f) * maxSpeed, Space.World);
            }
        } else {
            transform.Rotate(Vector3.up * maxSpeed, Space.World);
        }
    }
    public void Dispose() {
        Destroy(this.gameObject);
    }

    private string GetObstacle(int id) {
        // Valid ids are 0 to 5, and ids 3 to 5 reuse the names of 0 to 2. Any other id throws
        // IndexOutOfRangeException.
        string[] obstacleItem = { "101", "201", "301", "101", "201", "301" };
        return obstacleItem[id];
    }

    public void onInitNew(ObstacleItem cfg, int id = 0, int angle = 10, int obstacleNum = 1, float fixedangle = 0, float duration = 1.5f) {
        Utils.Log("onInitNew");
        int direct = 360;
        if (cfg.redSpeedType > 0) {
            int index = Utils.RandomNum(1, cfg.redSpeedType + 1);
            int lowIndex = (index - 1) * 2;
            int highIndex = (index - 1) * 2 + 1;
            // Picks a random band number and reads that band's bounds as a pair from angleArr, so
            // band 2 uses angleArr[2] and angleArr[3]. With redSpeedType 0 the target stays at
            // 360.
            direct = Utils.RandomNum(cfg.angleArr[lowIndex], cfg.angleArr[highIndex]);
        } else {
        }
        // Integer division gives one piece per full 10 degrees, so angle 35 makes 3 pieces and any
        // angle below 10 makes none.
        int count = angle / 10;
        int x = 0;
        for (int i = 0; i < count; i++) {
            GameObject go = (GameObject)Instantiate(Resources.Load("prefabs/" + GetObstacle(id)));
            if (go) {
                go.transform.parent = transform;
                go.transform.position = transform.position;
                go.transform.localEulerAngles = new Vector3(0, i * 9.9f + x + fixedangle, 0);
            }
        }
        // FastBeyond360 lets the tween turn past a full circle instead of taking the shortest path
        // to direct.
        transform.DOLocalRotate(new Vector3(0, direct, 0), duration, RotateMode.FastBeyond360);
    }

    public void onInit(BuildingCfg cfg, int id = 0, int angle = 10, int obstacleNum = 1, float fixedangle = 0) {
        float speed = 1;
        isUniform = cfg.isUniform;
        if (isUniform == 0) {
            // A non-uniform ring gets a speed of 1 plus RandomNum(1, 3) tenths.
            speed += Utils.RandomNum(1, 3) / 10f;
        }
        maxSpeed = speed;
        // Reversal applies only to odd ring ids, so alternate rings spin opposite ways.
        if (cfg.isReverse == 1 && id % 2 == 1) {
            maxSpeed = -speed;
        }
        int count = angle / 10;
        // Ensures at least two pieces, which onInitNew does not.
        if (count <= 1) {
            count = 2;
        }
        // Rings are fanned out by id, so with circles 4, ring 2 starts at 90 degrees. The children
        // also add dAngle to their own local angle, which applies the offset again on top of the
        // parent's rotation.
        transform.localEulerAngles = new Vector3(0, id * (180 / cfg.circles), 0);
        int dAngle = id * (180 / cfg.circles);
        for (int i = 0; i < count; i++) {
            GameObject go = (GameObject)Instantiate(Resources.Load("prefabs/" + GetObstacle(id)));
            if (go) {
                go.transform.parent = transform;
                go.transform.position = transform.position;
                go.transform.localEulerAngles = new Vector3(0, i * 10f + dAngle + fixedangle, 0);
                go.GetComponent<Renderer>().material.renderQueue = 3001;
            }
        }
    }
}
