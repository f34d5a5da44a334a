namespace GirlFriendCommon
{
    /// <summary>
    /// 並び順
    /// </summary>
    public enum SortOrder : int
    {
        /// <summary>昇順</summary>
        Ascending = 0,
        /// <summary>降順</summary>
        Descending = 1,
        /// <summary>なし</summary>
        None = 2
    }

    /// <summary>
    /// レア度
    /// </summary>
    public enum Rare : int
    {
        /// <summary>
        /// The values rise with rarity, so comparing or sorting on the numbers orders by rarity.
        /// </summary>
        UR = 7,
        SSR = 6,
        SR = 5,
        HR = 4,
        R = 3,
        HN = 2,
        N = 1
    }

    /// <summary>
    /// The values keep the same numbers as Rare for the shared names. There is no 2 in this set.
    /// </summary>
    public enum PetitRare : int
    {
        SR = 5,
        HR = 4,
        R = 3,
        N = 1
    }
   
}
