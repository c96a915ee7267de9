/*
 * Drives a 2D body sideways at a constant speed: right when lr is set, left otherwise. On its
 * first trigger contact it stops driving the body and freezes all of its position and rotation, so
 * the body stays where it touched.
 */
using UnityEngine;

public class Fixed : MonoBehaviour {
    public Rigidbody2D rb2D;
    public bool lr;
    public bool isMove;

    public float speed;

    void Start() {
        isMove = true;
        speed = 10f;
    }

    void FixedUpdate() {
        if (isMove) {
            if (lr) {
                rb2D.velocity = Vector3.right * speed;
            } else {
                rb2D.velocity = Vector3.left * speed;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collider2D) {
        if (isMove) {
            isMove = false;
            rb2D.constraints = RigidbodyConstraints2D.FreezeAll;
        }
    }
}
