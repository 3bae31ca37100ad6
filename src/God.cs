using System;
using Random = UnityEngine.Random;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vexe.Runtime.Extensions;

public class God : MonoBehaviour {
	public delegate void SimpleIntTransmitter(int i);
	public static event SimpleIntTransmitter OnWaveCleared;
	private const int NrOfLanes = 3;
	private int _currentWaveIndex = -1;
	public CharacterControl Joe;
	private ObjectPooler _alienObjectPool;
	public List<EnemyScript> Enemies;
	public OverDorkEnemy Boss;
	public ObjectPooler AlienAmmoObjectPool;
	public List<EnemyBullet> EnemyBullets;
	public List<Explosion> Explosions;
	public ObjectPooler ObjPoolExplosions;
	public ObjectPooler ObjPoolPowerUps;
	public PowerUpScript[] PowerUps;
	public ObjectPooler ObjPoolMines;
	public MineScript[] Mines;
	public Explosion[] Exploziones = new Explosion[0];

	private List<GameObject> _allEnemyGameObjects;
	private List<EnemyScript> _allEnemies;

	private List<CurrentWave> _currentEnemyWave;

	public PowerCrystalScript PowerCrystal;

	#region Spawn Variables
	public Transform PurpleSpawnPosition;
	public float PurpleGuyCooldownSummonRate = 8.0f;
	private float _pGCCounter;
	public bool ContinuosSpawn = false;
	public Transform AerialSpawnPosition;
	public float SpawnRange = 2.0f;
	public float AerialSpawnRange = 3.5f;
	private bool _isBossSpawned = false;
	private float _powerUpSpawnCooldown = 0.3f; // defined by gdd
	#endregion

	public Transform ArmaggeddonLeftBoundary;
	public Transform ArmaggeddonRightBoundary;
	public ArmaggeddonBulletScript ABullet;
	public GameObject Tutorial;
	public Transform TutorialPosition;
	public Transform FlyingTutorialPosition;
	public Transform BombTutorialPosition;
	public TutorialCarl CarlT;
	public TutorialZit ZitTutorial;
	public TutorialBomb BombTutorial;
	public ParticleSystem PuffInMonster;
	public GameObject SpaceShipTutorial;
	public Transform SpaceShipSpawn;
	public GameObject SteroidTutorialText;
	public GameObject ArmageddonText;

	private bool[] _landLanes = new bool[NrOfLanes * 2 + 1];
	private int[] _zOffset = new int[NrOfLanes * 2 + 1];

	private float _powerUpSpawnCooldownTimer = 0;

	private TutorialCarl _carl;
	private GameObject _tutorialHand;
	private TutorialZit _zit;
	private TutorialZit _zit1;
	private TutorialZit _zit2;
	private TutorialZit _zit3;
	private TutorialZit _zit4;
	private TutorialZit _zit5;

	public static event EventHub.SimpleTransmitter OnEndShootTutorial;
    public static event EventHub.SimpleTransmitter OnEndBombTutorial;
    public static event EventHub.SimpleTransmitter OnEndCritTutorial;

	public static event EventHub.Vector3Transmitter OnShootTutorial1Start;
	public static event EventHub.SimpleTransmitter OnShootTutorial1End;
	public static event EventHub.Vector3Transmitter OnShootTutorial2Start;
	public static event EventHub.SimpleTransmitter OnShootTutorial2End;
	public static event EventHub.SimpleTransmitter OnStartBombTutorial;

	private void OnEnable()
	{
		OverDorkEnemy.OnBattleCry += BuffAliens;
		LevelEventDirector.OnClearBoard += KillStragglers;
		PowerUpScript.OnCollectPowerUp += CollectedPowerUp;
		BuffingBoss.OnScream += BuffAliens;
		DinoBuffGuy.OnScream += BuffAliens;
		Bossosaurus.OnScream += BuffAliens;
		EventHub.OnSaveTimerOver += GameLose;
		PowerCrystalScript.OnSuperWeapon += Armaggeddon;
		// Gives the delayed-call delegate an empty body, so UnscaledTimeInvokeUpdate can invoke it
		// without a null check.
		functionToCall = () => { };
	}

	private void OnDisable()
	{
		OverDorkEnemy.OnBattleCry -= BuffAliens;
		LevelEventDirector.OnClearBoard -= KillStragglers;
		PowerUpScript.OnCollectPowerUp -= CollectedPowerUp;
		BuffingBoss.OnScream -= BuffAliens;
		DinoBuffGuy.OnScream -= BuffAliens;
		Bossosaurus.OnScream -= BuffAliens;
		EventHub.OnSaveTimerOver -= GameLose;
		PowerCrystalScript.OnSuperWeapon -= Armaggeddon;

	}

	private void Start()
	{
		InitializePools();
		_currentEnemyWave = new List<CurrentWave>();
        
	}


