/*
 * Offers a trial of the first skin the player does not own. On ad code 3 it switches GameControl
 * to that skin without adding it to the owned list, then starts play. Code 2 and the "next time"
 * button start play without switching. When every skin is owned, nothing is shown and the try
 * button does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinRecommed : BasePanel {

	SkinCfg mCfg;
	public Text nameText;

	// Use this for initialization
	void Start () {


		SkinCfg cfg = SkinManager.Instance.GetNewSkin();
		mCfg=cfg;
		if( cfg!=null )
		{
			nameText.text=cfg.itemName;
			Image image = transform.Find( "ImagePao" ).GetComponent<Image>();
			image.sprite =Resources.Load(cfg.iconPath,typeof(Sprite)) as Sprite;
			
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClickTry()
	{
		if( mCfg!=null )
		{
			Utils.PlayAdvert("100007","4",(int retCode,string adId,SimpleJson.JsonObject obj)=>{
				if( retCode==3 )
				{
					GameObject.Find("GameControl").GetComponent<GameControl>().ChangeSkin(mCfg.colorName);
					
					UIManager.Instance.PopPanel();
					GameObject.Find("GameControl").GetComponent<GameControl>().StartWithNewSkin();
				}
				else if( retCode==2 )
				{
					UIManager.Instance.PopPanel();
					GameObject.Find("GameControl").GetComponent<GameControl>().StartWithNewSkin();
				}
			});
		}
	}

	public void OnClickNextTime()
	{
		UIManager.Instance.PopPanel();
		GameObject.Find("GameControl").GetComponent<GameControl>().StartWithNewSkin();
	}


}
