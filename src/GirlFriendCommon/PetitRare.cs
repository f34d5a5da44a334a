namespace GirlFriendCommon
{
    /// <summary>
    /// 助っ人レアエナム
    /// </summary>
    public enum PetitRare
    {
        /// <summary>SR</summary>
        SR = 5,
        /// <summary>HR</summary>
        HR = 4,
        /// <summary>R</summary>
        R = 3,
        /// <summary>N</summary>
        N = 1,
    }
}
