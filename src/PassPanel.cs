/*
 * Shows the stage reward after a pass and pays it out before switching to NEXT_PANEL. OnEnter
 * computes RewardNum for the current level and stores it, so both payout buttons depend on OnEnter
 * having run. The payout is coinValue times RewardNum: for example, 3 and 5 give 15 coins, or 30
 * after a completed ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class PassPanel : BasePanel {

	public Text HighestText;
	public Text RewardText;
	GameControl control;

	public Button btnVedio;
	public Button btnComm;

	int RewardNum;

	// Use this for initialization
	protected override void Awake()
	{
		base.Awake();
		control=GameObject.Find("GameControl").GetComponent<GameControl>();
		// Outside sandbox the video button is shown, and inside it the plain button, so exactly
		// one of the two is visible.
		btnVedio.gameObject.SetActive(!Utils.isSandbox);
		btnComm.gameObject.SetActive(Utils.isSandbox);

	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public override void OnEnter ()
	{
		base.OnEnter ();
		HighestText.text="最高分:"+control.highestScore+"";
		int level = control.GetCurrentLevel();
		int coinValue =DataManager.Instance.gameData.coinValue;
		RewardNum =BuildingManager.Instance.GetRewardNum(level);
		RewardText.text="获得"+RewardNum+"x"+coinValue+"金币";
	}


	public void OnClickMult()
	{
		Utils.PlayAdvert("100002","4",(int retCode,string adId,SimpleJson.JsonObject obj)=>{
			if( retCode==3 )
			{
				UIManager.Instance.PopPanel();
				int coinValue=DataManager.Instance.gameData.coinValue;
				// A completed ad (3) doubles the coins, and the toast shows what was added.
				GameObject.Find("GameControl").GetComponent<GameControl>().AddCoin(coinValue*RewardNum*2);
				Utils.Toast("获得"+coinValue*RewardNum*2+"金币");
				UIManager.Instance.PushPanel(UIPanelType.NEXT_PANEL);

			}
			else if( retCode==2 )
			{
				UIManager.Instance.PopPanel();
				int coinValue=DataManager.Instance.gameData.coinValue;
				GameObject.Find("GameControl").GetComponent<GameControl>().AddCoin(coinValue*RewardNum);
				UIManager.Instance.PushPanel(UIPanelType.NEXT_PANEL);
			}
		});
	}

	public void OnClickNext()
	{
		UIManager.Instance.PopPanel();
		int coinValue=DataManager.Instance.gameData.coinValue;
		GameObject.Find("GameControl").GetComponent<GameControl>().AddCoin(coinValue*RewardNum);
		UIManager.Instance.PushPanel(UIPanelType.NEXT_PANEL);
	}
}
