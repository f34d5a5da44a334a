/*
 * Enumerations shared across the program: calculation modes, card CSV load modes and main window
 * tabs, numbered from zero in declared order.
 */
namespace GirlFriendDeck
{
    public enum CalcType
    {
        攻援,
        守援,
        レイド,
        ハンターズ,
        共通
    }

    public enum CardCsvLoadType
    {
        Normal,
        All,
        Selection,
        Diff,
    }
    public enum MainWindowTab
    {
        Deck,
        MyCard,
        Girls,
        MyPetit,
        Petit,
        Indicate,
        Settings
    }
}
