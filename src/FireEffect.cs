/*
 * Animates a fire sprite each time its object is enabled. FireMove rotates it until the summed
 * change in rotation.z reaches 1.3, then drops it by firePosSpeed per call and deactivates it
 * about a second later. Both enabling and disabling reset the BoomAnima countdown text to 8 and
 * its fill to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class FireEffect : MonoBehaviour {
    public RectTransform fire;

    public float fireSpeed;
    public float invokeTime;

    private float time;

    private float lastRotationZ;

    public float fireRotate;

    public float firePosSpeed;

    public float fireTime;
    private bool fireSleep;
    void Start() {

        fireTime = 0f;
        fireSleep = false;

        fireRotate = 0f;

        firePosSpeed = 1f;

        // Both here and in OnEnable, this stores the quaternion's z component, not an angle in
        // degrees.
        lastRotationZ = transform.rotation.z;
    }

    void OnEnable() {
        fireTime = 0f;
        fireSleep = false;

        fireRotate = 0f;

        firePosSpeed = 2.5f;


        fireSpeed = 0.9f;

        transform.rotation = new Quaternion(0, 0, 0, 0);
        lastRotationZ = transform.rotation.z;

        BoomAnima.instance.counting.text = 8.ToString();

        BoomAnima.instance.ima.fillAmount = 1f;


        fire.anchoredPosition = new Vector2(8, 50);

        gameObject.SetActive(true);
    }

    void FixedUpdate() {
        // Invoke schedules FireMove invokeTime seconds later on every physics step, so once the
        // delay has passed FireMove runs about once per step.
        Invoke("FireMove", invokeTime);
    }

    void FireMove() {
        if (fireRotate < 1.3f) {

            transform.Rotate(-Vector3.back, fireSpeed);


            // fireRotate sums the absolute changes of the quaternion z component, so the 1.3
            // cutoff is in those units rather than in degrees.
            fireRotate += System.Math.Abs(transform.rotation.z - lastRotationZ);


            lastRotationZ = transform.rotation.z;

        } else {
            transform.position = new Vector3(transform.position.x, transform.position.y - firePosSpeed
            , transform.position.z);

            // fireTime only counts during the falling phase, so the object deactivates about one
            // second after rotation ends.
            fireTime += Time.deltaTime;

            if (!fireSleep && fireTime > 1f) {
                gameObject.SetActive(false);

            }
        }
    }

    void OnDisable() {
        BoomAnima.instance.counting.text = 8.ToString();

        BoomAnima.instance.ima.fillAmount = 1f;
    }

}
