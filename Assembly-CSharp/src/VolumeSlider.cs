using UnityEngine;
using UnityEngine.UI;
using HQClient;

/// <summary>
/// Settings panel: the volume slider drives AudioListener.volume and saves it, and the button
/// toggles the saved screen-shake setting.
/// </summary>
public class VolumeSlider : MonoBehaviour {
	public Button ShakeBTN;
	public Text ShakeText;

	HQRequest hqreq;


	void Start()
	{
		gameObject.GetComponent<Slider> ().value = AudioListener.volume;

		hqreq = new HQRequest (Application.persistentDataPath + "/");

		//restore to prev settings when loaded into a new scene
		gameObject.GetComponent<Slider> ().value = hqreq.GetVolume ();

		ShakeBTN.onClick.AddListener(ShakeFunction);
		SetShakeText ();

	}

	void ShakeFunction()
	{
		hqreq.SetShakeOff (!hqreq.ShakeOff ());
		SetShakeText ();
	}

	void SetShakeText()
	{
		if (hqreq.ShakeOff ()) 
		{
			ShakeText.text = "OFF";
			ShakeText.color = new Color32 (236, 108, 108, 255);

		} 
		else 
		{
			ShakeText.text = "ON";
			ShakeText.color = new Color32 (36, 237, 101, 255);
		}

	}
		
	void Update() 
	{ 
		float TempVolume = gameObject.GetComponent<Slider> ().value;

		// Saving only when the value differs keeps the file from being written every frame.
		if (TempVolume != AudioListener.volume) 
		{	

			AudioListener.volume = TempVolume;
			//save to file for it to be used when going back to title screen
			hqreq.SetVolue (TempVolume);

		}
	}


}
