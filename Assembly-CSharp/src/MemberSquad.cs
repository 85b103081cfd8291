/*
 * Fills one squad slot, chosen by M_num, with member data from HQRequest. Start first looks up the
 * "you" member to learn whether the local player leads. It then loads the default sprites, fetches
 * this slot's member and passes it to mem, which switches between filled, friendless and empty
 * layouts. Leaders get a dismiss listener, and Diss loads the Squads scene and issues the numbered
 * dismiss request that matches M_num.
 */
using UnityEngine;
using HQClient;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MemberSquad : MonoBehaviour
{
    public Button DissBTN;
    public GameObject DissBTNOb;
    public GameObject BFFInstructions;
    public GameObject InviteBTN;
    private Sprite defaultFrame;
    private Sprite defaultStars;

    public Image MemberPic;
    public Image MemberStar;
    public Text MemberLvl;
    public Text MemberName;
    public GameObject LeaderCrown;
    public string M_num;
    private bool YouAreLeader;

    private HQClient.HQRequest hqreq;
    // Use this for initialization
    void Start()
    {
        // The client is created here only when none exists yet.
        if(hqreq == null)
        {
            hqreq = new HQClient.HQRequest(Application.persistentDataPath + "/");
        }

        // If "you" is not found, YouAreLeader stays false, so there is no dismiss listener and no
        // invite button.
        SquadChar you = hqreq.GetSquadMember("you");
        if (you != null)
        {
            YouAreLeader = you.Leader;
        }
        // These must load before mem runs, because empty slots and members without a friend fall
        // back to them.
        defaultFrame = Resources.Load<Sprite>("Frame");
        defaultStars = Resources.Load<Sprite>("Stars/0 Star");

        SquadChar Member = hqreq.GetSquadMember(M_num);
        mem(Member, MemberName, MemberPic, MemberStar, MemberLvl, LeaderCrown);

        if (DissBTN != null && YouAreLeader)
        {
            DissBTN.onClick.AddListener(Diss);
        }
        else if (DissBTN != null)
        {
            // Non-leaders get no click listener, and the button shows the zero-star sprite
            // instead.
            DissBTN.image.sprite = defaultStars;
        }

        
    }

    void mem(SquadChar Member, Text MName, Image MImg, Image MStar, Text MLvl, GameObject LeadCrown)
    {
        if (Member != null)
        {
            MName.text = Member.PlayerName;

            if (InviteBTN != null)
            {
                InviteBTN.SetActive(false);
            }

            if (Member.Leader)
            {
                LeadCrown.SetActive(true);
            }
            else
            {
                LeadCrown.SetActive(false);
            }

            // A friend's portrait loads from Friends/ plus FriendName, and a Star of 3 loads the
            // sprite "Stars/3 Star"; without a friend, the default sprites and the BFF
            // instructions are shown.
            if (Member.FriendName != null)
            {
                MLvl.text = "" + Member.Level;
                MImg.sprite = Resources.Load<Sprite>("Friends/" + Member.FriendName);

                MStar.sprite = Resources.Load<Sprite>("Stars/" + Member.Star + " Star");
                MStar.preserveAspect = true;

                if (BFFInstructions != null)
                {
                    BFFInstructions.SetActive(false);
                }
            }
            else
            {
                MImg.sprite = defaultFrame;
                MStar.sprite = defaultStars;

                MLvl.text = "";

                if (BFFInstructions != null)
                {
                    BFFInstructions.SetActive(true);
                }
            }
        }
        else
        {
            MImg.sprite = defaultFrame;
            MStar.sprite = defaultStars;
            MName.text = "";
            MLvl.text = "";


            

            LeadCrown.SetActive(false);

            // Both branches hide the dismiss button and reset its sprite; only a leader also sees
            // the invite button for the empty slot.
            if (YouAreLeader)
            {
                if (InviteBTN != null)
                {
                    InviteBTN.SetActive(true);
                }

                DissBTNOb.SetActive(false);
                DissBTN.image.sprite = defaultStars;
            }
            else
            {
                DissBTNOb.SetActive(false);
                DissBTN.image.sprite = defaultStars;
            }
        }
    }

    void Diss()
    {
        SceneManager.LoadScene("Squads");

        // M_num values "1" to "9" each map to their numbered request; any other value only loads
        // the scene.
        switch (M_num)
        {
            case "1":
                hqreq.DissMember1FromSquad();
                break;
            case "2":
                hqreq.DissMember2FromSquad();
                break;
            case "3":
                hqreq.DissMember3FromSquad();
                break;
            case "4":
                hqreq.DissMember4FromSquad();
                break;
            case "5":
                hqreq.DissMember5FromSquad();
                break;
            case "6":
                hqreq.DissMember6FromSquad();
                break;
            case "7":
                hqreq.DissMember7FromSquad();
                break;
            case "8":
                hqreq.DissMember8FromSquad();
                break;
            case "9":
                hqreq.DissMember9FromSquad();
                break;

        }
    }
}
