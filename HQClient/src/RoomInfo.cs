/*
 * Holds the /room reply that GetRoomInfo stores in HQRequest.CurrentRoom, plus a small helper for
 * building pairs.
 */
using System;
using System.Collections.Generic;

namespace HQClient
{
    /// <summary>
    /// Inside namespace HQClient, the bare name Tuple binds to this class ahead of System.Tuple.
    /// Tuple.New infers both type arguments and builds a System.Tuple&lt;T1, T2&gt;.
    /// </summary>
    public static class Tuple
    {
        public static Tuple<T1, T2> New<T1, T2>(T1 item1, T2 item2)
        {
            return new Tuple<T1, T2>(item1, item2);
        }
    }

    public class CharStat
    {
        public string Name { get; set; }
        public int Star { get; set; }
        public int Level { get; set; }
    }

    public class RoomInfo
    {
        public long Room { get; set; }
        public CharStat Friend1 { get; set; }
        public CharStat Friend2 { get; set; }
        public CharStat Friend3 { get; set; }
        public CharStat Friend4 { get; set; }
        public CharStat Enemy1 { get; set; }
        public CharStat Enemy2 { get; set; }
        public CharStat Enemy3 { get; set; }
        public CharStat Enemy4 { get; set; }
        public int FriendDmg { get; set; }
        public int FriendSft { get; set; }
        public int FriendArm { get; set; }
        public int FriendsHealth { get; set; }
        public int EnemyDmg { get; set; }
        public int EnemySft { get; set; }
        public int EnemyArm { get; set; }
        public int EnemyHealth { get; set; }
        public long GoldFromRoom { get; set; }
        public long RunGold { get; set; }
        public int AttacksPerRound { get; set; }
        public bool AddReady { get; set; }
        /// <summary>
        /// Each pair has the same string and int shape as the list HQBattleTimer takes, so it can
        /// be passed there as is.
        /// </summary>
        public List<Tuple<string, int>> BattleSequence { get; set; }
    }
}
