/*
 * Drives the university screen. On start it reads the university state through HQRequest, fills in
 * four friend panels plus the team totals and gold, and hooks each panel's button to a tuition
 * request for that friend. A click plays the slot's sound, shows its particles for one second when
 * no particle effect is running, sends the friend to university, and redraws everything from the
 * returned state. It reports an achievement when the shown level rose by exactly one. The
 * levelAnim flag is the only state shared between the clicks and the particle coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using HQClient;
using UnityEngine.SocialPlatforms;
public class UniversityScript : MonoBehaviour {

	public Text GoldAmount;


	//friend 1
	public Button F1_Btn;
	public Image F1;
	public Text F1_Name;
	public Text F1_Tuition;
	public Text F1_Dmg;
	public Text F1_Arm;
	public Text F1_Swf;
	public Text F1_Hth;
	public Text F1_Lvl;
	public Image F1_Star;
	public AudioSource F1_SFX;
	public GameObject F1_GradText;
	public GameObject F1_Particles;

	//friend 2
	public Button F2_Btn;
	public Image F2;
	public Text F2_Name;
	public Text F2_Tuition;
	public Text F2_Dmg;
	public Text F2_Arm;
	public Text F2_Swf;
	public Text F2_Hth;
	public Text F2_Lvl; 
	public Image F2_Star;
	public AudioSource F2_SFX;
	public GameObject F2_GradText;
	public GameObject F2_Particles;
	//friend 3

	public Button F3_Btn;
	public Image F3;
	public Text F3_Name;
	public Text F3_Tuition;
	public Text F3_Dmg;
	public Text F3_Arm;
	public Text F3_Swf;
	public Text F3_Hth;
	public Text F3_Lvl;
	public Image F3_Star;
	public AudioSource F3_SFX;
	public GameObject F3_GradText;
	public GameObject F3_Particles;

	//friend 4

	public Button F4_Btn;
	public Image F4;
	public Text F4_Name;
	public Text F4_Tuition;
	public Text F4_Dmg;
	public Text F4_Arm;
	public Text F4_Swf;
	public Text F4_Hth;
	public Text F4_Lvl;
	public Image F4_Star;
	public AudioSource F4_SFX;
	public GameObject F4_GradText;
	public GameObject F4_Particles;
	//team stats

	public Text TeamD;
	public Text TeamA;
	public Text TeamS;
	public Text TeamH;

	//check save file/request
	HQRequest hqreq;

	Sprite defaultFrame;

	//---------------------animations number variable chaningin
	bool levelAnim;
	 
	// Use this for initialization
	void Start () {
		hqreq = new HQRequest (Application.persistentDataPath + "/");

		var unifo = hqreq.GetUniverstityInfo ();

		// Loaded before StatUpdater because empty slots are drawn with this frame.
		defaultFrame = Resources.Load<Sprite> ("Frame");

		StatUpdater (unifo);



		F1_Btn.onClick.AddListener (F1_Click);
		F2_Btn.onClick.AddListener (F2_Click);
		F3_Btn.onClick.AddListener (F3_Click);
		F4_Btn.onClick.AddListener (F4_Click);
	}

	void F1_Click()
	{
		
		int TempLvl;
		// The level is read from the label before the request because StatUpdater below overwrites
		// that label with the new level. If the text is not a plain integer, TryParse fails and no
		// achievement is reported.
		bool TempLvlParse = int.TryParse (F1_Lvl.text, out TempLvl);
		// levelAnim is shared by all four panels. While any particle effect runs, a click on
		// another panel still plays its sound and sends the request but shows no particles.
		if (levelAnim == false) 
		{
			StartCoroutine (Particles (F1_Particles));
		}
		AudioSFX (F1_SFX);
		UniversityInfo Friend1Tuition = hqreq.SendFriend1ToUniversity (); 
		StatUpdater (Friend1Tuition);

		// Example: a label of "4" before the click and a Level of 5 afterwards gives 5 == 4 + 1,
		// so progress 100 is reported. The callback ignores whether the report succeeded.
		if (TempLvlParse && Friend1Tuition.Friend1.Level == TempLvl + 1)
		{
			Social.ReportProgress ("YOUR_LEVEL_UP_ACHIEVEMENT_ID", 100.0f, (bool success) => {
			});
		}
	}

	/// <summary>
	/// Same steps as F1_Click, applied to the second panel and Friend2.
	/// </summary>
	void F2_Click()
	{
		int TempLvl;
		bool TempLvlParse = int.TryParse (F2_Lvl.text, out TempLvl);
		if (levelAnim == false) 
		{
			StartCoroutine (Particles (F2_Particles));
		}
		AudioSFX (F2_SFX);
		UniversityInfo Friend2Tuition = hqreq.SendFriend2ToUniversity (); 
		StatUpdater (Friend2Tuition);
		if (TempLvlParse && Friend2Tuition.Friend2.Level == TempLvl + 1)
		{
			Social.ReportProgress ("YOUR_LEVEL_UP_ACHIEVEMENT_ID", 100.0f, (bool success) => {
			});
		}
	}

	void F3_Click()
	{
		int TempLvl;
		bool TempLvlParse = int.TryParse (F3_Lvl.text, out TempLvl);
		if (levelAnim == false) 
		{
			StartCoroutine (Particles (F3_Particles));
		}
		AudioSFX (F3_SFX);
		UniversityInfo Friend3Tuition = hqreq.SendFriend3ToUniversity (); 
		StatUpdater (Friend3Tuition);

		if (TempLvlParse && Friend3Tuition.Friend3.Level == TempLvl + 1)
		{
			Social.ReportProgress ("YOUR_LEVEL_UP_ACHIEVEMENT_ID", 100.0f, (bool success) => {
			});
		}
	}

	void F4_Click()
	{
		int TempLvl;
		bool TempLvlParse = int.TryParse (F4_Lvl.text, out TempLvl);
		if (levelAnim == false) 
		{
			StartCoroutine (Particles (F4_Particles));
		}
		AudioSFX (F4_SFX);
		UniversityInfo Friend4Tuition = hqreq.SendFriend4ToUniversity (); 
		StatUpdater (Friend4Tuition);
		if (TempLvlParse && Friend4Tuition.Friend4.Level == TempLvl + 1)
		{
			Social.ReportProgress ("YOUR_LEVEL_UP_ACHIEVEMENT_ID", 100.0f, (bool success) => {
			});
		}
	}

	void AudioSFX(AudioSource SFX)
	{
		SFX.Play (); 
	}
	//method to render all stats to the university scene
	void StatUpdater(UniversityInfo unifo)
	{

		TeamD.text = HQTextifier.Textify(unifo.FriendDmg);
		TeamA.text = HQTextifier.Textify(unifo.FriendArm);
		TeamS.text = HQTextifier.Textify(unifo.FriendSft);
		TeamH.text = HQTextifier.Textify(unifo.FriendsHealth);


		// Gold is formatted by HQTextifier and given a trailing "g", matching the tuition labels.
		GoldAmount.text = HQTextifier.Textify(unifo.Gold) + "g";



		// Each slot passes its own button twice, as fButton and as tutitionBtn, so the last
		// assignment in SetFriendStats decides whether the button can be clicked.
		SetFriendStats (unifo.Friend1, F1_Name, F1_Tuition, F1_Dmg, F1_Arm, F1_Swf, F1_Hth, F1_Lvl, F1_Btn, F1_Star, F1_GradText, F1, F1_Btn);
		SetFriendStats (unifo.Friend2, F2_Name, F2_Tuition, F2_Dmg, F2_Arm, F2_Swf, F2_Hth, F2_Lvl, F2_Btn, F2_Star, F2_GradText, F2, F2_Btn);
		SetFriendStats (unifo.Friend3, F3_Name, F3_Tuition, F3_Dmg, F3_Arm, F3_Swf, F3_Hth, F3_Lvl, F3_Btn, F3_Star, F3_GradText, F3, F3_Btn);
		SetFriendStats (unifo.Friend4, F4_Name, F4_Tuition, F4_Dmg, F4_Arm, F4_Swf, F4_Hth, F4_Lvl, F4_Btn, F4_Star, F4_GradText, F4, F4_Btn);
	}

	//method for setting up the rendering of all friends
	void SetFriendStats(UniversityChar friend, Text fName, Text fTuition, Text fDmg, Text fArm, Text fSwf, Text fHth, Text fLvl, Button fButton, Image fStar,  GameObject fGradText, Image fImg, Button tutitionBtn)
	{

		var img = defaultFrame;
		Sprite starImg = null;
		//render for friend
		if (friend != null) {

			fName.text = friend.Name; 
			fTuition.text = "Tuition: " + HQTextifier.Textify (friend.Tuition) + "g";

			fDmg.text = HQTextifier.Textify(friend.Dmg);
			fArm.text = "" + HQTextifier.Textify(friend.Arm);
			fSwf.text = "" + HQTextifier.Textify(friend.Sft);
			fHth.text = "" + HQTextifier.Textify(friend.Health);

			fLvl.text = "" + HQTextifier.Textify(friend.Level);

			// CanUseTuition selects either full opacity with green tuition text, or half alpha
			// with red text and a disabled button.
			if (friend.CanUseTuition == true) 
			{
				fButton.interactable = true;
				fTuition.color = Color.green;
				fStar.color = new Color(1f,1f,1f,1f);
				fLvl.color = new Color(1f,1f,1f,1f);
				fImg.color = new Color(1f,1f,1f,1f);
			}
			else 
			{
				fButton.interactable = false;
				fTuition.color = Color.red;
				fStar.color = new Color(1f,1f,1f,0.5f);
				fLvl.color = new Color(1f,1f,1f,0.5f);
				fImg.color = new Color(1f,1f,1f,0.5f);
			}
			// Graduated then forces the tuition text red and shows the graduation label, whatever
			// CanUseTuition chose.
			if (friend.Graduated == true) {
				fTuition.color = Color.red;
				fGradText.SetActive (true);
			}
			else {
				fGradText.SetActive (false);
			}
			// This overrides the earlier interactable setting on the same button. For example,
			// CanUseTuition true and Graduated true leaves the panel at full opacity but turns the
			// button off.
			tutitionBtn.interactable = friend.CanUseTuition && !friend.Graduated;
		starImg = Resources.Load<Sprite> ("Stars/" + friend.Star + " Star");
		img = Resources.Load<Sprite>("Friends/" + friend.Name);


		} 
		//render nothing if the friends are not in university to prevent duplicates
		else
		{
			// For an empty slot the star becomes fully transparent, the frame half-transparent and
			// the button is turned off. The name, stat and level labels keep whatever text they
			// last had.
			fStar.color = new Color(1f, 1f, 1f,0);
			fImg.color = new Color(1f,1f,1f,0.5f);
			img = defaultFrame;
			starImg = null;
			tutitionBtn.interactable = false;
		}

		fImg.sprite = img;
		fStar.sprite = starImg;
		fStar.preserveAspect = true;
	}
	//idle particle effect
	IEnumerator Particles(GameObject Particles)
	{
		// levelAnim stays true for the one second that the particles object is active, which
		// blocks new particle effects from every panel during that time.
		levelAnim = true;
		Particles.SetActive (true);
		yield return new WaitForSeconds (1);
		Particles.SetActive (false);
		levelAnim = false;

	}
	
}
