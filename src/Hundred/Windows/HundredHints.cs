/*
 * Fills the hint slots as shop offers when shown, buys a hint through the store, and records
 * purchases per level so bought slots switch to their clue text. Purchases live only in the
 * in-memory inPocket map, keyed by level name and version.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Hundred.Windows {
    public class HundredHints : MonoBehaviour {
        [SerializeField] private Sprite[] icons;
        [SerializeField] private HintVariant[] variants;
        /// <summary>
        /// Bit 0b001 marks the hint as bought, 0b010 the clue and 0b100 the solution.
        /// </summary>
        private Dictionary<string, int> inPocket = new Dictionary<string, int>();
        void OnEnable() {
            for (int i = 0, count = variants.Length; i < count; i++) {
                // icons, variants, HintsNames and HintsDescription are indexed together, so each
                // must have at least as many entries as variants.
                variants[i].Shop(icons[i], Utils.Localizations.Localization.Get(HundredConst.HintsNames[i]), Utils.Localizations.Localization.Get(HundredConst.HintsDescription[i]), ((int)Store.Goods.Get(HundredConst.HintsNames[i].ToLower()).price).ToString());
            }
            Refresh();
        }
        private void Refresh() {
            LevelItem level = HundredStage.Current();
            string key = Key(level);
            int flags = 0;
            if (inPocket.ContainsKey(key)) {
                flags = inPocket[key];
            }
            if ((flags & 0b001) == 0b001) {
                variants[0].Clue(level.hint.Get());
            }
            if ((flags & 0b010) == 0b010) {
                variants[1].Clue(level.clue.Get());
            }
            if ((flags & 0b100) == 0b100) {
                variants[2].Clue(level.solution.Get());
            }
        }
        private string Key(LevelItem level) {
            return level.name + "." + level.version;
        }
        public void BuyHint(int index) {
            Store.Shop.Buy(Store.Goods.Get(HundredConst.HintsNames[index].ToLower()), OnBuy);
        }
        void OnBuy(Store.GoodsItem item) {
            int index = Store.Goods.list.IndexOf(item);
            LevelItem level = HundredStage.Current();
            AnalyticsManager.BuyHint(item.id);
            AnalyticsManager.HintFor(level.name, item.id);
            // index is the item's position in Store.Goods.list: 0 gives 0b001, 1 gives 0b010, 2
            // gives 0b100, and an item not in the list gives 0.
            int hint = index == 2 ? 0b100 : index + 1;
            if (inPocket.ContainsKey(Key(level))) {
                hint |= inPocket[Key(level)];
            }
            inPocket[Key(level)] = hint;
            Refresh();
        }
    }
}
