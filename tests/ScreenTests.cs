using System;
using System.Linq;
using HQServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The screens, each built by the example's scene table and driven as a user would.</summary>
public class ScreenTests
{
    /// <summary>
    /// Built per test: clears the server's accounts, points Application.persistentDataPath at a new
    /// folder and captures Console output in Output.
    /// </summary>
    readonly Stage stage = new Stage();

    /// <summary>
    /// Health bars are read through the Slider on the object of that name.
    /// </summary>
    static Slider Bar(string name) => Stage.Find(name).GetComponent<Slider>();

    [Fact]
    public void LogoSoundsAtOneSecondAndOpensTheMenuAtFive()
    {
        // Starts in the Logo scene; timings are measured on the wall clock from here.
        Player.Start();
        var sound = Stage.Find("aud").GetComponent<AudioSource>();
        DateTime start = DateTime.Now;
        Assert.True(Stage.Until(() => sound.isPlaying, 2));
        // The sound starts about one second in, checked with 50 ms of slack, and the menu loads
        // about five seconds in.
        Assert.True((DateTime.Now - start).TotalSeconds >= 0.95);
        Assert.Equal("Logo", Engine.Scene);
        Assert.True(Stage.Until(() => Engine.Scene == "Main Menu", 5));
        Assert.True((DateTime.Now - start).TotalSeconds >= 4.95);
    }

    [Fact]
    public void SignInLinksTheAccountToThePlayer()
    {
        stage.Account(Stage.Friend("Bob"));
        // The menu's sign-in reads this variable as the player id; the finally clears it even if
        // loading throws, so later tests run signed out.
        Environment.SetEnvironmentVariable("PLAY_GAMES_PLAYER_ID", "player-1");
        try
        {
            stage.Load("Main Menu");
            stage.Do("show");
        }
        finally
        {
            Environment.SetEnvironmentVariable("PLAY_GAMES_PLAYER_ID", null);
        }
        // Signing in switched info.json to player-1 and moved the team under that key on the
        // server.
        Assert.True(stage.Client().SameAccount("player-1"));
        Assert.Equal("Bob", Stage.Server.Accounts["player-1"].Team[0].Name);
    }

    [Fact]
    public void WithoutSignInTheMenuGoesOnWithTheSavedVolume()
    {
        // Signed out; DoneAuth is static, so it is reset to show that this menu load sets it.
        Environment.SetEnvironmentVariable("PLAY_GAMES_PLAYER_ID", null);
        PlayMovie.DoneAuth = false;
        // 0.4 is saved while the listener is forced to 1, so reading 0.4 later can only come from
        // the menu applying the saved volume.
        stage.Client().SetVolue(0.4f);
        AudioListener.volume = 1f;
        stage.Load("Main Menu");
        stage.Do("show");
        Assert.True(PlayMovie.DoneAuth);
        // Without sign-in the account stays Stage.Id and, being unnamed, shows the placeholder
        // text.
        Assert.True(stage.Client().SameAccount(stage.Id));
        Assert.Equal(0.4f, AudioListener.volume);
        Assert.Equal("Click to Name.", Stage.Text("You"));
    }

    [Fact]
    public void MenuShowsTheBoardAndRenamesWithOkOnlyForAGoodName()
    {
        Account you = stage.Account();
        // 12345 gold and a board last seen three minutes ago.
        you.Gold = 12345;
        you.LastBoard = DateTime.Now.AddMinutes(-3);
        you.Squad = new Squad { Name = "Crew" };
        you.Squad.Members.Add(you);
        stage.Load("Main Menu");
        stage.Do("click RenameAccountButton");
        // The rename button opens the confirm popup, and the away-earnings popup is up as well.
        Assert.True(Stage.On("ConfirmPopup"));
        Assert.True(Stage.On("PPPopup"));
        Assert.Equal("You earned 30g while you were away.", Stage.Text("PDesc"));
        // 12345 plus the 30g earned is 12375, which reads 12.4K with a g after it.
        Assert.Equal("12.4Kg", Stage.Text("GAmount"));
        Assert.Equal("2. 0-", Stage.Text("Place2"));
        Assert.Equal("Crew", Stage.Text("TopSquad"));
        Assert.Equal("Room: 0", Stage.Text("TopSquad2"));
        // The Check image starts fully transparent.
        Assert.Equal(Color.clear, Stage.Find("Check").GetComponent<Image>().color);
        // ConfirmName stays unclickable both for an empty name and for a 20-character one.
        Assert.Contains("ConfirmName: can't be clicked", stage.Do("show"));
        Assert.Contains("ConfirmName: can't be clicked", stage.Do("set NameText " + new string('x', 20), "show"));

        // A short name is accepted: it shows in You and first place, the rename button turns
        // unclickable and an achievement prints.
        string said = stage.Do("set NameText Ann", "click ConfirmName", "show");
        Assert.Equal("0-Ann", Stage.Text("You"));
        Assert.Equal("1. 0-Ann", Stage.Text("Place1"));
        Assert.Contains("RenameAccountButton: can't be clicked", said);
        Assert.Contains("achievement ACHIEVEMENT_ID_2 100", stage.Output.ToString());
    }

