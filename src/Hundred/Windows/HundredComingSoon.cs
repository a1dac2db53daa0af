/*
 * Reports a coming-soon analytics event whenever the window is enabled, and on Close sends onMenu
 * to the main controller's state machine.
 */
using UnityEngine;

namespace Hundred.Windows {
    public class HundredComingSoon : MonoBehaviour {
        void OnEnable() {
            AnalyticsManager.ComingSoon();
        }
        public void Close() {
            GameObject.FindGameObjectWithTag("MainController").GetComponent<PlayMakerFSM>().SendEvent("onMenu");
        }
    }
}
