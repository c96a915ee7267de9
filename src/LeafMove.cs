/*
 * Drifts a leaf down at 0.5 units per second while it sways between its start x plus and minus a
 * random offset. Once it falls below the bottom border, it removes itself from the effects list
 * and is destroyed.
 */
using UnityEngine;

public class LeafMove : MonoBehaviour {

    private bool IsLeft;
    private bool IsRight;

    private float oriX;

    private float moveSpeed;
    private float offsetNum;


    void Start() {
        IsLeft = false;
        IsRight = true;
        oriX = transform.position.x;

        // The random speed (0.5 to 0.8) and offset (0.5 to 2) make each leaf sway differently.
        moveSpeed = Random.Range(0.5f, 0.8f);

        offsetNum = Random.Range(0.5f, 2f);
    }

    void Update() {
        transform.Translate(Vector3.down * Time.deltaTime * 0.5f);

        // Only one of IsLeft and IsRight is true at a time. A leaf starting at x 0 with offset 1
        // moves right to 1, then left to -1, and back again.
        if (IsLeft) {
            transform.Translate(Vector3.left * Time.deltaTime * moveSpeed);
            if (transform.position.x <= oriX - offsetNum) {
                IsRight = true;
                IsLeft = false;
            }
        }

        if (IsRight) {
            transform.Translate(Vector3.right * Time.deltaTime * moveSpeed);
            if (transform.position.x >= oriX + offsetNum) {
                IsRight = false;
                IsLeft = true;
            }
        }

        if (transform.position.y < Items.instance.downBorder) {
            // Drops this leaf's entry from the manager's list before the object is destroyed.
            for (int i = 0; i < EffectsManager.instance.effectList.Count; i++) {
                if (EffectsManager.instance.effectList[i] == transform) {
                    EffectsManager.instance.effectList.RemoveAt(i);
                }
            }
            Destroy(gameObject);
        }
    }
}
