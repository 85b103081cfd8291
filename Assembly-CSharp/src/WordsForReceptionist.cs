using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using HQClient;
using UnityEngine.SocialPlatforms;
/// <summary>
/// Reception entry point that sends the player to another scene depending on save state, or grants
/// one free friend.
/// </summary>
public class WordsForReceptionist : MonoBehaviour {

	public GameObject Word1;
	public GameObject Word2;

	public GameObject FriendPop;

	public AnimationClip Anim;


	// Use this for initialization
	void Start () {

		HQRequest hqreq = new HQRequest (Application.persistentDataPath + "/");

		//check to see if you have enough gold to make a call to summon a player
		// if you do, send it to Buddy Bench!
		BuddyBenchInfo benchcheck = hqreq.GetBuddyBenchInfo ();
		// LoadScene only takes effect later, so Start returns here: no treehouse check and no free
		// summon follow.
		if (benchcheck.Gold >= benchcheck.GoldToSummon) {
			SceneManager.LoadScene ("BuddyBench");
			return;
		}

		//checks to see if anyone if senstored in the treehouse, if anyone is it will send you to the treehouse
		// if you have no one in the treehouse then it will create a new friend and will have you stay in the reception area.
		TreehouseInfo treecheck = hqreq.GetTreehouseInfo ();

		// The free summon is attempted only when all four treehouse slots are empty.
		if (treecheck.TreeFriend1 != null || treecheck.TreeFriend2 != null || treecheck.TreeFriend3 != null || treecheck.TreeFriend4 != null) {

			SceneManager.LoadScene ("TreeHouse");
		} else {
			benchcheck = hqreq.FreeSummon ();
			// The dialogue plays only if the summon actually filled Friend1.
			if (benchcheck.Friend1 != null) {
				
				StartCoroutine (WordSwitch ());
			}
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
	IEnumerator WordSwitch ()
	{
		// Time scale is forced to 1 because WaitForSeconds uses scaled time and would stall if the
		// game were still paused.
		Time.timeScale = 1;
		// Two steps of 3.5 seconds each: the second line appears at 3.5 s, and the new friend and
		// the achievement come at 7 s.
		yield return new WaitForSeconds (3.5f);
		Word1.SetActive (false);
		Word2.SetActive (true);

		yield return new WaitForSeconds (3.5f);
		FriendPop.SetActive (true);
		Word2.SetActive (false);
		Social.ReportProgress("YOUR_FIRST_FRIEND_ACHIEVEMENT_ID", 100.0f, (bool success) => {
		});

	}

}
