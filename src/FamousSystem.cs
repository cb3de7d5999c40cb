using UnityEngine;
using UnityEngine.UI;

public class FamousSystem : MonoBehaviour {

	//UI
	public Text viewer;
	public Text money;
	public Text famous;
	public Text kills;
	public Text alert_text;
	public Image notification;

	//Variabeln

	public int int_viewer;
	public int int_kills;
	public int kills_proMinute;		//Kills per Minute
	public int kills_lastMinute;	//Kills the player has made in the last Minute.
	public float fl_money;			//Players total money;
	public float fl_famous;			//Players Famous rank;

	public double lastKill;			
	double lastMoneyTime;
	double lastViewerTime;		
	int mundPropaganda;

	public GameObject BuyMenu;
	public bool showMenu;

	public GameObject ItemSpawner;
	public GameObject[] Ammo;
	public GameObject[] Weapon;
	public string _ItemTyp;				//	Can be "Ammo" or "Item"
	public int _ItemNumber;

	int bonusKills;

	//Other
	public Text pause;
	public AudioClip bonusyeah;
	private float reduzierung;


	void Start ()
	{
		// Both timers start at load time, so the first money tick comes after 30 s and the first
		// spectator update after 60 s.
		lastMoneyTime=lastViewerTime=Time.timeSinceLevelLoad;
		int_viewer=Random.Range(10,61);
		fl_money=0;
		fl_famous=0;
		int_kills=mundPropaganda=0;
		bonusKills=100;
		kills_lastMinute=kills_proMinute=0;
		reduzierung=1.5f;

		//Textupdate
		viewer.text="Spectators: "+int_viewer;
		money.text="Money: "+fl_money+"$";
		famous.text="Famous: "+fl_famous+"%";
		kills.text="Kills: "+int_kills;

		BuyMenu.SetActive(false);
	}
	void Update ()
	{
		//Berechnungen
		Berechnungen();

		if(Input.GetKeyUp(KeyCode.L) && showMenu==false)
		{
			BuyMenu.SetActive(true);
			Cursor.visible=true;
			Cursor.lockState=CursorLockMode.None;
			// The shop runs at 0.15 speed. Pause() checks for exactly this value to tell the shop
			// apart from a full stop.
			Time.timeScale=0.15f;
			showMenu=true;
		}
		else if(Input.GetKeyUp(KeyCode.L) && showMenu==true && Time.timeScale != 0)
		{
			// This branch is never taken while Pause has time stopped, so the shop stays open
			// until it is unpaused.
			BuyMenu.SetActive(false);
			Cursor.visible=false;
			Cursor.lockState=CursorLockMode.Locked;
			Time.timeScale=1f;
			showMenu=false;
		}



	}


