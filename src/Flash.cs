/*
 * Pulses a white image's alpha while isOn is set. Each frame above alpha 150 counts times down,
 * and the pulse stops, fully transparent, once times is negative and alpha falls below 50.
 */
using UnityEngine;
using UnityEngine.UI;

public class Flash : MonoBehaviour {
    public static Flash instance;

    public Image flash;

    public bool isOn;

    public int times;
    void Awake() {
        instance = this;
    }

    void Start() {
        isOn = true;
        times = -1;
    }

    void Update() {
        if (isOn) {
            FlashAnimation();
        }
    }

    public void FlashAnimation() {
        // PingPong over 0 to 180 at 350 per second takes about 0.51 s each way.
        flash.color = new Color32(255, 255, 255, (byte)Mathf.PingPong(Time.time * 350f, 180f));

        if (flash.color.a * 255 > 150) {
            times--;
        }
        // When callers set times to 1, two bright frames make it negative. The flash then ends on
        // the next frame below 50, which leaves times at 1.
        if (flash.color.a * 255 < 50 && times < 0) {
            flash.color = new Color32(255, 255, 255, 0);
            times = 1;

            isOn = false;
        }

    }

}
