/*
 * Turns a horizontal drag of the first touch or the left mouse button into a theme switch on
 * ThemeManage. The check runs only while IsActive is true. The press position is stored, the
 * latest held position is tracked, and on release the drag's direction and length choose the call.
 */
using UnityEngine;

public class DragToChangeTheme : MonoBehaviour
{
    public static DragToChangeTheme instance;
    public bool IsActive;
    private Vector2 OriV2;
    private Vector2 CurV2;
    // Start is called before the first frame update
    void Start()
    {
        instance=this;
        IsActive=true;
    }

    // Update is called once per frame
    void Update()
    {
        if(IsActive)
        {
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began || (Input.GetMouseButtonDown(0)))
            {
                OriV2 = Input.mousePosition;
            }

            //判断move
            if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved) || Input.GetMouseButton(0))
            {
                CurV2 = Input.mousePosition;
            }
            if (Input.touchCount>0&&Input.GetTouch(0).phase==TouchPhase.Ended || (Input.GetMouseButtonUp(0)))
            {
                // The distance includes vertical movement, so it must exceed 200 pixels overall.
                // For example, a press at x=100 released at x=400 calls LeftTheme, and a release
                // at x=50 calls RightTheme.
                if(CurV2.x>OriV2.x &&Vector2.Distance(OriV2, CurV2)>200)
                {
                    ThemeManage.instance.LeftTheme();
                }
                if(CurV2.x<OriV2.x &&Vector2.Distance(OriV2, CurV2)>200)
                {
                    ThemeManage.instance.RightTheme();
                }
            }
        }
    }
}
