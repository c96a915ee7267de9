/*
 * Flies a plane sprite from right to left across the screen once the score level passes a
 * threshold, playing its sprite frames as it moves. Update starts a pass through initialAirPlane,
 * which places the plane just past the right border. FixedUpdate then moves it until it is 5 units
 * beyond the left border. After that it rearms with a threshold of 20, so there are at most two
 * passes.
 */
using System.Collections.Generic;
using UnityEngine;

public class AirPlane : MonoBehaviour {
    public static AirPlane instance;

    public Transform transform;

    public SpriteRenderer airSprite;

    public int num;

    public List<Sprite> airSprites;

    public float moveSpeed;

    public bool isOn;

    public int level;

    void Awake() {
        instance = this;
    }

    void Start() {
        moveSpeed = 2f;
        isOn = false;
        level = 10;
    }

    void Update() {
        if (Score.instance.Level > level && !isOn) {
            isOn = true;
            initialAirPlane();

        }
    }

    void FixedUpdate() {
        if (isOn) {
            if (transform.position.x > Items.instance.leftBorder - 5f) {
                transform.Translate(Vector3.left * Time.fixedDeltaTime * moveSpeed);

                if (airSprites.Count > 0) {
                    if (airSprites.Count > num) {
                        airSprite.sprite = airSprites[num];

                        num++;
                    } else {
                        airSprite.sprite = airSprites[0];
                        num = 0;
                    }
                }
            } else {
                // On the second exit, level is already 20, so isOn stays true and Update never
                // starts another pass; the plane just stays parked past the left border.
                if (level != 20) {
                    isOn = false;
                    level = 20;

                }

            }

        }
    }

    public void initialAirPlane() {
        num = 0;

        // The viewport point (0.5, 0.5) at the camera's distance gives the world position of the
        // screen centre. The plane's y is set halfway between that centre and the top border.
        Vector3 centreWorldPos = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, Mathf.Abs(-Camera.main.transform.position.z)));

        transform.position = new Vector3(Items.instance.rightBorder + 1f, (Items.instance.topBorder + centreWorldPos.y) / 2, 0f);
    }


}
