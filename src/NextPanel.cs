/*
 * Level-complete panel that shows the best score, the current score and the level from GameControl
 * on entry. Next and Home both advance the level and pop the panel. Next then restarts play at
 * once through GameStartImmediately, while Home goes through GameStart. Either click may first
 * play an ad, and then proceeds only on return code 3 or 2.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class NextPanel : BasePanel {


	public Text highestText;
	public Text scoreText;
	public Text levelText;

	// Use this for initialization
	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public override void OnEnter ()
	{
		base.OnEnter ();
		highestText.text="历史最高:"+GameObject.Find("GameControl").GetComponent<GameControl>().highestScore;
		scoreText.text=GameObject.Find("GameControl").GetComponent<GameControl>().score+"";
		levelText.text="第"+GameObject.Find("GameControl").GetComponent<GameControl>().GetCurrentLevel()+"关";
	}


	public void OnClickNext()
	{
		// A draw above 10 skips the ad and continues straight away; otherwise progress waits for
		// the ad callback.
		if( Utils.RandomNum(0,100)>10 )
		{
			GoNext();
			return;
		}
		Utils.PlayAdvert("100006","4",(int retCode,string adId,SimpleJson.JsonObject obj)=>{
			if( retCode==3 || retCode==2 )
			{
				GoNext();
			}
		});
	}


	void GoNext()
	{
		GameObject.Find("GameControl").GetComponent<GameControl>().NextLevel();
		UIManager.Instance.PopPanel();
		GameObject.Find("GameControl").GetComponent<GameControl>().GameStartImmediately();
	}

	void GoHome()
	{
		GameObject.Find("GameControl").GetComponent<GameControl>().NextLevel();
		UIManager.Instance.PopPanel();
		GameObject.Find("GameControl").GetComponent<GameControl>().GameStart();
	}

	public void OnClickHome()
	{
		if( Utils.RandomNum(0,100)>10 )
		{
			GoHome();
			return;
		}
		Utils.PlayAdvert("200003","4",(int retCode,string adId,SimpleJson.JsonObject obj)=>{
			if( retCode==3 || retCode==2 )
			{
				GoHome();
			}
		});
	}


}