	private void InitializePools()
	{
		_alienObjectPool = GetComponent<ObjectPooler>();
		foreach (var enemy in Enemies)
		{
			_alienObjectPool.InsertPool(enemy, 10);
		}

		// Enemy references are collected only after every enemy type has been inserted, so the
		// list covers all pooled enemies.
		_allEnemyGameObjects = _alienObjectPool.GetReferencesToElements();
		_allEnemies = new List<EnemyScript>();
		foreach (var enemyGameObject in _allEnemyGameObjects)
		{
			_allEnemies.Add(enemyGameObject.GetComponent<EnemyScript>());
		}

		foreach (EnemyBullet bullet in EnemyBullets)
		{
			AlienAmmoObjectPool.InsertPool(bullet, 20);
		}
		foreach (Explosion explosion in Explosions)
		{
			AlienAmmoObjectPool.InsertPool(explosion, 10);
		}

		for (int i = 0; i < Exploziones.Length; i++)
		{
			ObjPoolExplosions.InsertPool(Exploziones[i], 5);
		}

		for (int i = 0; i < PowerUps.Length; i++)
		{
			ObjPoolPowerUps.InsertPool(PowerUps[i], 5);
		}

		// Power-ups and mines are given the explosion pool here. This relies on ObjPoolExplosions
		// already being filled above.
		var powerUps = ObjPoolPowerUps.GetReferencesToElements();
		for (int i = 0; i < powerUps.Count; i++)
		{
			powerUps[i].GetComponent<PowerUpScript>().ObjectPoolExplosions = ObjPoolExplosions;
		}

		for (int i = 0; i < Mines.Length; i++)
		{
			ObjPoolMines.InsertPool(Mines[i], 30);
		}

		var mines = ObjPoolMines.GetReferencesToElements();
		for (int i = 0; i < mines.Count; i++)
		{
			mines[i].GetComponent<MineScript>().ObjectPool = ObjPoolExplosions;
		}
	}


	private void Update()
	{
		_powerUpSpawnCooldownTimer += Time.deltaTime;
		
		SummonMonstersViaInput();

		UnscaledTimeInvokeUpdate();
	}

	private void DebugText()
	{
		Debug.Log("_currentEnemyWaves: " + _currentEnemyWave);
	}

	private void SummonMonstersViaInput()
	{
#if UNITY_EDITOR
		if (Input.GetKeyDown(KeyCode.Alpha1))
		{
			SpawnDinoBoss();
		}
#endif

		if (Input.GetKeyDown(KeyCode.Alpha2))
		{
			BuffAliens(1);
		}

		if (Input.GetKeyDown(KeyCode.Alpha3))
		{
			BuffAliens(2);
		}

		if (Input.GetKeyDown(KeyCode.Alpha4))
		{
			SpawnPowerUp(3);
		}

		if (Input.GetKeyDown(KeyCode.Alpha5))
		{
			SpawnPowerUp(0);
		}

		if (Input.GetKeyDown(KeyCode.Alpha6))
		{
			SpawnPowerUp(1);
		}

		if (Input.GetKeyDown(KeyCode.Alpha7))
		{
			BuffAliens(0);
		}

		if (Input.GetKeyDown(KeyCode.N))
		{
			Armaggeddon();
		}
	}

	public void ReleaseWave(MonsterWave wave)
	{
		// The incremented index must stay in step with _currentEnemyWave.Add below, since
		// SpawnMonster indexes the list with it.
		_currentWaveIndex++;
		var newWave = new CurrentWave(wave.Index);
		newWave.EnemyCount = wave.Monsters.Count;
		_currentEnemyWave.Add(newWave);

		newWave.OnWaveCleared += HandleWaveCleared;
		for (int i = 0; i < wave.Monsters.Count; i++)
		{
			// Each monster spawns through its own coroutine after its own delay. The HasArmor and
			// MonsterSpawnTime lists must be at least as long as Monsters.
			StartCoroutine(SpawnMonsterAfterSeconds(wave.Monsters[i],wave.HasArmor[i], wave.MonsterSpawnTime[i], _currentWaveIndex));
		}

	}

	private void HandleWaveCleared(int waveIndex)
	{
		if (OnWaveCleared != null)
		{
			OnWaveCleared(waveIndex);
		}
	}

	private IEnumerator SpawnMonsterAfterSeconds(EnemyScript m, bool hasArmor, float time, int currentWaveIndex)
	{
		yield return new WaitForSeconds(time);
		SpawnMonster(m.GetType(), hasArmor, currentWaveIndex);
	}

	private void GameLose()
	{
		// The coin amount is scaled by the stored Factor after the loss reduction is applied.
		if (OnGameLose != null)
			OnGameLose(false, 0, CalculateCoinsForLevel(CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.CurrentLevel, false) * CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Factor);
	}

	/// <summary>
	/// Integer division happens before the float assignment. With the values used, (10000 - 3000) /
	/// 49 = 142, so each step adds 142 and then truncates to a multiple of 10. For example, 3000
	/// becomes 3142, which rounds down to 3140.
	/// </summary>
	private int CalculateCoins(int baseAmount, int maxAmount, int minAmount, int nrOfLevels)
	{
		float result = baseAmount + (maxAmount - minAmount) / (nrOfLevels - 1);
		int coins = (int)result;
		coins /= 10;
		coins *= 10;
		return coins;
	}