    [Fact]
    public void VolumeAndShakeAreSaved()
    {
        stage.Load("Main Menu");
        // The slider sets the listener and the saved volume together; each ShakeBTN click flips
        // the label and the saved flag, OFF then ON.
        stage.Do("set Volume 0.3", "click ShakeBTN");
        Assert.Equal(0.3f, AudioListener.volume);
        Assert.Equal(0.3f, stage.Client().GetVolume());
        Assert.Equal("OFF", Stage.Text("ShakeText"));
        Assert.True(stage.Client().ShakeOff());
        stage.Do("click ShakeBTN");
        Assert.Equal("ON", Stage.Text("ShakeText"));
        Assert.False(stage.Client().ShakeOff());
    }

    [Fact]
    public void SceneButtonsLoadTheirScenes()
    {
        stage.Account(Stage.Friend("Bob"));
        stage.Load("Main Menu");
        // Each button named after a scene loads that scene, checked after a show.
        stage.Do("click TreeHouse", "show");
        Assert.Equal("TreeHouse", Engine.Scene);
        stage.Do("click Main Menu", "show");
        Assert.Equal("Main Menu", Engine.Scene);
    }

    [Fact]
    public void ReceptionGivesANewAccountItsFirstFriend()
    {
        // A new account's greeting goes in steps: Word2 shows with Word1 gone, then FriendPop
        // replaces Word2 within another 4.5 s.
        stage.Load("Reception");
        Assert.True(Stage.Until(() => Stage.On("Word2"), 4.5));
        Assert.False(Stage.On("Word1"));
        Assert.False(Stage.On("FriendPop"));
        Assert.True(Stage.Until(() => Stage.On("FriendPop"), 4.5));
        Assert.False(Stage.On("Word2"));
        Assert.Contains("achievement YOUR_FIRST_FRIEND_ACHIEVEMENT_ID 100", stage.Output.ToString());
        // The first friend is saved in team slot 1 on the server.
        Assert.NotNull(stage.Account().Team[0]);
    }

    [Fact]
    public void ReceptionSendsYouOnToTheBuddyBenchOrTheTreehouse()
    {
        // With team and tree friends, Reception moves on: to BuddyBench while gold covers a
        // summon, to TreeHouse once gold is 0.
        Account you = stage.Account(Stage.Friend("Bob"));
        you.Tree[0] = Stage.Friend("Ann");
        you.Gold = Server.GoldToSummon;
        stage.Load("Reception");
        Assert.Contains("Main Menu: can be clicked", stage.Do("show"));
        Assert.Equal("BuddyBench", Engine.Scene);

        you.Gold = 0;
        stage.Load("Reception");
        stage.Do("show");
        Assert.Equal("TreeHouse", Engine.Scene);
    }

    [Fact]
    public void TreehouseSwapsAPickedPairInEitherOrder()
    {
        // Levels tell friends apart, Bob 1, Ann 3, Max 7; TF slots show the team and Stored slots
        // the tree.
        Account you = stage.Account(Stage.Friend("Bob"), Stage.Friend("Ann", 1, 3));
        you.Tree[1] = Stage.Friend("Max", 2, 7);
        stage.Load("TreeHouse");
        // Team slot 1, then tree slot 2: Max moves to the team and Bob to the tree.
        stage.Do("click TF1", "click StoredF2", "show");
        Assert.Equal("Lvl: 7", Stage.Text("TF1Lvl"));
        Assert.Equal("Lvl: 1", Stage.Text("S2Lvl"));

        // Picked the other way round, tree slot 2 then team slot 2, Bob and Ann trade, leaving Ann
        // in the tree.
        stage.Do("click StoredF2", "click TF2", "show");
        Assert.Equal("Lvl: 1", Stage.Text("TF2Lvl"));
        Assert.Equal("Ann", you.Tree[1].Name);

        // Before: team Max, Bob; tree empty, Ann. After: team slot 1 Ann at level 3, team slot 2
        // empty, tree slot 1 Max at level 7.
        stage.Do("click SwapAll");
        Assert.Equal("Lvl: 3", Stage.Text("TF1Lvl"));
        Assert.Equal("--", Stage.Text("TF2Lvl"));
        Assert.Equal("Lvl: 7", Stage.Text("S1Lvl"));
    }

