/*
 * Holds the skin catalogue and the player's skin state. LoadData must run before the other calls,
 * because it fills the six configs and loads skinInfo from the "shopdata" store that SavaData
 * writes back. SkinInfo records the equipped colour and the owned colours. Equipped also adds the
 * colour to the owned list and tells GameControl to change the skin.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// The shop treats getType 1 as a coin purchase priced at cost, and getType 2 as check-in progress.
/// </summary>
[Serializable]
public class SkinCfg
{

	public SkinCfg (string _itemName,string _colorName,int _getType,int _cost,string _iconPath)
	{
		itemName=_itemName;
		colorName=_colorName;
		getType=_getType;
		cost=_cost;
		iconPath=_iconPath;
	}

	public string itemName{ get; set;}
	public string colorName{ get; set;}
	public int getType{ get; set;}
	public int cost{ get; set;}
	public string iconPath{ get; set;}


}



public class SkinInfo:ISerializationCallbackReceiver
{

	/// <summary>
	/// "default" means nothing has been chosen yet; the shop then highlights the gray skin.
	/// </summary>
	public string used="default";
	public List<string> boughtList =new List<string>();

	public void OnAfterDeserialize()
	{

	}
	
	public void OnBeforeSerialize()
	{

	}

}

public class SkinManager:SharedInstance<SkinManager> {


	
	SkinInfo skinInfo;
	List<SkinCfg> skinCfgList=new List<SkinCfg>();

	public string GetEquipped()
	{
		return skinInfo.used;
	}

	public void Equipped(string colorName)
	{
		skinInfo.used=colorName;
		if( !skinInfo.boughtList.Contains(colorName) )
		{
			skinInfo.boughtList.Add(colorName);
		}
		GameObject.Find("GameControl").GetComponent<GameControl>().ChangeSkin(colorName);
	}
	/// <summary>
	/// Loads the data.
	/// "gray","green","blue","red","colorful","gold"
	/// </summary>
	public void LoadData()
	{

		skinCfgList.Add( new SkinCfg("炮塔01","gray",1,500,"UI/shop/pao_gray") );
		skinCfgList.Add( new SkinCfg("炮塔02","green",1,500,"UI/shop/pao_green") );
		skinCfgList.Add( new SkinCfg("炮塔03","blue",1,500,"UI/shop/pao_blue") );
		skinCfgList.Add( new SkinCfg("炮塔04","red",1,500,"UI/shop/pao_red") );
		skinCfgList.Add( new SkinCfg("炮塔05","colorful",1,500,"UI/shop/pao_colorful") );
		skinCfgList.Add( new SkinCfg("炮塔06","gold",2,7,"UI/shop/pao_gold") );

		skinInfo=Utils.LoadObject<SkinInfo>("shopdata");
	}
	public void SavaData()
	{
		Utils.SaveObject<SkinInfo>("shopdata",skinInfo);
	}




	public List<SkinCfg> GetCfgs()
	{
		return skinCfgList;
	}

	public SkinInfo GetSkinInfo()
	{
		return skinInfo;
	}

	/// <summary>
	/// Returns the first unowned config in list order, or null once all six are owned.
	/// </summary>
	public SkinCfg GetNewSkin()
	{

		foreach( SkinCfg cfg in skinCfgList )
		{
			if( !hasBought(cfg.colorName))
			{
				return cfg;
			}
		}
		return null;
	}

	public bool hasBought(string colorName)
	{
		return skinInfo.boughtList.Contains(colorName);
	}

}
