/*
 * Keeps the halo fully opaque while the score level is 20 or below. Once the level passes 20, it
 * fades the alpha by one per second, and it restores full opacity if the level drops back.
 */
using UnityEngine;
using UnityEngine.UI;

public class LightHalo : MonoBehaviour {
    public Image halo;

    public bool isOn;

    public int level;

    void Start() {
        isOn = true;
        level = 20;
    }

    void Update() {
        if (Score.instance.Level > level && isOn) {

            isOn = false;
        } else if (Score.instance.Level <= level && !isOn) {
            isOn = true;
        }
    }

    void FixedUpdate() {
        if (!isOn) {
            // The alpha keeps falling on every step for as long as isOn is false.
            halo.color = new Color(1, 1, 1, halo.color.a - Time.deltaTime);
        } else {
            halo.color = new Color(1, 1, 1, 1);
        }

    }
}
