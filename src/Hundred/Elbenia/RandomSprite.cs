/*
 * Swaps this object's sprite every speed seconds, either stepping through the array in order or
 * picking a random sprite that differs from the current one.
 */
using UnityEngine;

namespace Hundred.Elbenia {
    [RequireComponent(typeof(SpriteRenderer))]
    public class RandomSprite : MonoBehaviour {
        [SerializeField]
        private Sprite[] sprites;
        private SpriteRenderer spriteRenderer;
        [SerializeField]
        private float speed = 1;
        [SerializeField]
        private bool random = true;
        private float time;

        private int current;
        void Start() {
            spriteRenderer = GetComponent<SpriteRenderer>();
        }

        int GetIndex() {
            if (random) {
                var index = Random.Range(0, sprites.Length);
                // Rerolls until the pick differs from current; with a single sprite the loop is
                // skipped rather than spinning forever.
                while (index == current && sprites.Length > 1) {
                    index = Random.Range(0, sprites.Length);
                }
                current = index;
            }
            else {
                // With 3 sprites the shown indices run 1, 2, 0, 1.
                current = (current + 1) % sprites.Length;
            }
            return current;
        }

        // Update is called once per frame
        void Update() {

            // time starts at 0, so a sprite is set on the first frame.
            if (time <= 0) {
                spriteRenderer.sprite = sprites[GetIndex()];
                time = speed;
            }
            time -= Time.deltaTime;
        }

       
    }
}
