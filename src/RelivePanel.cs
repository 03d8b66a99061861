/*
 * Revive countdown: OnEnter opens a ten-second window in which the player can watch an ad to
 * continue. Two timers run side by side: Update drains the green ring smoothly from
 * Time.deltaTime, while a one-second InvokeRepeating lowers the shown number. A completed ad (3)
 * resumes at once, and code 2 or "next time" resets the score and restarts through GameStart.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RelivePanel : BasePanel {
	
	public Text timeText;
	public Text scoreText;
	public Image circleGreen;
	public Button btnRelive;
	public Image vedioIcon;
	int countTime=10;
	bool bCount=true;
	float passedTime=0;
	// Use this for initialization
	protected override void Awake()
	{
		base.Awake();
	}

	void Start () {

		vedioIcon.gameObject.SetActive(!Utils.isSandbox);
		Vector3 pos = btnRelive.GetComponentInChildren<Text>().transform.position;
		// In sandbox the video icon is hidden and the button label shifts 13 units left.
		float offset = Utils.isSandbox?-13:0;
		pos.x+=offset;
		btnRelive.GetComponentInChildren<Text>().transform.position=pos;

	}
	
	public override void OnEnter ()
	{
		base.OnEnter ();
		bCount=true;
		countTime=10;
		passedTime=0;
		timeText.text=countTime+"";
		// Cancels any repeat left from an earlier entry, so re-entering never ticks the counter
		// twice per second.
		CancelInvoke();
		InvokeRepeating("CountTime",1,1);
		scoreText.text=GameObject.Find("GameControl").GetComponent<GameControl>().highestScore+"";
	}
	
	public override void OnExit ()
	{
		base.OnExit ();
		bCount=false;
	}
	
	
	public override void OnPause ()
	{
		base.OnPause ();
	}
	
	public override void OnResume ()
	{
		base.OnResume ();
	}
	

	public void OnClickRelive()
	{
		Utils.PlayAdvert("100002","4",(int retCode,string adId,SimpleJson.JsonObject obj)=>{
			if( retCode==3 )
			{
				UIManager.Instance.PopPanel();
				GameObject.Find("GameControl").GetComponent<GameControl>().GameStartImmediately();
			}
			else if( retCode==2 )
			{
				UIManager.Instance.PopPanel();
				GameObject.Find("GameControl").GetComponent<GameControl>().ResetScore();
				GameObject.Find("GameControl").GetComponent<GameControl>().GameStart();
			}
		});
	}

	public void OnClickNextTime()
	{
		UIManager.Instance.PopPanel();
		GameObject.Find("GameControl").GetComponent<GameControl>().ResetScore();
		GameObject.Find("GameControl").GetComponent<GameControl>().GameStart();
	}
	
	// Update is called once per frame
	void Update () {
	
		if( bCount )
		{
			passedTime+=Time.deltaTime;
			if( passedTime>10 )
			{
				CancelInvoke();
				passedTime=10;
				bCount=false;
				timeText.text="0";
			}
			// The ring fill falls from 1 to 0 over ten seconds; after 2.5 s it is 0.75.
			circleGreen.fillAmount=1-passedTime/10f;
		}


	}
	
	
	void CountTime()
	{
		if( bCount )
		{
			countTime--;
			timeText.text=countTime+"";
			
		}
		
	}
}
