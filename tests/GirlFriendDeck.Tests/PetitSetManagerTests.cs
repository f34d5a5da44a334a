/*
 * Drives PetitSetManager through adding and removing girls and sets, then reads the stored sets
 * back through its static methods. The manager keeps its sets in a private static field, so every
 * instance shares them. The constructor nulls that field so each test starts from the shipped
 * files. The first test nulls it again to show that the changes reached disk.
 */
using System.Linq;
using System.Reflection;
using Xunit;

namespace GirlFriendDeck.Tests
{
    [Collection("Files")]
    public class PetitSetManagerTests
    {
        public PetitSetManagerTests()
        {
            DataFolder.Clear();
            MasterData.CopyShipped();
            typeof(PetitSetManager).GetField("setting", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        [Fact]
        public void ぷちセットには3人まで入り外すと詰める()
        {
            var manager = new PetitSetManager();

            // A set holds at most three girls. The fourth add returns false and is not stored.
            Assert.True(manager.AddPetitGirl("a", "A"));
            Assert.True(manager.AddPetitGirl("b", "B"));
            Assert.True(manager.AddPetitGirl("c", "C"));
            Assert.False(manager.AddPetitGirl("d", "D"));

            // Removing the first girl moves the others up, so "B" lands in slot 1.
            manager.RemovePetitGirl("a");
            Assert.Equal(new[] { "b", "c" }, manager.GetPetitSetId());
            Assert.Equal("B", manager.CurrentPetitSet.PetitGirlName1);

            // 保存したファイルから読み直しても同じ
            typeof(PetitSetManager).GetField("setting", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // The first set is reached by index 1.
            Assert.Equal(new[] { "b", "c" }, PetitSetManager.GetPetitSetId(1));
        }

        [Fact]
        public void ぷちガールの削除は全セットから外す()
        {
            var manager = new PetitSetManager();
            manager.AddPetitGirl("a", "A");
            // A new set becomes the current one, so "x" and the second "a" go into it while set 1
            // keeps its own "a".
            var second = manager.AddPetitSetInfo();
            manager.AddPetitGirl("x", "X");
            manager.AddPetitGirl("a", "A");

            PetitSetManager.DeletePetitGirl("a");

            // Set 1 held only "a", so it ends up empty. Set 2 keeps "x" after losing its "a".
            Assert.Empty(PetitSetManager.GetPetitSetId(1));
            Assert.Equal(new[] { "x" }, PetitSetManager.GetPetitSetId(second.Index));
        }

        [Fact]
        public void 最後のぷちセットは削除できない()
        {
            var manager = new PetitSetManager();
            var second = manager.AddPetitSetInfo();
            Assert.Equal(2, second.Index);
            Assert.Equal("お気にぷち2", second.Name);

            // Set 1 can go while set 2 remains. Set 2 is then the only set, so deleting it returns
            // false.
            Assert.True(manager.DeletePetitSetInfo(1));
            Assert.False(manager.DeletePetitSetInfo(2));
            Assert.Equal(new[] { 2 }, PetitSetManager.GetPetitSetList().Select(r => r.Index));

            // 今のセットを削除すると残ったセットが今のセットになる
            var third = manager.AddPetitSetInfo();
            Assert.True(manager.DeletePetitSetInfo(third.Index));
            Assert.True(manager.AddPetitGirl("a", "A"));
            Assert.Equal(new[] { "a" }, PetitSetManager.GetPetitSetId(2));
        }
    }
}
