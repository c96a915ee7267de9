using UnityEngine;

public class CraneUI : MonoBehaviour
{
    public Transform BigGear;
    public Transform SmallGear;
    public Transform SmallGear2;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Rotation is per frame: the small gears turn 5 degrees for the big gear's 3.
        BigGear.Rotate(0f,0f,-3f);
        SmallGear.Rotate(0f,0f,-5f);
        SmallGear2.Rotate(0f,0f,-5f);
    }
}
