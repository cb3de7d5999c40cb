/*
 * On start, runs JavaScript in the hosting page to initialize kongregateUnitySupport, which calls
 * OnKongregateAPILoaded back by name. DontDestroyOnLoad keeps the object, and so the user data,
 * across scene loads.
 */
using UnityEngine;

public class KongregateAPI : MonoBehaviour {
	public bool isKongregate = false;
	public int userId;
	public string username = "Guest";
	public string gameAuthToken = string.Empty;
	// Use this for initialization
	void Start () {
		Application.ExternalEval("if(typeof(kongregateUnitySupport) != 'undefined'){ kongregateUnitySupport.initAPI('ZombieIsland', 'OnKongregateAPILoaded');};");
		DontDestroyOnLoad(this);
	}
	public void OnKongregateAPILoaded(string userInfoString) {
		isKongregate = true;
		// Expects "id|name|token", and int.Parse throws if the id is not numeric.
		string[] userInfoParams = userInfoString.Split('|');
		
		userId = int.Parse(userInfoParams[0]);
		username = userInfoParams[1];
		gameAuthToken = userInfoParams[2];
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