    [Fact]
    public void TuitionRaisesTheLevelUntilGraduation()
    {
        // Bob at level 8 with 1000 gold.
        stage.Account(Stage.Friend("Bob", 1, 8)).Gold = 1000;
        stage.Load("University");
        // One tuition reaches level 9 for 80g, with particles and an achievement; F2_Btn stays
        // unclickable throughout.
        Assert.Contains("F2_Btn: can't be clicked", stage.Do("click F1_Btn", "show"));
        Assert.Equal("9", Stage.Text("F1_Lvl"));
        Assert.Equal("920g", Stage.Text("GoldAmount"));
        Assert.True(Stage.On("F1_Particles"));
        Assert.Contains("achievement YOUR_LEVEL_UP_ACHIEVEMENT_ID 100", stage.Output.ToString());

        // Level 10 shows the graduation text and F1_Btn becomes unclickable.
        Assert.Contains("F1_Btn: can't be clicked", stage.Do("click F1_Btn", "show"));
        Assert.Equal("10", Stage.Text("F1_Lvl"));
        Assert.True(Stage.On("F1_GradText"));
    }

    [Fact]
    public void PromotionWithFodderThenAutoForGold()
    {
        Account you = stage.Account(Stage.Friend("Bob"), Stage.Friend("Ann"), Stage.Friend("Max"));
        // 600 gold covers one fodder promotion at 100 and one auto promotion at 500.
        you.Gold = 600;
        stage.Load("Promotion");
        // Selecting Bob tags the Executioner and quotes the 500g auto cost; picking slot 3 as
        // fodder drops it to 100g.
        stage.Do("click F1Select");
        Assert.Equal("DissF1", Stage.Find("Executioner").tag);
        Assert.Equal("Auto Sacrifice Cost: 500g", Stage.Text("CostText"));
        stage.Do("click Fodder3Select");
        Assert.Equal("DissF3", Stage.Find("SacrificedPerson").tag);
        Assert.Equal("Cost: 100g", Stage.Text("CostText"));
        // Bob reaches star 2, Max's slot empties and the selection tags reset.
        stage.Do("click SacrificeBtn", "show");
        Assert.Equal(2, you.Team[0].Star);
        Assert.Null(you.Team[2]);
        Assert.Equal("Untagged", Stage.Find("Executioner").tag);

        // No fodder is picked for Ann, so the auto price is paid and gold reaches 0.
        stage.Do("click F2Select", "click SacrificeBtn", "show");
        Assert.Equal(2, you.Team[1].Star);
        Assert.Equal(0, you.Gold);
    }

    [Fact]
    public void SquadsWarnOfGoldLookWithACodeCreateAndRefuseAWrongCode()
    {
        Account you = stage.Account(Stage.Friend("Bob"));
        // The room rule is met but there is no gold: creation is unclickable, a gold warning shows
        // and the text is tinted.
        you.MaxRoom = Server.MinRoomToSquad;
        stage.Load("Squads");
        Assert.Contains("CreateConfirm: can't be clicked", stage.Do("show"));
        Assert.True(Stage.On("GoldWarning"));
        Assert.Equal(new Color(0.1f, 0.7f, 0.2f, 0.8f), Stage.Find("ConfirmText").GetComponent<Text>().color);
        // Looking shows this account's code; cancelling returns to the unregistered view.
        stage.Do("click FindBTN");
        Assert.True(Stage.On("LookingMenu"));
        Assert.EndsWith(": " + you.LookingCode, Stage.Text("DescCode"));
        stage.Do("click CancelQueue");
        Assert.True(Stage.On("Unregistered"));

        // With the exact cost, creation shows the squad by name; a wrong invite code then shows an
        // error.
        you.Gold = Server.SquadCreateCost;
        stage.Load("Squads");
        stage.Do("set SquadName Crew", "click CreateConfirm", "show");
        Assert.Equal("Crew", Stage.Text("Title"));
        Assert.True(Stage.On("InSquad"));
        stage.Do("set InviteBox WRONG", "click AcceptInvite", "show");
        Assert.True(Stage.On("ErrorText"));
    }

