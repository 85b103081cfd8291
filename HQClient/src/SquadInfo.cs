/*
 * Shape of every squad reply. GetSquadMember maps keys "1" to "9" onto Member1 to Member9 and
 * "you" onto YourMember.
 */
namespace HQClient
{
    public class SquadChar
    {
        public string PlayerName { get; set; }
        public string FriendName { get; set; }
        public int Star { get; set; }
        public int Level { get; set; }
        public bool Leader { get; set; }
    }

    /// <summary>
    /// Uses public fields, not properties. Json.NET fills public fields by name the same way, so
    /// the JSON keys must match these field names.
    /// </summary>
    public class SquadInfo
    {
        public string SquadName;
        public SquadChar Member1;
        public SquadChar Member2;
        public SquadChar Member3;
        public SquadChar Member4;
        public SquadChar Member5;
        public SquadChar Member6;
        public SquadChar Member7;
        public SquadChar Member8;
        public SquadChar Member9;
        public SquadChar YourMember;
        public long SquadCreateCost;
        public bool Squadable;
        public int MinRoomToSquad;
        public long LastRunGold;
        public int LastRunRoom;
        public int MaxSquadRoom;
        public string LookingCode;
        public long Gold;
        public int SquadDmg;
        public int SquadArm;
        public int SquadSwft;
        public int SquadHealth;
    }
}
