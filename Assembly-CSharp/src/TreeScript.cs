/*
 * Runs the treehouse screen, which shows four active friend slots and four stored slots and lets
 * the player swap a friend between the two rows. Start builds an HQRequest, hooks every button,
 * reads the treehouse state and draws all eight slots. Clicking a slot sets that row's selection
 * flag and moves the outline onto it. Update polls the flags each frame; when one slot from each
 * row is selected it asks HQRequest to swap them, clears every flag, resets the outline and
 * redraws from the state the request returns. The swap-all button follows the same clear, reset
 * and redraw steps.
 */
using UnityEngine;
using UnityEngine.UI;
using HQClient;
using UnityEngine.SceneManagement;
 

public class TreeScript : MonoBehaviour {
	//--------------------------- friends in treehouse
	public Button TF1;
	public Button TF2;
	public Button TF3;
	public Button TF4;

	public Text TF1Lvl;
	public Text TF2Lvl;
	public Text TF3Lvl;
	public Text TF4Lvl;

	public Image TF1_S;
	public Image TF2_S;
	public Image TF3_S;
	public Image TF4_S;

	//-------------------------- stored friends in treehouse 
	public Button StoredF1;
	public Button StoredF2;
	public Button StoredF3;
	public Button StoredF4;

	//--------------------------- swap all friends
	public Button SwapAll;

	//------------------------ stored stars
	public Image S1_S;
	public Image S2_S;
	public Image S3_S;
	public Image S4_S;
	//------------------------ stored level
	public Text S1Lvl;
	public Text S2Lvl;
	public Text S3Lvl;
	public Text S4Lvl;

	//-------------------------frame outline
	public GameObject SelectOutline;

	//----------------------------------- check friend
	public bool SwitchTF1;
	public bool SwitchTF2;
	public bool SwitchTF3;
	public bool SwitchTF4;

	//------------------------------------ check treeFriends
	public bool SwitchStoredF1;
	public bool SwitchStoredF2;
	public bool SwitchStoredF3;
	public bool SwitchStoredF4;

	//-------------------------------------- reset position
	public Vector3 OutlineResetPos;

	//check save file/request

	HQRequest hqReq;

	Sprite defaultFrame;
	Sprite defaultStar; 
	// Use this for initialization
	void Start () {

		// The request object gets the app's persistent data folder with a trailing separator;
		// every read and swap in this class goes through this one instance.
		hqReq = new HQRequest(Application.persistentDataPath + "/");


		//initialize buttons
		TF1.onClick.AddListener(Switcher1);
		TF2.onClick.AddListener(Switcher2);
		TF3.onClick.AddListener(Switcher3);
		TF4.onClick.AddListener(Switcher4);


		StoredF1.onClick.AddListener(SwitcherStored1);
		StoredF2.onClick.AddListener(SwitcherStored2);
		StoredF3.onClick.AddListener(SwitcherStored3);
		StoredF4.onClick.AddListener(SwitcherStored4);

		SwapAll.onClick.AddListener(SwapAllFriends);
		//--------------------frame reset
		OutlineResetPos = new Vector3 (-525f, 0f, 0f);

		// Both defaults are loaded before RenderScene below because RenderFriend falls back to
		// them for empty slots; drawing first would assign null sprites to those slots.
		defaultFrame = Resources.Load<Sprite> ("Frame");
		defaultStar = Resources.Load<Sprite> ("Stars/0 Star");

		//get treehouse info/render
		TreehouseInfo treefo = hqReq.GetTreehouseInfo();
		RenderScene (treefo);

	}

	void SwapAllFriends()
	{
		// The returned state is drawn directly rather than read again, and the flags and outline
		// are cleared first so a pending selection cannot pair with the new layout on the next
		// Update.
		TreehouseInfo treefo = hqReq.SwapAllFriends ();
		SetAllToFalse ();
		OutlineReset ();
		RenderScene (treefo);
	}
		

	/// <summary>
	/// Redraws all eight slots from one snapshot: Friend1 to Friend4 go to the active buttons and
	/// TreeFriend1 to TreeFriend4 go to the stored buttons.
	/// </summary>
	void RenderScene(TreehouseInfo treefo)
	{
		//render treehouse friends
		RenderFriend(TF1, treefo.Friend1, TF1Lvl, TF1_S);
		RenderFriend(TF2, treefo.Friend2, TF2Lvl, TF2_S);
		RenderFriend(TF3, treefo.Friend3, TF3Lvl, TF3_S);
		RenderFriend(TF4, treefo.Friend4, TF4Lvl, TF4_S);

		//render stored tree friends
		RenderFriend(StoredF1, treefo.TreeFriend1, S1Lvl, S1_S);
		RenderFriend(StoredF2, treefo.TreeFriend2, S2Lvl, S2_S);
		RenderFriend(StoredF3, treefo.TreeFriend3, S3Lvl, S3_S);
		RenderFriend(StoredF4, treefo.TreeFriend4, S4Lvl, S4_S);
	}

