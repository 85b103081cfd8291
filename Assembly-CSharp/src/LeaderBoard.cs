/*
 * Shows the leaderboard screen once sign-in has finished, using data from an HQRequest client.
 * Update waits until PlayMovie.DoneAuth is set. It then, a single time, creates the client, hooks
 * up the rename buttons, reads the IAP flag, fetches LeaderBoardInfo and passes it to RenderInfo.
 * SetAccountName later sends a rename through the same client and renders the returned info again.
 * RenderInfo fills the top three places, gold, top squad and the player's own entry, and reports
 * achievement progress when the player holds one of the top three places.
 */
using UnityEngine;
using HQClient;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.SceneManagement;

public class LeaderBoard : MonoBehaviour
{
    public Image Check;
    public Text Place1;
    public Text Place2;
    public Text Place3;
    public Text You;
    public Text TopSquad;
    public Text TopSquad2;

    public Button RenameAccountButton;
    public Button ConfirmName;
    public Button UnAdifier;
    public Text NameText;
    public GameObject ConfirmPopup;

    public GameObject PPPopup;
    public Text PDesc;
    

    private HQRequest hqreq;

    public Text GAmount;


    // Use this for initialization
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void RenamePopUp()
    {
        ConfirmPopup.SetActive(true);
    }

    private bool once;

    private bool iapCheck = false;

    // Update is called once per frame
    void Update()
    {
        // Runs every frame until authentication reports done; the once flag keeps listeners from
        // being added again on later frames.
        if(PlayMovie.DoneAuth && !once)
        {
            hqreq = new HQClient.HQRequest(Application.persistentDataPath + "/");

            // The listener is added only here, after hqreq exists, because SetAccountName uses
            // hqreq.
            ConfirmName.onClick.AddListener(SetAccountName);

            LeaderBoardInfo info = hqreq.LeaderBoardInfo();

            RenameAccountButton.onClick.AddListener(RenamePopUp);

            // Read before the first RenderInfo, which uses iapCheck; renders after a rename reuse
            // this same value.
            iapCheck = hqreq.HasIAP();

            RenderInfo(info);

            // Zero passive gold means nothing was earned while away, so the popup stays hidden.
            if(info.PassiveGold != 0)
            {
                PassiveProg(info.PassiveGold);
            }

            once = true;
        }
    }

    void SetAccountName()
    {
        // An empty name sends no request.
        if (NameText.text.Length > 0)
        {
            LeaderBoardInfo info = hqreq.RenameAccount(NameText.text);

            RenderInfo(info);
        }
    }

    void PassiveProg(long gold)
    {
        PPPopup.SetActive(true);
        PDesc.text = "You earned " + HQTextifier.Textify(gold) + "g while you were away.";
    }

    void RenderInfo(LeaderBoardInfo info)
    {
        Place1.text = "1. " + info.LeaderBoard1.MaxRoom + "-" + info.LeaderBoard1.Name;
        Place2.text = "2. " + info.LeaderBoard2.MaxRoom + "-" + info.LeaderBoard2.Name;
        Place3.text = "3. " + info.LeaderBoard3.MaxRoom + "-" + info.LeaderBoard3.Name;

        GAmount.text = HQTextifier.Textify(info.Gold) + "g";

        // When no top squad is returned, both squad texts keep whatever they showed before.
        if (info.TopSquad != null)
        {
            TopSquad.text = "" + info.TopSquad.Name;
            TopSquad2.text = "Room: " + info.TopSquad.MaxRoom;
        }

        // A null name for the player's own entry means the account is unnamed, so renaming is
        // enabled only then and turned off once a name exists.
        if(info.LeaderBoardYou.Name != null)
        {
            RenameAccountButton.interactable = false;
            You.text = "" + info.LeaderBoardYou.MaxRoom + "-" + info.LeaderBoardYou.Name;

            // A place counts as the player's only when both name and max room match, e.g. 12-Alex
            // against 12-Alex; each place reports the shared achievement plus its own, and the
            // callbacks ignore the result.
            if (info.LeaderBoard1.Name == info.LeaderBoardYou.Name && info.LeaderBoard1.MaxRoom == info.LeaderBoardYou.MaxRoom)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_1", 100, (bool success) => {
                });
                Social.ReportProgress("ACHIEVEMENT_ID_2", 100, (bool success) => {
                });
            }

            if (info.LeaderBoard2.Name == info.LeaderBoardYou.Name && info.LeaderBoard2.MaxRoom == info.LeaderBoardYou.MaxRoom)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_1", 100, (bool success) => {
                });
                Social.ReportProgress("ACHIEVEMENT_ID_3", 100, (bool success) => {
                });
            }

            if (info.LeaderBoard3.Name == info.LeaderBoardYou.Name && info.LeaderBoard3.MaxRoom == info.LeaderBoardYou.MaxRoom)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_1", 100, (bool success) => {
                });
                Social.ReportProgress("ACHIEVEMENT_ID_4", 100, (bool success) => {
                });
            }
        }
        else
        {
            RenameAccountButton.interactable = true;
            You.text = "Click to Name.";
        }

        if (iapCheck)
        {
            UnAdifier.interactable = false;
            // Three-quarter alpha white shows the check mark for a purchase, and clear hides it
            // otherwise.
            Check.color = new Color(1f, 1f, 1f, 0.75f);
        }
        else
        {
            Check.color = Color.clear;
        }
    }
}
