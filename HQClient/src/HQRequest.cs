/*
 * Client-side gateway to the game server. Each request method posts a JSON string to an endpoint
 * under the configured server URL, then deserializes the reply into a response class; the string
 * holds the account name, optionally followed by semicolon-separated arguments. The constructor
 * loads or creates the local config that supplies the account name and server URL, so every other
 * call depends on it. Setters and UpdateAccount rewrite the whole config file. GetRoomInfo also
 * publishes the room through static state and an event, and GetSquadInfo caches its reply for
 * member lookups.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace HQClient
{
    /// <summary>
    /// Shape of one bench slot in a /buddybench reply. Json.NET fills the properties by matching
    /// their names against the reply's keys.
    /// </summary>
    public class Buddy
    {
        public string Name { get; set; }
        public int Star { get; set; }
        public int Level { get; set; }
        public long GoldReturned { get; set; }
    }

    /// <summary>
    /// Reply from every /buddybench call, whether a plain query or a slot action, carrying all four
    /// slots plus gold figures.
    /// </summary>
    public class BuddyBenchInfo
    {
        public Buddy Friend1 { get; set; }
        public Buddy Friend2 { get; set; }
        public Buddy Friend3 { get; set; }
        public Buddy Friend4 { get; set; }
        public CharStat BuddyBenchBro { get; set; }
        public long GoldToSummon { get; set; }
        public long Gold { get; set; }
    }

    public class HQRequest
    {
        /// <summary>
        /// Copy of AddReady from the latest GetRoomInfo reply. It is shared by all instances and
        /// stays false until a room has been fetched.
        /// </summary>
        static public bool AddReady = false;

        /// <summary>
        /// Slot strings for the four team friends. They hold the same digits the treehouse methods
        /// send.
        /// </summary>
        static public string FRIEND1 = "1";
        static public string FRIEND2 = "2";
        static public string FRIEND3 = "3";
        static public string FRIEND4 = "4";

        static public string TREEFRIEND1 = "1";
        static public string TREEFRIEND2 = "2";
        static public string TREEFRIEND3 = "3";
        static public string TREEFRIEND4 = "4";

        /// <summary>
        /// Relative file name. The constructor prefixes it with the base path, so later writes go
        /// to the combined path.
        /// </summary>
        private string configFile = "info.json";
        /// <summary>
        /// Used only when a new config file is created. After that, requests use the ServerUrl
        /// stored in the config.
        /// </summary>
        private string url = "http://gameserver.example/api";
        /// <summary>
        /// Persisted settings, serialized whole to the config file on every change.
        /// </summary>
        private class ConfigInfo
        {
            public string AccountName { get; set; }
            public string ServerUrl { get; set; }
            public float Volume { get; set; }
            public bool ShakeOff { get; set; }
        }

        private ConfigInfo confInfo;
        /// <summary>
        /// Last reply from GetSquadInfo. Other squad calls return fresh data but leave this cache
        /// untouched.
        /// </summary>
        private SquadInfo cacheSquadInfo;

        /// <summary>
        /// basePath is joined by plain concatenation, so it needs its own trailing separator:
        /// "data/" gives "data/info.json", while "data" gives "datainfo.json".
        /// </summary>
        public HQRequest(string basePath = "")
        {
            configFile = basePath + configFile;
            if (File.Exists(configFile))
            {
                // Keys absent from an existing file leave their type defaults, such as a Volume of
                // 0, not the values a new file gets.
                confInfo = JsonConvert.DeserializeObject<ConfigInfo>(File.ReadAllText(configFile));
            }
            else
            {
                // First run: a new GUID becomes the account name, and the config is saved at once
                // so later runs reuse the same account.
                confInfo = new ConfigInfo
                {
                    AccountName = Guid.NewGuid().ToString(),
                    ServerUrl = url,
                    Volume = 1.0f,
                    ShakeOff = false
                };
                string configSerialized = JsonConvert.SerializeObject(confInfo);
                File.WriteAllText(configFile, configSerialized);
            }
        }

        public bool SameAccount(string AccountToCheck)
        {
            // Ordinal, case-sensitive comparison with the stored account name.
            return AccountToCheck == confInfo.AccountName;
        }

        public float GetVolume()
        {
           return confInfo.Volume;
        }

        public void SetVolue(float vol)
        {
            // The in-memory value changes before the file write, so if the write throws, the new
            // volume still applies for this session.
            confInfo.Volume = vol;
            string configSerialized = JsonConvert.SerializeObject(confInfo);
            File.WriteAllText(configFile, configSerialized);
        }

        public bool ShakeOff()
        {
            return confInfo.ShakeOff;
        }
        public void SetShakeOff(bool shakeoff)
        {
            confInfo.ShakeOff = shakeoff;
            string configSerialized = JsonConvert.SerializeObject(confInfo);
            File.WriteAllText(configFile, configSerialized);
        }

        public TreehouseInfo GetTreehouseInfo()
        {
            // Treehouse bodies are a JSON string of account;arguments. This query form sends the
            // account name alone.
            string response = CallRestMethod(confInfo.ServerUrl + "/treehouse", "\"" + confInfo.AccountName + "\"");
            var treehouse = JsonConvert.DeserializeObject<TreehouseInfo>(response);
            return treehouse;
        }

        public TreehouseInfo Friend1ToTree(string treeFriend)
        {
            // Body is account;teamSlot;treeSlot with the team slot fixed. For account A,
            // Friend1ToTree("3") sends "A;1;3".
            string response = CallRestMethod(confInfo.ServerUrl + "/treehouse", "\"" + confInfo.AccountName + ";1;" + treeFriend + "\"");
            var treehouse = JsonConvert.DeserializeObject<TreehouseInfo>(response);
            return treehouse;
        }

        public TreehouseInfo Friend2ToTree(string treeFriend)
        {
            string response = CallRestMethod(confInfo.ServerUrl + "/treehouse", "\"" + confInfo.AccountName + ";2;" + treeFriend + "\"");
            var treehouse = JsonConvert.DeserializeObject<TreehouseInfo>(response);
            return treehouse;
        }

        public TreehouseInfo Friend3ToTree(string treeFriend)
        {
            string response = CallRestMethod(confInfo.ServerUrl + "/treehouse", "\"" + confInfo.AccountName + ";3;" + treeFriend + "\"");
            var treehouse = JsonConvert.DeserializeObject<TreehouseInfo>(response);
            return treehouse;
        }

        public TreehouseInfo Friend4ToTree(string treeFriend)
        {
            string response = CallRestMethod(confInfo.ServerUrl + "/treehouse", "\"" + confInfo.AccountName + ";4;" + treeFriend + "\"");
            var treehouse = JsonConvert.DeserializeObject<TreehouseInfo>(response);
            return treehouse;
        }

        public TreehouseInfo SwapAllFriends()
        {
            // A zero second field with no third selects the swap-all form, "A;0".
            string response = CallRestMethod(confInfo.ServerUrl + "/treehouse", "\"" + confInfo.AccountName + ";0\"");
            var treehouse = JsonConvert.DeserializeObject<TreehouseInfo>(response);
            return treehouse;
        }


        public TreehouseInfo TreeFriend1ToTeam(string teamFriend)
        {
            // Same field order as Friend1ToTree, but here the tree slot is fixed.
            // TreeFriend1ToTeam("2") sends "A;2;1", so both method sets name a team slot and tree
            // slot pair.
            string response = CallRestMethod(confInfo.ServerUrl + "/treehouse", "\"" + confInfo.AccountName + ";" + teamFriend + ";1\"");
            var treehouse = JsonConvert.DeserializeObject<TreehouseInfo>(response);
            return treehouse;
        }

        public TreehouseInfo TreeFriend2ToTeam(string teamFriend)
        {
            string response = CallRestMethod(confInfo.ServerUrl + "/treehouse", "\"" + confInfo.AccountName + ";" + teamFriend + ";2\"");
            var treehouse = JsonConvert.DeserializeObject<TreehouseInfo>(response);
            return treehouse;
        }

        public TreehouseInfo TreeFriend3ToTeam(string teamFriend)
        {
            string response = CallRestMethod(confInfo.ServerUrl + "/treehouse", "\"" + confInfo.AccountName + ";" + teamFriend + ";3\"");
            var treehouse = JsonConvert.DeserializeObject<TreehouseInfo>(response);
            return treehouse;
        }

        public TreehouseInfo TreeFriend4ToTeam(string teamFriend)
        {
            string response = CallRestMethod(confInfo.ServerUrl + "/treehouse", "\"" + confInfo.AccountName + ";" + teamFriend + ";4\"");
            var treehouse = JsonConvert.DeserializeObject<TreehouseInfo>(response);
            return treehouse;
        }


        public PromotionInfo GetPromoteInfo()
        {
            // The /promote endpoint takes four body shapes: the account alone here,
            // account;promotee for fodder info, account;promotee;fodder to promote, and
            // account;promotee;auto for the auto form.
            string response = CallRestMethod(confInfo.ServerUrl + "/promote", "\"" + confInfo.AccountName + "\"");
            var promo = JsonConvert.DeserializeObject<PromotionInfo>(response);
            return promo;
        }

        public PromotionInfo AutoPromoteFriend(string promotee)
        {
            string response = CallRestMethod(confInfo.ServerUrl + "/promote", "\"" + confInfo.AccountName + ";" + promotee + ";auto\"");
            var promo = JsonConvert.DeserializeObject<PromotionInfo>(response);
            return promo;
        }

        public PromotionInfo PromoteFriend(string promotee, string fodder)
        {
            string response = CallRestMethod(confInfo.ServerUrl + "/promote", "\"" + confInfo.AccountName + ";" + promotee + ";" + fodder + "\"");
            var promo = JsonConvert.DeserializeObject<PromotionInfo>(response);
            return promo;
        }

        public PromotionInfo GetPromoteFodderInfo(string promotee)
        {
            string response = CallRestMethod(confInfo.ServerUrl + "/promote", "\"" + confInfo.AccountName + ";" + promotee + "\"");
            var promo = JsonConvert.DeserializeObject<PromotionInfo>(response);
            return promo;
        }


        public LeaderBoardInfo LeaderBoardInfo()
        {
            string response = CallRestMethod(confInfo.ServerUrl + "/leaderboard", "\"" + confInfo.AccountName + "\"");
            var boards = JsonConvert.DeserializeObject<LeaderBoardInfo>(response);
            return boards;
        }

        public LeaderBoardDetailInfo GetLeaderBoardDetail()
        {
            string response = CallRestMethod(confInfo.ServerUrl + "/leaderboarddetail", "\"" + confInfo.AccountName + "\"");
            var boards = JsonConvert.DeserializeObject<LeaderBoardDetailInfo>(response);
            return boards;
        }

        public LeaderBoardInfo RenameAccount(string newName)
        {
            // SerializeObject turns the joined text into a quoted JSON string and escapes any
            // quote or backslash in the new name. The result has the same shape as the hand-built
            // bodies.
            string response = CallRestMethod(confInfo.ServerUrl + "/leaderboard", JsonConvert.SerializeObject(confInfo.AccountName + ";" + newName));
            var boards = JsonConvert.DeserializeObject<LeaderBoardInfo>(response);
            return boards;
        }

        public void UpdateAccount(string newName)
        {
            // Nothing happens when the name is unchanged. Otherwise the config file is rewritten
            // with the new name before the server is told, so a failed request still leaves the
            // new name saved locally.
            if (confInfo.AccountName != newName)
            {
                string oldName = confInfo.AccountName;
                confInfo.AccountName = newName;
                string configSerialized = JsonConvert.SerializeObject(confInfo);
                File.WriteAllText(configFile, configSerialized);
                // The body names the old account, a fixed literal token, then the new name. The
                // deserialized reply is discarded, so only an exception from the call or parse
                // reaches the caller.
                JsonConvert.DeserializeObject<LeaderBoardInfo>(CallRestMethod(confInfo.ServerUrl + "/leaderboard", "\"" + oldName + ";Google;" + newName + "\""));
            }
        }

        /// <summary>
        /// Last room fetched by any instance. It is written only by GetRoomInfo.
        /// </summary>
        static public RoomInfo CurrentRoom { get; set; }

        // Do IAP
        public bool DoIAP(string iapReceipt)
        {
            // The receipt follows the account name. The reply is parsed as a JSON boolean such as
            // true.
            string response = CallRestMethod(confInfo.ServerUrl + "/IAP", "\"" + confInfo.AccountName + ";" + iapReceipt + "\"");
            var hasiap = JsonConvert.DeserializeObject<bool>(response);
            return hasiap;
        }

        // Check for IAP
        public bool HasIAP()
        {
            // Same endpoint as DoIAP, told apart by sending the account name alone.
            string response = CallRestMethod(confInfo.ServerUrl + "/IAP", "\"" + confInfo.AccountName + "\"");
            var hasiap = JsonConvert.DeserializeObject<bool>(response);
            return hasiap;
        }

        /// <summary>
        /// Starts with an empty handler so it can be raised without a null check. Being static, it
        /// is raised with a null sender, and handlers read CurrentRoom for the data.
        /// </summary>
        public static event EventHandler RoomInfoUpdated = delegate { };

        public RoomInfo GetRoomInfo()
        {
            string response = CallRestMethod(confInfo.ServerUrl + "/room", "\"" + confInfo.AccountName + "\"");
            var room = JsonConvert.DeserializeObject<RoomInfo>(response);
            // CurrentRoom and AddReady are set before the event fires, so handlers see the new
            // room.
            CurrentRoom = room;
            AddReady = room.AddReady;
            RoomInfoUpdated(null, EventArgs.Empty);
            return room;
        }

        //BuddyBench
        public BuddyBenchInfo GetBuddyBenchInfo()
        {
            string response = CallRestMethod(confInfo.ServerUrl + "/buddybench", "\"" + confInfo.AccountName + "\"");
            var benchInf = JsonConvert.DeserializeObject<BuddyBenchInfo>(response);
            return benchInf;
        }

        /// <summary>
        /// Bench actions share one body shape, account;code. The code is -1 for FreeSummon, 0 for
        /// SummonFriend, and 1 to 4 for the DissFriend methods by slot.
        /// </summary>
        public BuddyBenchInfo FreeSummon()
        {
            return BuddyBenchRequest("-1");
        }

        public BuddyBenchInfo SummonFriend()
        {
            return BuddyBenchRequest("0");
        }

        public BuddyBenchInfo DissFriend1()
        {
            return BuddyBenchRequest("1");
        }

        public BuddyBenchInfo DissFriend2()
        {
            return BuddyBenchRequest("2");
        }

        public BuddyBenchInfo DissFriend3()
        {
            return BuddyBenchRequest("3");
        }

        public BuddyBenchInfo DissFriend4()
        {
            return BuddyBenchRequest("4");
        }

        BuddyBenchInfo BuddyBenchRequest(string friend)
        {
            string response = CallRestMethod(confInfo.ServerUrl + "/buddybench", "\"" + confInfo.AccountName + ";" + friend + "\"");
            var benchInf = JsonConvert.DeserializeObject<BuddyBenchInfo>(response);

            return benchInf;
        }


        // University
        public UniversityInfo GetUniverstityInfo()
        {
            string response = CallRestMethod(confInfo.ServerUrl + "/university", "\"" + confInfo.AccountName + "\"");
            var tuitionInf = JsonConvert.DeserializeObject<UniversityInfo>(response);
            return tuitionInf;
        }

        /// <summary>
        /// Each method sends its slot number through LevelFriend, giving a body such as "A;2" for
        /// slot two.
        /// </summary>
        public UniversityInfo SendFriend1ToUniversity()
        {
            return LevelFriend("1");
        }

        public UniversityInfo SendFriend2ToUniversity()
        {
            return LevelFriend("2");
        }

        public UniversityInfo SendFriend3ToUniversity()
        {
            return LevelFriend("3");
        }

        public UniversityInfo SendFriend4ToUniversity()
        {
            return LevelFriend("4");
        }

        UniversityInfo LevelFriend(string friend)
        {
            string response = CallRestMethod(confInfo.ServerUrl + "/university", "\"" + confInfo.AccountName + ";" + friend + "\"");
            var tuitionInf = JsonConvert.DeserializeObject<UniversityInfo>(response);

            return tuitionInf;
        }

        //Squads
        public SquadInfo GetSquadInfo()
        {
            string response = CallRestMethod(confInfo.ServerUrl + "/squad", "\"" + confInfo.AccountName + "\"");
            // Becomes the cache GetSquadMember reads. A JSON null reply leaves the cache null, so
            // the next lookup fetches again.
            cacheSquadInfo = JsonConvert.DeserializeObject<SquadInfo>(response);
            return cacheSquadInfo;
        }

        public SquadInfo LookForSquad()
        {
            // Squad commands follow the account as a keyword (look, cancel, invite, create, leave,
            // diss or setbff), some with one more field.
            string response = CallRestMethod(confInfo.ServerUrl + "/squad", "\"" + confInfo.AccountName + ";look\"");
            var squad = JsonConvert.DeserializeObject<SquadInfo>(response);
            return squad;
        }

        public SquadInfo CancelLookForSquad()
        {
            string response = CallRestMethod(confInfo.ServerUrl + "/squad", "\"" + confInfo.AccountName + ";cancel\"");
            var squad = JsonConvert.DeserializeObject<SquadInfo>(response);
            return squad;
        }

        public bool InviteToSquad(string inviteCode)
        {
            // The code is upper-cased before sending, so "ab12" goes out as "AB12". The body is
            // escaped by SerializeObject, and the reply is a JSON boolean.
            string response = CallRestMethod(confInfo.ServerUrl + "/squad", JsonConvert.SerializeObject(confInfo.AccountName + ";invite;" + inviteCode.ToUpper()));
            var successInvite = JsonConvert.DeserializeObject<bool>(response);
            return successInvite;
        }

        public SquadInfo CreateSquad(string squadName)
        {
            // SerializeObject escapes any quote or backslash in the squad name before it is
            // posted.
            string response = CallRestMethod(confInfo.ServerUrl + "/squad", JsonConvert.SerializeObject(confInfo.AccountName + ";create;" + squadName));
            var squad = JsonConvert.DeserializeObject<SquadInfo>(response);
            return squad;
        }

        public SquadInfo LeaveSquad()
        {
            string response = CallRestMethod(confInfo.ServerUrl + "/squad", "\"" + confInfo.AccountName + ";leave\"");
            var squad = JsonConvert.DeserializeObject<SquadInfo>(response);
            return squad;
        }

        /// <summary>
        /// Resolves a member key against the cached squad, fetching it first only when no cache
        /// exists. Keys "1" to "9" pick Member1 to Member9, and "you" picks YourMember.
        /// </summary>
        public SquadChar GetSquadMember(string squadMemNum)
        {
            SquadChar member = null;
            if (cacheSquadInfo == null)
            {
                // A failed fetch throws. A null reply leaves the cache empty, and the method
                // returns null.
                GetSquadInfo();
            }
            if (cacheSquadInfo != null)
            {
                // Any other key, such as "10" or "You", matches no case and yields null. Results
                // can be stale, since only GetSquadInfo refreshes the cache.
                switch (squadMemNum)
                {
                    case "1":
                        member = cacheSquadInfo.Member1;
                        break;
                    case "2":
                        member = cacheSquadInfo.Member2;
                        break;
                    case "3":
                        member = cacheSquadInfo.Member3;
                        break;
                    case "4":
                        member = cacheSquadInfo.Member4;
                        break;
                    case "5":
                        member = cacheSquadInfo.Member5;
                        break;
                    case "6":
                        member = cacheSquadInfo.Member6;
                        break;
                    case "7":
                        member = cacheSquadInfo.Member7;
                        break;
                    case "8":
                        member = cacheSquadInfo.Member8;
                        break;
                    case "9":
                        member = cacheSquadInfo.Member9;
                        break;
                    case "you":
                        member = cacheSquadInfo.YourMember;
                        break;
                }
            }
            return member;
        }

        /// <summary>
        /// Each wrapper sends account;diss;n with its member number, one to nine.
        /// </summary>
        public SquadInfo DissMember1FromSquad()
        {
            return DissMemberFromSquad("1");
        }

        public SquadInfo DissMember2FromSquad()
        {
            return DissMemberFromSquad("2");
        }

        public SquadInfo DissMember3FromSquad()
        {
            return DissMemberFromSquad("3");
        }

        public SquadInfo DissMember4FromSquad()
        {
            return DissMemberFromSquad("4");
        }

        public SquadInfo DissMember5FromSquad()
        {
            return DissMemberFromSquad("5");
        }

        public SquadInfo DissMember6FromSquad()
        {
            return DissMemberFromSquad("6");
        }

        public SquadInfo DissMember7FromSquad()
        {
            return DissMemberFromSquad("7");
        }

        public SquadInfo DissMember8FromSquad()
        {
            return DissMemberFromSquad("8");
        }

        public SquadInfo DissMember9FromSquad()
        {
            return DissMemberFromSquad("9");
        }
        
        SquadInfo DissMemberFromSquad(string memberNum)
        {
            string response = CallRestMethod(confInfo.ServerUrl + "/squad", "\"" + confInfo.AccountName + ";diss;" + memberNum + "\"");
            var squad = JsonConvert.DeserializeObject<SquadInfo>(response);
            return squad;
        }


        /// <summary>
        /// Ids 1 to 4 select team friends and T1 to T4 treehouse friends, sent as
        /// account;setbff;id.
        /// </summary>
        public SquadInfo AddFriend1ToSquad()
        {
            return AddFriendToSquad("1");
        }

        public SquadInfo AddFriend2ToSquad()
        {
            return AddFriendToSquad("2");
        }

        public SquadInfo AddFriend3ToSquad()
        {
            return AddFriendToSquad("3");
        }

        public SquadInfo AddFriend4ToSquad()
        {
            return AddFriendToSquad("4");
        }

        public SquadInfo AddTreeFriend1ToSquad()
        {
            return AddFriendToSquad("T1");
        }

        public SquadInfo AddTreeFriend2ToSquad()
        {
            return AddFriendToSquad("T2");
        }

        public SquadInfo AddTreeFriend3ToSquad()
        {
            return AddFriendToSquad("T3");
        }

        public SquadInfo AddTreeFriend4ToSquad()
        {
            return AddFriendToSquad("T4");
        }

        SquadInfo AddFriendToSquad(string fId)
        {
            string response = CallRestMethod(confInfo.ServerUrl + "/squad", "\"" + confInfo.AccountName + ";setbff;" + fId + "\"");
            var squad = JsonConvert.DeserializeObject<SquadInfo>(response);
            return squad;
        }


        /// <summary>
        /// Every request is a POST with a JSON content type. The body is encoded as UTF-8, and its
        /// byte count, not its character count, sets ContentLength; "é" takes two bytes.
        /// </summary>
        private string CallRestMethod(string url, string postData)
        {
            string result = string.Empty;

            HttpWebRequest webrequest = (HttpWebRequest)WebRequest.Create(url);
            webrequest.Method = "POST";
            webrequest.ContentType = "application/json";
            // An empty body skips the request stream entirely, so nothing is written and no length
            // is set.
            if (postData.Length > 0)
            {
                byte[] buffer = new UTF8Encoding().GetBytes(postData);
                // ContentLength must be set before GetRequestStream opens the stream.
                webrequest.ContentLength = buffer.Length;

                using (var reqStream = webrequest.GetRequestStream())
                {
                    reqStream.Write(buffer, 0, buffer.Length);
                }
            }

            // GetResponse throws a WebException for error status codes and network failures, so
            // callers see exceptions rather than an empty result.
            using (HttpWebResponse webresponse = (HttpWebResponse)webrequest.GetResponse())
            {
                StreamReader loResponseStream = new StreamReader(webresponse.GetResponseStream(), Encoding.UTF8);
                // The whole reply is read as UTF-8 text and returned raw for the caller to
                // deserialize.
                result = loResponseStream.ReadToEnd();
            }
            return result;
        }
    }
}
