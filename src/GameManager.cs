/*
 * Runs one level. On Start it finds the camera, player, audio and ad components, resets the shared
 * Global flags, reads the level's data, speed and length from GameData, and creates one inactive
 * prefab for each platform entry. Each Update, while Global.isReady is set and the game is not
 * paused, it scrolls the main camera downward. It turns the camera's drop from its start height
 * into the remaining distance shown in distanceLabel, and calls ControllerSkills.LevelEndHandler
 * once that distance reaches zero. Public methods pause and resume play, show tips and ads, and
 * store a passed level's score in GameData. OnDestroy destroys every created platform.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {
	
	public UILabel distanceLabel;
	public UILabel eggLabel;
	public UILabel coinLabel;
	public UILabel levelNumLabel;
	
	ButtonEvent 	btnEvent;
	Transform 		mainCameraTransform;	// Camera begins position
	
	Player			player;
	ControllerSkills 	controllerSkills;
	GameAudioManager 	gameAudioMgr;
	AdMob				admob;
	
	float startPosY;
	float camPosY;
	Vector3 cameraPos;
	float originalCameraSpeed=0;	//The value is set in first time
	
	/// <summary>
	/// Kept parallel to ltGameObjects: entry i is the resource path used for object i. Space
	/// platforms also carry "@" and their skill type.
	/// </summary>
	List<string> ltAllObjsPath = new List<string>();		// Record all prefab relative path which used in this level
	// record all instantiate game objects 
	List<GameObject> ltGameObjects = new List<GameObject>();		// used to clear unused objects
	List<NFNDPlatform> ltCurrentLevelData;
	/// <summary>
	/// The value is the exclusive upper bound given to Random.Range in GenerateFence and
	/// GenerateProps, so an entry of 5 yields suffixes 1 to 4. A skill type missing from this
	/// dictionary makes those methods throw KeyNotFoundException.
	/// </summary>
	Dictionary<string, int> dtPropNum = new Dictionary<string, int>();		// key: prop name, value: max index of this prop
	
	
	/// <summary>
	/// Starting at 1 rather than 0 keeps Update from treating the level as passed before the camera
	/// has moved.
	/// </summary>
	int currentDistance = 1;
	int totalDistance;	// target distance of current level
	int endStatus;	// This value is the tag of game end status. if end status is dead then it type is 0,passed 1, wait continue 2 or game finish 3
	
	float cameraSpeed = 5;
	
	#region properties
	public List<string> ListAllObjsPath
	{
		get{ return ltAllObjsPath;}
	}
	public List<GameObject> ListGameObjects
	{
		get{ return ltGameObjects; }
	}
	
	public int TotalDistance
	{
		get{ return totalDistance; }
		set{ totalDistance = value; }
	}
	public ControllerSkills CS
	{
		get{ return controllerSkills; }
	}
	
	public int CurrentDistance
	{
		get{ return currentDistance; }
		set{ currentDistance = value; }
	}
	
	public int EndStatus
	{
		get{ return endStatus; }
		set
		{ 
            endStatus = value;
		}
	}
	
	public float CameraSpeed
	{
		get
		{
			return cameraSpeed;
		}
		// The first assignment, made in SetCurrentLevel, is also stored as the original speed.
		// Later positive values replace the speed, and zero or negative values restore the
		// original. While originalCameraSpeed is still 0, for example after a level speed of 0,
		// every assignment takes the first branch.
		set
		{
			//needs to save original move speed first time
			if( originalCameraSpeed == 0)	
			{
				cameraSpeed = value;
				originalCameraSpeed = cameraSpeed;	//Record original camera move speed When get this level data
			}
			else if	(value > 0)
				cameraSpeed = value;
			else
				cameraSpeed = originalCameraSpeed;		// if value < 0 then recover original speed
		}
	}
	#endregion
	
	// Use this for initialization
	void Start () {
		
		// Get audio component
		gameAudioMgr 	= GameObject.Find("AudioManager").GetComponent<GameAudioManager>();
		btnEvent 		= GameObject.FindWithTag("UICamera").GetComponent<ButtonEvent>();
		mainCameraTransform 	= GameObject.FindWithTag("MainCamera").transform;
		admob 			= transform.GetComponent<AdMob>();
		
		GameObject player_obj 	= GameObject.FindWithTag("Player");
		player 			= player_obj.GetComponent<Player>();
		controllerSkills 	= player_obj.GetComponent<ControllerSkills>();
		
		cameraPos = mainCameraTransform.position;
		// startPosY stays fixed as the reference for distance. camPosY follows the lowest camera
		// height reached so far.
		camPosY = startPosY = cameraPos.y;
		
		GameAnalysis.StartLevel();
		// Order matters here. loadPrefabResources reads ltCurrentLevelData, which SetCurrentLevel
		// fills, and its fence and prop paths read dtPropNum, which LoadPropNum fills.
		LoadPropNum();
		ResetStatus();
		SetCurrentLevel();		// Set current level data 
		loadPrefabResources();		// Load all Prefab resources
		LoadAds();
		
		AdChartboost.CacheLevelRewardVideo();				// Load level finish videoads
	}
	
	// Update is called once per frame
	void Update () {
		
		// ResetStatus clears Global.isReady, so scrolling and distance tracking stay off until it
		// becomes true.
		if( Global.isPause || !Global.isReady )
			return;
		
		CameraMove();
		// update current distance
		if( mainCameraTransform.position.y < camPosY && currentDistance > 0)
		{
			camPosY = mainCameraTransform.position.y;
			// Distance only updates when the camera reaches a new lowest point, and each world
			// unit of drop removes 0.4. For example, totalDistance 500 and a drop of 100 units
			// give 500 - 40 = 460, and zero is reached after a drop of 1250.
			currentDistance = totalDistance - (int)((startPosY - camPosY) * 0.4f) ;
			distanceLabel.text = currentDistance.ToString();
		}
		
		// level pass
		if( currentDistance <= 0 && !Global.isLevelEnd)
		{
			// Setting the flag first means LevelEndHandler runs only once, even though
			// currentDistance stays at or below zero on later frames.
			Global.isLevelEnd = true;
			controllerSkills.LevelEndHandler();
		}
	}
	
	void OnDestroy()
	{
		// Clear all used game objects
		for( int i = 0, lenght = ltGameObjects.Count; i < lenght; i++)
		{
			// Unity's bool test on an object is false once it has been destroyed, so entries
			// already destroyed are skipped.
			if( ltGameObjects[i])
				Object.Destroy(ltGameObjects[i]);
			ltGameObjects[i] = null;
		}
		// Releases assets that Resources.Load brought in for this level and that nothing
		// references any more.
		Resources.UnloadUnusedAssets();
	}
	
	void LoadPropNum()		// Load all storge game props
	{
		// Dictionary.Add throws on a duplicate key, so this may run only once per GameManager, as
		// Start does.
		dtPropNum.Add("BG", 5);
		dtPropNum.Add("FH", 4);
		dtPropNum.Add("FT", 11);
		dtPropNum.Add("JG", 6);
		dtPropNum.Add("MC", 5);
		dtPropNum.Add("MN", 5);
		dtPropNum.Add("PT", 5);
		dtPropNum.Add("WM", 6);
		dtPropNum.Add("CLP", 7);
		dtPropNum.Add("ICE", 4);
		dtPropNum.Add("MRP", 4);
		dtPropNum.Add("MRR", 5);
		dtPropNum.Add("SNK", 7);
		dtPropNum.Add("THO", 6);

	}
	
	void CameraMove()
	{
		if(Global.isCameraPause)
			return;
		
		// The target lies cameraSpeed below the current y, and Lerp moves Time.deltaTime of the
		// way there. Each frame therefore drops about cameraSpeed * deltaTime, e.g. speed 5 at 60
		// fps gives about 0.083 units. x and z are pulled toward their values at Start.
		cameraPos.y =  mainCameraTransform.position.y - cameraSpeed ;
		mainCameraTransform.position = Vector3.Lerp(mainCameraTransform.position, cameraPos,  Time.deltaTime);
	}
	
	void SetCurrentLevel()
	{
		int currentLevel = Global.currentLevelNum;
		// Levels come in groups of ten. Level 23 gives main 3, sub 3, shown as "level 3 - 3".
		// Level 20 gives 19 / 10 + 1 = 2 and 20 % 10 = 0, which becomes 10, shown as "level 2 -
		// 10".
		int mainLevel = (currentLevel - 1) / 10 + 1;
		int subLevel = currentLevel % 10;
		if(subLevel == 0)
			subLevel =10;
		levelNumLabel.text = "level " + mainLevel.ToString() + " - " + subLevel.ToString();
		
		ltCurrentLevelData = GameData.GetLevelData(currentLevel);
		// As the first assignment, this also records the speed that a later non-positive
		// CameraSpeed value restores.
		CameraSpeed = GameData.GetLevelSpeed(currentLevel);
		SetLevelDistance(GameData.GetLevelLength(currentLevel));

		SetEggNumber(GameData.EasterEggsNumber);
		SetGlodCoinNumber(GameData.GoldCoinNumber);
	}
	
	void ResetStatus()
	{
		// Global's flags are static and shared with other components, so they are cleared here to
		// stop a previous level's state from carrying over.
		Global.isReady = false;
		Global.isPause = false;
		Global.isDead = false;
		Global.isCameraPause = false;
		Global.isJumpLock = true;
		Global.isLevelEnd = false;
		Global.isIgnoreJP = false;
		Global.isFreeReviveUsed = false;
		Global.eatCandyNum = 0;
	}
	
	void loadPrefabResources()
	{
		for( int i = 0, length = ltCurrentLevelData.Count; i < length; i++)
		{
			NFNDPlatform data = ltCurrentLevelData[i];
			string prefab_path = string.Empty;
			switch( data.platformType)
			{
			case "SPACE":
				prefab_path = GenerateSpace(data.skillType);
				break;
			case "CANDY":
				// Random.Range with int arguments excludes the upper bound. So candy picks CD_0 to
				// CD_48, gold GD_0 to GD_22, and move MV_0 to MV_31.
				prefab_path = "platform_candy/CD_" + Random.Range(0, 49);
				break;
			case "GOLD":
				prefab_path =  "platform_glod/GD_" + Random.Range(0, 23);
				break;
			case "MOVE":
				prefab_path =  "platform_move/MV_" + Random.Range(0, 32);
				break;
			case "FENCE":
				prefab_path =  GenerateFence(data.skillType);
				break;
			case "PROPS":
				prefab_path =  GenerateProps(data.skillType);
				break;
			// An unknown type leaves the path empty, so the check below logs it and creates no
			// object.
			default:
				Debug.LogError("platform type not exist! ---loadPrefabResources");
				break;
			}
			
			if( prefab_path != string.Empty)
				InstantiatePlatform(prefab_path, data.skillType);
			else
				Debug.LogError("platform prefab path is null, platformType: "+data.platformType + " SkillType: "+ data.skillType);
		}
	}
	
	string GenerateFence(string skillType)
	{
		// For example, skill type "FT" with value 11 gives a path from "platform_fence/FT_1" to
		// "platform_fence/FT_10".
		return "platform_fence/" + skillType + "_" + Random.Range(1, dtPropNum[skillType]).ToString();
	}
	string GenerateProps(string skillType)
	{
		return "platform_props/" + skillType + "_" + Random.Range(1, dtPropNum[skillType]).ToString();
	}
	string GenerateSpace(string skillType)
	{
		string path = "SpacePlatform/";
		// Several skill types share each space prefab, and InstantiatePlatform later configures it
		// with the skill. An unmatched type returns an empty string, which loadPrefabResources
		// logs as an error.
		switch( skillType)
		{
		case "CAD":
		case "DP":
			path += "SPCandy";
				break;
		case "GD":
			path += "SPGold";
				break;
		case "BG":
		case "FT":
		case "WM":
		case "JG":
		case "MC":
		case "MN":
		case "PT":
		case "FH":
			path += "SPProps";
				break;
		case "ICE":
		case "MRP":
		case "MRR":
		case "SNK":
		case "CLP":
		case "THO":
			path += "SPFence";
				break;
		default:
			path = string.Empty;
			break;
		}
		
		return path;
	}
	
	void InstantiatePlatform(string path, string skilltype="")
	{
		// Each platform is created at Vector3.one and deactivated right away. Nothing in this
		// method positions or activates it.
		GameObject obj = Instantiate(Resources.Load(path), Vector3.one, Quaternion.identity) as GameObject;
		// if the prefab is space then to use SpacePlatform scrpit
		if( path.IndexOf("Space") != - 1)
		{
			obj.GetComponent<SpacePlatform>().GenerateSpace(skilltype);
			// Only GenerateSpace paths contain "Space". The suffix records which skill the shared
			// prefab was set up for, e.g. "SpacePlatform/SPGold@GD".
			path = path + "@" + skilltype;
		}
		// Both lists grow together, so a path and its object always share the same index.
		ltAllObjsPath.Add(path);
		obj.SetActive(false);
		ltGameObjects.Add(obj);
	}

	void LoadAds()
	{
		if (!GameData.IsAdRemoved)			// Check if ads removed and then show ad
		{
			admob.LoadInterstitialAd();		// Load interstitial ad
			AdChartboost.CacheInterstisials();	// Load interstisials ad
		}
	}
	
	// Calculate cur level score
	// conditions: velocity & candy number
	int GetLevelScore()
	{
		int length = GameData.GetLevelLength(Global.currentLevelNum);
		float speed = GameData.GetLevelSpeed(Global.currentLevelNum);
		// The candy allowance grows with speed and length. Speed 5 and length 1000 give (int)(7.5
		// + 10 - 1) = 16. Eating up to 16 candies scores 3, up to 21 scores 2, up to 26 scores 1,
		// and more scores 0.
		int baseValue = (int)(speed * 1.5f + length * 0.01f - 1);
		int curValue = Global.eatCandyNum;
		
		Debug.Log("Base Value: "+ baseValue);
		
		int score = 0;
		
		if( curValue <= baseValue)
			score = 3;
		else if( curValue <= baseValue + 5)
			score = 2;
		else if( curValue <= baseValue + 10)
			score = 1;
		else
			score = 0;
		return score;
	}
	
	public void HideAllObjects()
	{
		for( int i = 0, length = ltGameObjects.Count; i < length; i++)
		{
			if(ltGameObjects[i])
				ltGameObjects[i].SetActive(false);
		}
	}
	
	public void GamePause()
	{
		Global.isPause = true;
		// A time scale of 0 also freezes physics and any deltaTime-driven motion in other
		// components until GamePlay restores 1.
		Time.timeScale = 0f;
		gameAudioMgr.SetSoundStatus(true);
	}
	
	public void GamePlay()
	{
		Global.isPause = false;
		Time.timeScale = 1;
		gameAudioMgr.SetSoundStatus(false);
	}
	
	public void SetEggNumber(int num)
	{
		eggLabel.text = num.ToString();
	}
	
	public void SetGlodCoinNumber(int n)
	{
		coinLabel.text = n.ToString();
	}
	
	public void SetLevelDistance(int dis)
	{
		totalDistance = dis;
		distanceLabel.text = dis.ToString();
	}
	
	public void SetPowerProcess(float factor)
	{
		btnEvent.HandlePowerProgressBar(factor);
	}
	
	public void PassLevelHandler()
	{
		// Holds one digit per level, with level n at index n - 1.
		string levelScores = GameData.LevelScore;
		int level_score = GetLevelScore();	// Get score of cur level
		if(Global.currentLevelNum <= levelScores.Length)
		{
			// A level already recorded keeps the higher of its old and new digit, e.g. "32" with
			// level 2 scoring 3 becomes "33". A level past the end of the string has its digit
			// appended instead.
			int curScore = int.Parse(levelScores[Global.currentLevelNum - 1].ToString());
			//replace if new score more then previous one
			if( curScore < level_score)
			{
				levelScores = levelScores.Remove(Global.currentLevelNum - 1, 1);
				GameData.LevelScore = levelScores.Insert(Global.currentLevelNum - 1, level_score.ToString());
			}
		}
		else
			GameData.LevelScore += level_score.ToString();

		// Update Level number if necessary
		if( Global.currentLevelNum == GameData.CurrentLevelNum)
		{
			GameData.CurrentLevelNum +=1;
		}
		
		Global.isPause = true;
		endStatus = 1;
		btnEvent.GameEndUIEnable(level_score);
	}
	
	public void ShowTeachTips(string tex_path)
	{
		Transform tips_trans = GameObject.FindWithTag("TeachTips").transform;
		GameObject tips_obj = tips_trans.FindChild("Teach").gameObject;
		GameObject tips_mask = tips_trans.FindChild("Mask").gameObject;
		tips_obj.SetActive(true);
		tips_mask.SetActive(true);
		// Resources.Load returns null for a missing path, which leaves the tip without a texture.
		tips_obj.GetComponent<UITexture>().mainTexture = Resources.Load(tex_path) as Texture;
		Global.isPause = true;
		Time.timeScale = 0;
	}
	
    public void ShowAds()
    {
		if (!GameData.IsAdRemoved)									// Check if ads removed and then show ad
		{
		// If both interstitials are ready, one is picked at random with equal odds. If only one is
		// ready, that one is shown. If neither is ready, nothing is shown.
		if( admob.IsInterstitialLoaded() && AdChartboost.IsInterstisialsLoaded())	// show one of ads for users
		{
			if( Random.value <= 0.5f)
				admob.ShowInterstitialAd();
			else
				AdChartboost.ShowInterstisials();
		}
		else if( admob.IsInterstitialLoaded() && !AdChartboost.IsInterstisialsLoaded())
			admob.ShowInterstitialAd();
		
		else if (!admob.IsInterstitialLoaded() && AdChartboost.IsInterstisialsLoaded())
			AdChartboost.ShowInterstisials();
		}
    }
	
	//level reward videoads:
	public void ShowVideoAds()
	{
		AdChartboost.ShowLevelRewardVideo();					// Show level finish videoads
	}
	
	public void SocialShare()
	{
		gameAudioMgr.BtnSoundPlay();
		transform.GetComponent<SocialTwitter>().PostMessageWithImageNative();
	}
	
}
