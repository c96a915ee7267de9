/*
 * Manages four themes, numbered 1 to 4 in num, each a list of SpriteRenderers, and cross-fades
 * between them. LeftTheme and RightTheme come from the arrow buttons or DragToChangeTheme; they
 * record numOld, change num and clear isChange. FixedUpdate then fades the two themes and
 * refreshes the lock, price and help UI until the new theme is opaque, then commits the switch by
 * setting isChange and numOld=num. Unlock flags persist in PlayerPrefs. UnLockSkin buys the
 * current theme with Score money, and HousePrefabs serves house prefabs for the current theme.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ThemeManage : MonoBehaviour
{
    public static ThemeManage instance;
    public Button LeftArrowBtn;
    public Button RightArrowBtn;
    public List<SpriteRenderer> Theme1;
    public List<SpriteRenderer> Theme2;
    public List<SpriteRenderer> Theme3;
    public List<SpriteRenderer> Theme4;
    /// <summary>
    /// Theme[k-1] holds the renderers of theme k, built in Start from Theme1..Theme4, so every
    /// lookup below subtracts one from num or numOld.
    /// </summary>
    public List<List<SpriteRenderer>> Theme;
    /// <summary>
    /// Indexed by num-1; the matching sprite is put into HouseImage when a switch completes.
    /// </summary>
    public List<Sprite> houseSp;
    public Image HouseImage;
    public List<Transform> House1;
    public List<Transform> House2;
    public List<Transform> House3;
    public List<Transform> House4;
    /// <summary>
    /// One indicator per theme, indexed by num-1: the finished theme's image gets imaOn and the
    /// previous one gets imaOff.
    /// </summary>
    public List<Image> Themeimas;
    public Sprite imaOff;
    public Sprite imaOn;
    /// <summary>
    /// Alpha change per second of fade; at the 0.9 set in Start, moving alpha across a full range
    /// of 1 takes about 1/0.9 ≈ 1.11 seconds.
    /// </summary>
    public float speedRate;
    /// <summary>
    /// num is the current theme, 1 to 4; numOld is the theme being faded out, and the two differ
    /// only while a switch is in progress.
    /// </summary>
    public int num;
    public int numOld;
    /// <summary>
    /// True when idle and ready for a switch; false during a fade, which makes LeftTheme and
    /// RightTheme ignore input until FixedUpdate finishes.
    /// </summary>
    public bool isChange;
    public Transform startImage;
    public Transform lockImage;
    public Transform helpImage;
    public bool Unlock2;
    public bool Unlock3;
    public bool Unlock4;
    /// <summary>
    /// Unlock prices for themes 2, 3 and 4, compared with Score.instance.Money both for the price
    /// display and for the purchase.
    /// </summary>
    const int skinMoney2 = 2000;
    const int skinMoney3 = 3000;
    const int skinMoney4 = 4000;
    public RectTransform helpTheme;
    public Transform info2;
    public Transform info3;
    public Transform info4;
    public Transform money;
    public Transform money1;
    public Transform money2;
    public Transform money3;
    public Transform money4;
    public Transform moneyRespawn;
    public Transform moneyRespawn50;
    void Awake()
    {
        instance =this;
    }
    void Start()
    {
        // Theme must be built here before FixedUpdate indexes it; the order of the adds defines
        // the theme numbers.
        Theme =new List<List<SpriteRenderer>>();
        Theme.Add(Theme1);
        Theme.Add(Theme2);
        Theme.Add(Theme3);
        Theme.Add(Theme4);
        speedRate =0.9f;
        isChange =true;
        // Both start at 1, so FixedUpdate does nothing until the first switch request.
        numOld =1;
        num =1;
        LeftArrowBtn.onClick.AddListener(LeftTheme);
        RightArrowBtn.onClick.AddListener(RightTheme);
        // PlayerPrefs.GetInt returns 0 for a missing key, so on a fresh install themes 2 to 4
        // start locked.
        Unlock2 =PlayerPrefs.GetInt("Unlock2")==1;
        Unlock3 =PlayerPrefs.GetInt("Unlock3")==1;
        Unlock4 =PlayerPrefs.GetInt("Unlock4")==1;
    }
    void FixedUpdate()
    {
        if(numOld!=num)
        {
            if(!isChange)
            {
                // Completion is judged by the first renderer of the incoming theme only. Once its
                // alpha reaches 1, the BoxCollider2D on element 3 moves to the new theme, the
                // house image and indicators swap, and the state returns to idle. The return skips
                // the fade for this step.
                if(Theme[num-1][0].color.a>=1)
                {
                    Theme[numOld-1][3].gameObject.GetComponent<BoxCollider2D>().enabled=false;
                    Theme[num-1][3].gameObject.GetComponent<BoxCollider2D>().enabled=true;
                    HouseImage.sprite =houseSp[num-1];
                    HouseImage.SetNativeSize();
                    Themeimas[numOld-1].sprite =imaOff;
                    Themeimas[num-1].sprite =imaOn;
                    isChange=true;
                    numOld=num;
                    return;
                }
                // Every fixed step raises each incoming renderer's alpha by deltaTime*speedRate
                // and lowers each outgoing one's by the same amount, with RGB forced to white. For
                // example, with a 0.02 s step at 0.9, alpha moves by 0.018 per step.
                for(int i=0;i<Theme[num-1].Count;i++)
                    Theme[num-1][i].color=new Color(1,1,1,Theme[num-1][i].color.a+Time.deltaTime*speedRate);
                for(int i=0;i<Theme[numOld-1].Count;i++)
                    Theme[numOld-1][i].color=new Color(1,1,1,Theme[numOld-1][i].color.a-Time.deltaTime*speedRate);
                // The lock, price and help UI for the incoming theme is re-applied on every fade
                // step, not only once. Theme 1 never shows a lock, price or help.
                switch (num)
                {
                    case 1:
                        startImage.gameObject.SetActive(true);
                        lockImage.gameObject.SetActive(false);
                        helpImage.gameObject.SetActive(false);
                        money.gameObject.SetActive(false);
                        moneyRespawn.gameObject.SetActive(true);
                        moneyRespawn50.gameObject.SetActive(false);
                        break;
                    case 2:
                        // A locked theme shows lockImage with its own price object and hides
                        // startImage; an unlocked one shows startImage.
                        if(Unlock2)
                        {
                            startImage.gameObject.SetActive(true);
                            lockImage.gameObject.SetActive(false); 
                            money2.gameObject.SetActive(false);
                            money.gameObject.SetActive(false);
                        }
                        else
                        {
                            startImage.gameObject.SetActive(false);
                            lockImage.gameObject.SetActive(true);
                            money2.gameObject.SetActive(true);
                            money.gameObject.SetActive(true); 
                        }
                        moneyRespawn.gameObject.SetActive(true);
                        moneyRespawn50.gameObject.SetActive(false);
                        money3.gameObject.SetActive(false);
                        money4.gameObject.SetActive(false);
                        // money1 is shown only when the player cannot afford the price; for
                        // example, with 1500 money it appears for theme 2, whose price is 2000.
                        if(Score.instance.Money>=skinMoney2)
                            money1.gameObject.SetActive(false); 
                        else
                        {
                            money1.gameObject.SetActive(true); 
                        }
                        helpImage.gameObject.SetActive(true);
                        break;
                    case 3:
                        if(Unlock3)
                        {
                            startImage.gameObject.SetActive(true);
                            lockImage.gameObject.SetActive(false); 
                            money3.gameObject.SetActive(false);
                            money.gameObject.SetActive(false); 
                        }
                        else
                        {
                            startImage.gameObject.SetActive(false);
                            lockImage.gameObject.SetActive(true); 
                            money3.gameObject.SetActive(true);
                            money.gameObject.SetActive(true); 
                        }
                        moneyRespawn.gameObject.SetActive(true);
                        moneyRespawn50.gameObject.SetActive(false);
                        money2.gameObject.SetActive(false);
                        money4.gameObject.SetActive(false);
                        if(Score.instance.Money>=skinMoney3)
                            money1.gameObject.SetActive(false); 
                        else
                        {
                            money1.gameObject.SetActive(true); 
                        }
                        helpImage.gameObject.SetActive(true);
                        break;
                    case 4:
                        if(Unlock4)
                        {
                            startImage.gameObject.SetActive(true);
                            lockImage.gameObject.SetActive(false); 
                            money4.gameObject.SetActive(false);
                            money.gameObject.SetActive(false); 
                        }
                        else
                        {
                            startImage.gameObject.SetActive(false);
                            lockImage.gameObject.SetActive(true); 
                            money4.gameObject.SetActive(true);
                            money.gameObject.SetActive(true); 
                        }
                        // Theme 4 alone switches from moneyRespawn to moneyRespawn50, the same
                        // choice Wasted makes on game over.
                        moneyRespawn.gameObject.SetActive(false);
                        moneyRespawn50.gameObject.SetActive(true);
                        money2.gameObject.SetActive(false);
                        money3.gameObject.SetActive(false);
                        if(Score.instance.Money>=skinMoney4)
                            money1.gameObject.SetActive(false); 
                        else
                        {
                            money1.gameObject.SetActive(true); 
                        }
                        helpImage.gameObject.SetActive(true);
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Steps to the lower-numbered theme. The call is ignored mid-fade or at theme 1, and clears
    /// active effects before the fade starts.
    /// </summary>
    public void LeftTheme()
    {
        if(isChange)
        {
            if(num!=1)
            {
                numOld=num;
                num--;
                isChange=false;
                EffectsManager.instance.ClearEffect();
            }
        }
    }
    /// <summary>
    /// Mirror of LeftTheme: steps upward and stops at theme 4.
    /// </summary>
    public void RightTheme()
    {
        if(isChange)
        {
            if(num!=4)
            {
                numOld=num;
                num++;
                isChange=false;
                EffectsManager.instance.ClearEffect();
            }
        }
    }
    /// <summary>
    /// Returns element i of the current theme's house list, so i must be a valid index there; null
    /// comes back only when num is outside 1 to 4.
    /// </summary>
    public Transform HousePrefabs(int i)
    {
        if(num==1)
            return House1[i];
        else if(num==2)
            return House2[i];
        else if(num==3)
            return House3[i];
        else if(num==4)
            return House4[i];
        return null;
    }
    public void UnLockSkin()
    {
        // Acts on the theme currently shown. When money is short it opens the money screen through
        // UI; otherwise it deducts the price, refreshes the money text, swaps lock for start and
        // persists the flag. Theme 1 has no case.
        switch (num)
        {
            case 2:
                if(Score.instance.Money<skinMoney2)
                {
                    UI.instance.MoneyPlusClicked();
                }
                else 
                {
                    // Only unlocking theme 2 also sets Items.instance.freeTime to 1.
                    Items.instance.freeTime=1;
                    Score.instance.Money-=skinMoney2;
                    Score.instance.MoneyTxt.text = Score.instance.Money.ToString();
                    startImage.gameObject.SetActive(true);
                    lockImage.gameObject.SetActive(false); 
                    money.gameObject.SetActive(false);
                    Unlock2 =true;
                    PlayerPrefs.SetInt("Unlock2",1);
                }
                break;
            case 3:
                if(Score.instance.Money<skinMoney3)
                {
                    UI.instance.MoneyPlusClicked();
                }
                else 
                {
                    Score.instance.Money-=skinMoney3;
                    Score.instance.MoneyTxt.text = Score.instance.Money.ToString();
                    startImage.gameObject.SetActive(true);
                    lockImage.gameObject.SetActive(false); 
                    money.gameObject.SetActive(false);
                    Unlock3 =true;
                    PlayerPrefs.SetInt("Unlock3",1);
                }
                break;
            case 4:
                if(Score.instance.Money<skinMoney4)
                {
                    UI.instance.MoneyPlusClicked();
                }
                else 
                {
                    Score.instance.Money-=skinMoney4;
                    Score.instance.MoneyTxt.text = Score.instance.Money.ToString();
                    startImage.gameObject.SetActive(true);
                    lockImage.gameObject.SetActive(false); 
                    money.gameObject.SetActive(false);
                    Unlock4 =true;
                    PlayerPrefs.SetInt("Unlock4",1);
                }
                break;
        }
        // Money is saved after every call, including a failed purchase or theme 1, when it
        // rewrites the unchanged value.
        PlayerPrefs.SetInt("Money",Score.instance.Money);
    }
    /// <summary>
    /// Shows only the info panel for the current theme, 2 to 4, then brings helpTheme to anchored
    /// position (0,0). On theme 1 the panels keep their state but the panel still moves.
    /// </summary>
    public void HelpSkin()
    {
        switch (num)
        {
            case 2:
                info2.gameObject.SetActive(true);
                info3.gameObject.SetActive(false);
                info4.gameObject.SetActive(false);
                break;
            case 3:
                info2.gameObject.SetActive(false);
                info3.gameObject.SetActive(true);
                info4.gameObject.SetActive(false);
                break;
            case 4:
                info2.gameObject.SetActive(false);
                info3.gameObject.SetActive(false);
                info4.gameObject.SetActive(true);
                break;
        }
        helpTheme.anchoredPosition=new Vector3(0,0,0);
    }
}