	/// <summary>
	/// Starts at 3000 and applies one CalculateCoins step per level. Level 0 gives 3000, level 1
	/// gives 3140, and level 2 gives 3280 (3140 + 142 = 3282, rounded down).
	/// </summary>
	private int CalculateCoinsForLevel(int lvlNumber, bool isWin = true)
	{
		int coins = 3000;
		for (int i = 0; i < lvlNumber; i++)
			coins = CalculateCoins(coins, 10000, 3000, 50);

		// A loss pays an eighth, rounded down to tens. For example, 3140 / 8 = 392, which becomes
		// 390.
		if (!isWin)
		{
			coins /= 8;
			coins /= 10;
			coins *= 10;
		}
		else
		{
			// The try count is read from the current level in DataStorage, not from lvlNumber.
			// Counts above 3 match no case and keep the full amount.
			int lvlTries = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.NumberOfTries[CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.CurrentLevel];
			switch (lvlTries)
			{
				case 0:
					break;
				case 1:
					// One earlier try pays three quarters, rounded down to tens. For example, 3140
					// becomes 2355, then 2350.
					coins = 3 * coins / 4;
					coins /= 10;
					coins *= 10;
					break;
				case 2:
					coins = coins / 2;
					coins /= 10;
					coins *= 10;
					break;
				case 3:
					coins = coins / 4;
					coins /= 10;
					coins *= 10;
					break;
			}
		}

		return coins;
	}

	private void BuffAliens(int val)
	{
		foreach (var wave in _currentEnemyWave)
		{
			wave.BuffWith(val);
		}
	}

	private void NukeEnemiesOnScreen()
	{
	}

    public static event EventHub.GameOverDelegate OnGameLose;

    public static event EventHub.SimpleTransmitter OnNuke;
    public static event EventHub.SimpleTransmitter OnCritTutorialStart;
	public static event EventHub.Vector3Transmitter OnCritTutorialShowHand;
	#region Armaggedon

	public static event EventHub.SimpleTransmitter OnStartSteroidTutorial;
	public static event EventHub.SimpleTransmitter OnEndSteroidTutorial;
	public static event EventHub.SimpleTransmitter OnSpawnSteroidPwrUp;
	public static event EventHub.SimpleTransmitter OnArmaggeddon;
	public static event EventHub.SimpleTransmitter OnEndArmaggeddon;
	public static event EventHub.SimpleTransmitter OnStartArmaggeddonTutorial;
	public static event EventHub.SimpleTransmitter OnEndArmaggeddonTutorial;
	public static event EventHub.SimpleTransmitter OnUnlockTutorialSuperWeapon;
	public static event EventHub.SimpleTransmitter OnReturnToNormalAfterArmaggeddonTutorial;

	private void Armaggeddon()
	{
		if (OnArmaggeddon != null)
		{
			OnArmaggeddon();
		}

		SoundManager.PlaySoundFx("SuperWeapon");

		float yPos = ArmaggeddonLeftBoundary.transform.position.y;
		// Builds 30 evenly spaced x positions that start at the left boundary and step toward the
		// right boundary, which is not itself included.
		float[] allX = new float[30];
		for (int i = 0; i < 30; i++)
		{
			allX[i] = ArmaggeddonLeftBoundary.transform.position.x + i * (ArmaggeddonRightBoundary.transform.position.x - ArmaggeddonLeftBoundary.transform.position.x) / 30;
		}

		// Three barrages run at the same time. Only the last one raises OnEndArmaggeddon.
		StartCoroutine(RainFire(allX, yPos));
		StartCoroutine(RainFire(allX, yPos));
		StartCoroutine(RainFireLast(allX, yPos));

	}

