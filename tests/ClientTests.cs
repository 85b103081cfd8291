using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using HQClient;
using HQServer;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>The client library's jobs, through HQRequest against the server stand-in.</summary>
public class ClientTests
{
    /// <summary>
    /// Built per test; its constructor clears the server's accounts and writes info.json for a
    /// fresh Id before any test code runs.
    /// </summary>
    readonly Stage stage = new Stage();

    [Fact]
    public void SettingsFileIsMadeWithAFreshAccountAndKeepsVolumeAndShake()
    {
        // A subfolder Stage never wrote to, so HQRequest finds no info.json and has to make one;
        // the trailing slash matters because paths are formed by appending the file name, as the
        // read of info.json below does.
        string folder = Path.Combine(stage.Folder, "new") + "/";
        Directory.CreateDirectory(folder);
        var first = new HQRequest(folder);
        string account = (string)JObject.Parse(File.ReadAllText(folder + "info.json"))["AccountName"];
        Assert.True(Guid.TryParse(account, out _));
        Assert.True(first.SameAccount(account));
        // Stage.Client() reads Stage's own info.json, whose account is Stage.Id, a different GUID
        // from the one just made.
        Assert.False(stage.Client().SameAccount(account));
        Assert.Equal(1f, first.GetVolume());
        Assert.False(first.ShakeOff());

        first.SetVolue(0.25f);
        first.SetShakeOff(true);
        // A second client on the same folder sees 0.25 and shake-off, so both setters must have
        // written info.json, not only changed memory.
        var again = new HQRequest(folder);
        Assert.True(again.SameAccount(account));
        Assert.Equal(0.25f, again.GetVolume());
        Assert.True(again.ShakeOff());
    }

    [Fact]
    public void NumberLabelsChangeUnitAtEachThreshold()
    {
        // Up to 9999 the number is plain; from 10000 it is divided by 1000 with one decimal, so
        // 9999999 gives 9999.999, rounded to 10000.0K rather than switching unit; M starts at
        // 10000000, B at 1000000000, and int.MaxValue reads LOTS.
        Assert.Equal("9999", HQTextifier.Textify(9999));
        Assert.Equal("10.0K", HQTextifier.Textify(10000));
        Assert.Equal("10000.0K", HQTextifier.Textify(9999999));
        Assert.Equal("10.0M", HQTextifier.Textify(10000000));
        Assert.Equal("1.0B", HQTextifier.Textify(1000000000));
        Assert.Equal("LOTS", HQTextifier.Textify(int.MaxValue));

        // The long overload: 9999 and 10000000 read as with int, 10000000000 reads 10.0B,
        // 10000000000000 reads 10.0T, and 10000000000000000 reads LOTS.
        Assert.Equal("9999", HQTextifier.Textify(9999L));
        Assert.Equal("10.0M", HQTextifier.Textify(10000000L));
        Assert.Equal("10.0B", HQTextifier.Textify(10000000000L));
        Assert.Equal("10.0T", HQTextifier.Textify(10000000000000L));
        Assert.Equal("LOTS", HQTextifier.Textify(10000000000000000L));
    }

    [Fact]
    public void BattleTimerHandsOutOneAttackPerTick()
    {
        // Two (name, value) entries, expected to come out in order, one per tick.
        var sequence = new List<Tuple<string, int>> { HQClient.Tuple.New("F", 5), HQClient.Tuple.New("E", 3) };
        var timer = new HQBattleTimer(2, 400, sequence);
        // After a short wait the first entry is ready; a read straight after it gets null because
        // that tick's attack is already taken.
        Thread.Sleep(5);
        Assert.Equal("F", timer.ReadyForAttack().Item1);
        Assert.Null(timer.ReadyForAttack());
        // 250 ms on, the second entry, ("E", 3), is ready; 250 ms after that the read is null
        // again with both entries handed out.
        Thread.Sleep(250);
        Assert.Equal(3, timer.ReadyForAttack().Item2);
        Thread.Sleep(250);
        Assert.Null(timer.ReadyForAttack());
    }

