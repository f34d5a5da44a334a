namespace AuoCalcCommon
{
    /// <summary>
    /// One candidate card for the automatic sub-card search: its power, cost, place in the search
    /// order and number of selection bonuses.
    /// </summary>
    public sealed class CardInfo
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public int Cost { get; set; }
        public int Power { get; set; }
        public int OriginalPower { get; set; }
        public int Number { get; set; }
        public int Bonus { get; set; }
    }
}
