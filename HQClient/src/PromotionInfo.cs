/*
 * Reply shape for every /promote call. It holds four friend slots with their promotion costs, the
 * chosen promotee, per-slot fodder flags, and the outcome with gold figures.
 */
namespace HQClient
{
    public class PromoFriend
    {
        public string Name { get; set; }
        public int Star { get; set; }
        public int Level { get; set; }
        public int PromoPercent { get; set; }
        public long GoldToPromote { get; set; }
        public bool CanPromote { get; set; }
    }

    public class PromotionInfo
    {
        public PromoFriend Friend1 { get; set; }
        public PromoFriend Friend2 { get; set; }
        public PromoFriend Friend3 { get; set; }
        public PromoFriend Friend4 { get; set; }
        public CharStat Promotee { get; set; }
        /// <summary>
        /// PromoFodder1 to PromoFodder4 line up with Friend1 to Friend4 by slot number.
        /// </summary>
        public bool PromoFodder1 { get; set; }
        public bool PromoFodder2 { get; set; }
        public bool PromoFodder3 { get; set; }
        public bool PromoFodder4 { get; set; }
        public bool PromotionSuccesful { get; set; }
        public long Gold { get; set; }
        public bool AutoPromo { get; set; }
        public long GoldToAutoPromote { get; set; }
    }
}
