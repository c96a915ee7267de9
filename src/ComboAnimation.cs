/*
 * Shows a combo counter and plays its sprite sequence once per combo. Combo increments the count
 * and calls initial, which rewinds the frames, makes the number and label visible and writes the
 * count. FixedUpdate then advances one frame whenever CDtime passes CD, and hides both objects
 * after the last frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ComboAnimation : MonoBehaviour {

    public static ComboAnimation instance;

    public Transform ComboNumTransform;
    public Transform ComboTransform;

    public Image ComboImage;

    public List<Sprite> comboSprites;

    public int comboNum;

    private int num;

    public bool isOn;

    /// <summary>
    /// CD is set only in initial, to 0.002 s. A single step's deltaTime already exceeds that, so
    /// one step adds time and the next advances a frame.
    /// </summary>
    private float CD;
    private float CDtime;

    public bool isCombo;

    void Awake() {
        instance = this;
    }


    void FixedUpdate() {
        if (isOn) {
            if (CDtime < CD) {
                CDtime += Time.deltaTime;
            } else {
                CDtime = 0f;
                if (comboSprites.Count > 0) {
                    if (comboSprites.Count > num) {
                        ComboImage.sprite = comboSprites[num];
                        num++;
                    } else {
                        // num stays past the end, so both objects stay hidden until initial
                        // rewinds num.
                        ComboNumTransform.gameObject.SetActive(false);
                        ComboTransform.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    public void Combo() {
        comboNum++;
        initial();
    }


    public void initial() {
        num = 0;
        CD = 0.002f;

        CDtime = 0f;

        isOn = true;

        isCombo = true;

        ComboNumTransform.gameObject.SetActive(true);
        ComboTransform.gameObject.SetActive(true);

        ComboNumTransform.gameObject.GetComponent<Text>().text = comboNum.ToString();
    }
}