    [Fact]
    public void TreehouseSwapsOneFriendAndSwapsAll()
    {
        // Team is Bob, Ann; the tree holds only Max, star 2, in its second slot, so tree slot 1 is
        // empty.
        stage.Account(Stage.Friend("Bob"), Stage.Friend("Ann")).Tree[1] = Stage.Friend("Max", 2);
        HQRequest client = stage.Client();

        // Team slot 1 and tree slot 2 trade places: Max joins the team and Bob goes to the tree.
        TreehouseInfo info = client.Friend1ToTree(HQRequest.TREEFRIEND2);
        Assert.Equal("Max", info.Friend1.Name);
        Assert.Equal("Bob", info.TreeFriend2.Name);

        // Tree slot 1 is empty, so the trade moves Ann out of team slot 2 and leaves that slot
        // null.
        info = client.TreeFriend1ToTeam("2");
        Assert.Equal("Ann", info.TreeFriend1.Name);
        Assert.Null(info.Friend2);

        // Before: team Max, empty; tree Ann, Bob. After: team Ann, Bob and Max in tree slot 1, and
        // a fresh treehouse read agrees, so the swap was stored.
        info = client.SwapAllFriends();
        Assert.Equal("Ann", info.Friend1.Name);
        Assert.Equal("Bob", info.Friend2.Name);
        Assert.Equal("Max", client.GetTreehouseInfo().TreeFriend1.Name);
    }

    [Fact]
    public void PromotionUsesUpFodderOrPaysForAuto()
    {
        // Bob and Ann are star 1, Max star 2, with 700 gold.
        stage.Account(Stage.Friend("Bob"), Stage.Friend("Ann"), Stage.Friend("Max", 2)).Gold = 700;
        HQRequest client = stage.Client();

        // Nothing has been picked yet, so there is no promotee.
        Assert.Null(client.GetPromoteInfo().Promotee);
        // Picking Bob: Ann, at his star, can be fodder; Max at star 2 can't, nor can Bob's own
        // slot; 700 gold allows auto promotion.
        PromotionInfo info = client.GetPromoteFodderInfo(HQRequest.FRIEND1);
        Assert.Equal("Bob", info.Promotee.Name);
        Assert.False(info.PromoFodder1);
        Assert.True(info.PromoFodder2);
        Assert.False(info.PromoFodder3);
        Assert.True(info.AutoPromo);

        // Bob uses up Ann and reaches star 2; Max moves up into slot 2 and 100 gold is paid, 700
        // to 600.
        info = client.PromoteFriend(HQRequest.FRIEND1, HQRequest.FRIEND2);
        Assert.True(info.PromotionSuccesful);
        Assert.Equal(2, info.Friend1.Star);
        Assert.Equal("Max", info.Friend2.Name);
        Assert.Equal(600, info.Gold);

        // Auto promotion fails on 600 gold and works once gold is 1000, taking Bob from star 2 to
        // 3.
        Assert.False(client.AutoPromoteFriend(HQRequest.FRIEND1).PromotionSuccesful);
        // With no friends passed, Account only looks the account up, since an empty array copies
        // nothing over the team.
        stage.Account().Gold = 1000;
        Assert.True(client.AutoPromoteFriend(HQRequest.FRIEND1).PromotionSuccesful);
        Assert.Equal(3, client.GetPromoteInfo().Friend1.Star);
    }

