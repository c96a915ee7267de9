/*
 * Plays a sprite sequence each time its object is enabled, advancing one frame whenever the
 * accumulated time reaches CD. After the last frame it resets num and deactivates itself, so the
 * next enable replays from the first frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ComboEffect : MonoBehaviour {
    public static ComboEffect instance;

    public Image ComboImage;

    public List<Sprite> ComboSprites;

    public int num;

    public bool isOn;

    public float CD;

    public float time;

    void Awake() {
        instance = this;
    }

    void Start() {
        CD = 0.02f;

        time = 0f;

        num = 0;
    }

    void OnEnable() {
        isOn = true;
    }

    void FixedUpdate() {
        if (isOn) {
            // With CD at 0.02 and the default 0.02 s physics step, time goes 0 then 0.02, so
            // frames change on every other step.
            if (time < CD) {
                time += Time.deltaTime;

            } else {
                if (ComboSprites.Count > 0) {
                    if (ComboSprites.Count > num) {
                        ComboImage.sprite = ComboSprites[num];

                        num++;
                    } else {
                        num = 0;
                        gameObject.SetActive(false);

                    }

                    time = 0f;
                }
            }
        }
    }
}
