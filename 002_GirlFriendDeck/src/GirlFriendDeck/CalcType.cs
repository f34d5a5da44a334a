namespace GirlFriendDeck
{
    /// <summary>
    /// Numeric values start at 0 and follow declaration order, so reordering members changes stored
    /// or compared values.
    /// </summary>
    public enum CalcType
    {
        攻援 = 0,
        守援,
        レイド,
        ハンターズ,
        共通
    };
}
