/*
 * Plays a one-shot title animation. initial shows the title, and FixedUpdate then advances through
 * TitleSprites one frame every 0.075 seconds, hiding the title and stopping after the last frame.
 * Nothing plays until initial is called.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class RecordTitle : MonoBehaviour
{
    public static RecordTitle instance;
    public Transform Title;
    public Image TitleImage;

    public List<Sprite> TitleSprites;

    public bool isOn;

    private int num;

    private float CD;
    private float CDtime;

    private void Awake()
    {
        instance = this;
    }

    private void FixedUpdate()
    {
        if (isOn)
        {
            if (CDtime < CD)
            {
                CDtime += Time.deltaTime;
            }else
            {
                CDtime = 0;
                if (TitleSprites.Count > 0)
                {
                    // After the last frame num equals Count, so the next tick hides the title
                    // instead of looping; with an empty list the title stays shown and isOn stays
                    // true.
                    if (TitleSprites.Count > num)
                    {
                        TitleImage.sprite = TitleSprites[num];
                        num++;
                    }
                    else
                    {
                        Title.gameObject.SetActive(false);
                        isOn = false;
                    }
                }
            }
        }
    }
    public void initial()
    {
        isOn = true;
        num = 0;
        CD = 0.075f;
        CDtime = 0;
        Title.gameObject.SetActive(true);
    }
}