	/// <summary>
	/// A null friend marks an empty slot, which gets the default frame, the zero-star sprite and
	/// "--" as its level. Otherwise the sprites are looked up by value; for example, a friend with
	/// Star 3 loads "Stars/3 Star", and its portrait comes from "Friends/" plus its Name.
	/// </summary>
	void RenderFriend(Button friendBtn, TreeFriend friend, Text Lvl, Image Star)
	{
		var img = defaultFrame;
		var starimg = defaultStar;




		if (friend != null) {
			img = Resources.Load<Sprite> ("Friends/" + friend.Name);
			starimg = Resources.Load<Sprite> ("Stars/" + friend.Star + " Star");

			Lvl.text = "Lvl: " + friend.Level;

		} else {
			img = defaultFrame;
			Lvl.text = "--";
			starimg = defaultStar;
		}

		friendBtn.GetComponent<Image> ().sprite = img;
		Star.GetComponent<Image> ().sprite = starimg;

	}

	//functions for treehouse friends

	void Switcher1()
	{
		// Only the active-row flags are cleared, so a stored slot chosen earlier stays selected.
		// Picking one slot from each row in either order forms a pair, while picking another
		// active slot just moves the selection.
		SetFriendsFalse ();
		SwitchTF1 = true;
		// The outline goes to the reset position and is then placed on the clicked button in the
		// same call, so it always ends on the newest selection.
		OutlineReset ();

		SelectOutline.transform.position = new Vector3 (TF1.transform.position.x, TF1.transform.position.y, TF1.transform.position.z);
	}

	void Switcher2()
	{
		SetFriendsFalse ();
		SwitchTF2 = true;
		OutlineReset ();
		SelectOutline.transform.position = new Vector3 (TF2.transform.position.x, TF2.transform.position.y, TF2.transform.position.z);

	}

	void Switcher3()
	{
		SetFriendsFalse ();
		SwitchTF3 = true;
		OutlineReset ();
		SelectOutline.transform.position = new Vector3 (TF3.transform.position.x, TF3.transform.position.y, TF3.transform.position.z);
	}

	void Switcher4()
	{
		SetFriendsFalse ();
		SwitchTF4 = true;
		OutlineReset ();
		SelectOutline.transform.position = new Vector3 (TF4.transform.position.x, TF4.transform.position.y, TF4.transform.position.z);
	}

	//functions for stored friends

	void SwitcherStored1()
	{
		// Mirror of Switcher1 for the stored row: it clears only the stored flags, so an active
		// slot chosen earlier still counts toward a pair.
		SetTreeFriendsFalse ();
		SwitchStoredF1 = true;
		OutlineReset ();

		SelectOutline.transform.position = new Vector3 (StoredF1.transform.position.x, StoredF1.transform.position.y, StoredF1.transform.position.z);
	}

	void SwitcherStored2()
	{
		SetTreeFriendsFalse ();
		SwitchStoredF2 = true;
		OutlineReset ();

		SelectOutline.transform.position = new Vector3 (StoredF2.transform.position.x, StoredF2.transform.position.y, StoredF2.transform.position.z);
	}

	void SwitcherStored3()
	{
		SetTreeFriendsFalse ();
		SwitchStoredF3 = true;
		OutlineReset ();

		SelectOutline.transform.position = new Vector3 (StoredF3.transform.position.x, StoredF3.transform.position.y, StoredF3.transform.position.z);
	}

	void SwitcherStored4()
	{
		SetTreeFriendsFalse ();
		SwitchStoredF4 = true;
		OutlineReset ();

		SelectOutline.transform.position = new Vector3 (StoredF4.transform.position.x, StoredF4.transform.position.y, StoredF4.transform.position.z);
	}

	//reset position of outline
	void OutlineReset()
	{
		SelectOutline.transform.position = OutlineResetPos;
	}

	//set bools of friends and stored friends to false
	public void SetAllToFalse()
	{
		// Called after every swap so that neither row keeps a selection into the next frame.
		SwitchTF1 = false;
		SwitchTF2 = false;
		SwitchTF3 = false;
		SwitchTF4 = false;

		SwitchStoredF1 = false;
		SwitchStoredF2 = false;
		SwitchStoredF3 = false;
		SwitchStoredF4 = false;

	}

	//set bools of friends in treehouse to false
	public void SetFriendsFalse()
	{
		SwitchTF1 = false;
		SwitchTF2 = false;
		SwitchTF3 = false;
		SwitchTF4 = false;
	}

	//set bools of stored friends to false
	public void SetTreeFriendsFalse()
	{
		
		SwitchStoredF1 = false;
		SwitchStoredF2 = false;
		SwitchStoredF3 = false;
		SwitchStoredF4 = false;
	}
		
