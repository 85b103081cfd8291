/*
 * Hands a fixed list of attack entries to a polling caller one at a time, spacing them by a tick
 * equal to the round duration split across the attacks per round. Once the list is used up, polls
 * return null.
 */
using System;
using System.Collections.Generic;

namespace HQClient
{
    public class HQBattleTimer
    {
        int TickDurationInMS { get; set; }
        List<Tuple<string, int>> attacks;
        DateTime timeForNextAtk;
        int attkRound;
        int curAttk;

        public HQBattleTimer(int numAtkPerRound, int roundDurationInMS, List<Tuple<string, int>> battleSequence)
        {
            attkRound = numAtkPerRound;
            SetRoundDuration(roundDurationInMS);
            attacks = battleSequence;
            timeForNextAtk = DateTime.Now;
        }

        public void SetRoundDuration(int roundDurationInMS)
        {
            // Integer division, so 1000 ms over 3 attacks gives a 333 ms tick. An attack count of
            // zero throws.
            TickDurationInMS = roundDurationInMS / attkRound;
        }

        public Tuple<string, int> ReadyForAttack()
        {
            Tuple<string, int> AtkResult = null;
            if (DateTime.Now > timeForNextAtk)
            {
                timeForNextAtk = DateTime.Now.AddMilliseconds(TickDurationInMS);
                if (attacks.Count > curAttk)
                {
                    AtkResult = attacks[curAttk++];
                }
            }
            return AtkResult;
        }
    }
}
