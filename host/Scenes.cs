// The two scenes that the game loads by name, built in code from the game's classes and prefabs.
using System;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		EngineHost.RegisterScene("Menu", BuildMenu);
		EngineHost.RegisterScene("Scene3", BuildPlay);
	}

	/// <summary>
	/// The kept objects (UIRoot, ads, power-up data) are made on the first load only; Global, the
	/// news feed, the server time and the splash with the main menu come with every load.
	/// </summary>
	static void BuildMenu()
	{
		// Global comes first: its Start wipes old prefs before the power-up data reads its levels.
		new GameObject("Global").AddComponent<Global>();
		if (GameObject.Find("UIRoot") == null) {
			MakeUIRoot();
			GameObject ads = new GameObject("Ads");
			ads.AddComponent<GoogleMobileAdsDemoScript>();
			ads.AddComponent<MineTo.DAdController>();
			UnityEngine.Object.Instantiate(Resources.Load("Prefabs/PowerUpController"));
		}
		new GameObject("GameNewsFeed").AddComponent<GameNewsFeed>();
		new GameObject("ServerTime").AddComponent<ServerTime>();
		// The splash starts first: the menu made next sees it and only tells it to finish.
		Instantiator("Splash", "Prefabs/UI/Instructions");
		Instantiator("Menu", "Prefabs/UI/MainMenu");
	}

	static void MakeUIRoot()
	{
		UnityEngine.Object.DontDestroyOnLoad(new GameObject("UIRoot"));
	}

	static void Instantiator(string name, string prefab)
	{
		new GameObject(name).AddComponent<UIObjectInstantiator>().objectName = prefab;
	}

	/// <summary>
	/// The run: camera with its spawners, the level's goal keeper, the player (made by GamePlay),
	/// the level pieces ahead of the camera, suns, background hills and the tutorial.
	/// </summary>
	static void BuildPlay()
	{
		if (GameObject.Find("UIRoot") == null)
			MakeUIRoot();

		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		// A narrow perspective view from far back, whose field of view SmoothFollow2D eases.
		cam.transform.position = new Vector3(0, 2, -33);
		cam.AddComponent<Camera>().fieldOfView = 17;
		SmoothFollow2D follow = cam.AddComponent<SmoothFollow2D>();
		follow.minY = 2;
		follow.maxY = 5;
		follow.damping = 5;

		GameObject game = new GameObject("GamePlay");
		game.AddComponent<GamePlay>().cameraSF2D = follow;
		LevelController level = game.AddComponent<LevelController>();
		// Runnable enemies wait ahead on the ground and chase once passed; flyers come at the
		// player through the air.
		level.runnableEnemy = Spawner(cam.transform, "RunnableEnemies", 0.8f, 0, 2, 3, 6, EnemyMoveDirection.Right, "Orc", "Troll");
		level.flyingEnemy = Spawner(cam.transform, "FlyingEnemies", 2.5f, 0.8f, 5, 4, 8, EnemyMoveDirection.Left, "Bat");

		// TutorialManager watches entries 10 (a jump), 8 (a double jump) and 7 (an enemy).
		GameObject pieces = new GameObject("Level");
		AllObjectMaker maker = pieces.AddComponent<AllObjectMaker>();
		maker.relativeTransform = cam.transform;
		maker.makerData = new ObjectMakerData[] {
			Maker(pieces, "Ground", -15, 0, 0, 0, "Ground"),
			Maker(pieces, "Lights", 5, 0.8f, 3, 6, "Light"),
			Maker(pieces, "HighLights", 12, 2.8f, 5, 10, "Light"),
			Maker(pieces, "Clouds", 0, 6, 6, 15, "Cloud"),
			Maker(pieces, "Rocks", 8, 0.3f, 8, 20, "Rock"),
			Maker(pieces, "Trees", 3, 1.5f, 10, 25, "Tree"),
			Maker(pieces, "Bushes", 6, 0.4f, 7, 18, "Bush"),
			Maker(pieces, "Guards", 55, 0.8f, 40, 70, "Guard", "Shaman"),
			Maker(pieces, "SpikeBeds", 35, 0, 45, 70, "SpikeBed"),
			Maker(pieces, "FarClouds", 10, 8, 20, 40, "Cloud"),
			Maker(pieces, "Spikes", 18, 0, 25, 40, "Spikes"),
			Maker(pieces, "PowerUps", 40, 1.2f, 60, 120, "Magnet", "JetPack", "Warp")
		};

		GameObject hills = new GameObject("Hills");
		hills.transform.position = new Vector3(-15, 0, 5);
		ObjectMaker back = hills.AddComponent<ObjectMaker>();
		back.relativeTransform = cam.transform;
		back.objects = new GameObject[] { Prefab("Hill") };
		back.maxSeperation = 4;
		// The maker moves to each new end point, so the hills hang under an object of their own.
		back.parent = new GameObject("HillPieces").transform;

		float[] suns = { 45, 130, 240 };
		foreach (float x in suns) {
			GameObject sun = (GameObject)UnityEngine.Object.Instantiate(Prefab("Sun"));
			sun.transform.position = new Vector3(x, 2.5f, 0);
		}

		new GameObject("TutorialManager").AddComponent<TutorialManager>();
	}

	static GameObject Prefab(string name)
	{
		return Resources.Load("Prefabs/Level/" + name) as GameObject;
	}

	/// <summary>
	/// A spawner riding with the camera, 14 units ahead of it (y: the height while the camera is at
	/// its lowest), spawning on a timer that runs from each spawn.
	/// </summary>
	static GameObject Spawner(Transform cam, string name, float y, float jitter, float delay, float minTime, float maxTime, EnemyMoveDirection dir, params string[] enemies)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = cam;
		go.transform.position = new Vector3(cam.position.x + 14, y, 0);
		EnemySpawner spawner = go.AddComponent<EnemySpawner>();
		spawner.enemies = Array.ConvertAll(enemies, Prefab);
		spawner.spawnPoint = go.transform;
		spawner.spawnCriteria = EnemySpawner.SpawnCriteria.AfterBirthOfLastEnemy;
		spawner.enemyMoveDirection = dir;
		spawner.initialDelay = delay;
		spawner.minBTime = minTime;
		spawner.maxBTime = maxTime;
		spawner.heightRandomness = jitter;
		return go;
	}

	/// <summary>
	/// A row of pieces along x from firstX at height y, gaps between minGap and maxGap, made up
	/// to 30 units ahead of the camera and removed 15 units behind it.
	/// </summary>
	static ObjectMakerData Maker(GameObject level, string name, float firstX, float y, float minGap, float maxGap, params string[] prefabs)
	{
		ObjectMakerData data = new ObjectMakerData();
		data.displayName = name;
		data.objects = Array.ConvertAll(prefabs, Prefab);
		data.parent = new GameObject(name).transform;
		data.parent.parent = level.transform;
		data.firstPosition = new Vector3(firstX, y, 0);
		data.minSeperation = new Vector3(minGap, 0, 0);
		data.maxSeperation = new Vector3(maxGap, 0, 0);
		data.makeDirection = Vector3.right;
		data.preMakeOffsetDistanceFromCamera = new Vector3(30, 0, 0);
		data.destroyOffset = new Vector3(15, 0, 0);
		return data;
	}
}
