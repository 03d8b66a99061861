using UnityEngine;

public class LiveTime : MonoBehaviour
{
    [Range(2f, 4f)]
    public float liveTime = 3f;
    // Start is called before the first frame update
    void Start()
    {
        // Adds 0.0 to 1.0 s at random so spawned effects do not vanish together, assuming
        // RandomNum excludes its maximum.
        var randomTime = Utils.RandomNum(0, 11) / 10f;
        liveTime = liveTime + randomTime;
    }

    // Update is called once per frame
    void Update()
    {
        liveTime -= Time.deltaTime;
        if (liveTime < 0)
        {
            Destroy(this.gameObject);
        }
    }
}