    [Fact]
    public void SquadMembersShowCrownBestFriendAndTheLeadersDismiss()
    {
        // Bob at level 4; this account is the first member, and the leader, with member as the
        // second.
        Account you = stage.Account(Stage.Friend("Bob", 1, 4));
        Account member = Stage.Other("member");
        you.Squad = member.Squad = new Squad { Name = "Crew" };
        you.Squad.Members.AddRange(new[] { you, member });
        stage.Load("Squads");
        // After clicking TF1 the level shows; only the first row wears the crown, member 2 shows
        // the best-friend instructions, and the empty third row offers an invite but no dismiss.
        stage.Do("click TF1", "show");
        Assert.Equal("4", Stage.Text("MemberLvl"));
        Assert.True(Stage.On("LeaderCrown"));
        Assert.False(Stage.On("Member2.LeaderCrown"));
        Assert.True(Stage.On("Member2.BFFInstructions"));
        Assert.True(Stage.On("Member3.InviteBTN"));
        Assert.False(Stage.On("Member3.DissBTN"));

        // The leader dismisses member 2: that account's squad is cleared and its row name blanked.
        stage.Do("click Member2.DissBTN", "show");
        Assert.Null(member.Squad);
        Assert.Equal("", Stage.Text("Member2.MemberName"));
    }

    [Fact]
    public void RaidFightsRoomAfterRoomUntilGameOver()
    {
        stage.Account(Stage.Friend("Bob"));
        // Shake is turned off before the raid loads.
        stage.Client().SetShakeOff(true);
        stage.Load("Raid");
        stage.Do("show");
        var shake = Stage.Find("Shake").GetComponent<Animator>();
        Assert.Equal("Room: 1", Stage.Text("RoomNumber"));
        Assert.Equal("Blank", Stage.Find("Background").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Contains("achievement ACHIEVEMENT_ID_1 100", stage.Output.ToString());

        bool shook = false;
        // Wobble is sampled every frame until the chest appears, which must happen within 4
        // seconds, and must never have turned on.
        Assert.True(Stage.Until(() =>
        {
            shook |= shake.GetBool("IdleToWobble");
            return Stage.On("Chest(Clone)");
        }, 4));
        Assert.False(shook);
        // Once the chest shows, the enemy bar is 0 with a padded dash label, while the hero label
        // still shows HP.
        Assert.Equal(0, Bar("EnemyHealth").value);
        Assert.Equal("         -", Stage.Text("EnemyHealth.H_number"));
        Assert.StartsWith("HP ", Stage.Text("H_number"));
        // Quick hits float one damage text each, not copies of the texts still floating.
        var raid = Stage.Find("Raid").GetComponent<RaidReturn>();
        int floating = Engine.Objects.Count(o => o.name.StartsWith("TxtToBeFloated"));
        raid.EnemyHit(0);
        raid.EnemyHit(0);
        raid.FriendHit(0);
        raid.FriendHit(0);
        // Exactly four more texts float, one per hit.
        Assert.Equal(floating + 4, Engine.Objects.Count(o => o.name.StartsWith("TxtToBeFloated")));
        // The fight goes on to room 2, gold reaches 50g, then game over, and the screen sleep
        // timeout is back to the system setting.
        Assert.True(Stage.Until(() => Stage.Text("RoomNumber") == "Room: 2", 4));
        Assert.True(Stage.Until(() => Stage.Text("GoldAmount") == "50g", 2));
        Assert.True(Stage.Until(() => Stage.On("GameOverBar"), 4));
        Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);

        // With shake back on, the reloaded raid's animator turns wobble on within 4 seconds.
        stage.Client().SetShakeOff(false);
        stage.Load("Raid");
        shake = Stage.Find("Shake").GetComponent<Animator>();
        Assert.True(Stage.Until(() => shake.GetBool("IdleToWobble"), 4));
    }
}
