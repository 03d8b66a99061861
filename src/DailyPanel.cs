/*
 * Shows the saved sign-in count out of seven and lets the sign button work only before today's
 * sign-in. Signing refreshes both, and closing pops the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyPanel : BasePanel {

	public Text daysText;
	public Button btnSign;

	public override void OnEnter ()
	{
		base.OnEnter ();
		UpdateUI ();
	}

	void UpdateUI ()
	{
		daysText.text = DailyManager.Instance.GetCumulativeDays () + "/7";
		btnSign.interactable = !DailyManager.Instance.HasGot ();
	}

	public void OnClickSign ()
	{
		if (DailyManager.Instance.SignIn ()) {
			Utils.Toast ("签到成功");
		}
		UpdateUI ();
	}

	public void OnClickClose ()
	{
		UIManager.Instance.PopPanel ();
	}
}
