/*
 * Drives a promotion screen: it asks an HQRequest for PromotionInfo and paints four friend slots,
 * their matching fodder slots, the chosen executioner and the chosen sacrifice from it. Start
 * wires every button and renders the first state. A friend click fetches fodder info for that
 * friend and re-renders. A fodder click copies that fodder's pictures into the sacrifice slot. The
 * sacrifice button sends either an auto promotion or a promotion with fodder, then renders the
 * returned info. CostText also serves as shared state: RenderInfo empties it, and the click
 * handlers check whether it is empty to decide which cost to show.
 */
using UnityEngine;
using UnityEngine.UI;
using HQClient;

public class Sacrifice : MonoBehaviour {

	// Shown when an auto sacrifice is available
	public GameObject SacableText;

	// Texts at the top
	public Text P1_Lvl, P2_Lvl, P3_Lvl, P4_Lvl, P_Chance; 
	// Percentage of luck bar
	public Slider Percent;

	// Fodder selecting
	public Button Fodder1Select, Fodder2Select,
						Fodder3Select, Fodder4Select;
	// Fodder Friends and Cards
	public GameObject Fodder1, Fodder2, Fodder3, Fodder4,
							FodderStar1, FodderStar2, FodderStar3, FodderStar4;

	// Images and Stars for Disables Fodder
	public GameObject UnableExF1, UnableExF2, UnableExF3, UnableExF4,
							UnableFodF1, UnableFodF2, UnableFodF3, UnableF4;
	// Characters and their stars
	public GameObject F1, F2, F3, F4,
							F1Star, F2Star, F3Star, F4Star;
	// Character selecting
	public Button F1Select, F2Select, F3Select, F4Select;

	// Sacrifice Buttons
	public Button SacrificeBtn;

	// Executioner's Info
	public Image Executioner, ExecutionerStar;

	// Sacrifice Info
	public Image SacrificedPerson, SacrificedStar;

	// Cost
	public Text CostText;

	// HQ Request
	private HQRequest hqReq;
    /// <summary>
    /// Placeholder sprite for empty slots, loaded from Resources in Start.
    /// </summary>
    Sprite defaultFrame;
    /// <summary>
    /// Star sprite for empty slots, from the same "Stars/&lt;n&gt; Star" path pattern that
    /// UpdateFriend builds.
    /// </summary>
    Sprite zeroStar;
    /// <summary>
    /// Half-transparent white tint for slots with nothing in them; enabledColor is the fully opaque
    /// version.
    /// </summary>
    Color disabledColor;
    Color enabledColor;
    /// <summary>
    /// Unity's built-in tag. DoSacrifice treats a SacrificedPerson carrying it as having no fodder
    /// picked and asks for an auto promotion.
    /// </summary>
    string untaggedTag;
    // What promoting the picked executioner costs, shown again when a fodder is picked.
    long promoteeCost;

    // Use this for initialization
    void Start () 
    {
        untaggedTag = "Untagged";
        disabledColor = new Color(1,1,1, 0.5f);
        enabledColor = new Color(1,1,1, 1);

        zeroStar = Resources.Load<Sprite>("Stars/0 Star");
        defaultFrame = Resources.Load<Sprite>("Frame");

        
        // Every server-side call goes through this one request object, rooted at the app's
        // persistent data folder.
        hqReq = new HQRequest(Application.persistentDataPath + "/");

        SacrificeBtn.onClick.AddListener(DoSacrifice);

        Fodder1Select.onClick.AddListener(Fod1Clicked);
        Fodder2Select.onClick.AddListener(Fod2Clicked);
        Fodder3Select.onClick.AddListener(Fod3Clicked);
        Fodder4Select.onClick.AddListener(Fod4Clicked);

        F1Select.onClick.AddListener(F1Clicked);
        F2Select.onClick.AddListener(F2Clicked);
        F3Select.onClick.AddListener(F3Clicked);
        F4Select.onClick.AddListener(F4Clicked);

        // The sacrifice slot starts empty and the sacrifice button disabled before the first
        // render.
        ClearSacrifice();

        PromotionInfo info = hqReq.GetPromoteInfo();

        RenderInfo(info);
	}
	
