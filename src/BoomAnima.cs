/*
 * Runs the game-over countdown. While the wasted menu is active, the radial fill drains from 1 to
 * 0 over 8 seconds and the text steps from 7 down to 1, once per eighth. At zero it hides the menu
 * and the HUD, clears the combo, shows the bomb, and triggers a flash, explosion music and camera
 * shake. It then refills the image, and 1.5 s later a coroutine brings in the counting menu and
 * the halo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class BoomAnima : MonoBehaviour {
    public static BoomAnima instance;

    public Text counting;

    public Image ima;

    public GameObject bomb;

    public GameObject lightHalo;

    void Start() {
        instance = this;
    }

    void Update() {
        // Keeps the bomb at x 0 and at the camera's current height.
        bomb.transform.position = new Vector3(0f, Camera.main.transform.position.y, 0f);

        // While the game-over menu is shown, the fill drains over 8 seconds.
        if (UI.instance.WastedMenu.activeSelf) {
            ima.fillAmount -= Time.deltaTime / 8;
        }

        // The checks run in descending order, so the last match wins. For example, a fill of 0.3
        // passes the 0.375 check but not 0.25, leaving "3".
        if (ima.fillAmount <= 0.875f) {
            counting.text = 7.ToString();
        }
        if (ima.fillAmount <= 0.750f) {
            counting.text = 6.ToString();
        }
        if (ima.fillAmount <= 0.625f) {
            counting.text = 5.ToString();
        }
        if (ima.fillAmount <= 0.500f) {
            counting.text = 4.ToString();
        }
        if (ima.fillAmount <= 0.375f) {
            counting.text = 3.ToString();
        }
        if (ima.fillAmount <= 0.250f) {
            counting.text = 2.ToString();
        }
        if (ima.fillAmount <= 0.125f) {
            counting.text = 1.ToString();
        }

        // Setting fillAmount back to 1 further down keeps this block from running again on the
        // next frame.
        if (ima.fillAmount <= 0.001f) {
            counting.text = 0.ToString();
            UI.instance.WastedMenu.SetActive(false);

            // Moving these rects to (10000, 10000) pushes them off-screen instead of deactivating
            // them.
            UI.instance.Pause.anchoredPosition = new Vector2(10000, 10000);
            UI.instance.ComboBar.anchoredPosition = new Vector2(10000, 10000);
            UI.instance.Level.anchoredPosition = new Vector2(10000, 10000);
            UI.instance.Items.anchoredPosition = new Vector2(10000, 10000);
            UI.instance.Crane.anchoredPosition = new Vector2(10000, 10000);
            UI.instance.Coins.anchoredPosition = new Vector2(10000, 10000);
            Score.instance.comboNum = 0;

            counting.text = 8.ToString();

            lightHalo.SetActive(false);

            bomb.SetActive(true);
            // The coroutine is started by name, so this string must match the CreateSleep method.
            StartCoroutine("CreateSleep", 1.5f);

            ima.fillAmount = 1;

            Flash.instance.isOn = true;
            Flash.instance.times = 1;
            AudioManager.instance.ChangeMusic(AudioManager.Music.boom);
            CameraManager.instance.isShake = true;
        }
    }
    public IEnumerator CreateSleep(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        UI.instance.countingMenu.anchoredPosition = new Vector2(0f, 0f);

        lightHalo.SetActive(true);
    }


}
