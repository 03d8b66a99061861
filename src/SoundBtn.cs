/*
 * Sound on/off switch stored in PlayerPrefs as 1 for on and 0 for off, defaulting to on. SoundBtn
 * reads it on Start and toggles it on click, showing whichever of its two images matches.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomSoundManager:SharedInstance<CustomSoundManager>
{
	string key="CustomSound";
	int switchState=1;


	public int SwitchOnOff()
	{
		if( switchState==0 )
		{
			switchState=1;
			
		}
		else if( switchState==1 )
		{
			switchState=0;
		}
		PlayerPrefs.SetInt(key,switchState);
		return switchState;
	}

	public int GetSwitch( )
	{
		switchState=PlayerPrefs.GetInt(key,1);
		return switchState;

	}


	public void playAudio( int i )
	{
		// Uses the cached state, which only GetSwitch or SwitchOnOff refresh; before either runs,
		// it is 1.
		if( switchState==1 )
		{
			AudioPlay.Instance.playAudio(i);
		}
	}

}
public class SoundBtn : MonoBehaviour {

	public Image offImage;
	public Image onImage;

	// Use this for initialization
	void Start () {
	
		int switchValue =CustomSoundManager.Instance.GetSwitch();
		offImage.gameObject.SetActive( switchValue==0 );
		onImage.gameObject.SetActive( switchValue==1 );
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClick( )
	{
		int switchValue =CustomSoundManager.Instance.SwitchOnOff();
		offImage.gameObject.SetActive( switchValue==0 );
		onImage.gameObject.SetActive( switchValue==1 );
	}

}