    void F1Clicked()
    {
        // Re-rendering with the fodder info for friend 1 refreshes which slots may act as fodder.
        PromotionInfo info = hqReq.GetPromoteFodderInfo(HQRequest.FRIEND1);

        RenderInfo(info);

        Percent.value = info.Friend1.PromoPercent;
        promoteeCost = info.Friend1.GoldToPromote;

        // RenderInfo leaves CostText empty unless an auto promotion is offered, so the promotion
        // cost is written only when no auto cost is already on screen.
        if (CostText.text == string.Empty)
            CostText.text = "Cost: " +HQTextifier.Textify(info.Friend1.GoldToPromote) + "g";
    }
    void F2Clicked()
    {
        PromotionInfo info = hqReq.GetPromoteFodderInfo(HQRequest.FRIEND2);

        RenderInfo(info);
        Percent.value = info.Friend2.PromoPercent;
        promoteeCost = info.Friend2.GoldToPromote;
        if (CostText.text == string.Empty)
            CostText.text = "Cost: " + HQTextifier.Textify(info.Friend2.GoldToPromote) + "g";
    }
    void F3Clicked()
    {
        PromotionInfo info = hqReq.GetPromoteFodderInfo(HQRequest.FRIEND3);

        RenderInfo(info);
        Percent.value = info.Friend3.PromoPercent;
        promoteeCost = info.Friend3.GoldToPromote;
        if (CostText.text == string.Empty)
            CostText.text = "Cost: " + HQTextifier.Textify(info.Friend3.GoldToPromote) + "g";
    }
    void F4Clicked()
    {
        PromotionInfo info = hqReq.GetPromoteFodderInfo(HQRequest.FRIEND4);

        RenderInfo(info);
        Percent.value = info.Friend4.PromoPercent;
        promoteeCost = info.Friend4.GoldToPromote;
        if (CostText.text == string.Empty)
            CostText.text = "Cost: " + HQTextifier.Textify(info.Friend4.GoldToPromote) + "g";
    }



    void Fod1Clicked()
    {
        SacrificedStar.sprite = FodderStar1.GetComponent<Image>().sprite;
        SacrificedPerson.sprite = Fodder1.GetComponent<Image>().sprite;
        SacrificedPerson.color = enabledColor;

        // A non-empty CostText means some cost is shown. It is replaced by the stored promotion
        // cost, which overrides an auto-sacrifice cost, and the auto-sacrifice hint is hidden.
        if (CostText.text != string.Empty)
        {
            CostText.text = "Cost: " + HQTextifier.Textify(promoteeCost) + "g";

                SacableText.SetActive(false);
        }

        // Picking a fodder is enough to allow the sacrifice.
        SacrificeBtn.interactable = true;
    }
    void Fod2Clicked()
    {
        SacrificedStar.sprite = FodderStar2.GetComponent<Image>().sprite;
        SacrificedPerson.sprite = Fodder2.GetComponent<Image>().sprite;
        SacrificedPerson.color = enabledColor;

        if (CostText.text != string.Empty)
        {
            CostText.text = "Cost: " + HQTextifier.Textify(promoteeCost) + "g";

            SacableText.SetActive(false);
        }

        SacrificeBtn.interactable = true;
    }
    void Fod3Clicked()
    {
        SacrificedStar.sprite = FodderStar3.GetComponent<Image>().sprite;
        SacrificedPerson.sprite = Fodder3.GetComponent<Image>().sprite;
        SacrificedPerson.color = enabledColor;

        if (CostText.text != string.Empty)
        {
            CostText.text = "Cost: " + HQTextifier.Textify(promoteeCost) + "g";

            SacableText.SetActive(false);
        }

        SacrificeBtn.interactable = true;
    }
    void Fod4Clicked()
    {
        SacrificedStar.sprite = FodderStar4.GetComponent<Image>().sprite;
        SacrificedPerson.sprite = Fodder4.GetComponent<Image>().sprite;
        SacrificedPerson.color = enabledColor;

        if (CostText.text != string.Empty)
        {
            CostText.text = "Cost: " + HQTextifier.Textify(promoteeCost) + "g";

            SacableText.SetActive(false);
        }

        SacrificeBtn.interactable = true;
    }


    void DoSacrifice()
    {
        string promotee = string.Empty;
        // The executioner's tag selects the friend being promoted. With no matching tag, promotee
        // stays empty.
        if (Executioner.tag == "DissF1")
            promotee = HQRequest.FRIEND1;
        else if (Executioner.tag == "DissF2")
            promotee = HQRequest.FRIEND2;
        else if (Executioner.tag == "DissF3")
            promotee = HQRequest.FRIEND3;
        else if (Executioner.tag == "DissF4")
            promotee = HQRequest.FRIEND4;

        // ClearSacrifice resets this tag to Untagged, so an untagged sacrifice slot selects the
        // auto promotion path.
        if (SacrificedPerson.tag == untaggedTag)
        {
            PromotionInfo info = hqReq.AutoPromoteFriend(promotee);
            RenderInfo(info);
        }
        else
        {
            // Maps the sacrifice slot's tag to a friend in the same way; an unmatched tag leaves
            // fodder empty.
            string fodder = "";
            if (SacrificedPerson.tag == "DissF1")
                fodder = HQRequest.FRIEND1;
            else if (SacrificedPerson.tag == "DissF2")
                fodder = HQRequest.FRIEND2;
            else if (SacrificedPerson.tag == "DissF3")
                fodder = HQRequest.FRIEND3;
            else if (SacrificedPerson.tag == "DissF4")
                fodder = HQRequest.FRIEND4;

            PromotionInfo info = hqReq.PromoteFriend(promotee, fodder);

            RenderInfo(info);
        }
    }

