/*
 * Result shapes for the leaderboard endpoints. LeaderBoardInfo is parsed from the plain
 * leaderboard and rename replies, and LeaderBoardDetailInfo from the detail reply. Entries sit in
 * fixed numbered properties rather than collections, so the reply must use exactly these key
 * names. Any entry it omits stays null.
 */
namespace HQClient
{
    public class LeaderAccount
    {
        public string Name { get; set; }
        public int MaxRoom { get; set; }
    }

    /// <summary>
    /// Combines five LeaderAccount entries with a rename flag and two gold totals.
    /// </summary>
    public class LeaderBoardInfo

    {
        public LeaderAccount LeaderBoard1 { get; set; }
        public LeaderAccount LeaderBoard2 { get; set; }
        public LeaderAccount LeaderBoard3 { get; set; }
        public LeaderAccount TopSquad { get; set; }
        public LeaderAccount LeaderBoardYou { get; set; }
        public bool CanRename { get; set; }
        public long Gold { get; set; }
        public long PassiveGold { get; set; }
    }

    public class LeaderAccountDetail
    {
        public string PlayerName { get; set; }
        public int MaxRoom { get; set; }
        public int Standing { get; set; }
        /// <summary>
        /// Team reuses the TreeFriend shape for each of four slots, so a lineup carries only name,
        /// star and level.
        /// </summary>
        public TeamLineup Team { get; set; }
        public bool You { get; set; }
    }

    public class TeamLineup
    {
        public TreeFriend Friend1 { get; set; }
        public TreeFriend Friend2 { get; set; }
        public TreeFriend Friend3 { get; set; }
        public TreeFriend Friend4 { get; set; }
    }

    /// <summary>
    /// Twenty detail slots in two numbered runs of ten, TopTen1 to TopTen10 and Standing1 to
    /// Standing10. A run with fewer entries leaves the remaining slots null.
    /// </summary>
    public class LeaderBoardDetailInfo

    {
        public LeaderAccountDetail TopTen1 { get; set; }
        public LeaderAccountDetail TopTen2 { get; set; }
        public LeaderAccountDetail TopTen3 { get; set; }
        public LeaderAccountDetail TopTen4 { get; set; }
        public LeaderAccountDetail TopTen5 { get; set; }
        public LeaderAccountDetail TopTen6 { get; set; }
        public LeaderAccountDetail TopTen7 { get; set; }
        public LeaderAccountDetail TopTen8 { get; set; }
        public LeaderAccountDetail TopTen9 { get; set; }
        public LeaderAccountDetail TopTen10 { get; set; }
        public LeaderAccountDetail Standing1 { get; set; }
        public LeaderAccountDetail Standing2 { get; set; }
        public LeaderAccountDetail Standing3 { get; set; }
        public LeaderAccountDetail Standing4 { get; set; }
        public LeaderAccountDetail Standing5 { get; set; }
        public LeaderAccountDetail Standing6 { get; set; }
        public LeaderAccountDetail Standing7 { get; set; }
        public LeaderAccountDetail Standing8 { get; set; }
        public LeaderAccountDetail Standing9 { get; set; }
        public LeaderAccountDetail Standing10 { get; set; }
    }
}
