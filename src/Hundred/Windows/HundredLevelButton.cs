/*
 * Animates one level button in and out with DOTween scale tweens and wires its click to
 * HundredLevels.Select.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Hundred.Windows {
    public class HundredLevelButton : MonoBehaviour {
        public Text label;
        public Image icon;
        public Button button;
        int index;
        public void Show( int index ) {
            this.index = index;
            gameObject.SetActive( true );
            // A positive index shows the numbered label, a negative one shows the icon, and 0
            // shows neither and gets no click listener.
            label.gameObject.SetActive( index > 0 );
            icon.gameObject.SetActive( index < 0 );
            transform.localScale = new Vector3();
            transform.DOScale( 1, 0.5f ).SetDelay( Random.Range( 0, 0.25f ) ).SetEase( Ease.OutBack );
            button.onClick.RemoveAllListeners();
            if ( index > 0 ) {
                // Pads one-digit numbers, so 7 becomes "07" and 12 stays "12".
                label.text = index < 10 ? "0" + index : index + "";
                button.onClick.AddListener( OnClick );
            }
        }
        private void OnClick() {
            if ( index > -1 ) {
                HundredLevels.Select( index );
            }
        }
        public void Hide() {
            button.onClick.RemoveAllListeners();
            transform.DOScale( 0, 0.3f ).SetDelay( Random.Range( 0, 0.05f ) ).SetEase( Ease.InBack );
        }
        public void HideAndShow( int index ) {
            if ( gameObject.activeInHierarchy ) {
                Hide();
                // Hide takes 0.3 s after up to 0.05 s of delay, so showing at 0.4 s starts after
                // the shrink has ended.
                DOTween.Sequence().InsertCallback( 0.4f, () => {
                    Show( index );
                } ).SetEase( Ease.Linear );
            }
            else {
                Show( index );
            }
        }
    }
}