    void RenderInfo(PromotionInfo info)
    {
        // Emptied first so the click handlers can tell afterwards whether an auto-sacrifice cost
        // was written.
        CostText.text = string.Empty;

        // Each call pairs a friend slot with its fodder slot and that friend's fodder flag from
        // the info.
        UpdateFriend(info.Friend1, F1, F1Star, P1_Lvl, F1Select, UnableExF1, Fodder1, FodderStar1,  Fodder1Select, info.PromoFodder1);
        UpdateFriend(info.Friend2, F2, F2Star, P2_Lvl, F2Select, UnableExF2, Fodder2, FodderStar2, Fodder2Select, info.PromoFodder2);
        UpdateFriend(info.Friend3, F3, F3Star, P3_Lvl, F3Select, UnableExF3, Fodder3, FodderStar3, Fodder3Select, info.PromoFodder3);
        UpdateFriend(info.Friend4, F4, F4Star, P4_Lvl, F4Select, UnableExF4, Fodder4, FodderStar4, Fodder4Select, info.PromoFodder4);

        if (info.Promotee != null)
        {
            Executioner.GetComponent<Image>().sprite = Resources.Load<Sprite>("Friends/" + info.Promotee.Name);
            // The star sprite path comes from the star count, e.g. a promotee with Star 3 loads
            // "Stars/3 Star".
            ExecutionerStar.GetComponent<Image>().sprite = Resources.Load<Sprite>("Stars/" + info.Promotee.Star + " Star");
            Executioner.color = enabledColor;

            // When an auto promotion is offered, the button works without fodder and the auto cost
            // fills the emptied CostText.
            if (info.AutoPromo)
            {
                SacableText.SetActive(true);
                SacrificeBtn.interactable = true;
                CostText.text = "Auto Sacrifice Cost: " + HQTextifier.Textify(info.GoldToAutoPromote) + "g";
            }
            else
            {
                // Without auto promotion a fodder must be picked again, so the sacrifice slot is
                // reset and the button disabled.
                ClearSacrifice();
                SacableText.SetActive(false);
            }
        }
        else
        {
            // With no promotee, both slots return to their empty look and the luck bar returns to
            // 0.
            ClearExecutioner();
            ClearSacrifice();
            SacableText.SetActive(false);
        }
    }
	void ClearExecutioner()
	{
        Executioner.tag = untaggedTag;
		Executioner.GetComponent<Image>().sprite = defaultFrame;
		ExecutionerStar.GetComponent<Image>().sprite = zeroStar;
		Percent.value = 0;
        Executioner.color = disabledColor;
        CostText.text = string.Empty;
	}

    void ClearSacrifice()
    {
        SacrificedPerson.tag = untaggedTag;
        SacrificedPerson.GetComponent<Image>().sprite = defaultFrame;
        SacrificedStar.GetComponent<Image>().sprite = zeroStar;
        // Stays disabled until a fodder is clicked or RenderInfo offers an auto promotion.
        SacrificeBtn.interactable = false;
        SacrificedPerson.color = disabledColor;
    }

    // Update is called once per frame
    void Update () 
    {
        // Mirrors the luck bar every frame, e.g. a value of 40 shows "40%".
        P_Chance.text = Percent.value + "%";
	}

    void UpdateFriend(PromoFriend friend, GameObject friendObj, GameObject starObj, Text lvlTxt, Button friendButton,
        GameObject unableTextPromo, GameObject fodderObj, GameObject fodderStarObj, Button fodderButton, bool canFodder)
    {
		Sprite friendSprite = null;
		Sprite starSprite = null;
		// A present friend gets its own art. The friend button follows CanPromote, and the
		// cannot-promote marker shows exactly when CanPromote is false.
		if (friend != null)
		{
			starSprite = Resources.Load<Sprite>("Stars/" + friend.Star + " Star");
			friendSprite = Resources.Load<Sprite>("Friends/" + friend.Name);
			friendButton.interactable = friend.CanPromote;
			unableTextPromo.SetActive(!friend.CanPromote);
			fodderButton.interactable = canFodder;
            lvlTxt.text = "Lvl: " + friend.Level;
		}
		else
		{
			// An empty slot disables both buttons, hides the marker and shows placeholder art with
			// "--" as the level.
			friendButton.interactable = false;
			fodderButton.interactable = false;
			unableTextPromo.SetActive(false);
			friendSprite = defaultFrame;
            starSprite = zeroStar;
            lvlTxt.text = "--";
		}

		friendObj.GetComponent<Image>().sprite = friendSprite;
		starObj.GetComponent<Image>().sprite = starSprite;

		// The fodder slot reuses the friend's sprites, so the fodder click handlers can copy them
		// into the sacrifice slot.
		fodderObj.GetComponent<Image>().sprite = friendSprite;
		fodderStarObj.GetComponent<Image>().sprite = starSprite;
	}
}
