/*
 * Upgrade widget for gameData.coinValue: it shows the current value and the cost of the next step,
 * and spends coins to raise it. The arrow bobs 10 units up and down forever, with each tween's
 * completion starting the other. Update hides the arrow and disables the button whenever the cost
 * exceeds the coins held.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class SkillUp : MonoBehaviour {

	public Button btnUp;
	public Image arrowUp;
	public Text textValue;
	public Text textCost;
	Vector3 initPos;
	int cost;
	// Use this for initialization
	void Start () {
	
		initPos=arrowUp.transform.position;
		ArrowUp();



	}
	
	// Update is called once per frame
	void Update () {

		if( cost>DataManager.Instance.gameData.coin )
		{
			arrowUp.gameObject.SetActive(false);
			btnUp.interactable=false;
		}
		else
		{
			arrowUp.gameObject.SetActive(true);
			btnUp.interactable=true;
		}
	}



	public void ArrowUp()
	{		
		arrowUp.transform.DOMoveY(initPos.y+10,0.5f).OnComplete(ArrowDown);		
	}
	
	public void ArrowDown()
	{
		arrowUp.transform.DOMoveY(initPos.y,0.5f).OnComplete(ArrowUp);		
	}


	public void OnInit()
	{


		int coinValue =DataManager.Instance.gameData.coinValue;
		updateUI(coinValue);


	}

	void updateUI(int coinValue)
	{
		textValue.text=coinValue.ToString();
		// The cost is 0.2·(v+10)^2.5 − 7·(v+10), truncated; for v = 5 that is 174.3 − 105, giving
		// 69.
		cost=(int)(0.2f*Mathf.Pow(coinValue+1+9,2.5f)-7*(coinValue+1+9));
		textCost.text=cost.ToString();
	}

	public void onClickUp()
	{
		if( cost>DataManager.Instance.gameData.coin )
		{
			Utils.Toast("金币不足");
			return;
		}
		DataManager.Instance.gameData.coinValue++;
		DataManager.Instance.SaveData(false);
		GameObject.Find("GameControl").GetComponent<GameControl>().AddCoin(-cost);
		int coinValue =DataManager.Instance.gameData.coinValue;
		updateUI(coinValue);
	}
}
