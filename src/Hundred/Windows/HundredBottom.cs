/*
 * Bottom-bar buttons that send onPause or onHint to the PlayMakerFSM on the object tagged
 * MainController.
 */
using UnityEngine;
using UnityEngine.UI;
using Hundred.Windows;

namespace Hundred.Windows {
    public class HundredBottom : MonoBehaviour {
        private const string onPause = "onPause";
        private const string onHint = "onHint";
        public void Pause() {
            // The tagged object is looked up on every press rather than cached.
            GameObject.FindGameObjectWithTag("MainController").GetComponent<PlayMakerFSM>().SendEvent(onPause);
        }
        public void Hints() {
            GameObject.FindGameObjectWithTag("MainController").GetComponent<PlayMakerFSM>().SendEvent(onHint);
        }
    }
}
