using UnityEngine;
using UnityEngine.UI;
public class CountingUI : MonoBehaviour
{
    public Transform round;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Turns 1.5 degrees clockwise per frame, so the speed follows the frame rate.
        round.Rotate(0f,0f,-1.5f);
    }
}
