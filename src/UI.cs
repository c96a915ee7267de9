using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the screen's panels so the scripts can move them in and out, and opens the money screen.
/// </summary>
public class UI : MonoBehaviour
{
    public static UI instance;

    public RectTransform Hint2;
    public RectTransform Items;
    public RectTransform Pause;
    public RectTransform ShareFackBook;
    public RectTransform Level;
    public RectTransform ComboBar;
    public RectTransform BackToMainMenuIma;
    public RectTransform Crane;
    public RectTransform Coins;
    public RectTransform countingMenu;

    public GameObject WastedMenu;
    public GameObject fire;
    public GameObject MoneyMenu;

    public Button MRespawnBtn;
    public Image MRespawnImage;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Opens the money screen.
    /// </summary>
    public void MoneyPlusClicked()
    {
        MoneyMenu.SetActive(true);
    }
}
