/*
 * Reply shape for the /university query and the per-slot sends. It gives each of four friends'
 * tuition state and stats, plus Friend-prefixed stat figures and gold.
 */
namespace HQClient
{
    /// <summary>
    /// Dmg, Sft, Arm and Health here belong to one friend. UniversityInfo carries the separate
    /// Friend-prefixed figures.
    /// </summary>
    public class UniversityChar
    {
        public string Name { get; set; }
        public int Star { get; set; }
        public int Level { get; set; }
        public bool CanUseTuition { get; set; }
        public bool Graduated { get; set; }
        public int Tuition { get; set; }
        public int Dmg { get; set; }
        public int Sft { get; set; }
        public int Arm { get; set; }
        public int Health { get; set; }
    }

    public class UniversityInfo
    {
        public UniversityChar Friend1 { get; set; }
        public UniversityChar Friend2 { get; set; }
        public UniversityChar Friend3 { get; set; }
        public UniversityChar Friend4 { get; set; }
        public int FriendDmg { get; set; }
        public int FriendSft { get; set; }
        public int FriendArm { get; set; }
        public int FriendsHealth { get; set; }
        public long Gold { get; set; }
    }
}
