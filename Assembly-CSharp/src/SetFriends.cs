using System;
using UnityEngine;
using UnityEngine.UI;
using HQClient;
using UnityEngine.SceneManagement;


/// <summary>
/// Squads screen, set best friend panel: shows the team and the stored friends, and a tap on one
/// sends it to the squad as your best friend through HQRequest and loads Squads again.
/// </summary>
public class SetFriends : MonoBehaviour {
	// Kept between visits; SquadScript clears it on entering Squads.
	public static TreehouseInfo curTreeInfo;

	//--------------------------- friends in treehouse
	public Button TF1;
	public Button TF2;
	public Button TF3;
	public Button TF4;

	public Text TF1Lvl;
	public Text TF2Lvl;
	public Text TF3Lvl;
	public Text TF4Lvl;

	//-------------------------- stored friends in treehouse 
	public Button StoredF1;
	public Button StoredF2;
	public Button StoredF3;
	public Button StoredF4;

	public Text S1Lvl;
	public Text S2Lvl;
	public Text S3Lvl;
	public Text S4Lvl;

	HQRequest hqReq;

	Sprite defaultFrame;

	// Use this for initialization
	void Start () {

		hqReq = new HQRequest(Application.persistentDataPath + "/");

		defaultFrame = Resources.Load<Sprite> ("Frame");

		if (curTreeInfo == null) {
			curTreeInfo = hqReq.GetTreehouseInfo();
		}

		RenderFriend(TF1, curTreeInfo.Friend1, TF1Lvl, hqReq.AddFriend1ToSquad);
		RenderFriend(TF2, curTreeInfo.Friend2, TF2Lvl, hqReq.AddFriend2ToSquad);
		RenderFriend(TF3, curTreeInfo.Friend3, TF3Lvl, hqReq.AddFriend3ToSquad);
		RenderFriend(TF4, curTreeInfo.Friend4, TF4Lvl, hqReq.AddFriend4ToSquad);

		RenderFriend(StoredF1, curTreeInfo.TreeFriend1, S1Lvl, hqReq.AddTreeFriend1ToSquad);
		RenderFriend(StoredF2, curTreeInfo.TreeFriend2, S2Lvl, hqReq.AddTreeFriend2ToSquad);
		RenderFriend(StoredF3, curTreeInfo.TreeFriend3, S3Lvl, hqReq.AddTreeFriend3ToSquad);
		RenderFriend(StoredF4, curTreeInfo.TreeFriend4, S4Lvl, hqReq.AddTreeFriend4ToSquad);
	}

	/// <summary>
	/// A null friend is an empty slot: the default frame, "--" for its level, and no click.
	/// </summary>
	void RenderFriend(Button friendBtn, TreeFriend friend, Text Lvl, Func<SquadInfo> sendToSquad)
	{
		var img = defaultFrame;

		if (friend != null) {
			img = Resources.Load<Sprite> ("Friends/" + friend.Name);
			Lvl.text = "Lvl: " + friend.Level;
			friendBtn.onClick.AddListener(() => {
				sendToSquad ();
				SceneManager.LoadScene ("Squads");
			});
		} else {
			Lvl.text = "--";
		}

		friendBtn.interactable = friend != null;
		friendBtn.GetComponent<Image> ().sprite = img;
	}
}
