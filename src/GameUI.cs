/*
 * Drives the in-game HUD: StartGame hides the menu buttons, the logo and the upgrade panel, and
 * shows the level, score and skill meter, while StopGame reverses this. OnInit must run first,
 * because it stores the GameControl that start clicks are forwarded to and sets up the upgrade
 * panel. Shop and daily buttons push panels through UIManager, and AddPower relays to the SkillUI
 * on skillUI.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameUI : BasePanel {

	public Text LevelText;
	public Text ScoreText;
	public GameObject skillUI;
	public GameObject skillUP;

	
	GameControl control;

	/// <summary>
	/// Holds the buttons that StartGame hid, so StopGame can show them again.
	/// </summary>
	List<Button> btnList = new List<Button>();
	// Use this for initialization
	public void OnInit(GameControl c)
	{
		control=c;
		skillUP.GetComponent<SkillUp>().OnInit();
	}
	
	void Start () {
	}
	
	void Update()
	{
		
	}


	public void OnClickDebug()
	{
	}

	public void OnClickStart()
	{
		control.OnClickStart();
	}




	public void UpdateGame(int level,int score)
	{
		LevelText.text="级别:"+level;
		ScoreText.text=score.ToString();
	}
	public void StartGame()
	{
		// skillUP is deactivated before the button search, so its buttons are inactive and are not
		// collected or hidden.
		skillUP.SetActive(false);
		skillUI.SetActive(true);
		LevelText.gameObject.SetActive(true);
		ScoreText.gameObject.SetActive(true);
		Button[] btns = this.GetComponentsInChildren<Button>();
		for( int i=0;i<btns.Length;i++ )
		{
			btns[i].gameObject.SetActive(false);
			btnList.Add(btns[i]);
		}
		transform.Find("ImageLogo").gameObject.SetActive(false);

	}

	public void StopGame()
	{
		skillUP.SetActive(true);
		skillUI.SetActive(false);
		LevelText.gameObject.SetActive(false);
		ScoreText.gameObject.SetActive(false);
		foreach( Button btn in btnList )
		{
			btn.gameObject.SetActive(true);
		}
		transform.Find("ImageLogo").gameObject.SetActive(true);

	}

	public void OnClickSkin()
	{
		UIManager.Instance.PushPanel(UIPanelType.SHOP_PANEL);
	}
	


	public void OnClickDaily()
	{
		UIManager.Instance.PushPanel(UIPanelType.DAILY_PANEL);
	}



	public void AddPower(bool isAdd)
	{
		skillUI.GetComponent<SkillUI>().AddPower(isAdd);
	}





	public void OnClickScreen()
	{
		Utils.Log("OnClickScreen");
	}

}
