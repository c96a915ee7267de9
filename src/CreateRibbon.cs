/*
 * Converts a UI anchor's screen position to world space every frame. When IsShoot is set, spawns
 * ribbonMax ribbon prefabs there in that frame, then clears IsShoot and sets IsEnter. Each Ribbon
 * reads createWorldPos in its Start to pick its scatter target.
 */
using UnityEngine;

public class CreateRibbon : MonoBehaviour
{
    public static CreateRibbon instance;
    public bool IsEnter;
    public bool IsShoot;
    public RectTransform createScreenPos;
    public Transform ribbonPf;
    public int ribbonMax;
    public Vector3 createWorldPos;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        IsEnter = false;
        IsShoot = false;
    }

    // Update is called once per frame
    void Update()
    {
        createWorldPos = Camera.main.ScreenToWorldPoint(createScreenPos.position);

        if (IsShoot)
        {
            for (int i = 0; i < ribbonMax; i++)
            {
                Instantiate(ribbonPf, createWorldPos, ribbonPf.rotation);
            }     
            IsShoot = false;
            IsEnter = true;
        }
    }
}
