/*
 * A breakable coin piece that spins while its BuildingUnit is flagged to rotate. When its hit
 * points run out on a collision, it scores, calls Fall on the building and plays a pop-and-destroy
 * copy of itself.
 */
using UnityEngine;

[RequireComponent(typeof(BuildingUnit))]
public class Coin : MonoBehaviour
{
    public int hp = 1;
    private int dir = 1;
    BuildingUnit baseUnit;
    private GameControl control;

    // Start is called before the first frame update
    void Start()
    {
        control = GameObject.Find("GameControl").GetComponent<GameControl>();
        baseUnit = GetComponent<BuildingUnit>();
    }

    // Update is called once per frame
    void Update()
    {
        if (baseUnit.IsRotate())
        {
            // Turns 0.5 degrees per frame about local up, so the spin rate follows the frame rate.
            transform.Rotate(Vector3.up * 0.5f * dir, Space.Self);
        }
    }

    private void OnCollisionEnter(Collision other)
    {
        hp--;
        if (hp <= 0)
        {
            control.UpdateScore();
            GameObject.Find("building").GetComponent<Building>().Fall();
            var name = gameObject.name;
            // The copy is loaded from a prefab named like this object and has its collider
            // removed, so it animates without colliding again.
            GameObject coinPrefab = (GameObject)Instantiate(Resources.Load("prefabs/" + name));
            coinPrefab.transform.position = transform.position;
            coinPrefab.transform.localEulerAngles = transform.localEulerAngles;
            var col = coinPrefab.GetComponent<Collider>();
            col.enabled = false;
            coinPrefab.GetComponent<BuildingUnit>().Hit(.4f, true);
            Destroy(coinPrefab.GetComponent<Collider>());
        }
        // The shake runs on every collision, even when hit points remain.
        Utils.Shake(30);
    }

    private void OnCollisionExit(Collision other)
    {
    }

    public void Dispose()
    {
        Destroy(gameObject);
    }

}