    [Fact]
    public void LeaderboardRenamesOnceAndFollowsTheSignedInAccount()
    {
        stage.Account(Stage.Friend("Bob"));
        HQRequest client = stage.Client();
        // A new account may rename, has no leaderboard name yet, and still gets a third
        // leaderboard entry.
        LeaderBoardInfo info = client.LeaderBoardInfo();
        Assert.True(info.CanRename);
        Assert.Null(info.LeaderBoardYou.Name);
        Assert.NotNull(info.LeaderBoard3);

        // A quote and a letter outside ASCII reach the server as typed.
        string name = "Zoë \"Ann\"";
        // Only one rename is allowed: CanRename turns false and the name tops the board, while the
        // later rename to Zed leaves it unchanged.
        info = client.RenameAccount(name);
        Assert.False(info.CanRename);
        Assert.Equal(name, info.LeaderBoard1.Name);
        Assert.Equal(name, client.RenameAccount("Zed").LeaderBoardYou.Name);

        // UpdateAccount rewrites the account in info.json, as a new client from Stage's folder
        // shows, and on the server moves the account, team and name included, from Stage.Id to
        // player-1.
        client.UpdateAccount("player-1");
        Assert.True(stage.Client().SameAccount("player-1"));
        Assert.Equal(name, client.LeaderBoardInfo().LeaderBoardYou.Name);
        Assert.Equal("Bob", Stage.Server.Accounts["player-1"].Team[0].Name);
        Assert.False(Stage.Server.Accounts.ContainsKey(stage.Id));
    }

    [Fact]
    public void LeaderboardDetailPlacesYouAmongTheStandings()
    {
        // The other account reached room 9 and this one room 3, so this one stands second.
        Stage.Other("other").MaxRoom = 9;
        Account you = stage.Account(Stage.Friend("Bob"));
        you.DisplayName = "You";
        you.MaxRoom = 3;
        LeaderBoardDetailInfo detail = stage.Client().GetLeaderBoardDetail();
        // Only the second top-ten row is marked as you, and with two accounts the third row is
        // null.
        Assert.False(detail.TopTen1.You);
        Assert.True(detail.TopTen2.You);
        Assert.Equal("You", detail.Standing2.PlayerName);
        Assert.Equal(2, detail.Standing2.Standing);
        Assert.Equal("Bob", detail.Standing2.Team.Friend1.Name);
        Assert.Null(detail.TopTen3);
    }

    [Fact]
    public void PurchaseCheckAnswersUnpaid()
    {
        HQRequest client = stage.Client();
        // Both purchase calls answer false: no purchase is on record and the receipt is not
        // accepted.
        Assert.False(client.HasIAP());
        Assert.False(client.DoIAP("receipt"));
    }

    [Fact]
    public void RoomInfoIsKeptAndAnnounced()
    {
        stage.Account(Stage.Friend("Bob"));
        int raised = 0;
        EventHandler count = (sender, e) => raised++;
        // RoomInfoUpdated is static, so the handler is removed right after the call to keep it out
        // of later tests.
        HQRequest.RoomInfoUpdated += count;
        RoomInfo room = stage.Client().GetRoomInfo();
        HQRequest.RoomInfoUpdated -= count;

        // GetRoomInfo keeps the room it got in the static CurrentRoom and raises the event exactly
        // once.
        Assert.Same(room, HQRequest.CurrentRoom);
        Assert.Equal(1, raised);
        Assert.False(HQRequest.AddReady);
        Assert.Equal(1, room.Room);
        Assert.Equal("Bob", room.Friend1.Name);
        Assert.Equal("F", room.BattleSequence[0].Item1);
    }

    [Fact]
    public void BuddyBenchSummonsAndDismisses()
    {
        HQRequest client = stage.Client();
        // The first free summon gives a level 1 friend; a second one leaves slot 2 empty, and
        // without gold SummonFriend brings no one.
        BuddyBenchInfo info = client.FreeSummon();
        Assert.Equal(1, info.Friend1.Level);
        Assert.Null(client.FreeSummon().Friend2);
        Assert.Null(client.SummonFriend().BuddyBenchBro);

        // Gold is exactly the summon price: the summoned friend lands in slot 2 and gold drops to
        // 0.
        stage.Account().Gold = Server.GoldToSummon;
        info = client.SummonFriend();
        Assert.Equal(info.BuddyBenchBro.Name, info.Friend2.Name);
        Assert.Equal(0, info.Gold);

        // Dismissing Friend1 pays 10 gold and empties slot 2; the friend left in slot 1 matches a
        // fresh read.
        info = client.DissFriend1();
        Assert.Equal(10, info.Gold);
        Assert.Null(info.Friend2);
        Assert.Equal(info.Friend1.Name, client.GetBuddyBenchInfo().Friend1.Name);
    }