	// Update is called once per frame
	void Update () {
		//friend1 in treehouse
		if (SwitchTF1 == true && SwitchStoredF1 == true) {
			// Example: active slot 1 and stored slot 3 both selected calls Friend1ToTree with
			// TREEFRIEND3 and draws the returned state. SetAllToFalse right after the call makes
			// every later test in this frame false, so one pair of selections triggers at most one
			// swap.
			TreehouseInfo treefo = hqReq.Friend1ToTree (HQRequest.TREEFRIEND1);
			SetAllToFalse ();
			OutlineReset ();
			RenderScene (treefo);
		}
		if (SwitchTF1 == true && SwitchStoredF2 == true) {
			TreehouseInfo treefo = hqReq.Friend1ToTree (HQRequest.TREEFRIEND2);
			SetAllToFalse ();
			OutlineReset ();
			RenderScene (treefo);
		}
		if (SwitchTF1 == true && SwitchStoredF3 == true) {
			TreehouseInfo treefo = hqReq.Friend1ToTree (HQRequest.TREEFRIEND3);
			SetAllToFalse ();
			OutlineReset ();
			RenderScene (treefo);
		}
		if (SwitchTF1 == true && SwitchStoredF4 == true) {
			TreehouseInfo treefo = hqReq.Friend1ToTree (HQRequest.TREEFRIEND4);
			SetAllToFalse ();
			OutlineReset ();
			RenderScene (treefo);
		}
		//friend2 in treehouse
		if (SwitchTF2 == true && SwitchStoredF1 == true) {
			// Active slot 2 follows the same pattern, passing the stored-slot constant that
			// matches the selected stored flag.
			TreehouseInfo treefo = hqReq.Friend2ToTree (HQRequest.TREEFRIEND1);
			SetAllToFalse ();
			OutlineReset ();
			RenderScene (treefo);
		}
		if (SwitchTF2 == true && SwitchStoredF2 == true) {
			TreehouseInfo treefo = hqReq.Friend2ToTree (HQRequest.TREEFRIEND2);
			SetAllToFalse ();
			OutlineReset ();
			RenderScene (treefo);
		}
		if (SwitchTF2 == true && SwitchStoredF3 == true) {
			TreehouseInfo treefo = hqReq.Friend2ToTree (HQRequest.TREEFRIEND3);
			SetAllToFalse ();
			OutlineReset ();
			RenderScene (treefo);
		}
		if (SwitchTF2 == true && SwitchStoredF4 == true) {
			TreehouseInfo treefo = hqReq.Friend2ToTree (HQRequest.TREEFRIEND4);
			SetAllToFalse ();
			OutlineReset ();
			RenderScene (treefo);
		}

		//friend3 in treehouse
		if (SwitchTF3 == true && SwitchStoredF1 == true) {
			// Active slot 3 follows the same pattern, passing the stored-slot constant that
			// matches the selected stored flag.
			TreehouseInfo treefo = hqReq.Friend3ToTree (HQRequest.TREEFRIEND1);
			SetAllToFalse ();
			OutlineReset ();
			RenderScene (treefo);
		}
		if (SwitchTF3 == true && SwitchStoredF2 == true) {
			TreehouseInfo treefo = hqReq.Friend3ToTree (HQRequest.TREEFRIEND2);
			SetAllToFalse ();
			OutlineReset ();
			RenderScene (treefo);
		}
		if (SwitchTF3 == true && SwitchStoredF3 == true) {
			TreehouseInfo treefo = hqReq.Friend3ToTree (HQRequest.TREEFRIEND3);
			SetAllToFalse ();
			OutlineReset ();
			RenderScene (treefo);
		}
		if (SwitchTF3 == true && SwitchStoredF4 == true) {
			TreehouseInfo treefo = hqReq.Friend3ToTree (HQRequest.TREEFRIEND4);
			SetAllToFalse ();
			OutlineReset ();
			RenderScene (treefo);
		}

		//friend4 in treehouse
		if (SwitchTF4 == true && SwitchStoredF1 == true) {
			// Active slot 4 follows the same pattern, passing the stored-slot constant that
			// matches the selected stored flag.
			TreehouseInfo treefo = hqReq.Friend4ToTree (HQRequest.TREEFRIEND1);
			SetAllToFalse ();
			OutlineReset ();
			RenderScene (treefo);
		}
		if (SwitchTF4 == true && SwitchStoredF2 == true) {
			TreehouseInfo treefo = hqReq.Friend4ToTree (HQRequest.TREEFRIEND2);
			SetAllToFalse ();
			OutlineReset ();
			RenderScene (treefo);
		}
		if (SwitchTF4 == true && SwitchStoredF3 == true) {
			TreehouseInfo treefo = hqReq.Friend4ToTree (HQRequest.TREEFRIEND3);
			SetAllToFalse ();
			OutlineReset ();
			RenderScene (treefo);
		}
		if (SwitchTF4 == true && SwitchStoredF4 == true) {
			TreehouseInfo treefo = hqReq.Friend4ToTree (HQRequest.TREEFRIEND4);
			SetAllToFalse ();
			OutlineReset ();
			RenderScene (treefo);
		}
	}
}
