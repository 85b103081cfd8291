/*
 * Reply shape for every /treehouse call, listing four team slots and four treehouse slots. The
 * same TreeFriend shape also fills leaderboard lineups.
 */
namespace HQClient
{
    public class TreeFriend
    {
        public string Name { get; set; }
        public int Star { get; set; }
        public int Level { get; set; }
    }

    public class TreehouseInfo
    {
        public TreeFriend Friend1 { get; set; }
        public TreeFriend Friend2 { get; set; }
        public TreeFriend Friend3 { get; set; }
        public TreeFriend Friend4 { get; set; }
        public TreeFriend TreeFriend1 { get; set; }
        public TreeFriend TreeFriend2 { get; set; }
        public TreeFriend TreeFriend3 { get; set; }
        public TreeFriend TreeFriend4 { get; set; }
    }
}
