// Stand-in for the game's server, not the server: it keeps each account's state in memory and
// answers each HQRequest call by one plain rule, with the HQClient types themselves. It listens on
// the URL given on its command line (default http://127.0.0.1:5080), with the endpoints under /api.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using HQClient;
using Newtonsoft.Json;

namespace HQServer
{
    public class Friend
    {
        public string Name;
        public int Star = 1;
        public int Level = 1;
    }

    public class Squad
    {
        public string Name;
        // The first member is the leader.
        public readonly List<Account> Members = new List<Account>();
    }

    public class Account
    {
        public string Id;
        public string DisplayName;
        // The team is kept filled from slot 1 up; the treehouse may have gaps.
        public Friend[] Team = new Friend[4];
        public Friend[] Tree = new Friend[4];
        public long Gold;
        public int MaxRoom;
        public int Room;
        public long RunGold;
        public bool Lost;
        public int LastRunRoom;
        public long LastRunGold;
        public DateTime? LastBoard;
        public string LookingCode;
        public Squad Squad;
        public Friend BestFriend;
        public int Summons;
    }

    class Refusal : Exception
    {
        public readonly int Status;

        public Refusal(int status, string message) : base(message)
        {
            Status = status;
        }
    }

    public class Server
    {
        public const long GoldToSummon = 100;
        public const int MinRoomToSquad = 5;
        public const long SquadCreateCost = 500;
        const int MaxStar = 5;
        static readonly string[] FriendNames = { "Bob", "Ann", "Max", "Ivy", "Sam", "Zoe" };
        static readonly string[] EnemyNames = { "Slime", "Rat", "Bat", "Goblin" };

        public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        readonly Dictionary<string, Func<Account, string[], object>> endpoints;
        readonly HttpListener listener = new HttpListener();
        readonly Random random = new Random();

        public static void Main(string[] args)
        {
            var server = new Server(args.Length > 0 ? args[0] : "http://127.0.0.1:5080");
            Console.WriteLine("HQServer stand-in listening on " + server.listener.Prefixes.First());
            server.Serve();
        }

        public Server(string url)
        {
            endpoints = new Dictionary<string, Func<Account, string[], object>>
            {
                ["treehouse"] = Treehouse,
                ["buddybench"] = BuddyBench,
                ["university"] = University,
                ["promote"] = Promote,
                ["room"] = Room,
                ["leaderboard"] = LeaderBoard,
                ["leaderboarddetail"] = LeaderBoardDetail,
                // A billing stand-in: nothing is ever paid.
                ["IAP"] = (a, args) => false,
                ["squad"] = SquadRequest,
            };
            listener.Prefixes.Add(url.TrimEnd('/') + "/api/");
            listener.Start();
        }

