using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using HQClient;

/// <summary>
/// Squad screen that switches among three panels, chosen by the SquadInfo received from the server.
/// </summary>
public class SquadScript : MonoBehaviour
{
	// Room and gold texts
	public Text MaxRoom, LatestRoom, LatestGold;
	// Accept Invite/leave
	public Button AcceptLeave, AcceptInvite;
	// Error Text
	public GameObject ErrorText;

	// Invite Box
	public InputField InviteBox;

	// Squad Picture And Name
	public Image Banner;
	public Text Title;

	// Set Best Friend
	public Button SetBFFCancel;

	// Not yet in a Squad
	public GameObject LookingMenu;

	// Looking for a Squad Menu
	public GameObject Unregistered;

	// In A Squad Menu
	public GameObject InSquad;

	// Cancel Squad Queueing
	public Button CancelQueue;

	// Description
	public Text DescCode;

	// Gold Warning
	public GameObject GoldWarning;

	// Squad Naming
	public InputField SquadName;
	public string NameString;
	// Squad Confirm
	public Button CreateConfirm;
	public Text ConfirmText, Cost; 

	// Main Buttons Colors and Stuff
	public Button CreateBTN;
	public Text CreateText;
	public Button FindBTN;
	public Text FindText;

	// Squad DASH
	public Text Dmg, Arm, Sft, Hth;

	// HQ
	private HQRequest hqreq;

	// Actions

	// Leave Button
	void Leave()
	{
		// Reloading the scene rebuilds this screen from fresh server data, so the Setter call that
		// follows only affects the object being unloaded.
		hqreq.LeaveSquad();
		SceneManager.LoadScene("Squads");
		Setter(1);
	}

	// Invite Button
	void Invite()
	{
		// On success the scene reloads with the new member; on failure the error text shows.
		if (hqreq.InviteToSquad(InviteBox.text))
		{
			SceneManager.LoadScene("Squads");
			ErrorText.SetActive(false);
		}
		else
		{
			ErrorText.SetActive(true);
		}
	}

	// Cancel Queue Button
	void Cancel()
	{
		SquadInfo info = hqreq.CancelLookForSquad();

		Updater(info);
	}

	// Look For Squad Button
	void Finder()
	{
		SquadInfo info = hqreq.LookForSquad();

		Updater(info);
	}

	// Create Squad Button
	void CreateSquad()
	{
		NameString = SquadName.text;
		hqreq.CreateSquad(NameString);
		SceneManager.LoadScene("Squads");
	}

	// Best Friend close
	void BFFClose()
	{
		SceneManager.LoadScene("Squads");
	}

	void Start()
	{
		hqreq = new HQRequest(Application.persistentDataPath + "/");

		SquadInfo info = hqreq.GetSquadInfo();

		AcceptLeave.onClick.AddListener(Leave);
		FindBTN.onClick.AddListener(Finder);
		CancelQueue.onClick.AddListener(Cancel);
		SetBFFCancel.onClick.AddListener(BFFClose);
		AcceptInvite.onClick.AddListener(Invite);

		// Clears static state kept by SetFriends so that no stale data survives into the next
		// visit.
		SetFriends.curTreeInfo = null;

		Updater(info);
	}

	void DASHreturner(SquadInfo squinfo)
	{
		Dmg.text = ""+ HQTextifier.Textify(squinfo.SquadDmg);
		Arm.text = "" + HQTextifier.Textify(squinfo.SquadArm);
		Sft.text = "" + HQTextifier.Textify(squinfo.SquadSwft);
		Hth.text = "" + HQTextifier.Textify(squinfo.SquadHealth);
	}

	/// <summary>
	/// 1 = not in a squad, 2 = in a squad, 3 = looking for a squad. Any other value leaves every
	/// panel unchanged.
	/// </summary>
	void Setter(int Case)
	{
		switch (Case)
		{
			case 1:
				Unregistered.SetActive(true);
				InSquad.SetActive(false);
				LookingMenu.SetActive(false);
				break;
			case 2:
				Unregistered.SetActive(false);
				InSquad.SetActive(true);
				LookingMenu.SetActive(false);
				break;
			case 3:
				Unregistered.SetActive(false);
				InSquad.SetActive(false);
				LookingMenu.SetActive(true);
				break;
		}
	}

	void Updater(SquadInfo squinfo)
	{
		MaxRoom.text = "Room " + HQTextifier.Textify(squinfo.MaxSquadRoom);
		LatestGold.text = HQTextifier.Textify(squinfo.LastRunGold) + "g";
		LatestRoom.text = "Room " + HQTextifier.Textify(squinfo.LastRunRoom);

		// Search for Squad option Colors
		// Create New Squad

		if (squinfo.SquadName == null)
		{
			Setter(1);

			Title.text = "Squads";

			if (squinfo.Squadable)
			{
				CreateBTN.interactable = true;
				FindBTN.interactable = true;
				CreateBTN.targetGraphic.color = new Color(0.7f, 0f, 0f, 0.3f);
				FindBTN.targetGraphic.color = new Color(0f, 0.7f, 0.9f, 0.3f);
				Cost.text = "Cost:" + HQTextifier.Textify(squinfo.SquadCreateCost);

				CreateText.color = new Color(0.9f, 0f, 0f, 1f);
				FindText.color = new Color(0f, 0.8f, 0.8f, 1f);

				// Not enough gold to create a squad
				if (squinfo.Gold < squinfo.SquadCreateCost)
				{
					GoldWarning.SetActive(true);
					Cost.text = "Cost:" + HQTextifier.Textify(squinfo.SquadCreateCost);

					CreateConfirm.interactable = false;
					ConfirmText.color = new Color (0.1f, 0.7f, 0.2f, 0.8f);
				}

				//Look Search Query
				if (squinfo.LookingCode != null)
				{
					LookingMenu.SetActive(true);
					DescCode.text = "Tell friends this code so you can join thier squad: " + squinfo.LookingCode;
					Setter(3);
				}
				// Normal Letter Naming System
				else
				{
					Cost.text = "Cost:" + HQTextifier.Textify(squinfo.SquadCreateCost);
					// Styled as usable only with gold enough to create the squad.
					if (squinfo.Gold >= squinfo.SquadCreateCost)
					{
						ConfirmText.color = new Color (0.2f, 0.9f, 0.4f, 1f);
					}
					Setter(1);
				}
				// Removing first prevents duplicate listeners when Updater is called again;
				// otherwise one click would create the squad more than once.
				CreateConfirm.onClick.RemoveListener(CreateSquad);
				CreateConfirm.onClick.AddListener(CreateSquad);
			}
			else
			{
				CreateBTN.targetGraphic.color = new Color(0.5f, 0f, 0f, 0.1f);
				
				FindBTN.targetGraphic.color = new Color (0f, 0.5f, 0.7f, 0.1f);
				
				CreateText.color = new Color(0.7f, 0f, 0.0f, 0.5f);
				FindText.color = new Color(0f, 0.6f, 0.6f, 0.5f);
				
				CreateBTN.interactable = false;
				FindBTN.interactable = false;
				
				Cost.text = "";
				GoldWarning.SetActive(false);
				Setter(1);
			}
		}
		// In a Squad
		else
		{
			Title.text = "" + squinfo.SquadName;

			DASHreturner(squinfo);

			Setter(2);
		}
	}
}