	private IEnumerator RainFire(float[] xArray, float yPos)
	{
		for (int i = 0; i < xArray.Length; i++)
		{
			int randIdx = Random.Range(0, xArray.Length);
			ArmaggeddonBulletScript abullet = (ArmaggeddonBulletScript)Instantiate(ABullet, new Vector3(xArray[randIdx], yPos, 0), Quaternion.identity);
			abullet.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(300, 60));
			yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
		}
	}

	private IEnumerator RainFireLast(float[] xArray, float yPos)
	{
		for (int i = 0; i < xArray.Length; i++)
		{
			int randIdx = Random.Range(0, xArray.Length);
			ArmaggeddonBulletScript abullet = (ArmaggeddonBulletScript)Instantiate(ABullet, new Vector3(xArray[randIdx], yPos, 0), Quaternion.identity);
			abullet.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(300, 60));
			yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
		}
		if (OnEndArmaggeddon != null)
		{
			OnEndArmaggeddon();
		}
	}
	#endregion

	private void Nuke()
	{
		foreach (var wave in _currentEnemyWave)
		{
			wave.NukeAllBabies();
		}
	}

	private void KillStragglers()
	{
		foreach (var wave in _currentEnemyWave)
		{
			wave.KillAllBabies();
		}
		// Also cancels spawn coroutines that are still waiting, so no queued monster appears after
		// the board is cleared. Barrage coroutines are stopped too.
		StopAllCoroutines();
	}

	private void CollectedPowerUp(PowerUpScript pu, Vector3 pos)
	{
		if (pu is PowerUpMines)
		{
			SpawnMines((pu as PowerUpMines).NumberOfMines, pos);
		}
	}

	private void SpawnMines( int count,Vector3 pos)
	{
		for (int j = 0; j < count; j++)
		{
			GameObject go = ObjPoolMines.GetPooledObject(typeof(MineScript));
			go.transform.position = pos;
			go.SetActive(true);
			// The horizontal component spreads the mines around the centre using integer division.
			// With 3 mines the x values are -1, 0 and 1.
			Vector2 rv = new Vector2(- (count / 2)  + j , 1);
			rv.Normalize();

			// Each direction is normalized before scaling, so every mine gets the same force
			// magnitude of 200.
			rv *= 200;
			go.GetComponent<Rigidbody2D>().AddForce(rv);
			go.GetComponent<Rigidbody2D>().AddTorque(((1 - j) *5) + Random.Range(-1,1));
		}
	}

	public void SpawnDinoBoss()
	{
		var enemyGo = _alienObjectPool.GetPooledObject(typeof(Bossosaurus));
		var alien = enemyGo.GetComponent<EnemyScript>();

		var spawnPosition = PurpleSpawnPosition.position;
		var spawnPositionWithOffset = new Vector3(spawnPosition.x + 5, spawnPosition.y, spawnPosition.z);
		enemyGo.transform.position = spawnPositionWithOffset;
		alien.ReferToObjectPool(AlienAmmoObjectPool);

		alien.AddArmor(true);



		enemyGo.SetActive(true);
	}
	
	public void SpawnBoss()
	{
		_isBossSpawned = true;
		Boss = (OverDorkEnemy)Instantiate(Boss, PurpleSpawnPosition.position + new Vector3(5f, 0, 0), Quaternion.identity);
	}

	public void SpawnPowerUp(int type)
	{
		// Both overloads share one timer, so any power-up spawn blocks the other kind for 0.3
		// seconds.
		if (_powerUpSpawnCooldownTimer < _powerUpSpawnCooldown) return;

		_powerUpSpawnCooldownTimer = 0;
		PowerCrystal.SpawnPowerUp( type);
	}

	public void SpawnPowerUp(Type t)
	{
		if (_powerUpSpawnCooldownTimer < _powerUpSpawnCooldown) return;

		_powerUpSpawnCooldownTimer = 0;
		var powerUpGameObject = ObjPoolPowerUps.GetPooledObject(t);
		powerUpGameObject.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 10); //mouse pos
		powerUpGameObject.SetActive(true);
	}

	public void SpawnMonster(Type m, bool hasArmor, int currentWaveIndex)
	{
		var enemyGo = _alienObjectPool.GetPooledObject(m);
		var alien = enemyGo.GetComponent<EnemyScript>();

		// Flying enemies get a random vertical offset. Ground enemies are given a slot in
		// _landLanes.
		float baseZOffset = alien.IsFlying ? AerialSpawnRange : SpawnRange;
		float zOffset;
		if (alien.IsFlying) // or some sort of other class that does not adapt to lanes
		{
			zOffset = Random.Range(-baseZOffset, baseZOffset);
		}
		else
		{
			float laneSpacing = baseZOffset / NrOfLanes;
			// This random lane is always replaced below. The reset loop guarantees at least one
			// free slot, so the second loop always assigns i.
			int lane = Random.Range(0 - NrOfLanes, 0 + NrOfLanes);

			// If all seven slots are taken, every slot is freed, so ground spawns cycle through
			// slots 0 to 6 in order.
			for (int i = 0; i < _landLanes.Length; i++)
			{
				if (!_landLanes[i])
		   	    	break;

				if (i == _landLanes.Length - 1)
					for (int j = 0; j < _landLanes.Length; j++)
						_landLanes[j] = false;
			}

			for (int i = 0; i < _landLanes.Length; i++)
			{
				if (_landLanes[i])
					continue;

				lane = i;
				_landLanes[i] = true;
				break;
			}

			// The slot index is scaled by SpawnRange / 3. With SpawnRange 2, slot 3 sits about 2
			// units above the spawn point and slot 6 about 4 units above.
			zOffset = lane * laneSpacing;
		}

		var spawnPosition = alien.IsFlying ? AerialSpawnPosition.position : PurpleSpawnPosition.position;
		var spawnPositionWithOffset = new Vector3(spawnPosition.x, spawnPosition.y + zOffset, spawnPosition.z);
		enemyGo.transform.position = spawnPositionWithOffset;
		alien.ReferToObjectPool(AlienAmmoObjectPool);

		alien.AddArmor(hasArmor);

		enemyGo.SetActive(true);

		// A negative index means the enemy was not spawned by a wave. Wave indices match list
		// positions because ReleaseWave adds exactly one CurrentWave per increment.
		if (currentWaveIndex >= 0)
		{
			_currentEnemyWave[currentWaveIndex].AddEnemy(alien);
		}
	}

	/// <summary>
	/// Each tutorial checks its PlayerPrefs flag first. If the flag is set, it raises the matching
	/// end event straight away so listeners continue as if the tutorial had finished.
	/// </summary>
	public void SpawnTutorial()
	{
		if (PlayerPrefs.GetInt("tutorial_done") == 1)
		{
			if (OnEndShootTutorial != null)
			{
				OnEndShootTutorial();
			}
			return;
		}

		SoundManager.PlaySoundFx("Bubble_Pop");
		LockJoe();
		var theYellowFairyThatSpawnsShootingTutorials = Instantiate(PuffInMonster,TutorialPosition.position,Quaternion.identity) as ParticleSystem;
		if (theYellowFairyThatSpawnsShootingTutorials != null) {
			_carl = Instantiate(CarlT,theYellowFairyThatSpawnsShootingTutorials.transform.position,Quaternion.identity) as TutorialCarl;
		    _carl.OnDeadTutorialCarl += EndTutorial;
        }

		// Later steps are chained with string-based Invoke, so renaming these methods silently
		// breaks the chain.
		Invoke("TutorialPhase2", 1f);
	}

	private void EndTutorial()
	{
		_carl.OnDeadTutorialCarl -= EndTutorial;
		LockJoe();
		_tutorialHand.GetComponent<Animator>().Play("TutorialDissapear");
		if (OnShootTutorial1End != null)
		{
			OnShootTutorial1End();
		}
		Invoke("SpawnFlyingTutorial", 1f);
	}

	public void LockJoe()
	{
		Joe.Lock();
	}
	
	private void UnLockJoe()
	{
		Joe.Unlock();
	}

	private void LockJoeOnCoordinates(){
		// Fixes Joe at a point 0.8 units left of and 1 unit above the tutorial hand.
		Vector3 v = new Vector3(_tutorialHand.transform.position.x - 0.8f,_tutorialHand.transform.position.y + 1f,_tutorialHand.transform.position.z);
		Joe.LockToCoordinates(v);
	}

	private void UnLockJoeOnCoordinates(){
		Joe.UnLockToCoordinates();
	}

	public void TutorialPhase2()
	{
		SoundManager.PlaySoundFx("Bubble_Pop");
		Vector3 pos = TutorialPosition.position + new Vector3(-1f, 1f, 0f);
		_tutorialHand = Instantiate(Tutorial, pos, Quaternion.identity) as GameObject;
		if (OnShootTutorial1Start != null)
		{
			OnShootTutorial1Start(pos);
		}
		// Joe is unlocked and then immediately pinned to coordinates in the same frame, so he can
		// only act from the hand's position.
		Invoke("UnLockJoe", 0.5f);
		Invoke("LockJoeOnCoordinates", 0.5f);
	}

	public void SpawnFlyingTutorial()
	{
		SoundManager.PlaySoundFx("Bubble_Pop");
		LockJoe();
		var theYellowFairyThatSpawnsShootingTutorials = Instantiate(PuffInMonster,FlyingTutorialPosition.position,Quaternion.identity) as ParticleSystem;
		if (theYellowFairyThatSpawnsShootingTutorials != null) {
			_zit = Instantiate(ZitTutorial,theYellowFairyThatSpawnsShootingTutorials.transform.position,Quaternion.identity) as TutorialZit;
		    _zit.OnDeadTutorialZit += EndTutorial2;
		}

		Invoke("FlyingTutorialPhase2", 1f);
	}

	public void FlyingTutorialPhase2()
	{
		SoundManager.PlaySoundFx("Bubble_Pop");
		Vector3 pos = FlyingTutorialPosition.position + new Vector3(-1f, 1.5f, 0f);
		_tutorialHand = Instantiate(Tutorial, pos, Quaternion.identity) as GameObject;
		if (OnShootTutorial2Start != null)
		{
			OnShootTutorial2Start(pos);
		}
		Invoke("UnLockJoe", 0.5f);
		Invoke("LockJoeOnCoordinates", 0.5f);
	}

	private void EndTutorial2()
	{
		_zit.OnDeadTutorialZit -= EndTutorial2;
		UnLockJoe();
		UnLockJoeOnCoordinates();
		_tutorialHand.GetComponent<Animator>().Play("TutorialDissapear");
		if (OnShootTutorial2End != null)
		{
			OnShootTutorial2End();
		}
		if (OnEndShootTutorial != null)
		{
			OnEndShootTutorial();
		}
		// The shooting tutorial is marked done only after the second target dies, so quitting
		// midway repeats the whole tutorial.
		PlayerPrefs.SetInt("tutorial_done", 1);
	}

	public void SpawnBombTutorial()
	{
		if (PlayerPrefs.GetInt("pwr_tutorial_done") == 1)
		{
			UnLockJoe();
            if (OnEndBombTutorial != null)
			{
				OnEndBombTutorial();
			}
			return;
		}
		if (OnStartBombTutorial != null)
		{
			OnStartBombTutorial();
		}
		SoundManager.PlaySoundFx("Bubble_Pop");
		LockJoe();

		var zitTuto1Pos = BombTutorialPosition.position + new Vector3(-4f, 0f, 0f);
		ParticleSystem zitTuto = Instantiate(PuffInMonster,zitTuto1Pos,Quaternion.identity) as ParticleSystem;
		if (zitTuto != null) {
			_zit1 = Instantiate(ZitTutorial,zitTuto.transform.position,Quaternion.identity) as TutorialZit;
		}
		Invoke("SpawnBombTutorial1", 0.3f);
	}

	public void SpawnBombTutorial1()
	{
		SoundManager.PlaySoundFx("Bubble_Pop");
		LockJoe();

		var zitTuto2Pos =  BombTutorialPosition.position + new Vector3(-4f, 3.5f, 0f);
		ParticleSystem zitTuto = Instantiate(PuffInMonster,zitTuto2Pos,Quaternion.identity) as ParticleSystem;
		if (zitTuto != null) {
			_zit2 = Instantiate(ZitTutorial,zitTuto.transform.position,Quaternion.identity) as TutorialZit;
		}
		Invoke("SpawnBombTutorial2", 0.3f);
	}

	public void SpawnBombTutorial2()
	{
		SoundManager.PlaySoundFx("Bubble_Pop");
		LockJoe();

		var zitTuto3Pos =  BombTutorialPosition.position + new Vector3(0f, 4f, 0f);
		ParticleSystem zitTuto = Instantiate(PuffInMonster,zitTuto3Pos,Quaternion.identity) as ParticleSystem;
		if (zitTuto != null) {
			_zit3 = Instantiate(ZitTutorial,zitTuto.transform.position,Quaternion.identity) as TutorialZit;
		}
		Invoke("SpawnBombTutorial3", 0.3f);
	}

	public void SpawnBombTutorial3()
	{
		SoundManager.PlaySoundFx("Bubble_Pop");
		LockJoe();

		var zitTuto4Pos =  BombTutorialPosition.position + new Vector3(2f, 3f, 0f);
		ParticleSystem zitTuto = Instantiate(PuffInMonster,zitTuto4Pos,Quaternion.identity) as ParticleSystem;
		if (zitTuto != null) {
			_zit4 = Instantiate(ZitTutorial,zitTuto.transform.position,Quaternion.identity) as TutorialZit;
		}
		Invoke("SpawnBombTutorial4", 0.3f);
	}

	public void SpawnBombTutorial4()
	{
		SoundManager.PlaySoundFx("Bubble_Pop");
		LockJoe();

		var zitTuto5Pos =  BombTutorialPosition.position + new Vector3(4f, -1f, 0f);
		ParticleSystem zitTuto = Instantiate(PuffInMonster,zitTuto5Pos,Quaternion.identity) as ParticleSystem;
		if (zitTuto != null) {
			_zit5 = Instantiate(ZitTutorial,zitTuto.transform.position,Quaternion.identity) as TutorialZit;
		}
		Invoke("SpawnTutorialPowerUp", 0.3f);
	}
	private int _zitCOunter;

	/// <summary>
	/// The bomb tutorial ends only after all five targets have died. Their handlers are then
	/// cleared so later deaths do not count again.
	/// </summary>
	private void DeadZit()
	{
		_zitCOunter++;
		if (_zitCOunter >= 5)
		{
			FinishBoomTutorial();
			_zit1.OnDeadTutorialZit = null;
			_zit2.OnDeadTutorialZit = null;
			_zit3.OnDeadTutorialZit = null;
			_zit4.OnDeadTutorialZit = null;
			_zit5.OnDeadTutorialZit = null;
		}
	}

	public void SpawnTutorialPowerUp()
	{
		SoundManager.PlaySoundFx("Bubble_Pop");
		var zitTuto6Pos =  BombTutorialPosition.position + new Vector3(-10f, 2f, 0f);
		ParticleSystem zitTuto = Instantiate(PuffInMonster,zitTuto6Pos,Quaternion.identity) as ParticleSystem;
		Instantiate(BombTutorial,zitTuto6Pos, Quaternion.identity);
		// Unsubscribing before subscribing keeps a single handler even though this method and
		// SpawnTutorialPowerUp2 both register.
		TutorialBomb.OnBoomTutorial -= TutorialBombCLicked;
		TutorialBomb.OnBoomTutorial += TutorialBombCLicked;

		TutorialBomb.OnBoomTutorialReleased -= TutorialBombUsed;
		TutorialBomb.OnBoomTutorialReleased += TutorialBombUsed;
		
		Invoke("SpawnTutorialBombHand", 0.9f);

		// The death handlers are attached only here, after all five targets exist, so kills before
		// this point are not counted.
		_zit1.OnDeadTutorialZit += DeadZit;
		_zit2.OnDeadTutorialZit += DeadZit;
		_zit3.OnDeadTutorialZit += DeadZit;
		_zit4.OnDeadTutorialZit += DeadZit;
		_zit5.OnDeadTutorialZit += DeadZit;
	}

	/// <summary>
	/// Each release of the tutorial bomb spawns another one after 0.9 seconds, until
	/// FinishBoomTutorial cancels the pending spawn.
	/// </summary>
	private void TutorialBombUsed()
	{
		TutorialBomb.OnBoomTutorialReleased -= TutorialBombUsed;
		Invoke("SpawnTutorialPowerUp2", 0.9f);
	}

	public void SpawnTutorialPowerUp2()
	{
		SoundManager.PlaySoundFx("Bubble_Pop");
		var zitTuto6Pos =  BombTutorialPosition.position + new Vector3(-10f, 2f, 0f);
		ParticleSystem zitTuto = Instantiate(PuffInMonster,zitTuto6Pos,Quaternion.identity) as ParticleSystem;
		Instantiate(BombTutorial,zitTuto6Pos, Quaternion.identity);
		TutorialBomb.OnBoomTutorial -= TutorialBombCLicked;
		TutorialBomb.OnBoomTutorial += TutorialBombCLicked;

		TutorialBomb.OnBoomTutorialReleased -= TutorialBombUsed;
		TutorialBomb.OnBoomTutorialReleased += TutorialBombUsed;
		
		if (_tutorialHand != null)
		{
			_tutorialHand.GetComponent<Animator>().Play("TutorialAnimationBomb");
		}
	}

	private void TutorialBombCLicked()
	{
		// Clicking the bomb cancels the delayed hand, so the hint only appears if the player has
		// not reacted within 0.9 seconds.
		CancelInvoke("SpawnTutorialBombHand");
		TutorialBomb.OnBoomTutorial -= TutorialBombCLicked;
		if (_tutorialHand != null)
		{
			_tutorialHand.GetComponent<Animator>().Play("Empty");
		}
	}
	
	private void FinishBoomTutorial()
	{
		TutorialBomb.OnBoomTutorial -= TutorialBombCLicked;
		TutorialBomb.OnBoomTutorialReleased -= TutorialBombUsed;
		if (_tutorialHand)
		{
			_tutorialHand.GetComponent<Animator>().Play("Empty");
		}

		CancelInvoke("SpawnTutorialBombHand");
		CancelInvoke("SpawnTutorialPowerUp2");

		if (OnEndBombTutorial != null)
		{
			OnEndBombTutorial();
		}
		UnLockJoe();
		PlayerPrefs.SetInt("pwr_tutorial_done", 1);
	}

	public void SpawnTutorialBombHand()
	{
		Vector3 pos = BombTutorialPosition.position + new Vector3(-1f, -3f, 0f);
		_tutorialHand = Instantiate(Tutorial, pos, Quaternion.identity) as GameObject;
		if (_tutorialHand != null)
		{
			_tutorialHand.GetComponent<Animator>().Play("TutorialAnimationBomb");
		}
	}

    public void SpawnCritTutorial()
	{
		if (PlayerPrefs.GetInt("crit_tutorial_done") == 1)
		{
			UnLockJoe();
			if (OnEndCritTutorial != null)
			{
				OnEndCritTutorial();
			}
			return;
		}
		if (OnCritTutorialStart != null)
		{
			OnCritTutorialStart();
		}

		_spaceShip = Instantiate(SpaceShipTutorial,SpaceShipSpawn.position,Quaternion.identity) as GameObject;
		// Removing the handler first prevents a double subscription if this tutorial is started
		// again before the ship lands.
		SpaceshipTutorial.OnLand -= SpawnCritTutorial2;
		SpaceshipTutorial.OnLand += SpawnCritTutorial2;

		LockJoe();
	}

	private void SpawnCritTutorial2()
	{
		SpaceshipTutorial.OnLand -= SpawnCritTutorial2;
		Vector3 spawnpos = _spaceShip.transform.position + new Vector3(-1.5f, -0.2f, 0f);
		_tutorialHand = Instantiate(Tutorial, spawnpos, Quaternion.identity) as GameObject;
		if (OnCritTutorialShowHand != null)
		{
			OnCritTutorialShowHand(spawnpos);
		}
		UnLockJoe();
		LockJoeOnCoordinates();

		SpaceshipTutorial.OnDie -= SpawnCritTutorial3;
		SpaceshipTutorial.OnDie += SpawnCritTutorial3;
	}

	private void SpawnCritTutorial3()
	{
		SpaceshipTutorial.OnDie -= SpawnCritTutorial3;
		UnLockJoeOnCoordinates();

		if (_tutorialHand)
		{
			_tutorialHand.GetComponent<Animator>().Play("TutorialDissapear");
		}
	}

	
	#region Steroid Tutorial

	public void SpawnSteroidTutorial()
	{
		if (OnSpawnSteroidPwrUp != null)
		{
			OnSpawnSteroidPwrUp();
		}

		// Timed to fire just under 1.3 seconds after the steroid power-up spawns.
		Invoke("PauseGameSteroids", 1.3f-0.01f);
	}

	private void PauseGameSteroids()
	{
		LockJoe();
		if (OnStartSteroidTutorial != null)
		{
			OnStartSteroidTutorial();
		}

		CameraShakeV2.Instance.Shake(0, 0);

		TutorialSteroids.OnRoidTutorial -= RoidCollected;
		TutorialSteroids.OnRoidTutorial += RoidCollected;
	}

	private void RoidCollected()
	{
		TutorialSteroids.OnRoidTutorial -= RoidCollected;
		_stt = Instantiate(SteroidTutorialText, transform.position, Quaternion.identity) as GameObject;
		if (_stt != null)
		{
			_stt.GetComponent<Animator>().Play("PopSteroidIn");
		}
		
		// The delay runs on the unscaled-time counter, because the tutorial has paused the game.
		CallFunctionWithDelay(EndSteroidCritical, 4.5f);
	}

	private void EndSteroidCritical()
	{
		_stt.Destroy();
		UnLockJoe();
		if (OnEndSteroidTutorial != null)
		{
			OnEndSteroidTutorial();
		}
	}

	#endregion
	private GameObject _spaceShip, _stt, _att;

	public void BeginArmaggeddonTutorial()
	{
		if (PlayerPrefs.GetInt("amgdn_tutorial_done") == 1)
		{
			UnLockJoe();
			if (OnEndArmaggeddonTutorial != null)
			{
				OnEndArmaggeddonTutorial();
			}
			return;
		}

		// Without the text prefab, the end event is raised, but execution still continues into the
		// start event and the timed spawn.
		if (ArmageddonText == null)
			if (OnEndArmaggeddonTutorial != null)
				OnEndArmaggeddonTutorial();

		if (OnStartArmaggeddonTutorial != null)
		{
			OnStartArmaggeddonTutorial();
		}

		Invoke("SpawnArmaggeddonTutorial", 0.5f);
	}

	public void SpawnArmaggeddonTutorial()
	{
		LockJoe();
		Invoke("PauseGame", 0.3f);
		if (OnUnlockTutorialSuperWeapon != null)
			OnUnlockTutorialSuperWeapon();		

		// The spawn point uses the transform's y value for z, not its z value.
		Vector3 theSpawnGod = new Vector3(transform.position.x, transform.position.y + 5f,transform.position.y);
		_att = Instantiate(ArmageddonText,theSpawnGod, Quaternion.identity) as GameObject;

		// Cleared before being added, so repeated tutorial runs do not stack handlers.
		PowerCrystalScript.OnSpawnTutorialNuke -= UnPauseTutorial;
		PowerCrystalScript.OnSpawnTutorialNuke += UnPauseTutorial;
	}

	private void PauseGame()
	{
		if (OnStartSteroidTutorial != null)
		{
			OnStartSteroidTutorial();
		}

		CameraShakeV2.Instance.Shake(0, 0);
	}

	private void UnPauseTutorial()
	{
		_att.Destroy();
		UnLockJoe();
		if (OnEndSteroidTutorial != null)
		{
			OnEndSteroidTutorial();
		}

		// The tutorial is completed by the end of the next barrage, which is raised from
		// RainFireLast.
		OnEndArmaggeddon -= EndThisArmaggeddonTutorial;
		OnEndArmaggeddon += EndThisArmaggeddonTutorial;
	}

	private void EndThisArmaggeddonTutorial()
	{
		if (OnEndArmaggeddonTutorial != null)
		{
			OnEndArmaggeddonTutorial();
		}
		// The flag is set only once the barrage has finished, so leaving during it repeats the
		// tutorial.
		PlayerPrefs.SetInt("amgdn_tutorial_done", 1);
	}


	/// <summary>
	/// Runs every frame and drives a single pending delayed call. While the game is paused
	/// (timeScale at or below zero), it counts unscaled time so the steroid tutorial can still end
	/// while everything else is frozen. With nothing queued, both counters are zero, so the else
	/// branch runs the empty delegate every frame.
	/// </summary>
	private void UnscaledTimeInvokeUpdate()
	{
		if (_count < _delay)
		{
			if (Time.timeScale <= 0f)
			{
				_count += Time.unscaledDeltaTime;
			}
			else
			{
				_count += Time.deltaTime;
			}
		}
		else
		{
			// Resets the counters before calling, so a call that queues a new delay from inside
			// functionToCall starts from zero. The delegate is then replaced with an empty one, so
			// each queued function runs once.
			_count = _delay = 0;
			functionToCall();
			functionToCall = () => { };
		}
	}

	private EventHub.SimpleTransmitter functionToCall;

	float _count, _delay;

	/// <summary>
	/// Only one delay slot exists. A second call before the first fires adds its function to the
	/// same delegate and overwrites the delay, so both run together after the newer delay.
	/// </summary>
	private void CallFunctionWithDelay(EventHub.SimpleTransmitter function, float delay)
	{
		functionToCall += function;
		_delay = delay;
	}
} 
