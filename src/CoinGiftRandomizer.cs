/// <summary>
/// Returns coin gift amounts. While SettingsManager.GiftCount is below 2 the gift is always 100;
/// after that it is a weighted draw from the gifts table, and rewarded-ad gifts are drawn from
/// their own table.
/// </summary>
public static class CoinGiftRandomizer
{
    /// <summary>
    /// The weights total 52, so 30 coins comes up 20/52, about 38% of the time, and 100 coins only
    /// 1/52, about 2%.
    /// </summary>
    static RDSObject<int>[] rewardedAdGifts = new RDSObject<int>[]
    {
        new RDSObject<int>(2, 10),
        new RDSObject<int>(20, 30),
        new RDSObject<int>(15, 35),
        new RDSObject<int>(10, 40),
        new RDSObject<int>(4, 60),
        new RDSObject<int>(1, 100),
    };

    /// <summary>
    /// The weights total 175, so 30 and 40 coins each come up 50/175, about 29% of the time, and
    /// 222 coins 2/175, about 1%.
    /// </summary>
    static RDSObject<int>[] gifts = new RDSObject<int>[]
    {
        new RDSObject<int>(2, 10),
        new RDSObject<int>(6, 20),
        new RDSObject<int>(50, 30),
        new RDSObject<int>(50, 40),
        new RDSObject<int>(20, 50),
        new RDSObject<int>(15, 60),
        new RDSObject<int>(10, 75),
        new RDSObject<int>(8, 99),
        new RDSObject<int>(8, 100),
        new RDSObject<int>(4, 150),
        new RDSObject<int>(2, 222),
    };

    public static int GetCoinGift()
    {
        if (SettingsManager.GiftCount < 2)
        {
            return 100;
        }
        return RDSObject<int>.GetRandom(gifts);
    }

    public static int GetRewardedAdGift()
    {
        return RDSObject<int>.GetRandom(rewardedAdGifts);
    }
}
