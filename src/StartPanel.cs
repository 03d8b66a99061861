/*
 * Title panel: Start hands off to GameControl and pops this panel, and Skin pushes the shop over
 * it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StartPanel : BasePanel {


	public void OnClickStart()
	{
		GameObject.Find("GameControl").GetComponent<GameControl>().OnClickStart();
		UIManager.Instance.PopPanel();
	}

	public void OnClickSkin()
	{
		UIManager.Instance.PushPanel(UIPanelType.SHOP_PANEL);
	}
}
