using UnityEngine;

public class AudioPlay : MonoBehaviour
{
    public static AudioPlay Instance;
    
    //绑定的声音
    public AudioClip[] FuChuAudio;

    //声源
    public AudioSource FCAudio;
    
    /// <summary>
    /// This is the time left before Update cuts the sound, and each playAudio resets it.
    /// </summary>
    private float lastTime = 0.25f;

    private void Awake()
    {
        Instance = this;
    }
    
    private void Start()
    {
        
    }

    private void Update()
    {
        lastTime -= Time.deltaTime;
        // Once the time runs out, the source is set back to clip 0 and stopped. This repeats every
        // frame until playAudio or playLoop sets a new window.
        if (lastTime < 0)
        {
            lastTime = 0;
            StopplayOne(0);
        }
    }

    /// <summary>
    /// 播放第i个音效
    /// </summary>
    /// <param name="i"></param>
    public void playAudio(int i)
    {
        lastTime = 0.2f;
        
        if (i == 2)
        {
            // Clip 2 gets a full second before it is cut, while other clips get 0.2s.
            lastTime = 1f;
        }
        
        FCAudio.clip = FuChuAudio[i];
        
        if (!FCAudio.isPlaying)
        {
            FCAudio.Play();
        }
    }

    /// <summary>
    /// 关闭全部音效：音频切换时需要
    /// </summary>
    public void StopplayAll()
    {
        for (int i = 0; i < FuChuAudio.Length; i++)
        {
            FCAudio.clip = FuChuAudio[i];
            FCAudio.Stop();
        }
    }

    /// <summary>
    /// 停止音效：音频切换时需要
    /// </summary>
    public void StopplayOne(int i)
    {
        FCAudio.clip = FuChuAudio[i];
        FCAudio.Stop();
    }
    /// <summary>
    /// 循环播放
    /// </summary>
    public void playLoop(int i)
    {
        FCAudio.clip = FuChuAudio[i];
        lastTime = float.MaxValue;
        // Looping stays switched on for later clips played on this source.
        FCAudio.loop = true;
        FCAudio.Play();
    }
}
