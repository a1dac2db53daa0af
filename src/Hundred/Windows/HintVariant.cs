/*
 * Switches one hint slot between a shop panel that shows icon, heading, description and price, and
 * a clue panel that shows the solution.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Hundred.Windows {
    public class HintVariant : MonoBehaviour {
        [SerializeField] private GameObject shop;
        [SerializeField] private Image icon;
        [SerializeField] private Text heading, description, price;
        [SerializeField] private GameObject clue;
        [SerializeField] private Text clueHeading, solution;

        public void Shop(Sprite icon, string heading, string description, string price) {
            shop.SetActive(true);
            clue.SetActive(false);
            
            this.icon.sprite = icon;
            this.heading.text = heading;
            this.description.text = description;
            this.price.text = price;
        }
        public void Clue(string solution) {
            shop.SetActive(false);
            clue.SetActive(true);
            // Reuses the heading text left by Shop, so Clue shows the right title only after Shop
            // has filled it.
            clueHeading.text = heading.text;
            this.solution.text = solution;
        }
    }
}
