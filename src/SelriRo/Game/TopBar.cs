/*
 * Declares the settings popup prefab key, owned by SettingsState, and the ten top bar elements,
 * which take values 0 to 9 in the order listed.
 */
using UnityEngine;
using BrasaNia;

namespace SelriRo.Game {
    [Owner(typeof(SettingsState))]
    public enum SettingsStateTypes {
        [ResourcePath("Prefabs/GUI/Settings/SettingsPopupPrf")]
        Popup,
    }

    public enum TopBarElement {
        InvisibleModeBar,
        ShieldBar,
        NameBar,
        CurriumBar,
        CurriumPurchaseButton,
        UnibucksBar,
        UnibucksPurchaseButton,
        MenuButton,
        ScoreBar,
        ExperienceBar,
    }
}
