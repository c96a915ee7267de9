/*
 * Plays a lightning animation at random spots while the score level is above 30 and below 45.
 * After each cooldown, time accumulates and the next frame appears every 0.04 s; the first frame
 * of each strike also switches the music and starts a flash. After the last frame the object moves
 * to a random point inside the borders and draws a new 1 to 3 s cooldown. Outside that level range
 * it is parked far off-screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class Lighting : MonoBehaviour {
    public SpriteRenderer lightingSprite;

    public int num;

    public List<Sprite> lightingSprites;

    public float time;



    public float CD;

    public float CDtime;

    void Start() {

        initialLighting();

    }

    void Update() {
        // time only grows once CDtime reaches CD, so frames wait until the cooldown is over.
        if (CDtime < CD) {
            CDtime += Time.deltaTime;
        } else {
            time += Time.deltaTime;
        }

        if (Score.instance.Level > 30 && Score.instance.Level < 45) {
            if (lightingSprites.Count > 0 && time > 0.04f) {
                if (num == 0) {
                    AudioManager.instance.ChangeMusic(AudioManager.Music.Lighting);
                    Flash.instance.isOn = true;
                    Flash.instance.times = 1;
                }

                if (lightingSprites.Count > num) {

                    lightingSprite.sprite = lightingSprites[num];

                    num++;
                } else {

                    // x stays 1 unit inside each side border, and y stays at least 2 units above
                    // the bottom border.
                    float x = Random.Range(Items.instance.leftBorder + 1f, Items.instance.rightBorder - 1f);
                    float y = Random.Range(Items.instance.downBorder + 2f, Items.instance.topBorder);

                    transform.position = new Vector3(x, y, 0);

                    // Between strikes it shows the sprite at index 25, so the list must hold at
                    // least 26 sprites.
                    lightingSprite.sprite = lightingSprites[25];
                    num = 0;
                    CDtime = 0f;

                    CD = Random.Range(1f, 3f);
                }


                time = 0f;
            }
        } else {
            transform.position = new Vector3(10000, 10000, 0);
        }
    }

    /// <summary>
    /// Start calls this, giving a 1 s cooldown before the first strike.
    /// </summary>
    public void initialLighting() {
        CD = 1f;
        CDtime = 0f;

        time = 0f;
        num = 0;
    }
}