        /// <summary>Answers requests one at a time until Stop.</summary>
        public void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                Answer(context);
            }
        }

        public void Stop()
        {
            listener.Close();
        }

        void Answer(HttpListenerContext context)
        {
            string body;
            try
            {
                string endpoint = context.Request.Url.AbsolutePath.Substring("/api/".Length);
                if (!endpoints.ContainsKey(endpoint))
                {
                    throw new Refusal(404, "no endpoint " + endpoint);
                }
                string[] args = JsonConvert.DeserializeObject<string>(new StreamReader(context.Request.InputStream).ReadToEnd()).Split(';');
                Account account;
                if (!Accounts.TryGetValue(args[0], out account))
                {
                    account = Accounts[args[0]] = new Account { Id = args[0] };
                }
                body = JsonConvert.SerializeObject(endpoints[endpoint](account, args));
            }
            catch (Exception e)
            {
                context.Response.StatusCode = e is Refusal r ? r.Status : e is JsonException ? 400 : 500;
                body = e.Message;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        static Refusal Bad(string[] args)
        {
            return new Refusal(400, "unknown argument: " + string.Join(";", args));
        }

        /// <summary>Slot "1" to "4" as an index.</summary>
        static int Slot(string slot, string[] args)
        {
            int n;
            if (int.TryParse(slot, out n) && n >= 1 && n <= 4)
            {
                return n - 1;
            }
            throw Bad(args);
        }

        static void Compact(Friend[] team)
        {
            Friend[] kept = team.Where(f => f != null).ToArray();
            for (int i = 0; i < team.Length; i++)
            {
                team[i] = i < kept.Length ? kept[i] : null;
            }
        }

        /// <summary>Sets the members named prefix1, prefix2 and so on, in order.</summary>
        static void Fill<T>(object info, string prefix, IEnumerable<T> items)
        {
            int n = 1;
            foreach (T item in items)
            {
                string name = prefix + n++;
                var property = info.GetType().GetProperty(name);
                if (property != null)
                {
                    property.SetValue(info, item);
                }
                else
                {
                    info.GetType().GetField(name).SetValue(info, item);
                }
            }
        }

        static int Dmg(Friend f) => 5 * f.Star + 2 * f.Level;
        static int Arm(Friend f) => 2 * f.Star + f.Level;
        static int Sft(Friend f) => 2 * f.Star + f.Level;
        static int Health(Friend f) => 20 * f.Star + 10 * f.Level;
        static int Tuition(Friend f) => 10 * f.Star * f.Level;
        static bool Graduated(Friend f) => f.Level >= 10 * f.Star;
        static bool CanUseTuition(Account a, Friend f) => !Graduated(f) && a.Gold >= Tuition(f);
        static long GoldReturned(Friend f) => 10L * f.Star * f.Level;
        static long GoldToPromote(Friend f) => 100L * f.Star;
        static long GoldToAutoPromote(Friend f) => 500L * f.Star;

        /// <summary>Damage, armour, swiftness and health, summed.</summary>
        static int[] Totals(IEnumerable<Friend> friends)
        {
            var list = friends.Where(f => f != null).ToList();
            return new[] { list.Sum(Dmg), list.Sum(Arm), list.Sum(Sft), list.Sum(Health) };
        }

        static CharStat Char(Friend f) => f == null ? null : new CharStat { Name = f.Name, Star = f.Star, Level = f.Level };
        static TreeFriend Tree(Friend f) => f == null ? null : new TreeFriend { Name = f.Name, Star = f.Star, Level = f.Level };

        Friend NewFriend(Account a)
        {
            return new Friend { Name = FriendNames[a.Summons++ % FriendNames.Length] };
        }

        object Treehouse(Account a, string[] args)
        {
            if (args.Length == 2 && args[1] == "0")
            {
                Friend[] team = a.Team;
                a.Team = a.Tree;
                a.Tree = team;
            }
            else if (args.Length == 3)
            {
                int t = Slot(args[1], args);
                int s = Slot(args[2], args);
                Friend f = a.Team[t];
                a.Team[t] = a.Tree[s];
                a.Tree[s] = f;
            }
            else if (args.Length != 1)
            {
                throw Bad(args);
            }
            Compact(a.Team);
            var info = new TreehouseInfo();
            Fill(info, "Friend", a.Team.Select(Tree));
            Fill(info, "TreeFriend", a.Tree.Select(Tree));
            return info;
        }

        object BuddyBench(Account a, string[] args)
        {
            var info = new BuddyBenchInfo { GoldToSummon = GoldToSummon };
            if (args.Length == 2 && args[1] == "-1")
            {
                if (a.Team.All(f => f == null) && a.Tree.All(f => f == null))
                {
                    a.Team[0] = NewFriend(a);
                }
            }
            else if (args.Length == 2 && args[1] == "0")
            {
                Friend[] place = a.Team.Contains(null) ? a.Team : a.Tree.Contains(null) ? a.Tree : null;
                if (place != null && a.Gold >= GoldToSummon)
                {
                    a.Gold -= GoldToSummon;
                    Friend f = place[Array.IndexOf(place, null)] = NewFriend(a);
                    info.BuddyBenchBro = Char(f);
                }
            }
            else if (args.Length == 2)
            {
                int n = Slot(args[1], args);
                if (a.Team[n] != null)
                {
                    a.Gold += GoldReturned(a.Team[n]);
                    a.Team[n] = null;
                    Compact(a.Team);
                }
            }
            else if (args.Length != 1)
            {
                throw Bad(args);
            }
            info.Gold = a.Gold;
            Fill(info, "Friend", a.Team.Select(f => f == null ? null : new Buddy { Name = f.Name, Star = f.Star, Level = f.Level, GoldReturned = GoldReturned(f) }));
            return info;
        }

        object University(Account a, string[] args)
        {
            if (args.Length == 2)
            {
                Friend f = a.Team[Slot(args[1], args)];
                if (f != null && CanUseTuition(a, f))
                {
                    a.Gold -= Tuition(f);
                    f.Level++;
                }
            }
            else if (args.Length != 1)
            {
                throw Bad(args);
            }
            int[] totals = Totals(a.Team);
            var info = new UniversityInfo { FriendDmg = totals[0], FriendArm = totals[1], FriendSft = totals[2], FriendsHealth = totals[3], Gold = a.Gold };
            Fill(info, "Friend", a.Team.Select(f => f == null ? null : new UniversityChar
            {
                Name = f.Name, Star = f.Star, Level = f.Level, Dmg = Dmg(f), Arm = Arm(f), Sft = Sft(f), Health = Health(f),
                Tuition = Tuition(f), Graduated = Graduated(f), CanUseTuition = CanUseTuition(a, f),
            }));
            return info;
        }

        /// <summary>A friend of the same star, other than the promotee, can be its fodder.</summary>
        static bool IsFodder(Friend promotee, Friend f) => f != null && f != promotee && f.Star == promotee.Star;

        Friend Member(Account a, string slot, string[] args)
        {
            return a.Team[Slot(slot, args)] ?? throw Bad(args);
        }

        object Promote(Account a, string[] args)
        {
            var info = new PromotionInfo();
            if (args.Length == 3)
            {
                Friend promotee = Member(a, args[1], args);
                Friend fodder = args[2] == "auto" ? null : Member(a, args[2], args);
                if (fodder != null && !IsFodder(promotee, fodder))
                {
                    throw Bad(args);
                }
                long cost = fodder == null ? GoldToAutoPromote(promotee) : GoldToPromote(promotee);
                if (promotee.Star < MaxStar && a.Gold >= cost)
                {
                    a.Gold -= cost;
                    promotee.Star++;
                    if (fodder != null)
                    {
                        a.Team[Array.IndexOf(a.Team, fodder)] = null;
                        Compact(a.Team);
                    }
                    info.PromotionSuccesful = true;
                }
            }
            else if (args.Length == 2)
            {
                Friend promotee = Member(a, args[1], args);
                info.Promotee = Char(promotee);
                info.GoldToAutoPromote = GoldToAutoPromote(promotee);
                info.AutoPromo = a.Gold >= info.GoldToAutoPromote;
                Fill(info, "PromoFodder", a.Team.Select(f => IsFodder(promotee, f)));
            }
            else if (args.Length != 1)
            {
                throw Bad(args);
            }
            info.Gold = a.Gold;
            Fill(info, "Friend", a.Team.Select(f => f == null ? null : new PromoFriend
            {
                Name = f.Name, Star = f.Star, Level = f.Level, PromoPercent = 100, GoldToPromote = GoldToPromote(f), CanPromote = f.Star < MaxStar,
            }));
            return info;
        }

        /// <summary>
        /// The next room of the run, its fight worked out at once: a won room pays its gold and raises
        /// the max room; after a lost one the run starts again at room 1.
        /// </summary>
        object Room(Account a, string[] args)
        {
            if (args.Length != 1)
            {
                throw Bad(args);
            }
            if (a.Lost)
            {
                a.Lost = false;
                a.Room = 0;
                a.RunGold = 0;
            }
            int room = ++a.Room;
            Friend[] enemies = EnemyNames.Take(Math.Min(4, 1 + (room - 1) / 3)).Select(n => new Friend { Name = n, Star = 1 + room / 10, Level = room }).ToArray();
            int[] friends = Totals(a.Team);
            int[] foes = Totals(enemies);
            var info = new RoomInfo
            {
                Room = room,
                FriendDmg = friends[0], FriendArm = friends[1], FriendSft = friends[2], FriendsHealth = friends[3],
                EnemyDmg = foes[0], EnemyArm = foes[1], EnemySft = foes[2], EnemyHealth = foes[3],
                GoldFromRoom = 50L * room,
                RunGold = a.RunGold,
                AttacksPerRound = 4,
                BattleSequence = new List<Tuple<string, int>>(),
            };
            Fill(info, "Friend", a.Team.Select(Char));
            Fill(info, "Enemy", enemies.Select(Char));

            // Turns alternate, the swifter side first, until one side's health is gone.
            int friendHealth = friends[3];
            int enemyHealth = foes[3];
            bool friendsTurn = friends[2] >= foes[2];
            while (friendHealth > 0 && enemyHealth > 0)
            {
                int hit = Math.Max(1, friendsTurn ? friends[0] - foes[1] / 2 : foes[0] - friends[1] / 2);
                if (friendsTurn)
                {
                    enemyHealth -= hit;
                }
                else
                {
                    friendHealth -= hit;
                }
                info.BattleSequence.Add(HQClient.Tuple.New(friendsTurn ? "F" : "E", hit));
                friendsTurn = !friendsTurn;
            }
            if (enemyHealth <= 0)
            {
                a.Gold += info.GoldFromRoom;
                a.RunGold += info.GoldFromRoom;
                a.MaxRoom = Math.Max(a.MaxRoom, room);
            }
            else
            {
                a.Lost = true;
                a.LastRunRoom = room;
                a.LastRunGold = a.RunGold;
            }
            return info;
        }

        object LeaderBoard(Account a, string[] args)
        {
            if (args.Length == 3 && args[1] == "Google")
            {
                // The state moves to the signed-in name, unless that name has state already.
                if (!Accounts.ContainsKey(args[2]))
                {
                    Accounts.Remove(a.Id);
                    a.Id = args[2];
                    Accounts[a.Id] = a;
                }
                a = Accounts[args[2]];
            }
            else if (args.Length == 2)
            {
                a.DisplayName = a.DisplayName ?? args[1];
            }
            else if (args.Length != 1)
            {
                throw Bad(args);
            }
            DateTime now = DateTime.Now;
            long passive = a.LastBoard == null ? 0 : 10L * (long)(now - a.LastBoard.Value).TotalMinutes;
            a.LastBoard = now;
            a.Gold += passive;

            var best = Accounts.Values.OrderByDescending(x => x.MaxRoom).Take(3).Select(x => new LeaderAccount { Name = x.DisplayName, MaxRoom = x.MaxRoom }).ToList();
            while (best.Count < 3)
            {
                best.Add(new LeaderAccount());
            }
            Squad top = Accounts.Values.Select(x => x.Squad).Where(s => s != null).OrderByDescending(s => s.Members.Max(m => m.MaxRoom)).FirstOrDefault();
            var info = new LeaderBoardInfo
            {
                LeaderBoardYou = new LeaderAccount { Name = a.DisplayName, MaxRoom = a.MaxRoom },
                CanRename = a.DisplayName == null,
                TopSquad = top == null ? null : new LeaderAccount { Name = top.Name, MaxRoom = top.Members.Max(m => m.MaxRoom) },
                Gold = a.Gold,
                PassiveGold = passive,
            };
            Fill(info, "LeaderBoard", best);
            return info;
        }

        /// <summary>The top ten, and the ten standings around this account.</summary>
        object LeaderBoardDetail(Account a, string[] args)
        {
            if (args.Length != 1)
            {
                throw Bad(args);
            }
            List<Account> ranked = Accounts.Values.OrderByDescending(x => x.MaxRoom).ToList();
            var details = ranked.Select((x, i) => new LeaderAccountDetail
            {
                PlayerName = x.DisplayName,
                MaxRoom = x.MaxRoom,
                Standing = i + 1,
                Team = new TeamLineup { Friend1 = Tree(x.Team[0]), Friend2 = Tree(x.Team[1]), Friend3 = Tree(x.Team[2]), Friend4 = Tree(x.Team[3]) },
                You = x == a,
            }).ToList();
            int start = Math.Max(0, Math.Min(ranked.IndexOf(a) - 4, ranked.Count - 10));
            var info = new LeaderBoardDetailInfo();
            Fill(info, "TopTen", details.Take(10));
            Fill(info, "Standing", details.Skip(start).Take(10));
            return info;
        }

        object SquadRequest(Account a, string[] args)
        {
            string verb = args.Length > 1 ? args[1] : null;
            if (verb == "invite" && args.Length == 3)
            {
                Account joiner = Accounts.Values.FirstOrDefault(x => x.LookingCode == args[2] && x.Squad == null);
                if (joiner == null || a.Squad == null || a.Squad.Members.Count >= 9)
                {
                    return false;
                }
                joiner.LookingCode = null;
                joiner.Squad = a.Squad;
                a.Squad.Members.Add(joiner);
                return true;
            }
            if (args.Length == 1)
            {
            }
            else if (verb == "look" && args.Length == 2)
            {
                a.LookingCode = new string(Enumerable.Range(0, 5).Select(i => (char)('A' + random.Next(26))).ToArray());
            }
            else if (verb == "cancel" && args.Length == 2)
            {
                a.LookingCode = null;
            }
            else if (verb == "create" && args.Length == 3)
            {
                if (a.Squad == null && a.MaxRoom >= MinRoomToSquad && a.Gold >= SquadCreateCost)
                {
                    a.Gold -= SquadCreateCost;
                    a.LookingCode = null;
                    a.Squad = new Squad { Name = args[2] };
                    a.Squad.Members.Add(a);
                }
            }
            else if (verb == "leave" && args.Length == 2)
            {
                Leave(a);
            }
            else if (verb == "diss" && args.Length == 3)
            {
                int n;
                if (!int.TryParse(args[2], out n) || n < 1 || n > 9)
                {
                    throw Bad(args);
                }
                if (a.Squad != null && a.Squad.Members[0] == a && n <= a.Squad.Members.Count)
                {
                    Leave(a.Squad.Members[n - 1]);
                }
            }
            else if (verb == "setbff" && args.Length == 3)
            {
                bool stored = args[2].StartsWith("T");
                a.BestFriend = (stored ? a.Tree : a.Team)[Slot(stored ? args[2].Substring(1) : args[2], args)];
            }
            else
            {
                throw Bad(args);
            }
            return SquadView(a);
        }

        static void Leave(Account a)
        {
            a.Squad?.Members.Remove(a);
            a.Squad = null;
        }

        static SquadChar AsMember(Account m)
        {
            return new SquadChar
            {
                PlayerName = m.DisplayName,
                FriendName = m.BestFriend?.Name,
                Star = m.BestFriend?.Star ?? 0,
                Level = m.BestFriend?.Level ?? 0,
                Leader = m.Squad != null && m.Squad.Members[0] == m,
            };
        }

        static SquadInfo SquadView(Account a)
        {
            var info = new SquadInfo
            {
                SquadName = a.Squad?.Name,
                YourMember = AsMember(a),
                Squadable = a.MaxRoom >= MinRoomToSquad,
                MinRoomToSquad = MinRoomToSquad,
                SquadCreateCost = SquadCreateCost,
                LookingCode = a.LookingCode,
                LastRunRoom = a.LastRunRoom,
                LastRunGold = a.LastRunGold,
                Gold = a.Gold,
            };
            if (a.Squad != null)
            {
                Fill(info, "Member", a.Squad.Members.Select(AsMember));
                info.MaxSquadRoom = a.Squad.Members.Max(m => m.MaxRoom);
                int[] totals = Totals(a.Squad.Members.Select(m => m.BestFriend));
                info.SquadDmg = totals[0];
                info.SquadArm = totals[1];
                info.SquadSwft = totals[2];
                info.SquadHealth = totals[3];
            }
            return info;
        }
    }
}
