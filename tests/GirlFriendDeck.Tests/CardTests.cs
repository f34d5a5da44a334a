/*
 * Table-driven xUnit theories check two static lookups on Card: the level cap for each Rare value
 * and the date bonus for a rarity and progress. Each theory also passes an undefined (Rare)0 to
 * pin its fallback result.
 */
using GirlFriendCommon;
using Xunit;

namespace GirlFriendDeck.Tests
{
    public class CardTests
    {
        [Theory]
        [InlineData(Rare.N, 20)]
        [InlineData(Rare.HN, 30)]
        [InlineData(Rare.R, 40)]
        [InlineData(Rare.HR, 50)]
        [InlineData(Rare.SR, 60)]
        [InlineData(Rare.SSR, 70)]
        [InlineData(Rare.UR, 80)]
        [InlineData((Rare)0, 1)]
        public void 最大レベルはレア度ごとに決まる(Rare rare, int expected)
        {
            Assert.Equal(expected, Card.GetMaxLv(rare));
        }

        /// <summary>
        /// At progress 2 even UR gives 50, while at progress 3 UR gives 100 and (Rare)0 gives 0.
        /// </summary>
        [Theory]
        [InlineData(Rare.UR, 2, 50.0)]
        [InlineData(Rare.R, 3, 50.0)]
        [InlineData(Rare.HR, 3, 60.0)]
        [InlineData(Rare.SR, 3, 70.0)]
        [InlineData(Rare.SSR, 4, 80.0)]
        [InlineData(Rare.UR, 3, 100.0)]
        [InlineData((Rare)0, 3, 0.0)]
        public void デートボーナスは進展3からレア度で変わる(Rare rare, int progress, double expected)
        {
            Assert.Equal(expected, Card.GetDateBonus(rare, progress));
        }
    }
}