    [Fact]
    public void TuitionRaisesALevelWhileGoldLasts()
    {
        // Bob at level 1 with 15 gold, and tuition costs 10.
        stage.Account(Stage.Friend("Bob")).Gold = 15;
        HQRequest client = stage.Client();
        UniversityInfo info = client.GetUniverstityInfo();
        Assert.True(info.Friend1.CanUseTuition);
        Assert.Equal(10, info.Friend1.Tuition);

        // One tuition gives level 2 with 5 gold left; CanUseTuition turns false and a second send
        // leaves the level at 2.
        info = client.SendFriend1ToUniversity();
        Assert.Equal(2, info.Friend1.Level);
        Assert.Equal(5, info.Gold);
        Assert.False(info.Friend1.CanUseTuition);
        Assert.Equal(2, client.SendFriend1ToUniversity().Friend1.Level);
    }

    [Fact]
    public void SquadsAreMadeJoinedByCodeAndLeft()
    {
        // The leader meets both squad rules exactly, the minimum room and the creation cost, so
        // creating leaves 0 gold.
        Account leader = stage.Account(Stage.Friend("Bob"));
        leader.Tree[0] = Stage.Friend("Ann", 2);
        leader.MaxRoom = Server.MinRoomToSquad;
        leader.Gold = Server.SquadCreateCost;
        HQRequest client = stage.Client();
        // An apostrophe, quotes and a non-ASCII letter must come back unchanged as the squad name.
        string name = "Zoë's \"Crew\"";
        SquadInfo info = client.CreateSquad(name);
        Assert.Equal(name, info.SquadName);
        Assert.True(info.Member1.Leader);
        Assert.Equal(0, info.Gold);

        // A second account, joiner, with its own info.json in a subfolder of this test's folder.
        HQRequest joiner = stage.Client("joiner");
        string code = joiner.LookForSquad().LookingCode;
        Assert.Matches("^[A-Z]+$", code);
        // A quoted wrong code is refused, while the real code in lower case is accepted, so codes
        // match regardless of case.
        Assert.False(client.InviteToSquad("\"WRONG\""));
        Assert.True(client.InviteToSquad(code.ToLower()));
        Assert.False(joiner.GetSquadMember("2").Leader);
        Assert.Equal(name, joiner.GetSquadInfo().SquadName);

        // Member1's friend is set from team slot 1, then replaced by tree slot 1, Ann at star 2,
        // giving positive squad damage.
        Assert.Equal("Bob", client.AddFriend1ToSquad().Member1.FriendName);
        info = client.AddTreeFriend1ToSquad();
        Assert.Equal(2, info.Member1.Star);
        Assert.True(info.SquadDmg > 0);

        // Dismissing member 2 clears joiner's squad; then the leader leaves and has none either.
        Assert.Null(client.DissMember2FromSquad().Member2);
        Assert.Null(joiner.GetSquadInfo().SquadName);
        Assert.Null(client.LeaveSquad().SquadName);
    }

    [Fact]
    public void LookingForASquadCanBeCancelled()
    {
        HQRequest client = stage.Client();
        // Cancelling clears the code that LookForSquad handed out.
        Assert.NotNull(client.LookForSquad().LookingCode);
        Assert.Null(client.CancelLookForSquad().LookingCode);
    }

    [Fact]
    public void ARefusedRequestReachesTheCallerAsAnError()
    {
        stage.Account(Stage.Friend("Bob"));
        // An empty friend slot makes the server answer 400, which reaches the caller as a
        // WebException carrying the HTTP response.
        var refused = Assert.Throws<WebException>(() => stage.Client().AutoPromoteFriend(""));
        Assert.Equal(HttpStatusCode.BadRequest, ((HttpWebResponse)refused.Response).StatusCode);
    }
}
