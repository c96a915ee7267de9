using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour {

	public static Score instance; //Создали связь

	public Text MoneyTxt; //Создали текст для хранения монет
	public Text LevelTxt; //Создали текст уровней
	public Text curentPoint; // Текущие очки
	public Text BestScore; //Наибольшее кол-во очков
	public Image comboIma;

	public int Money; //обозначили количество монет
	public int Level; // количество уроней

	public float comboNum;

	public bool isCombo;
	public bool isClicked;

	public int combo;

	public Text WastedMenuBestScore;
	public Text countingMenuBestScore;

	public Transform preBestPos;

	public Vector3 preBestPosOld;

	public GameObject comboEffect;

	// Метод для загрузки игры
	void Start () {
		combo = 0;
		instance = this; // Связь

		Money = PlayerPrefs.GetInt ("Money"); //получаем сохраненнное кол-во монет

		MoneyTxt.text = Money.ToString (); //отобразить в текст 

		// The previous-best marker stands at the best height saved by an earlier round.
		if (PlayerPrefs.HasKey ("PreBestPos")) {
			preBestPos.position = new Vector3 (preBestPos.position.x, PlayerPrefs.GetFloat ("PreBestPos"), preBestPos.position.z);
		}
	}

	// Метод для обновления игры
	void Update () {

		WastedMenuBestScore.text = PlayerPrefs.GetInt ("Level").ToString (); // Лучшие очки
		countingMenuBestScore.text = PlayerPrefs.GetInt ("Level").ToString (); // Лучшие очки

		BestScore.text = PlayerPrefs.GetInt ("Level").ToString (); // обновление рекордов

		curentPoint.text = Level.ToString (); // обновление очков

		// This guard keeps the read of the last house off an empty pool.
		if (Create.instance.housePool.Count > 0) {
			if(Create.instance.housePool[Create.instance.housePool.Count - 1].position.y > preBestPos.position.y){
				preBestPosOld = Create.instance.housePool[Create.instance.housePool.Count - 1].position;
				PlayerPrefs.SetFloat ("PreBestPos", preBestPosOld.y);
			}
		}

		// "Level" stores the best level. It is rewritten every frame while the current level
		// matches or beats it.
		if (Level >= PlayerPrefs.GetInt ("Level")) {
			PlayerPrefs.SetInt ("Level", Level); 
		} 
		comboIma.fillAmount = comboNum;
		// The meter and the animation's counter are cleared together.
		if (!isCombo && !isClicked) {
			comboNum = 0;
			ComboAnimation.instance.comboNum = 0;
		}
		if (isCombo) {
			// The bonus fires only when the meter reads exactly 1. Resetting it to 0 right after
			// keeps it from firing again on the next frame.
			if (comboNum == 1) {
				
				Create.instance.comboGenerate ();
				combo = 5;
				comboNum = 0;
				comboEffect.SetActive (true);
				AudioManager.instance.ChangeMusic (AudioManager.Music.energyFull);
			}
		}
	}

	//Добавление денег
	public void Add(int money, int level)
	{
		AudioManager.instance.ChangeMusic(AudioManager.Music.money1);
		Money += money; //Добавили к кол-ву монет
		// Coins are capped at 99999, so 99990 + 20 is saved as 99999.
		if(Money>99999)
		{
			Money = 99999;
		}
		MoneyTxt.text = Money.ToString ();
		PlayerPrefs.SetInt ("Money", Money);

	}
	//Добавление уровня
	public void AddLevel ()
	{
		Level++;
		LevelTxt.text = Level.ToString ();
	}
}
