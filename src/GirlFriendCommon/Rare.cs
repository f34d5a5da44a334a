namespace GirlFriendCommon
{
    /// <summary>
    /// 彼女レアリティ列挙型。
    /// </summary>
    public enum Rare
    {
        /// <summary>UR</summary>
        UR = 7,
        /// <summary>SSR</summary>
        SSR = 6,
        /// <summary>SR</summary>
        SR = 5,
        /// <summary>HR</summary>
        HR = 4,
        /// <summary>R</summary>
        R = 3,
        /// <summary>
        /// Values rise with rarity, from N = 1 to UR = 7, so numeric comparison orders rarities.
        /// </summary>
        HN = 2,
        /// <summary>N</summary>
        N = 1,
    }
}
