/*
 * Shows the frame rate in a UI text, recomputed every frequency seconds by a coroutine that runs
 * for the object's lifetime.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class FPS : MonoBehaviour{
    public int FramesPerSec { get; protected set; }
    public Text FPSText;
    public float frequency = 0.25f;

    void Start()
    {
        StartCoroutine(ShowFPS());
    }

    private IEnumerator ShowFPS()
    {
        while (true)
        {
            int lastFrameCount = Time.frameCount;
            float lastTime = Time.realtimeSinceStartup;
            yield return new WaitForSeconds(frequency);
            float timeSpan = Time.realtimeSinceStartup - lastTime;
            int frameCount = Time.frameCount - lastFrameCount;
            // Counts frames over real elapsed time, e.g. 15 frames in 0.25 s gives 60.
            FramesPerSec = Mathf.RoundToInt(frameCount / timeSpan);

            FPSText.text = "fps:" + FramesPerSec.ToString();
        }
    }
}
