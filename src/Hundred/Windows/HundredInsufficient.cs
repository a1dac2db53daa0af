/*
 * Handles the buttons of an analytics-tracked window: each one logs its choice, then requests a
 * paid ad of the matching kind, closes the window, or closes it and opens the shop.
 */
using DG.Tweening;
using UnityEngine;

namespace Hundred.Windows {
    public class HundredInsufficient : MonoBehaviour {
        private const string onShop = "onShop";

        void OnEnable() {
            AnalyticsManager.Insufficient("Open");
        }

        public void Video() {
            AnalyticsManager.Insufficient("Video");
            Advertise.AdManager.Paid(Advertise.AdKind.Video);
        }
        public void Apps() {
            AnalyticsManager.Insufficient("Apps");
            Advertise.AdManager.Paid(Advertise.AdKind.Apps);
        }
        public void Shop() {
            AnalyticsManager.Insufficient("Shop");
            GetComponent<PlayMakerFSM>().SendEvent("Close");
            // The onShop event goes to the main controller 1.1 s after this window's own Close
            // event, through a DOTween callback.
            DOTween.Sequence().InsertCallback(1.1f, () => {
                GameObject.FindGameObjectWithTag("MainController").GetComponent<PlayMakerFSM>().SendEvent(onShop);
            });
        }
        public void Close() {
            AnalyticsManager.Insufficient("Close");
            GetComponent<PlayMakerFSM>().SendEvent("Close");
        }
    }
}
