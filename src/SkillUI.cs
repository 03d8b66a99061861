/*
 * Skill meter kept in fillAmount on a 0–100 scale and drawn as a 0–1 image fill. AddPower sets a
 * per-frame speed that Update applies only while GameControl.CanShot is true. A full meter shows
 * the red point and the bubble, and clicking it empties the meter and triggers SuperMode. Clicking
 * a meter that is not full offers an ad that fills it on code 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillUI : MonoBehaviour {

	public Image imageRedpoint;
	public Image imageAdd;
	public Image imageYellow;
	public Image imageBubble;
	public float fillAmount;
	GameControl control;
	float speed;

	// Use this for initialization
	void Start () {
	
		control=GameObject.Find("GameControl").GetComponent<GameControl>();
		UpdateAmount(fillAmount/100f);
	}
	
	// Update is called once per frame
	void Update () {
		bool canShot = control.CanShot();
		if( canShot )
		{
			fillAmount+=speed;
			if( fillAmount>=100 )
			{
				fillAmount=100;
			}
			if( fillAmount<=0 )
			{
				fillAmount=0;
			}
			UpdateAmount(fillAmount/100f);
		}
		
	}



	void UpdateAmount(float amount)
	{
		imageYellow.fillAmount=amount;
		
		if( fillAmount>=100 )
		{
			imageRedpoint.gameObject.SetActive (true);
			imageBubble.gameObject.SetActive (true);
			imageAdd.gameObject.SetActive (false);
		}
		else
		{
			imageRedpoint.gameObject.SetActive (false);
			imageBubble.gameObject.SetActive (false);
			imageAdd.gameObject.SetActive (!Utils.isSandbox);
		}
	}




	public void OnClick()
	{
		if( fillAmount>=100 )
		{
			fillAmount=0;
			UpdateAmount(fillAmount);
			control.SuperMode();
		}
		else
		{
			Utils.PlayAdvert("100004","4",(int retCode,string adId,SimpleJson.JsonObject obj)=>{
				if( retCode==3 )
				{
					fillAmount=100;
					UpdateAmount(fillAmount);
					control.SkillFull();

				}
			});
		}
	}

	public void AddPower( bool isAdd )
	{
		if( fillAmount>=100 )
		{
			speed=0;
			return;
		}
		if( isAdd )
		{
			// At 0.8333333 per frame, filling from 0 to 100 takes about 120 frames.
			speed=0.8333333f;
		}
		else
		{
			speed=-0.8333333f;
		}
		
	}

	public void GameStop()
	{
		fillAmount=0;
		UpdateAmount(fillAmount);
	}
	
}
