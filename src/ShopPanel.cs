/*
 * Skin shop: ShopPanel builds one ShopItem per SkinManager config, and clicking an item calls back
 * into Pick, which highlights it and lays out the buy controls. Coin skins (getType 1) show a buy
 * button and an ad button, while getType 2 shows a seven-step check-in progress bar instead.
 * Buying deducts coins through GameControl, equips through SkinManager and saves; leaving the
 * panel also saves.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShopItem:MonoBehaviour
{
	public SkinCfg paoCfg;

	ShopPanel panel;
	// Use this for initialization
	void Start () {
	
	

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Fills the prefab's icon and name from cfg, and shows the lock icon for getType 2 or the coin
	/// icon for getType 1.
	/// </summary>
	public void OnInit(SkinCfg cfg,ShopPanel _panel)
	{
		paoCfg=cfg;
		panel=_panel;
		Image image = transform.Find("ImagePao").GetComponent<Image>();
		image.sprite =Resources.Load(cfg.iconPath,typeof(Sprite)) as Sprite;

		Text nameText = transform.Find("TextName").GetComponent<Text>();

		nameText.text=cfg.itemName;

		transform.Find("ImageLock").gameObject.SetActive(cfg.getType==2);
		transform.Find("ImageCoin").gameObject.SetActive(cfg.getType==1);


	}

	public void OnClickLook()
	{
		panel.Pick(this);

	}

	/// <summary>
	/// Clears the coin, mask and lock overlays to mark the item as owned.
	/// </summary>
	public void Bought()
	{
		transform.Find("ImageCoin").gameObject.SetActive(false);
		transform.Find("ImageMask").gameObject.SetActive(false);
		transform.Find("ImageLock").gameObject.SetActive(false);
	}
}

public class ShopPanel : BasePanel {

	
	public GameObject content;
	public Text textPrice;
	
	ShopItem pickedItem;
	public Button btnMore;
	public Button btnCoin;
	public Image scBar;
	Vector3 btnMorePos;
	Vector3 btnCoinPos;
	List<GameObject> paoObjList=new List<GameObject>();

	string equippedName="default";
	// Use this for initialization
	void Start () {

		// The original button positions are captured before any Pick, because Pick centres a lone
		// button between these saved positions.
		btnMorePos=btnMore.transform.position;
		btnCoinPos=btnCoin.transform.position;

		List<SkinCfg> list = SkinManager.Instance.GetCfgs();

		string equipped = SkinManager.Instance.GetEquipped();

		for( int i=0;i<list.Count;i++ )
		{
			GameObject obj = Instantiate( Resources.Load("UI/shop/PaoUnit")) as GameObject;
			obj.GetComponent<ShopItem>().OnInit(list[i],this);
			obj.transform.SetParent(content.transform);
			// SetParent keeps world scale by default, so the local scale is reset to 1.
			obj.transform.localScale=new Vector3( 1,1,1 );
			paoObjList.Add(obj);

			if( SkinManager.Instance.hasBought(list[i].colorName) )
			{
				obj.GetComponent<ShopItem>().Bought();
			}
			// With nothing equipped yet ("default"), the gray skin is highlighted; otherwise the
			// equipped one is.
			if( equipped=="default" )
			{
				if( "gray"==list[i].colorName )
				{
					Pick(obj.GetComponent<ShopItem>());
				}
			}
			else
			{
				if( list[i].colorName==equipped )
				{
					Pick(obj.GetComponent<ShopItem>());
				}
			}
		}



	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClickBack()
	{
		SkinManager.Instance.SavaData();
		UIManager.Instance.PopPanel();
	}

	public void OnClickLook()
	{

	}


	public void OnClickGet()
	{

		if( pickedItem==null )
		{
			return;
		}

		// When the player can afford it, the item is marked owned, equipped, its price hidden and
		// its cost deducted, then Pick runs again so the layout switches to the owned state;
		// otherwise an ad can grant 50 coins.
		if( DataManager.Instance.gameData.coin>=pickedItem.paoCfg.cost )
		{
			pickedItem.Bought();
			equippedName=pickedItem.paoCfg.colorName;
			SkinManager.Instance.Equipped(equippedName);
			textPrice.transform.parent.gameObject.SetActive(false);
			GameObject.Find("GameControl").GetComponent<GameControl>().AddCoin(-pickedItem.paoCfg.cost);
			Utils.Toast("恭喜获得皮肤!");
			Pick(pickedItem);
			SkinManager.Instance.SavaData();
		}
		else
		{

			Utils.PlayAdvert("100003","4",(int retCode,string adId,SimpleJson.JsonObject obj)=>{
				if( retCode==3 )
				{
					GameObject.Find("GameControl").GetComponent<GameControl>().AddCoin(50);
					Utils.Toast("恭喜获得50金币");
				}
				else if( retCode==2 )
				{
					Utils.Toast("视频未准备好!");
				}

			});


		}



	}




	public void OnClickMore()
	{
		Utils.PlayAdvert("100003","4",(int retCode,string adId,SimpleJson.JsonObject obj)=>{
			if( retCode==3 )
			{
				GameObject.Find("GameControl").GetComponent<GameControl>().AddCoin(50);
				Utils.Toast("恭喜获得50金币");
			}
			else if( retCode==2 )
			{
				Utils.Toast("视频未准备好!");
			}

		});
	}

	public void Pick(ShopItem item)
	{
		foreach( GameObject obj in paoObjList )
		{
			// The highlight is cleared on every item first, so only the picked one shows it.
			obj.transform.Find("ImagePick").gameObject.SetActive(false);
		}
		textPrice.text=item.paoCfg.cost+"金币获得";
		pickedItem=item;
		pickedItem.transform.Find("ImagePick").gameObject.SetActive(true);

		if( item.paoCfg.getType==1 )//金币购买
		{
	
			scBar.gameObject.SetActive(false);
			btnCoin.gameObject.SetActive(true);
			btnMore.gameObject.SetActive(true);
			if( Utils.isSandbox )
			{
				btnMore.gameObject.SetActive(false);
			}

			// An owned coin skin hides the buy button, centres the ad button at the midpoint of
			// the two original x positions (200 and 400 give 300), and equips the skin.
			if( SkinManager.Instance.hasBought(item.paoCfg.colorName) )
			{

				btnCoin.gameObject.SetActive(false);

				Vector3 pos = btnMore.transform.position;
				pos.x =(btnCoinPos.x+btnMorePos.x)/2;
				btnMore.transform.position=pos;

				SkinManager.Instance.Equipped(item.paoCfg.colorName);
				equippedName=item.paoCfg.colorName;

			}
			else
			{
				if( Utils.isSandbox )
				{
					btnMore.gameObject.SetActive(false);
					Vector3 pos = btnCoin.transform.position;
					pos.x=(btnCoinPos.x+btnMorePos.x)/2;
					btnCoin.transform.position=pos;
					btnCoin.gameObject.SetActive(true);
				}
				// Restores the ad button to its original place after an earlier owned pick had
				// centred it.
				btnMore.transform.position=btnMorePos;
			}  

		}
		else if( item.paoCfg.getType==2 )//签到进度
		{

			scBar.gameObject.SetActive(true);
			btnCoin.gameObject.SetActive(false);
			btnMore.gameObject.SetActive(false);
			// Progress includes today: 3 cumulative days give num 4, a bar 4/7 of 620 wide (about
			// 354) anchored at half that width, and the text "4/7".
			int num = DailyManager.Instance.GetCumulativeDays()+1;
			float width=num/7f*620;
			scBar.transform.Find("ImageBar").GetComponent<RectTransform>().sizeDelta=new Vector2(width,45);
			scBar.transform.Find("ImageBar").GetComponent<RectTransform>().anchoredPosition=new Vector2(width/2,0);
			scBar.transform.Find("Text").GetComponent<Text>().text=num+"/7";

		}




	}
}
