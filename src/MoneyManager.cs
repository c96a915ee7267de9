/*
 * Spawns a coin effect: CreateMoney instantiates three moneyPrefab copies under moneyPools, each
 * placed at the screen position of the given world point after a random offset of 0 to 0.5 units
 * in x and y.
 */
using UnityEngine;

public class MoneyManager : MonoBehaviour {
    public static MoneyManager instance;
    public Transform moneyPrefab;

    public Transform targetPos;

    public Transform moneyPools;

    private Transform money;

    private void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// 生成金币
    /// </summary>
    /// <param name="position"></param>
    public void CreateMoney(Vector3 position)
    {
        money = Instantiate(moneyPrefab, moneyPools);
        // The world point is converted to screen pixels, so the coin appears where that point
        // shows on screen.
        money.position = Camera.main.WorldToScreenPoint(new Vector3(position.x + Random.Range(0f, 0.5f), position.y + Random.Range(0f, 0.5f), position.z));
        money = Instantiate(moneyPrefab, moneyPools);
        money.position = Camera.main.WorldToScreenPoint(new Vector3(position.x + Random.Range(0f, 0.5f), position.y + Random.Range(0f, 0.5f), position.z));
        money = Instantiate(moneyPrefab, moneyPools);
        money.position = Camera.main.WorldToScreenPoint(new Vector3(position.x + Random.Range(0f, 0.5f), position.y + Random.Range(0f, 0.5f), position.z));
    }
}