	//Berechnungen	
	void Berechnungen()
	{
		//Max. Famouse Zahl.
		if(fl_famous>100)
		{
			fl_famous=100;
		}


		//30 Sekunden Geld
		if(lastMoneyTime+30<Time.timeSinceLevelLoad)
		{
			// Example: 100 spectators at famous 0.2 give 0.5*100*0.35 = 17.5 money. At famous 0
			// they still give 7.5.
			fl_money+=0.5f*int_viewer*(fl_famous+0.15f);
			lastMoneyTime=Time.timeSinceLevelLoad;
		}



		//Alle Minute wird der View errechnet und ausgegeben.
		if(lastViewerTime+60 < Time.timeSinceLevelLoad)
		{


			// Outside these bands the divisor keeps its last value. It starts at 1.5.
			if(int_viewer>=2000 && int_viewer<=3000)
			{
				reduzierung=3;
			}
			else if(int_viewer>3000 && int_viewer <=5000)
			{
				reduzierung=4;
			}
			else if(int_viewer>5000 && int_viewer<=10000)
			{
				reduzierung=6;
			}


			//Wenn die Kills eine Minute zuvor höher war, dannach ziehen wir Viewer wieder abzminus der Famousseite!
			if(kills_lastMinute>kills_proMinute)
			{
				int_viewer-=Mathf.RoundToInt((kills_lastMinute-kills_proMinute)*(fl_famous+1)*6);
			}
			//Wenn die Kills eine Minute zuvor niedriger war, dann addieren wir hier Viewer abhängig von den Kills und dem Famouse Wert.
			else if(kills_proMinute>kills_lastMinute)
			{
				// Example: 5 kills against 2 last minute at famous 0.1 with 300 spectators gives
				// 3*1.1*13 + 300*0.1/1.5 = 62.9, so 63 are added.
				int_viewer+=Mathf.RoundToInt((kills_proMinute-kills_lastMinute)*(fl_famous+1) * 13+ (int_viewer*fl_famous/reduzierung));
			}
			//Wenn die Kills vorher genauso hoch waren, dann bekommt man ein Bonus.
			else if(kills_proMinute==kills_lastMinute && kills_lastMinute!=0 && kills_proMinute!=0)
			{
				int_viewer+=Mathf.RoundToInt((fl_famous+1)*2);
			}
			//Wenn die kills gleich 0 sind, verliert der Streamer Viewer.
			else if(kills_proMinute==kills_lastMinute && kills_lastMinute==0 && kills_proMinute==0)
			{
				int_viewer-=Mathf.RoundToInt((fl_famous+1)*2);
			}
			// The finished minute becomes the baseline for the next comparison.
			kills_lastMinute=kills_proMinute;
			kills_proMinute=0;


			//Wenn die ViewerZahl kleiner wird als 10, setzen wir Sie auf 10 hoch!
			if(int_viewer<10)
			{
				int_viewer=10;
			}

			//Neue Famous Berechnung.
			fl_famous=(float)int_viewer/3500;

			mundPropaganda++;
			//Setzen wir unser neue Zeit:
			lastViewerTime=Time.timeSinceLevelLoad;
		}


		if(bonusKills <= int_kills)
		{
			ItemSpawner.GetComponent<AudioSource>().PlayOneShot(bonusyeah);
			int_viewer+=Mathf.RoundToInt(int_viewer*2*fl_famous);
			// Raises the threshold so the bonus does not repeat. Example: 100 at famous 0.2
			// becomes 240.
			bonusKills=Mathf.RoundToInt(bonusKills*2+bonusKills*fl_famous*2);
		}

		//UI
		viewer.text="Spectators: "+int_viewer; 					//Anzeige für Viewer
		money.text="Money: "+fl_money.ToString("0.00")+"$";		//Geld
		famous.text="Famous: "+fl_famous*100+"%"; 					//Anzeige für Famous.
		kills.text="Kills: "+int_kills;							//Anzahl für Kills Pro Avatar.

	}

	//Methoden.

	//BuyMenu

	public void SetWeaponTyp(string _item)
	{
		_ItemTyp=_item;
	}

	public void SetNumber(int _number)
	{
		_ItemNumber=_number;
	}
	
	public void BuyItem(float _cost)
	{
		//Typ of Items:
		if(_ItemTyp=="Item" && _cost <= fl_money)
		{
			fl_money-=_cost;
			Instantiate(Weapon[_ItemNumber],ItemSpawner.transform.position,Quaternion.identity);
		}
		else if(_ItemTyp=="Ammo" && _cost <= fl_money)
		{
			fl_money-=_cost;
			Instantiate(Ammo[_ItemNumber],ItemSpawner.transform.position,Quaternion.identity);
		}
	}

	//Other
	public void Pause()
	{
		if(Time.timeScale==0.15f)
		{
			AudioSource[] audioSources=FindObjectsOfType<AudioSource>();
			for(int i=0;i<audioSources.Length;i++)
			{
				audioSources[i].mute= true;
			}
			this.pause.enabled=true;
			Time.timeScale=0;
		}
		else
		{
			// Any other speed, including 1, lands here and switches to shop speed.
			Time.timeScale=0.15f;
			this.pause.enabled=false;
			AudioSource[] audioSources=FindObjectsOfType<AudioSource>();
			for(int i=0;i<audioSources.Length;i++)
			{
				audioSources[i].mute= false;
			}
		}
	}
	public void Exit()
	{
		Application.Quit();
	}

}
