/*
 * Turns owned petit girl rows into display rows by calling CardUtility.Petit.CreateDispMyPetitRow
 * once per row, then checks each display row's name and bonus text. The bonus text combines a
 * description with the slot's value, so master data must be loaded first.
 */
using System.Linq;
using GirlFriendDeck.DataSets;
using Xunit;

namespace GirlFriendDeck.Tests
{
    /// <summary>
    /// xUnit runs tests in the "Files" collection one at a time, because each test clears and
    /// refills the same data folder.
    /// </summary>
    [Collection("Files")]
    public class MyPetitGirlsTests
    {
        public MyPetitGirlsTests()
        {
            // Each test starts from an empty folder and freshly loaded master data.
            DataFolder.Clear();
            MasterData.Load();
        }

        [Fact]
        public void 所持ぷちガールの一覧はボーナスに入力した値を付けて出す()
        {
            // MyPetitGirlsPanel's list and set grids: the owned rows through CardUtility.Petit.
            var my = new DsMyPetitGirls();
            var mini = my.PetitGirls.NewPetitGirlsRow();
            // The trailing "(N)" is expected to be cut from the displayed name, and the values 1.5
            // and 2 to print as "1.5%" and "2%".
            mini.ID = "1"; mini.PetitGirlID = 4; mini.名前 = "[Pop]ミニ天使(N)";
            mini.ボーナス値1 = 1.5; mini.ボーナス値2 = 2; mini.ボーナス値3 = 0; mini.ボーナス値4 = 0; mini.ボーナス値5 = 0; mini.ボーナス値6 = 0;
            my.PetitGirls.AddPetitGirlsRow(mini);
            var hinata = my.PetitGirls.NewPetitGirlsRow();
            hinata.ID = "2"; hinata.PetitGirlID = 1; hinata.名前 = "朝倉 ひなた(SR)";
            hinata.ボーナス値1 = 5; hinata.ボーナス値2 = 10; hinata.ボーナス値3 = 20; hinata.ボーナス値4 = 0; hinata.ボーナス値5 = 0; hinata.ボーナス値6 = 0;
            my.PetitGirls.AddPetitGirlsRow(hinata);

            var disp = new DsDispMyPetitGirls();
            foreach (var row in my.PetitGirls)
            {
                CardUtility.Petit.CreateDispMyPetitRow(row, disp);
            }

            // Display rows follow insertion order, so rows[0] is the first girl added.
            var rows = disp.PetitGirls.ToList();
            var dispMini = rows[0];
            Assert.Equal("1", dispMini.ID);
            Assert.Equal("[Pop]ミニ天使", dispMini.名前);
            Assert.Equal("POPタイプの攻守UP(1.5%)", dispMini.ボーナス1);
            Assert.Equal("デート中のガールの攻守UP(2%)", dispMini.ボーナス2);
            // A slot the petit girl lacks stays empty whatever its value.
            Assert.True(dispMini.IsNull("ボーナス3"));
            Assert.Equal("朝倉 ひなた", rows[1].名前);
            Assert.Equal("本命ガールの攻守UP(20%)", rows[1].ボーナス3);
        }
    }
}
