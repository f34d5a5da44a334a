/*
 * Contract every tab panel implements: calls for setup, activation, deactivation and removal, plus
 * the panel's lifetime kind.
 */
namespace GirlFriendDeck.Panels
{
    enum TabPanelPeriod
    {
        Permanent,
        Removable,
        Instant
    }

    interface ITabPanel
    {
        void Initialize();

        void Active();
        void Deactive();

        void Remove();

        TabPanelPeriod PanelPeriod { get; }
    }
}
