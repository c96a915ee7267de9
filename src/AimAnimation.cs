/*
 * Cycles the aim image through a sprite list while isOn is set. It shows one frame per physics
 * step and wraps back to the first sprite after the last one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AimAnimation : MonoBehaviour {
    public static AimAnimation instance;

    public Image aimImage;
    public List<Sprite> aimSprites;

    public int num;

    public bool isOn;

    void Awake() {
        instance = this;
    }

    void Start() {
        isOn = true;
    }

    void FixedUpdate() {
        if (isOn) {
            if (aimSprites.Count > 0) {
                // With 4 sprites, num runs 0 to 3 and shows each one in turn. At num 4 the else
                // branch shows sprite 0 and resets num to 0, so sprite 0 is shown for two steps in
                // a row.
                if (aimSprites.Count > num) {

                    aimImage.sprite = aimSprites[num];

                    num++;
                } else {
                    aimImage.sprite = aimSprites[0];
                    num = 0;
                }
            }
        }
    }
}
