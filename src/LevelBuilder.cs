/*
 * Builds a level's script when the scene starts. It first fills a table of monster waves. It then
 * reads the stored current level and queues timed events into a LevelEventDirector, which Update
 * advances every frame. Level scripts pick waves by their position in Waves, so the waves must be
 * built before any events are queued. Levels 0 to 24 run hand-written event chains, and levels 25
 * to 49 use a random wave generator. Each scheduling helper wraps one event in a trigger condition
 * made of a previous event id and a delay, and the director's callbacks are forwarded to the God
 * component held in Jesus.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class LevelBuilder : MonoBehaviour
{
    /// <summary>
    /// Receives every director callback: wave releases, power-ups, bosses and tutorials are all
    /// forwarded to it. Any of those callbacks throws a NullReferenceException if it is left
    /// unassigned.
    /// </summary>
    public God Jesus;
    /// <summary>
    /// Monster types, indexed by position. Waves 30 and 31 of the fixed table use Monsters[5], and
    /// the random generator can pick up to index 5, so the list needs at least six entries or list
    /// indexing throws while waves are built.
    /// </summary>
    public List<EnemyScript> Monsters;

    /// <summary>
    /// Every wave created so far, in creation order. Level scripts refer to waves as Waves[n], so
    /// the order of calls in CreateWaves fixes what each index means. The fixed table fills indices
    /// 0 to 31, and the random generator appends further waves after them.
    /// </summary>
    internal List<MonsterWave> Waves = new List<MonsterWave>();

    /// <summary>
    /// Number handed to the next CreateNewWave call. It rises by one per wave and is reset to 0 at
    /// the start of CreateWaves.
    /// </summary>
    private int _currentWave;
    /// <summary>
    /// Position in Waves of the next wave ReleaseNextWave will send. It only ever moves forward.
    /// </summary>
    private int _currentReleasedWave;

    /// <summary>
    /// Seconds used as the delay on the first event of most hand-written levels.
    /// </summary>
    private float _startLevelDelay = 2f;

    /// <summary>
    /// Created in Start. Every scheduling helper inserts into it and Update ticks it, so none of
    /// them may run before CreateLevelDirector assigns it.
    /// </summary>
    private LevelEventDirector _director;

    private void OnEnable()
    {
        
    }

    void OnDisable()
    {
        // Detaches this component's handlers from the director when the object is disabled or
        // destroyed.
        ClearLevelDirector();
    }

    void Start()
    {   
        // Waves must exist before the director is created, because InitEvents indexes Waves. With
        // these two calls swapped, the first Waves[n] lookup would throw on the empty list.
        InitWaves();
        CreateLevelDirector();
    }

    void CreateLevelDirector()
    {
        _director = new LevelEventDirector();
        // These += lines subscribe the parameterless handler methods near the end of the class.
        // The methods with the same names but an (id, previous id, delay) signature only schedule
        // events, and the compiler picks whichever overload matches each delegate type.
        _director.OnSummonWave += ReleaseWave;
        _director.OnSpawnPowerUp += SpawnPowerUpHandler;
        _director.OnSpawnBoss += SpawnBoss;
        _director.OnSpawnDinoBoss += SpawnDinoBoss;
        _director.OnSpawnShootTutorial += SpawnShootTutorial;
        _director.OnSpawnBombTutorial += SpawnBombTutorial;
        _director.OnSpawnCritTutorial += SpawnCritTutorial;
        _director.OnSpawnSteroidTutorial += SpawnSteroidTutorial;
        _director.OnSpawnArmaggeddonTutorial += SpawnArmaggeddonTutorial;
        // Events are queued only after the director exists and its callbacks are set, and
        // StartEventSystem comes last.
        InitEvents();
        _director.StartEventSystem();
    }

    void ClearLevelDirector()
    {
        // OnDisable can run before Start has run, for example when the component is disabled
        // before its first frame, and _director is then still null.
        if (_director == null)
            return;

        // Assigning null from outside the declaring class compiles only because these members are
        // plain delegate fields, not C# events. Setting them to null clears every subscriber at
        // once, not just the ones added here.
        _director.OnSummonWave = null;
        _director.OnSpawnPowerUp = null;
        _director.OnSpawnBoss = null;
        _director.OnSpawnDinoBoss = null;
        _director.OnSpawnShootTutorial = null;
        _director.OnSpawnBombTutorial = null;
        _director.OnSpawnCritTutorial = null;
        _director.OnSpawnSteroidTutorial = null;
        _director.OnSpawnArmaggeddonTutorial = null;
        
    }

    void InitWaves()
    {
        CreateWaves();
    }

    void InitEvents()
    {
        // The stored level number selects the script. Values 0 to 24 run CreateEventsLevelN, where
        // N is the value plus one. Values 25 to 49 set day or night and call the random generator.
        // Any other value matches no case, so no events are queued before StartEventSystem.
        switch(CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.CurrentLevel)
        {
        case 0:
            CreateEventsLevel1();
            break;
        case 1:
            CreateEventsLevel2();
            break;
        case 2:
            CreateEventsLevel3();
            break;
        case 3:
            CreateEventsLevel4();
            break;
        case 4:
            CreateEventsLevel5();
            break;
        case 5:
            CreateEventsLevel6();
            break;
        case 6:
            CreateEventsLevel7();
            break;
        case 7:
            CreateEventsLevel8();
            break;
        case 8:
            CreateEventsLevel9();
            break;
        case 9:
            CreateEventsLevel10();
            break;
        case 10:
            CreateEventsLevel11();
            break;
        case 11:
            CreateEventsLevel12();
            break;
        case 12:
            CreateEventsLevel13();
            break;
        case 13:
            CreateEventsLevel14();
            break;
        case 14:
            CreateEventsLevel15();
            break;
        case 15:
            CreateEventsLevel16();
            break;
        case 16:
            CreateEventsLevel17();
            break;
        case 17:
            CreateEventsLevel18();
            break;
        case 18:
            CreateEventsLevel19();
            break;
        case 19:
            CreateEventsLevel20();
            break;
        case 20:
            CreateEventsLevel21();
            break;
        case 21:
            CreateEventsLevel22();
            break;
        case 22:
            CreateEventsLevel23();
            break;
        case 23:
            CreateEventsLevel24();
            break;
        case 24:
            CreateEventsLevel25();
            break;
        case 25:  
            Day();
            // Two waves with a base of 24 / 2 = 12 enemies each. A spread of ±2.4 rounds to 10 to
            // 14 enemies per wave. With maxUnlockedEnemy 1 and no primary monster, every pick is
            // Monsters[0] or Monsters[1].
            SpawnWavesMelrador(2, 24, 0.2f, null, 1, 0.1f, 0.1f);
            break;
        case 26:
            Night();
            SpawnWavesMelrador(2, 26, 0.22f, null, 2, 0.1f, 0.1f);
            break;
        case 27:
            Day();
            LevelUnlockables("w_5");
            // Primary monster 0 with maxUnlockedEnemy 3: each roll spans -3 to 3. Any roll that
            // rounds below zero becomes Monsters[0]; otherwise the rounded roll is the index, so
            // Monsters[0] appears more often than types 1, 2 or 3.
            SpawnWavesMelrador(2, 28, 0.24f, 0, 3, 0.1f, 0.1f);
            break;
        case 28:
            Day();
            SpawnWavesMelrador(2, 30, 0.27f, 1, 4, 0.1f, 0.1f);
            break;
        case 29:
            Night();
            SpawnWavesMelrador(2, 32, 0.29f, 2, 5, 0.1f, 0.1f);
            break;
        case 30:
            Day();
            // Difficulty 0.39 gives a base gap of (1 - 0.39) * 3 = 1.83 s between monsters and 42
            // / 2 = 21 enemies per wave, before the random spread.
            SpawnWavesMelrador(2, 42, 0.39f, 3, 5, 0.1f, 0.1f);
            break;
        case 31:
            LevelUnlockables("sw_0");
            Day();
            // From here on there are three waves. 44 / 3 is integer division, so each wave's base
            // count is 14, not 14.67.
            SpawnWavesMelrador(3, 44, 0.31f, 4, 5, 0.1f, 0.1f);
            break;
        case 32:
            Day();
            // The Armageddon tutorial is queued as event -666, 8 s after event 0, next to the
            // random waves. Case 49 also uses -666 for the boss, but only one case runs per Start.
            SpawnArmaggeddonTutorial(-666, 0, 8f);
            SpawnWavesMelrador(3, 46, 0.33f, 0, 4, 0.1f, 0.1f);
            break;
        case 33:
            Day();
            SpawnWavesMelrador(3, 48, 0.35f, null, 5, 0.1f, 0.1f);
            break;
        case 34:
            Night();
            LevelUnlockables("w_4");
            SpawnWavesMelrador(3, 50, 0.38f, null, 5, 0.1f, 0.1f);
            break;
        case 35:
            Day();
            SpawnWavesMelrador(3, 52, 0.40f, 0, 5, 0.1f, 0.1f);
            break;
        case 36:
            Day();
            SpawnWavesMelrador(3, 54, 0.42f, 1, 5, 0.1f, 0.1f);
            break;
        case 37:
            Day();
            SpawnWavesMelrador(3, 64, 0.52f, 2, 5, 0.1f, 0.1f);
            break;
        case 38:
            Night();
            SpawnWavesMelrador(4, 66, 0.44f, 3, 5, 0.1f, 0.1f);
            break;
        case 39:
            Day();
            SpawnWavesMelrador(4, 68, 0.46f, 4, 5, 0.1f, 0.1f);
            break;
        case 40:
            Day();
            // Primary monster 5 equals maxUnlockedEnemy, so it passes the bounds check. A value
            // above the maximum would be reset to null.
            SpawnWavesMelrador(4, 70, 0.48f, 5, 5, 0.1f, 0.1f);
            break;
        case 41:
            Night();
            SpawnWavesMelrador(4, 72, 0.51f, null, 5, 0.1f, 0.1f);
            break;
        case 42:
            Day();
            SpawnWavesMelrador(4, 74, 0.53f, null, 5, 0.1f, 0.1f);
            break;
        case 43:
            Day();
            SpawnWavesMelrador(4, 76, 0.65f, null, 5, 0.1f, 0.1f);
            break;
        case 44:
            Day();
            SpawnWavesMelrador(4, 86, 0.65f, null, 5, 0.1f, 0.1f);
            break;
        case 45:
            Day();
            SpawnWavesMelrador(5, 88, 0.57f, 0, 5, 0.1f, 0.1f);
            break;
        case 46:
            Night();
            SpawnWavesMelrador(5, 90, 0.59f, 1, 5, 0.1f, 0.1f);
            break;
        case 47:
            Day();
            SpawnWavesMelrador(5, 92, 0.61f, 2, 5, 0.1f, 0.1f);
            break;
        case 48:
            Night();
            SpawnWavesMelrador(5, 94, 0.64f, 3, 5, 0.1f, 0.1f);
            break;
        case 49:
            Day();
            // Difficulty 0.75 is passed on as 75 for the armored chance and gives a base gap of (1
            // - 0.75) * 3 = 0.75 s, the tightest spacing of any case.
            SpawnWavesMelradorButWithABoss(5, 96, 0.75f, null, 5, 0.1f, 0.1f);
            break;
        }
    }
    /// <summary>
    /// Builds the fixed wave table. Each CreateNewWave call appends one wave, and the numbered
    /// comments match the Waves indices. Each AddMonsterToWave call gives one monster its own start
    /// offset. Several waves draw types with Random.Range on integer bounds, whose upper bound is
    /// exclusive, so their contents differ between runs.
    /// </summary>
    void CreateWaves()
    {
        // Starting from 0 keeps wave numbers equal to list positions, because Waves is empty when
        // Start calls this.
        _currentWave = 0;
        MonsterWave wave = CreateNewWave(_currentWave);

        // Wave 0: four Monsters[0] at 0, 3, 6 and 9 s.
        for (int i = 0; i < 4; ++i)
        {
            AddMonsterToWave(wave, Monsters[0], i * 3.0f);
        }

        wave = CreateNewWave(_currentWave);
        // Wave 1 holds a single Monsters[1] at 2.5 s.
        AddMonsterToWave(wave, Monsters[1], 2.5f);

        wave = CreateNewWave(_currentWave);


        for (int i = 0; i < 3; ++i)
        {
            // Wave 2: Range(0, 2) yields 0 or 1. The first two monsters of each pass share that
            // type, at i*3 and i*3.5 s, and the third rolls again, for nine monsters in all.
            int free = UnityEngine.Random.Range(0, 2);
            AddMonsterToWave(wave, Monsters[free], i * 3.0f);
            AddMonsterToWave(wave, Monsters[free], i * 3.5f);
            free = UnityEngine.Random.Range(0, 2);
            AddMonsterToWave(wave, Monsters[free], i * 5.5f);
        }

        wave = CreateNewWave(_currentWave);

        // Wave 3: four Monsters[3] and two Monsters[0], one every half second.
        AddMonsterToWave(wave, Monsters[3], 0f);
        AddMonsterToWave(wave, Monsters[3], .5f);
        AddMonsterToWave(wave, Monsters[0], 1f);
        AddMonsterToWave(wave, Monsters[3], 1.5f);
        AddMonsterToWave(wave, Monsters[0], 2f);
        AddMonsterToWave(wave, Monsters[3], 2.5f);

        wave = CreateNewWave(_currentWave);

        // Wave 4: both loops add to the same wave. This gives Monsters[2] at 0, 2.5, 5 and 7.5 s,
        // Monsters[0] at 0, 7, 14 and 21 s, and Monsters[3] at 0, 4, 8 and 12 s.
        for (int i = 0; i < 4; ++i)
        {
            AddMonsterToWave(wave, Monsters[2], i * 2.5f);
            AddMonsterToWave(wave, Monsters[0], i * 7.0f);
        }

        for (int i = 0; i < 4; ++i)
        {
            AddMonsterToWave(wave, Monsters[3], i * 4.0f);
        }

        // 5
        wave = CreateNewWave(_currentWave);
        for (int i = 0; i < 4; ++i)
        {
            // Wave 5: Range(0, 4) picks Monsters[0] to Monsters[3]. The 1.5 s for Monsters[4] is
            // not scaled by i, so all four of those start together.
            int free = UnityEngine.Random.Range(0, 4);
            AddMonsterToWave(wave, Monsters[free], i * 3.0f);
            AddMonsterToWave(wave, Monsters[4], 1.5f);
            AddMonsterToWave(wave, Monsters[free], i * 3.2f);
            free = UnityEngine.Random.Range(0, 4);
            AddMonsterToWave(wave, Monsters[free], i * 3.4f);

        }



        // 6
        wave = CreateNewWave(_currentWave);
        // Wave 6: ten passes of three monsters, thirty in all. The third pick, Range(2, 4), can
        // only be Monsters[2] or Monsters[3].
        for (int i = 0; i < 10; ++i)
        {
            int free = UnityEngine.Random.Range(0, 4);
            AddMonsterToWave(wave, Monsters[free], i * 3.0f);
            AddMonsterToWave(wave, Monsters[free], i * 3.2f);
            free = UnityEngine.Random.Range(2, 4);
            AddMonsterToWave(wave, Monsters[free], i * 3.4f);
            
        }



        // 7
        wave = CreateNewWave(_currentWave);
        // Wave 7: five of each of the first five types, each type on its own spacing. The last one
        // starts at 4 * 5.5 = 22 s.
        for (int i = 0; i < 5; ++i)
        {
            AddMonsterToWave(wave, Monsters[0], i * 4.5f);
            AddMonsterToWave(wave, Monsters[1], i * 3.0f);
            AddMonsterToWave(wave, Monsters[2], i * 5.5f);
            AddMonsterToWave(wave, Monsters[3], i * 4.7f);
            AddMonsterToWave(wave, Monsters[4], i * 2.5f);
        }

        // 8
        wave = CreateNewWave(_currentWave);

        for (int i = 0; i < 10; ++i)
        {
            // Wave 8: three rolls per pass, from types 0 to 2, 2 to 3 and 0 to 3.
            int free = UnityEngine.Random.Range(0, 3);
            AddMonsterToWave(wave, Monsters[free], i * 4.5f);
            free = UnityEngine.Random.Range(2, 4);
            AddMonsterToWave(wave, Monsters[free], i * 6.5f);
            free = UnityEngine.Random.Range(0, 4);
            AddMonsterToWave(wave, Monsters[free], i * 5.0f);

        }

        // 9

        wave = CreateNewWave(_currentWave);
        for (int i = 0; i < 10; ++i)
        {
            // Wave 9: like wave 8 but with tighter spacing and the rolls drawn from types 1 to 3,
            // 0 to 2 and 0 to 3.
            int free = UnityEngine.Random.Range(1, 4);
            AddMonsterToWave(wave, Monsters[free], i * 3.0f);
            free = UnityEngine.Random.Range(0, 3);
            AddMonsterToWave(wave, Monsters[free], i * 2.2f);
            free = UnityEngine.Random.Range(0, 4);
            AddMonsterToWave(wave, Monsters[free], i * 2.5f);
        }

        // 10
        wave = CreateNewWave(_currentWave);
        for (int i = 0; i < 10; ++i)
        {
            // Wave 10: twenty monsters. The first pick of each pass is Monsters[2] or Monsters[3].
            int free = UnityEngine.Random.Range(2, 4);
            AddMonsterToWave(wave, Monsters[free], i * 3.0f);
            free = UnityEngine.Random.Range(0, 4);
            AddMonsterToWave(wave, Monsters[free], i * 2.5f);
        }

        // 11
        wave = CreateNewWave(_currentWave);
        for (int i = 0; i < 8; ++i)
        {
            // Wave 11: eight passes. Monsters[0] and Monsters[4] are fixed, and the third monster
            // is drawn from types 1 to 3.
            int free = UnityEngine.Random.Range(1, 4);
            AddMonsterToWave(wave, Monsters[free], i * 7.0f);
            AddMonsterToWave(wave, Monsters[0], i * 6.5f);
            AddMonsterToWave(wave, Monsters[4], i * 5.0f);
        }

        // 12
        wave = CreateNewWave(_currentWave);
        for (int i = 0; i < 4; ++i)
        {
            // Wave 12: the armored flag is i % 2 == 0, so passes 0 and 2 add armored monsters and
            // passes 1 and 3 add plain ones.
            AddMonsterToWave(wave, Monsters[0], i * 9.0f, i%2 == 0);
            AddMonsterToWave(wave, Monsters[1], i * 12.0f, i%2 == 0);
            AddMonsterToWave(wave, Monsters[2], i * 11.5f, i%2 == 0);
            AddMonsterToWave(wave, Monsters[3], i * 10.0f, i%2 == 0);
            AddMonsterToWave(wave, Monsters[4], i * 9.5f, i%2 == 0);
        }

        // 13
        wave = CreateNewWave(_currentWave);
        for (int i = 0; i < 10; ++i)
        {
            // Wave 13: ten Monsters[3] 0.1 s apart, so the whole wave starts within 0.9 s. The
            // five even-numbered ones are armored.
            AddMonsterToWave(wave, Monsters[3], i*0.1f, i%2 == 0);
        }

        // 14
        wave = CreateNewWave(_currentWave);
        for (int i = 0; i < 4; ++i)
        {
            // Wave 14: i * 3 is integer math, widened to float. The wave holds eight unarmored
            // Monsters[0].
            AddMonsterToWave(wave, Monsters[0], i * 3, false);
            AddMonsterToWave(wave, Monsters[0], i * 4.5f, false);
        }

        // 15
        wave = CreateNewWave(_currentWave);
        for (int i = 0; i < 7; ++i)
        {
            // Wave 15: seven unarmored Monsters[1], 3.5 s apart.
            AddMonsterToWave(wave, Monsters[1], i * 3.5f, false);
        }

        //16
        wave = CreateNewWave(_currentWave);
        for (int i = 0; i < 6; ++i)
        {
            AddMonsterToWave(wave, Monsters[1], i * 3.5f, false);
            AddMonsterToWave(wave, Monsters[0], i * 5.0f, false);
        }

        //17
        wave = CreateNewWave(_currentWave);
        for (int i = 0; i < 6; ++i)
        {
            // Wave 17: the wave 16 pair plus Monsters[3] and Monsters[4], 24 unarmored monsters in
            // all.
            AddMonsterToWave(wave, Monsters[1], i * 3.5f, false);
            AddMonsterToWave(wave, Monsters[0], i * 5.0f, false);
            AddMonsterToWave(wave, Monsters[3], i * 4.5f, false);
            AddMonsterToWave(wave, Monsters[4], i * 2.0f, false);
        }

        wave = CreateNewWave(_currentWave);
        for (int i = 0; i < 10; ++i)
        {
            // Wave 18: ten monsters of types 0 to 3, 1.5 s apart, with every other one armored.
            int free = UnityEngine.Random.Range(0, 4);
            AddMonsterToWave(wave, Monsters[free], i * 1.5f, i%2 == 0);
        }


        //19
        wave = CreateNewWave(_currentWave);
        for (int i = 0; i < 4; ++i)
        {
            // Wave 19: Monsters[0] is always armored, Monsters[2] only on passes 0 and 3 (i % 3 ==
            // 0), and the rest on even passes.
            AddMonsterToWave(wave, Monsters[0], i * 5.5f, true);
            AddMonsterToWave(wave, Monsters[1], i * 3.0f, i%2 == 0);
            AddMonsterToWave(wave, Monsters[2], i * 5.5f, i % 3 == 0);
            AddMonsterToWave(wave, Monsters[3], i * 4.7f, i % 2 == 0);
            AddMonsterToWave(wave, Monsters[4], i * 2.5f, i % 2 == 0);
        }

        //20
        wave = CreateNewWave(_currentWave);
        for (int i = 0; i < 5; ++i)
        {
            int free = UnityEngine.Random.Range(0, 4);
            AddMonsterToWave(wave, Monsters[free], i * 1.5f, i%2 == 0);
            // Range(3, 4) has an exclusive upper bound, so this pick is always Monsters[3], and it
            // is always armored.
            free = UnityEngine.Random.Range(3, 4);
            AddMonsterToWave(wave, Monsters[free], i * 2.5f, true);
        }

        wave = CreateNewWave(_currentWave);
        for(int i = 0; i < 5; ++i)
        {
            // Wave 21: the first pick is type 0 or 1, and the second is again always Monsters[3].
            int free = UnityEngine.Random.Range(0,2);
            AddMonsterToWave(wave, Monsters[free], i * 3.5f, i%2 == 0);
            free = UnityEngine.Random.Range(3, 4);
            AddMonsterToWave(wave, Monsters[free], i * 2.0f, i % 2 == 0);
        }

        wave = CreateNewWave(_currentWave);
        for (int i = 0; i < 8; ++i)
        {
            // Wave 22: 24 monsters, all armored.
            AddMonsterToWave(wave, Monsters[0], i * 4.5f, true);
            AddMonsterToWave(wave, Monsters[2], i * 5.5f, true);
            AddMonsterToWave(wave, Monsters[4], i * 2.5f, true);
        }

        wave = CreateNewWave(_currentWave);
        for(int i = 0; i < 8; ++i)
        {
            AddMonsterToWave(wave, Monsters[0], i * 2.5f, true);
            AddMonsterToWave(wave, Monsters[3], i * 3.5f, true);
            AddMonsterToWave(wave, Monsters[4], i * 2.5f, true);

        }

        wave = CreateNewWave(_currentWave);
        for(int i = 0; i < 10; ++i)
        {
            // Wave 24: ten armored Monsters[0], 3.5 s apart.
            AddMonsterToWave(wave, Monsters[0], i * 3.5f, true);
        }

        wave = CreateNewWave(_currentWave);
        // Wave 25: a single armored Monsters[0] at 0.5 s.
        AddMonsterToWave(wave, Monsters[0], 0.5f, true);

        wave = CreateNewWave(_currentWave);
        // Waves 26 to 28 are small hand-placed groups that CreateEventsLevel26 plays in sequence.
        AddMonsterToWave(wave, Monsters[0], 0, false);
        AddMonsterToWave(wave, Monsters[2], 2f, false); 
        AddMonsterToWave(wave, Monsters[2], 2.5f, false); 

        wave = CreateNewWave(_currentWave);
        AddMonsterToWave(wave, Monsters[0], 0, false);
        AddMonsterToWave(wave, Monsters[1], 1, false);
        AddMonsterToWave(wave, Monsters[2], 2.5f, false);

        wave = CreateNewWave(_currentWave);
        AddMonsterToWave(wave, Monsters[0], 0, true);

        wave = CreateNewWave(_currentWave);
        // Wave 29: the entries are not listed in time order (3 s comes before 2.5 s and 1.8 s),
        // and each one carries its own start time.
        AddMonsterToWave(wave, Monsters[0], 0, false);
        AddMonsterToWave(wave, Monsters[1], .5f, false);
        AddMonsterToWave(wave, Monsters[1], .8f, true);
        AddMonsterToWave(wave, Monsters[1], 1.2f, false);
        AddMonsterToWave(wave, Monsters[2], 2f, true);
        AddMonsterToWave(wave, Monsters[2], 3f, true);
        AddMonsterToWave(wave, Monsters[2], 2.5f, false);
        AddMonsterToWave(wave, Monsters[2], 1.8f, false);

        wave = CreateNewWave(_currentWave);
        for(int i = 0; i < 5; ++i)
        {
            // Wave 30: i % 3 == 0 arms Monsters[3] on passes 0 and 3. i % 1 is zero for every i,
            // so all five Monsters[5] are armored. This is the first wave that needs a sixth entry
            // in Monsters.
            AddMonsterToWave(wave, Monsters[3], i * 2.5f, i%3 == 0);
            AddMonsterToWave(wave, Monsters[4], i * 3.5f, i%2 == 0);
            AddMonsterToWave(wave, Monsters[5], i * 2.5f, i%1 == 0);
        }

        wave = CreateNewWave(_currentWave);
        for (int i = 0; i < 6;++i)
        {
            // Wave 31: six passes of six monsters, 36 in all. Monsters[4] and Monsters[5] are
            // armored on every pass.
            AddMonsterToWave(wave, Monsters[0], i*2.5f, i%3 == 0);
            AddMonsterToWave(wave, Monsters[1], i * 3.5f, i % 2 == 0);
            AddMonsterToWave(wave, Monsters[2], i * 2.5f, i % 2 == 0);
            AddMonsterToWave(wave, Monsters[3], i * 3.5f, i % 3 == 0);
            AddMonsterToWave(wave, Monsters[4], i * 1f, i % 1 == 0);
            AddMonsterToWave(wave, Monsters[5], i * 2.5f, i % 1 == 0);
        }

    }
    void ExampleCreateWaves()
    {
        // CreateNewWave numbers waves from _currentWave, which this resets to zero without
        // clearing Waves. A wave's number matches its list position only if Waves starts empty.
        _currentWave = 0;
        MonsterWave wave = CreateNewWave(_currentWave);

        for(int i = 0; i < 6; ++i)
        {     
            AddMonsterToWave(wave, Monsters[0], i*1.5f, i%2 == 0);       
        }

        wave = CreateNewWave(_currentWave);
        AddMonsterToWave(wave, Monsters[5], 0, true);
        AddMonsterToWave(wave, Monsters[1], .5f, true);
        AddMonsterToWave(wave, Monsters[2], 1f, true);
        AddMonsterToWave(wave, Monsters[3], 1.5f, false);
        AddMonsterToWave(wave, Monsters[4], 2f, false);
        AddMonsterToWave(wave, Monsters[0], 2.5f, true);

        wave = CreateNewWave(_currentWave);
        AddMonsterToWave(wave, Monsters[0], 0f, true);
        AddMonsterToWave(wave, Monsters[0], .5f, true);
        AddMonsterToWave(wave, Monsters[0], 1f, true);
        AddMonsterToWave(wave, Monsters[0], 1.5f, false);
        AddMonsterToWave(wave, Monsters[0], 2f, false);
        AddMonsterToWave(wave, Monsters[0], 2.5f, false);

        wave = CreateNewWave(_currentWave);
        for (int i = 0; i < 4; ++i)
        {
            AddMonsterToWave(wave, Monsters[0], i * .25f, false);           
        }
        for (int i = 0; i < 4; ++i)
        {
            AddMonsterToWave(wave, Monsters[3], i * 1.0f, false);           
        }

        wave = CreateNewWave(_currentWave);
        // Range(0, 5) picks Monsters[0] to Monsters[4]. The first two monsters share one roll, and
        // the third rolls again.
        int free = UnityEngine.Random.Range(0, 5);
        AddMonsterToWave(wave, Monsters[free], 1f, false);
        AddMonsterToWave(wave, Monsters[free], 1.5f, false);
        free = UnityEngine.Random.Range(0, 5);
        AddMonsterToWave(wave, Monsters[free], 1f, false);

    }

    /// <summary>
    /// Shows how the ids chain. Wave 2 waits on event 0, wave 3 on 2, and wave 4 on 3. Break 5
    /// waits on wave 4, wave 6 on the break, and the finish on 6. Light, background, buff and
    /// monster-info events hang off event 0 under their own ids.
    /// </summary>
    void ExampleCreateEvents()
    {
        LevelUnlockables("p_0", "w_3", "w_6");
        Night();
        LetThereBeLight (1000, 0, 5f);
        LetThereBeNight (1001, 0, 10f);
        AnimateBackground(2000, 0, 0, 5.0f);
        SpawnWave(2, Waves[1], 0, 2.0f);
        BuffMonsters(100, 0, 0, 5.0f);      
        SpawnWave(3, Waves[2], 2, 1.0f);     
        // The float overload of Random.Range includes both ends, so the delay for wave 4 is
        // anywhere from 1 to 3 s.
        float rand = UnityEngine.Random.Range(1.0f, 3.0f);
        SpawnWave(4, Waves[3], 3, rand);     
        AddBreakEvent(5, 3.0f, 4, 5.0f);    
        SpawnWave(6, Waves[4], 5, 0.0f);
 
        UiMonsterInfo(200, 0, 0, 5.0f);
        FinishLevel(6);        
    }

    void TryOutArmaggeddonTutorial()
    {
        
    }

    /// <summary>
    /// The finish is tied to event 500, the boss, and not to wave 9 at the end of the wave chain.
    /// </summary>
    void CreateEvents()
    {
        LevelUnlockables("p_0", "w_3", "w_6");
        BossFight(500, 0, 5f);
        SpawnWave(1, Waves[0], 0, 2.0f);
        SpawnWave(2, Waves[1], 1, 2.0f);     
        SpawnWave(3, Waves[2], 2, 1.0f);     
        float rand = UnityEngine.Random.Range(1.0f, 3.0f);
        SpawnWave(4, Waves[3], 3, rand);     
        // The break is event 5 and waits on wave 4. Wave 6 waits on the break, not on wave 4.
        AddBreakEvent(5, 3f, 4, 1f);    
        SpawnWave(6, Waves[4], 5, 0.0f);     
        SpawnWave(7, Waves[5], 6, 0.0f);    
        SpawnWave(8, Waves[6], 7, 0.0f);    
        SpawnWave(9, Waves[7], 8, 0.0f);   
        FinishLevel(500);   
    }

    void CreateEventsLevel1()
    {
        Day();
        // The shoot tutorial is event 3000. Wave 1 and the monster-info panel both wait on it. The
        // half-second break (1000) waits on wave 1, and the finish waits on the break.
        SpawnShootTutorial(3000, 0, _startLevelDelay);
        SpawnWave (1, Waves [0], 3000, 3f);
        AnimateBackground(-200, 0, 0, 6f);
        UiMonsterInfo (200, 0, 3000, 3f);
        AddBreakEvent(1000, 0.5f, 1, 0.2f);
        FinishLevel(1000);
    }

    void CreateEventsLevel2()
    {
        Day();
        LevelUnlockables("w_1");
        // The crit tutorial is event 4000, and wave 1 waits on it. Waves[14] is eight unarmored
        // Monsters[0].
        SpawnCritTutorial(4000, 0, _startLevelDelay);
        SpawnWave (1, Waves [14], 4000, 1.0f);
        AddBreakEvent(1000, 0.5f, 1, 0.2f);
        FinishLevel(1000);
    }

    void CreateEventsLevel3 ()
    {
        Day ();
        SpawnWave (1, Waves [1], 0, _startLevelDelay);
        UiMonsterInfo (200, 1, 0, 3.5f);
        SpawnWave (2, Waves [15], 1, 1.5f);
        // The finish hangs directly on wave 2, and this level has no break event.
        FinishLevel (2);
    }

    void CreateEventsLevel4()
    {
        Day();
        LevelUnlockables("w_2");
        SpawnWave (1, Waves [16], 0, _startLevelDelay);
        AnimateBackground(-200, 0, 0, 10f);
        FinishLevel(1);
    }

    void CreateEventsLevel5 () {
        Day ();
        SpawnWave (1, Waves [16], 0, _startLevelDelay);
        UiMonsterInfo (200, 3, 1, 4f);
        AnimateBackground(-200, 0, 1, 3);
        SpawnWave (2, Waves [3], 1, 1.0f);     
        AddBreakEvent(1000, 0.5f, 2, 0.2f);    
        FinishLevel(1000);
    }

    void CreateEventsLevel6 ()
    {
        Day ();
        // Day() sets the flag at once, while the night toggle (-100) is a queued event that
        // follows event 0 after the start delay.
        LetThereBeNight (-100, 0, _startLevelDelay);
        SpawnWave (1, Waves [3], 0, 1f);
        SpawnWave (2, Waves [5], 1, 2.5f);
        UiMonsterInfo (200, 4, 1, 3.5f);
        LevelUnlockables("p_0");        
        AddBreakEvent (1000, 2f, 2, 0.5f);
        FinishLevel (1000);
    }

    void CreateEventsLevel7 ()
    {
        Night ();
        // LockJoe runs at once, while the events are being queued, not as a timed event.
        Jesus.LockJoe ();
        SpawnBombTutorial(3000, 0, _startLevelDelay);
        SpawnWave (1, Waves [3], 3000, 2f);
        SpawnWave (2, Waves [2], 1, 3f);
        SpawnWave (3, Waves [17], 2, 2.5f);
        BuffMonsters (400, 0, 2, 3f);
        // Power-up 100 waits on the bomb tutorial (3000), like wave 1.
        SpawnPowerUp(100, 0, 3000, 2.0f);

        for(int i = 0; i < 10; i++)
        {
            // For each of the ids 101 to 110, MyTools.GetChance(50) decides whether it is queued.
            // Their delays after wave 1 are 15, 30 and so on up to 150 s, so the set of power-ups
            // differs between runs.
            if (MyTools.GetChance(50))
            {
                SpawnPowerUp(101 + i, 0, 1, (i + 1) * 15.0f);
            }
        }        

        AddBreakEvent (1000, 2f, 3, 0.5f);
        FinishLevel (1000);
    }

    void CreateEventsLevel8 ()
    {
        Night ();
        SpawnWave (1, Waves [4], 0, _startLevelDelay);
        UiMonsterInfo (201, 2, 0, 4.5f);
        SpawnWave (2, Waves [17], 1, 1f);
        LevelUnlockables("w_3");

        AddBreakEvent (1000, 2f, 2, 0.5f);
        FinishLevel (1000);
    }

    void CreateEventsLevel9 ()
    {
        Night ();
        SpawnWave (1, Waves [5], 0, _startLevelDelay);
        BuffMonsters (400, 0, 0, 3f);
        SpawnWave (2, Waves [8], 1, 1f);
        SpawnWave (3, Waves [6], 2, 1f);
        BuffMonsters (401, 1, 2, 4f);

        for(int i = 0; i < 10; i++)
        {
            // Up to ten power-ups, each gated by GetChance(25), 10 to 100 s after wave 1. The
            // finish waits on wave 3 with no break.
            if (MyTools.GetChance(25))
            {
                SpawnPowerUp(101 + i, 0, 1, (i + 1) * 10.0f);
            }
        } 

        LevelUnlockables ("p_3");
        FinishLevel (3);
    }

    void CreateEventsLevel10 ()
    {
        Night ();
        // The waves use ids 1, 2, 4 and 5. Wave 4 waits on 2 and wave 5 on 4, so the chain never
        // refers to an id 3.
        SpawnWave (1, Waves [19], 0, _startLevelDelay);

        SpawnSteroidTutorial(-1000, 0, 5f);

        SpawnWave (2, Waves [3], 1, 2f);

        SpawnWave (4, Waves [6], 2, 1.5f);
        SpawnWave (5, Waves [7], 4, 2.5f);

        // Twenty type-2 power-ups, ids 101 to 120, each gated by GetChance(100), hang on event 0
        // at 10 to 200 s.
        for(int i = 0; i < 20; i++)
        {
            if (MyTools.GetChance(100))
            {
                SpawnPowerUp(101 + i, 2, 0, (i + 1) * 10.0f);
            }
        }

        LevelUnlockables ("p_1");
        AddBreakEvent (1000, 2f, 5, 0.5f);
        FinishLevel (1000);
    }

    void CreateEventsLevel11 ()
    {
        Day ();

        SpawnWave (1, Waves [13], 0, _startLevelDelay);
        SpawnWave (2, Waves [24], 1, 3f);
        BuffMonsters (401, 2, 1, 5f);

        SpawnWave (3, Waves [9], 2, 1f);
        BuffMonsters (402, 0, 2, 4f);

        SpawnWave (4, Waves [12], 3, 1.5f);
        BuffMonsters (403, 1, 3, 3f);

        SpawnWave (5, Waves [19], 4, 2.5f);
        BuffMonsters (404, 0, 4, 5f);

        // Each pass can queue two power-ups under the same id 100 + i, both after event 0: type 1
        // at (i + 1) * 15 s, and a type of 0 or 1 at (i + 1) * 20 s.
        for(int i = 0; i < 30; i++)
        {
            if (MyTools.GetChance(100))
            {
                SpawnPowerUp(100 + i, 1, 0, (i + 1) * 15.0f);
            }

            // Integer range, so t is 0 or 1.
            int t = UnityEngine.Random.Range(0, 2);
            if (MyTools.GetChance(50))
            {
                SpawnPowerUp(100 + i, t, 0, (i + 1) * 20.0f);
            }
        }

        FinishLevel (5);
    }

    void CreateEventsLevel12 ()
    {
        Day ();
        
        SpawnWave (1, Waves [8], 0, _startLevelDelay);
        BuffMonsters (400, 0, 0, 5.5f);

        SpawnWave (2, Waves [7], 1, 3f);
        BuffMonsters (401, 2, 1, 5f);

        SpawnWave (3, Waves [19], 2, 1f);
        BuffMonsters (402, 0, 2, 4f);

        SpawnWave (4, Waves [12], 3, 1.5f);
        BuffMonsters (403, 1, 3, 3f);

        SpawnWave (5, Waves [13], 4, 2.5f);

        // Up to thirty power-ups of type 0 or 1, at 12.5 to 375 s after event 0.
        for(int i = 0; i < 30; i++)
        {
            int t = UnityEngine.Random.Range(0, 2);
            if (MyTools.GetChance(50))
            {
                SpawnPowerUp(100 + i, t, 0, (i + 1) * 12.5f);
            }
        }

        FinishLevel (5);
    }

    void CreateEventsLevel13 ()
    {
        Day ();

        SpawnWave (1, Waves [8], 0, _startLevelDelay);
        SpawnWave (2, Waves [12], 1, 2f);
        AnimateBackground(-200, 0, 1, 3.5f);
        SpawnWave (3, Waves [22], 2, 1f);
        SpawnWave (4, Waves [19], 3, 2f);

        // Two passes over the same ids 100 to 129, both gated by GetChance(10): type 0 every 15 s
        // and type 2 every 20 s.
        for (int j = 0; j < 30; j++)
        {
            if (MyTools.GetChance(10))
            {
                SpawnPowerUp(100 + j, 0, 0, (j + 1) * 15.0f);
            }
        }
        for (int j = 0; j < 30; j++)
        {
            if (MyTools.GetChance(10))
            {
                SpawnPowerUp(100 + j, 2, 0, (j + 1) * 20.0f);
            }
        }
        


        BuffMonsters (400, 1, 1, 4f);
        AddBreakEvent (1000, 2f, 4, 0.5f);
        FinishLevel (1000);
    }

    void CreateEventsLevel14()
    {
        Night();
        // The level starts at night, and a day toggle (-100) follows event 0 after 2 s.
        LetThereBeLight(-100, 0, 2f);
        
        SpawnWave (1, Waves [12], 0, _startLevelDelay);
        // These delays are int literals, widened to float.
        SpawnWave (2, Waves [4], 1, 2);
        SpawnWave (3, Waves [6], 2, 3);
        SpawnWave (4, Waves [19], 3, 4);
        BuffMonsters (400, 0, 2, 1f);

        for (int j = 0; j < 30; j++)
        {
            int t = UnityEngine.Random.Range(0, 2);
            if (MyTools.GetChance(40))
            {
                SpawnPowerUp(100 + j, t, 0, (j + 1) * 20.0f);
            }
        }

        LevelUnlockables ("w_6");
        // The break waits on wave 4 with zero delay, and the finish waits on the break.
        AddBreakEvent (1000, 2f, 4, 0);
        FinishLevel (1000);      
    }

    void CreateEventsLevel15()
    {
        Night();

        SpawnWave(1, Waves[19], 0, _startLevelDelay );
        SpawnWave(2, Waves [10], 1, 2f);
        SpawnWave(3, Waves [11], 2, 1.5f);

        for (int j = 0; j < 30; j++)
        {
            int t = UnityEngine.Random.Range(0, 2);
            if (MyTools.GetChance(40))
            {
                SpawnPowerUp(100 + j, t, 0, (j + 1) * 15.0f);
            }
        }


        // Buff 400 of type 0 waits on event 0, 401 of type 1 on wave 1, and 402 of type 2 on wave
        // 2.
        BuffMonsters (400, 0, 0, 7f);
        BuffMonsters (401, 1, 1, 6f);
        BuffMonsters (402, 2, 2, 7f);

        AddBreakEvent (1000, 2f, 1, 0.5f);
        // The break (1000) hangs off wave 1 and the finish off wave 3, so the break is not on the
        // path to the finish.
        FinishLevel (3);
    }

    void CreateEventsLevel16()
    {
        Day();

        SpawnWave(1, Waves[11], 0, _startLevelDelay );
        SpawnWave(2, Waves[19], 1, 3f);
        BuffMonsters (400, 0, 1, 5f);
        SpawnWave(3, Waves[9], 2, 2f);
        BuffMonsters (401, 1, 2, 5f);
        SpawnWave(4, Waves[21], 3, 1f);
        BuffMonsters (402, 2, 3, 5f);
        // A type-2 power-up with id 100 waits on wave 2. The loop below can queue another id 100
        // when j is 0.
        SpawnPowerUp(100, 2, 2, 3f);

        for (int j = 0; j < 30; j++)
        {
            int t = UnityEngine.Random.Range(0, 2);
            if (MyTools.GetChance(20))
            {
                SpawnPowerUp(100 + j, t, 0, (j + 1) * 10.0f);
            }
        }

        LevelUnlockables("p_2");
        FinishLevel(4);
    }

    void CreateEventsLevel17()
    {
        Day ();

        SpawnWave(1, Waves [16], 0, _startLevelDelay);
        SpawnWave(2, Waves [24], 1, 2f);
        SpawnWave(3, Waves [21], 2, 2f);

        for(int j = 0; j < 30; j++)
        {
            // Range(0, 5) gives power-up types 0 to 4.
            int t = UnityEngine.Random.Range(0, 5);
            if (MyTools.GetChance(50))
            {
                SpawnPowerUp(100  + j, t, 0 , (j+1) * 15.0f);
            }
        }
        
        FinishLevel (3);
    }

    void CreateEventsLevel18()
    {
        Day();
        LetThereBeNight(-100, 0, 3);

        SpawnWave(1, Waves[12], 0, _startLevelDelay);
        BuffMonsters(400, 0, 0, 3.0f);
        SpawnWave(2, Waves[19], 1, 2f);
        BuffMonsters(401, 2, 1, 5f);

        // Each pass tries a type-5 power-up every 7.5 s, up to 225 s, and a type-4 one every 20 s,
        // all after event 0.
        for(int i= 0; i < 30; i++)
        {
            if(MyTools.GetChance(100))
            {
                SpawnPowerUp(100 + i, 5, 0, (i + 1) * 7.5f);
            }
            if(MyTools.GetChance(10))
            {
                SpawnPowerUp(100 + i, 4, 0, (i + 1) * 20);
            }
        }
        
        FinishLevel(2);
    }

    void CreateEventsLevel19()
    {
        Night();
        SpawnWave(1, Waves [19], 0, _startLevelDelay);
        BuffMonsters (400, 0, 0, 4f);
        SpawnWave(2, Waves [13], 1, 3f);
        BuffMonsters (401, 1, 1, 3f);
        SpawnWave(3, Waves [11], 2, 2f);
        BuffMonsters (402, 2, 2, 3f);
        SpawnWave(4, Waves [22], 3, 3f);
        // Buff 403 waits on wave 4 with no delay.
        BuffMonsters (403, 1, 3, 0f);

        for (int i = 0; i < 30; i++)
        {
            // Range(1, 5) gives power-up types 1 to 4, never 0.
            int t = UnityEngine.Random.Range(1, 5);
            if (MyTools.GetChance(50))
            {
                SpawnPowerUp(100 + i, t, 0, (i + 1) * 12f);
            }
        }

        FinishLevel(4);
    }

    void CreateEventsLevel20()
    {
        Night();
        SpawnWave(1, Waves[24], 0, _startLevelDelay);
        BuffMonsters(400, 0, 0, 4f);
        SpawnWave(2, Waves[22], 1, 3f);
        BuffMonsters(401, 1, 1, 3f);
        SpawnWave(3, Waves[13], 2, 2f);
        BuffMonsters(402, 2, 2, 3f);
        SpawnWave(4, Waves[20], 3, 3f);
        BuffMonsters(403, 1, 3, 0f);

        for (int i = 0; i < 30; i++)
        {
            // Power-up types 0 to 3.
            int t = UnityEngine.Random.Range(0, 4);
            if (MyTools.GetChance(50))
            {
                SpawnPowerUp(100 + i, t, 0, (i + 1) * 13f);
            } 
        }

        FinishLevel(4);
    }

    void CreateEventsLevel21()
    {
        Night();
        SpawnWave(1, Waves [19], 0, _startLevelDelay);
        BuffMonsters (400, 2, 0, 4f);
        SpawnWave(2, Waves [13], 1, 3f);
        BuffMonsters (401, 1, 1, 3f);
        SpawnWave(3, Waves [21], 2, 2f);
        BuffMonsters (402, 0, 2, 3f);

        for (int i = 0; i < 30; i++)
        {
            int t = UnityEngine.Random.Range(0, 5);
            if (MyTools.GetChance(50))
            {
                SpawnPowerUp(100 + i, t, 0, (i + 1) * 12f);
            }
        }

        FinishLevel(3);
    }

    void CreateEventsLevel22 ()
    {
        Day();
        SpawnWave(1, Waves[9], 0, _startLevelDelay);
        SpawnWave(2, Waves[11], 1, 1.0f);
        // The background animation waits on wave 1 with a 4 s delay. The break waits on wave 3,
        // and the finish on the break.
        AnimateBackground(-200, 0, 1, 4);
        BuffMonsters(400, 1, 1, 5f);
        SpawnWave(3, Waves [10], 2, 1.5f);
        BuffMonsters (401, 0, 2, 4f);

        for (int j = 0; j < 30; j++)
        {
            int t = UnityEngine.Random.Range(0, 3);
            if (MyTools.GetChance(15))
            {
                SpawnPowerUp(100 + j, t, 0, (j + 1) * 14f);
            }
        }

        AddBreakEvent (1000, 2f, 3, 0.5f);
        FinishLevel(1000);
    }

    void CreateEventsLevel23()
    {
        Day();

        SpawnWave(1, Waves [19], 0, _startLevelDelay);
        BuffMonsters (400, 2, 0, 4f);
        SpawnWave(2, Waves [13], 1, 3f);
        BuffMonsters (401, 1, 1, 3f);
        SpawnWave(3, Waves [24], 2, 2f);
        BuffMonsters (402, 0, 2, 3f);
        SpawnWave(4, Waves [16], 3, 3f);
        BuffMonsters (403, 0, 3, 0f);

        for (int i = 0; i < 30; i++)
        {
            // Range(2, 4) gives power-up types 2 or 3 only.
            int t = UnityEngine.Random.Range(2, 4);
            if (MyTools.GetChance(50))
            {
                SpawnPowerUp(100 + i, t, 0, (i + 1) * 12f);
            }
        }

        FinishLevel(4);
    }

    void CreateEventsLevel24()
    {
        Day();
        // No buffs: four waves in a plain chain, with the finish on wave 4.
        SpawnWave(1, Waves[22], 0, _startLevelDelay);
        SpawnWave(2, Waves[23], 1, 3f);
        SpawnWave(3, Waves[20], 2, 2f);
        SpawnWave(4, Waves[13], 3, 3f);

        for (int i = 0; i < 30; i++)
        {
            int t = UnityEngine.Random.Range(0, 4);
            if (MyTools.GetChance(50))
            {
                SpawnPowerUp(100 + i, t, 0, (i + 1) * 15f);
            }
        }
        
        FinishLevel(4);
    }

    void CreateEventsLevel25()
    {
        Night();
        // Seven waves chained 1 to 7, each waiting on the one before.
        SpawnWave(1, Waves[14], 0, _startLevelDelay);
        SpawnWave(2, Waves[6], 1, 3f);
        SpawnWave(3, Waves[12], 2, 2f);
        SpawnWave(4, Waves[24], 3, 6f);
        SpawnWave(5, Waves[13], 4, 3f);
        SpawnWave(6, Waves[19], 5, 4f);
        SpawnWave(7, Waves[22], 6, 1f);
        // The boss is event 500 and comes with the level's start, beside the waves, and FinishLevel waits on it.
        BossFight(500, 0, 0f);

        for (int i = 0; i < 30; i++)
        {
            int t = UnityEngine.Random.Range(0, 5);
            if (MyTools.GetChance(50))
            {
                SpawnPowerUp(100 + i, t, 0, (i + 1) * 12f);
            }
        }
        
        FinishLevel(500);
    }

    void CreateEventsLevel26()
    {
        Day();
        // Plays waves 26 to 28 of the fixed table. The first starts 3 s after event 0, and each of
        // the next two follows the previous one with no delay.
        SpawnWave(1, Waves[26], 0, 3f);
        SpawnWave(2, Waves[27], 1, 0);
        SpawnWave(3, Waves[28], 2, 0);
        AnimateBackground(200, 0, 1, 2);
        SpawnPowerUp(100, 1, 0, 6);
        FinishLevel(3);
    }

    void CreateEventsLevel27()
    {
        Day();
        LetThereBeNight(1000, 0, 5f);
        SpawnWave(1, Waves[29], 0, 3f);
        SpawnWave(2, Waves[30], 1, 0);
        SpawnWave(3, Waves[31], 2, 0);
        // The power-up and the finish both hang on wave 3.
        SpawnPowerUp(100, 0, 3, 5f);

        FinishLevel(3);
    }

    /// <summary>
    /// Generates nrWaves random waves, appends each to Waves, and chains them as ids 1 to nrWaves,
    /// each waiting on the one before. For each wave it may also queue a power-up (100 + wave), a
    /// monster buff (500 + wave) and a background animation (1000 + wave). All of these are tied to
    /// the previous wave's id.
    /// </summary>
    void SpawnWavesMelrador(int nrWaves = 1, int totalEnemies = 3, float diffLevel = 0.0f, int? primaryMunster = null, int maxUnlockedEnemy = 5, float powerupOdds = 0.1f, float munsterBuffOdds = 0.1f)
    {
        // Relative spread used twice: ±20 percent on each wave's enemy count and ±20 percent on
        // the gap between monsters.
        float enemyCountErr = 0.2f;
        // Mean gap between monsters in a wave: difficulty 0 gives 3 s, 0.2 gives 2.4 s, and 0.75
        // gives 0.75 s.
        float spawnTimeBase = (1 - diffLevel) * 3;
        // Only sets how far below zero the primary-monster roll can reach. With a value of 1 it
        // reaches -maxUnlockedEnemy.
        float spawnTimeErr = 1f;
        Debug.Log("[R] Spawning " + nrWaves + " waves, totaling " + totalEnemies + " enemies of approximate difficulty " + diffLevel);
        Debug.Log("[R] Primary munster: " + primaryMunster);


        // The id the next wave waits on; 0 is the start event.
        int prevID = 0;
        // A primary monster above maxUnlockedEnemy or below 0 is reset to null, so every pick
        // falls back to the uniform draw over the unlocked types.
        if (primaryMunster.HasValue && primaryMunster > maxUnlockedEnemy)
        {
            Debug.Log("[R] Primary munster out of bounds: " + primaryMunster);
            primaryMunster = null;
        } else if (primaryMunster.HasValue && primaryMunster < 0)
        {
            Debug.Log("[R] Primary munster out of bounds: " + primaryMunster);
            primaryMunster = null;
        }
        
        for(int iWave = 1; iWave <= nrWaves; iWave++){
            
            Debug.Log("iWave " + iWave);
            Debug.Log("prevID " + prevID);
            // totalEnemies / nrWaves is integer division, done before the float assignment, so 46
            // over 3 gives 15, not 15.33. It runs only inside the loop, so an nrWaves of 0 never
            // divides, and the finish then waits on event 0.
            float baseEnemyCount = totalEnemies / nrWaves;
            float enemyCountError = baseEnemyCount * enemyCountErr;
            // The float overload includes both ends. For a base of 12 the adjustment is -2.4 to
            // 2.4, which rounds to 10 to 14 monsters. Each wave rolls its own count, so the total
            // can drift from totalEnemies.
            float enemyCountAdjustment = Random.Range(-enemyCountError, enemyCountError);
            int nrEnemies = (int)Mathf.Round(baseEnemyCount + enemyCountAdjustment);
            
            
            MonsterWave wave = CreateNewWave(_currentWave);

            for(int i = 0; i < nrEnemies; ++i){
                

                int monsterIndex;
                float roll;
                if (!primaryMunster.HasValue)
                    {
                        // Both arguments are int, so this is the integer overload with an
                        // exclusive upper bound. It returns 0 to maxUnlockedEnemy with equal odds.
                        roll = Mathf.Round(Random.Range(0, maxUnlockedEnemy + 1));
                        monsterIndex = (int)roll;
                    } else
                    {
                        // Mathf.Round returns a float, so this is the float overload, which
                        // includes both ends. With maxUnlockedEnemy 5 the roll spans -5 to 5.
                        // Results from -5 up to just under -0.5 round below zero and pick the
                        // primary monster, about 45 percent of rolls. Any other result is used as
                        // the index once rounded.
                        roll = Mathf.Round(Random.Range(-Mathf.Round(maxUnlockedEnemy * spawnTimeErr), maxUnlockedEnemy));
                        monsterIndex = (roll < 0) ? (int) (primaryMunster) : (int) (roll);
                    }

                // The armor chance rises with difficulty. The fraction is scaled by 100 and
                // truncated, so 0.75 is passed as 75.
                bool armored = MyTools.GetChance((int) (diffLevel * 100));
                Debug.Log("[R] Spawning munster " + monsterIndex);

                // spawnErr is 20 percent of the base gap. At diffLevel 0.2 each gap is drawn from
                // 1.92 to 2.88 s.
                float spawnErr = enemyCountErr * spawnTimeBase;
                float spawnTimeAdjustment = spawnTimeBase + Random.Range(-spawnErr, spawnErr);
                // The gap is redrawn for each monster and multiplied by its index. Monster 0
                // therefore always starts at 0, and because the gaps vary, two neighbours can
                // occasionally swap order.
                AddMonsterToWave(wave, Monsters[monsterIndex], spawnTimeAdjustment * i, armored);
            }

            // Only the first wave gets a 2 s lead after the start event. Later waves follow their
            // predecessor with no delay.
            if(iWave == 1){
                SpawnWave(iWave, wave, prevID, 2f);
            } else {
                SpawnWave(iWave, wave, prevID, 0);
            }

           // The powerupOdds fraction becomes an integer out of 100 (0.1 gives 10). prevID still
           // holds the previous wave here, so the power-up shares its trigger with the wave just
           // queued and comes 5 s after it.
           if(MyTools.GetChance((int) (powerupOdds * 100))){
               int powerUp = GetWeightedPowerup();
               Debug.Log("[R] Spawning POWERUP: " + powerUp);
               SpawnPowerUp(100+iWave, powerUp, prevID, 5f);
           }

            if(MyTools.GetChance((int)(munsterBuffOdds * 100))){
               // Integer range, so the buff type is 0, 1 or 2.
               int buffType = UnityEngine.Random.Range(0, 3);
                BuffMonsters(500+iWave, buffType, prevID, 2.5f);
                Debug.Log("[R] BUFFING munsters: " + buffType);
           }

            // The chance is a fixed 30, independent of the arguments.
            if(MyTools.GetChance(30)){
                Debug.Log("[R] Animating Background.");
                AnimateBackground(1000+iWave, 0, prevID, 10f);
           }


            // The next wave, and its power-up, buff and animation, all wait on this wave.
            prevID = iWave;
        }
        // After the loop prevID equals nrWaves, so the finish waits on the last wave.
        FinishLevel(prevID);
    }

    /// <summary>
    /// This is the same random generator as SpawnWavesMelrador, with a boss and without the monster
    /// buffs. The boss is event -666, triggered 5 seconds after event 0, so it runs in parallel
    /// with the wave chain. The level finishes on the boss event, not on the last wave.
    /// </summary>
    void SpawnWavesMelradorButWithABoss(int nrWaves = 1, int totalEnemies = 3, float diffLevel = 0.0f, int? primaryMunster = null, int maxUnlockedEnemy = 5, float powerupOdds = 0.1f, float munsterBuffOdds = 0.1f)
    {
        float enemyCountErr = 0.2f;
        float spawnTimeBase = (1 - diffLevel) * 3;
        float spawnTimeErr = 1f;
        Debug.Log("[R] Spawning " + nrWaves + " waves, totaling " + totalEnemies + " enemies of approximate difficulty " + diffLevel);
        Debug.Log("[R] Primary munster: " + primaryMunster);
        // Inserted before any wave is generated. The id -666 lies outside the 1-and-up, 100-and-up
        // and 1000-and-up ranges this method uses.
        SpawnDinoBoss(-666, 0, 5);
        int prevID = 0;
        if (primaryMunster.HasValue && primaryMunster > maxUnlockedEnemy)
        {
            Debug.Log("[R] Primary munster out of bounds: " + primaryMunster);
            primaryMunster = null;
        }
        else if (primaryMunster.HasValue && primaryMunster < 0)
        {
            Debug.Log("[R] Primary munster out of bounds: " + primaryMunster);
            primaryMunster = null;
        }

        for (int iWave = 1; iWave <= nrWaves; iWave++)
        {


            // Same count rule as the generator above: 96 over 5 gives a base of 19 per wave, and a
            // spread of ±3.8 rounds to 15 to 23 monsters.
            float baseEnemyCount = totalEnemies / nrWaves;
            float enemyCountError = baseEnemyCount * enemyCountErr;
            float enemyCountAdjustment = Random.Range(-enemyCountError, enemyCountError);
            int nrEnemies = (int)Mathf.Round(baseEnemyCount + enemyCountAdjustment);


            MonsterWave wave = CreateNewWave(_currentWave);

            for (int i = 0; i < nrEnemies; ++i)
            {


                int monsterIndex;
                float roll;
                if (!primaryMunster.HasValue)
                {
                    roll = Mathf.Round(Random.Range(0, maxUnlockedEnemy + 1));
                    monsterIndex = (int)roll;
                }
                else
                {
                    roll = Mathf.Round(Random.Range(-Mathf.Round(maxUnlockedEnemy * spawnTimeErr), maxUnlockedEnemy));
                    monsterIndex = (roll < 0) ? (int)(primaryMunster) : (int)(roll);
                }

                bool armored = MyTools.GetChance((int)(diffLevel * 100));
                Debug.Log("[R] Spawning munster " + monsterIndex);

                float spawnErr = enemyCountErr * spawnTimeBase;
                float spawnTimeAdjustment = spawnTimeBase + Random.Range(-spawnErr, spawnErr);
                AddMonsterToWave(wave, Monsters[monsterIndex], spawnTimeAdjustment * i, armored);
            }

            if (iWave == 1)
            {
                SpawnWave(iWave, wave, prevID, 2f);
            }
            else
            {
                SpawnWave(iWave, wave, prevID, 0);
            }

            if (MyTools.GetChance((int)(powerupOdds * 100)))
            {
                int powerUp = GetWeightedPowerup();
                Debug.Log("[R] Spawning POWERUP: " + powerUp);
                // Same power-up rule as the generator above: id 100 + wave, tied to the previous
                // wave, 5 s later.
                SpawnPowerUp(100 + iWave, powerUp, prevID, 5f);
            }

            if (MyTools.GetChance(30))
            {
                Debug.Log("[R] Animating Background.");
                AnimateBackground(1000 + iWave, 0, prevID, 10f);
            }


            prevID = iWave;
        }
        FinishLevel(-666);
    }

    /// <summary>
    /// Maps a roll of 0 to 99 (integer overload, exclusive upper bound) onto six power-up types by
    /// bands. 0 to 19 gives type 0 (20 percent), 20 to 34 type 1 (15), 35 to 39 type 2 (5), 40 to
    /// 54 type 3 (15), 55 to 69 type 4 (15), and 70 to 99 type 5 (30). For example, a roll of 37
    /// returns 2.
    /// </summary>
    int GetWeightedPowerup ()
    {
        int powerUpChance = Random.Range(0, 100);

        if (powerUpChance < 20)
            return 0;
        
        if(powerUpChance >= 20 && powerUpChance < 35)
            return 1;

        if(powerUpChance >= 35 && powerUpChance < 40)
            return 2;

        if(powerUpChance >= 40 && powerUpChance < 55)
            return 3;

        if(powerUpChance >= 55 && powerUpChance < 70)
            return 4;

        
         if(powerUpChance >= 70 && powerUpChance <= 100)
            return 5;

        return 0;

        
    }

    /// <summary>
    /// Sets the shared static BackgroundScript.IsNight at once, while the level is being built;
    /// LetThereBeNight is the timed version. The catch rethrows with throw;, so any exception
    /// reaches the caller with its stack trace intact.
    /// </summary>
    void Night()
    {
        try
        {
            BackgroundScript.IsNight = true;
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Clears the same static flag at once. LetThereBeLight is the timed version.
    /// </summary>
    void Day()
    {
        try
        {
            BackgroundScript.IsNight = false;
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Every scheduling helper from here on follows one pattern. It builds a
    /// LevelEventTriggerCondition from previousEventId and delay and a concrete event carrying the
    /// id and any payload, wraps both in a CompoundEvent, and inserts that into _director. None of
    /// them fires anything itself.
    /// </summary>
    void SpawnSteroidTutorial(int event_id, int previousEventId, float delay)
    {
        LevelEventTriggerCondition trigger = new LevelEventTriggerCondition(previousEventId, delay);
        SteroidTutorialEvent baseEvent = new SteroidTutorialEvent(event_id);
        CompoundEvent event1 = new CompoundEvent(baseEvent, trigger);
        _director.InsertEvent(event1);
    }

    /// <summary>
    /// animation is passed through unchanged. Every call in this class passes 0.
    /// </summary>
    void AnimateBackground(int event_id, int animation, int previousEventId, float delay)
    {
        LevelEventTriggerCondition trigger = new LevelEventTriggerCondition(previousEventId, delay);
        PlayBackgroundAnimationEvent baseEvent = new PlayBackgroundAnimationEvent(event_id, animation);
        CompoundEvent event1 = new CompoundEvent(baseEvent, trigger);
        _director.InsertEvent(event1);
    }    

    /// <summary>
    /// Queues a ToggleNight event, whereas Night() sets the flag immediately.
    /// </summary>
    void LetThereBeNight(int event_id, int previousEventId, float delay)
    {
        LevelEventTriggerCondition trigger = new LevelEventTriggerCondition(previousEventId, delay);
        ToggleNight baseEvent = new ToggleNight(event_id);
        CompoundEvent event1 = new CompoundEvent(baseEvent, trigger);
        _director.InsertEvent(event1);
    }

    void LetThereBeLight(int event_id, int previousEventId, float delay)
    {
        LevelEventTriggerCondition trigger = new LevelEventTriggerCondition(previousEventId, delay);
        ToggleDay baseEvent = new ToggleDay(event_id);
        CompoundEvent event1 = new CompoundEvent(baseEvent, trigger);
        _director.InsertEvent(event1);
    }

    void SpawnBombTutorial(int event_id, int previousEventId, float delay)
    {
        LevelEventTriggerCondition trigger = new LevelEventTriggerCondition(previousEventId, delay);
        BombTutorialEvent baseEvent = new BombTutorialEvent(event_id);
        CompoundEvent event1 = new CompoundEvent(baseEvent, trigger);
        _director.InsertEvent(event1);
    }

    void SpawnShootTutorial(int event_id, int previousEventId, float delay)
    {
        LevelEventTriggerCondition trigger = new LevelEventTriggerCondition(previousEventId, delay);
        ShootTutorialEvent baseEvent = new ShootTutorialEvent(event_id);
        CompoundEvent event1 = new CompoundEvent(baseEvent, trigger);
        _director.InsertEvent(event1);
    }

    void SpawnCritTutorial(int event_id, int previousEventId, float delay)
    {
        LevelEventTriggerCondition trigger = new LevelEventTriggerCondition(previousEventId, delay);
        CritTutorialEvent baseEvent = new CritTutorialEvent(event_id);
        CompoundEvent event1 = new CompoundEvent(baseEvent, trigger);
        _director.InsertEvent(event1);
    }

    void SpawnArmaggeddonTutorial(int event_id, int previousEventId, float delay)
    {
        // This log line is written when the event is queued, not when the tutorial fires.
        Debug.Log("Armageddon Tutorial Start");
        LevelEventTriggerCondition trigger = new LevelEventTriggerCondition(previousEventId, delay);
        ArmaggeddonTutorialEvent baseEvent = new ArmaggeddonTutorialEvent(event_id);
        CompoundEvent event1 = new CompoundEvent(baseEvent, trigger);
        _director.InsertEvent(event1);
    }

    /// <summary>
    /// type is passed to BossBuffEvent as given. Callers in this class use 0, 1 or 2.
    /// </summary>
    void BuffMonsters(int EVENT_ID, int type, int previousEventId, float delay)
    {
        LevelEventTriggerCondition trigger = new LevelEventTriggerCondition (previousEventId, delay);
        BossBuffEvent baseEvent = new BossBuffEvent (EVENT_ID, type);
        CompoundEvent event1 = new CompoundEvent (baseEvent, trigger);
        _director.InsertEvent (event1);
    }

    /// <summary>
    /// Used with id 500 by CreateEvents and CreateEventsLevel25, whose finish events wait on that
    /// id.
    /// </summary>
    void BossFight (int EVENT_ID, int previousEventId, float delay)
    {
        LevelEventTriggerCondition trigger = new LevelEventTriggerCondition (previousEventId, delay);
        BossEvent baseEvent = new BossEvent (EVENT_ID);
        CompoundEvent event1 = new CompoundEvent (baseEvent, trigger);
        _director.InsertEvent (event1);     
    }

    void SpawnDinoBoss(int EVENT_ID, int previousEventId, float delay)
    {
        // Logged when the event is queued, not when the boss appears.
        Debug.Log("Spawning dino boss");
        LevelEventTriggerCondition trigger = new LevelEventTriggerCondition(previousEventId, delay);
        DinoBossEvent baseEvent = new DinoBossEvent(EVENT_ID);
        CompoundEvent event1 = new CompoundEvent(baseEvent, trigger);
        _director.InsertEvent(event1);
    }

    /// <summary>
    /// type is the power-up kind, passed through. Callers in this class use 0 to 5.
    /// </summary>
    void SpawnPowerUp (int EVENT_ID, int type, int previousEventId, float delay)
    {
        LevelEventTriggerCondition trigger = new LevelEventTriggerCondition (previousEventId, delay);
        PowerUpSpawnEvent baseEvent = new PowerUpSpawnEvent (EVENT_ID, type);
        CompoundEvent event1 = new CompoundEvent (baseEvent, trigger);
        _director.InsertEvent (event1);
    }

    void AddBreakEvent (int EVENT_ID, float duration, int previousEventId, float delay)
    {
        LevelEventTriggerCondition trigger = new LevelEventTriggerCondition (previousEventId, delay);
        // duration goes to the BreakEvent itself, while delay goes into the trigger as in every
        // other helper.
        BreakEvent baseEvent = new BreakEvent (EVENT_ID, duration);
        CompoundEvent event1 = new CompoundEvent (baseEvent, trigger);
        _director.InsertEvent (event1);
    }

    void FinishLevel (int previousEventId)
    {     
        // The finish event gets no id of its own, and its trigger always has zero delay.
        LevelEventTriggerCondition trigger = new LevelEventTriggerCondition (previousEventId, 0);
        FinishEvent finishEvent = new FinishEvent ();
        CompoundEvent event1 = new CompoundEvent (finishEvent, trigger);
        _director.InsertEvent (event1);
    }

    /// <summary>
    /// Waves entries are shared between level scripts (Waves[19] appears in many), since only one
    /// script runs per Start.
    /// </summary>
    void SpawnWave (int EVENT_ID, MonsterWave wave, int previousEventId, float delay)
    {
        LevelEventTriggerCondition trigger = new LevelEventTriggerCondition (previousEventId, delay);
        WaveEvent waveEvent = new WaveEvent (EVENT_ID, wave);
        CompoundEvent event1 = new CompoundEvent (waveEvent, trigger);
        _director.InsertEvent (event1);
    }

    /// <summary>
    /// type is passed to MonsterInfoEvent unchanged. Callers in this class use 0 to 4.
    /// </summary>
    void UiMonsterInfo (int EVENT_ID, int type, int previousEventId, float delay)
    {
        LevelEventTriggerCondition trigger = new LevelEventTriggerCondition (previousEventId, delay);
        MonsterInfoEvent monsterEvent = new MonsterInfoEvent (EVENT_ID, type);
        CompoundEvent event1 = new CompoundEvent (monsterEvent, trigger);
        _director.InsertEvent (event1);
    }

    /// <summary>
    /// Queues one UnlockedEvent (id -2) on event 0 with no delay. It carries only the keys whose
    /// PlayerPrefs int is still 0; GetInt returns the default 0 for a missing key. If every key is
    /// already set, the event is still inserted with an empty list. Although public, it needs
    /// _director to exist.
    /// </summary>
    public void LevelUnlockables(params string[] unlockables)
    {
        List<string> nc_unlockables = new List<string>();
        for (int i = 0; i < unlockables.Length; i++)
        {
            // A key that is already set to any nonzero value is left out.
            if (PlayerPrefs.GetInt(unlockables[i], 0) == 0)
            {
                nc_unlockables.Add(unlockables[i]);
            }
        }
        LevelEventTriggerCondition trigger = new LevelEventTriggerCondition(0, 0.0f);
        UnlockedEvent unlockEvent = new UnlockedEvent(-2, nc_unlockables);
        CompoundEvent event1 = new CompoundEvent(unlockEvent, trigger);
        _director.InsertEvent(event1);
    }

    void Update()
    {
        // Unity calls Start before the first Update, so _director is already set here.
        _director.Update();
    }

    public void SpitOutEvent(int trigger, int actualEvent)
    {

    }

    /// <summary>
    /// Sends the waves in list order, one per call, and does nothing once all have been sent. It
    /// calls ReleaseWave directly, without the director.
    /// </summary>
    void ReleaseNextWave()
    {
        if (_currentReleasedWave < Waves.Count)
        {
            ReleaseWave(Waves[_currentReleasedWave]);
            _currentReleasedWave++;
        }
    }

    public void AddMonsterToWave(MonsterWave wave, EnemyScript monsterType, float startTime, bool armored = false)
    {
        // startTime is this monster's own start offset, and armored defaults to false.
        wave.AddMonster(monsterType, startTime, armored);
    }

    /// <summary>
    /// Appends a new wave to Waves and advances _currentWave. Callers pass _currentWave, so idx
    /// matches the wave's list position only while the counter and the list stay in step.
    /// </summary>
    public MonsterWave CreateNewWave(int idx)
    {
        MonsterWave wave = new MonsterWave(idx);

        Waves.Add(wave);
        _currentWave++;

        return wave;
    }

    /// <summary>
    /// Subscribed to the director's OnSummonWave and also used by ReleaseNextWave. It passes the
    /// wave straight to Jesus.
    /// </summary>
    public void ReleaseWave(MonsterWave wave)
    {
        Jesus.ReleaseWave(wave);
    }

    /// <summary>
    /// Director callback for power-ups. The type the director supplies is passed straight to Jesus.
    /// </summary>
    public void SpawnPowerUpHandler(int type)
    {
        Jesus.SpawnPowerUp(type);
    }

    /// <summary>
    /// Director callbacks from here on are parameterless overloads. They are the ones subscribed in
    /// CreateLevelDirector, while the same-named methods that take an id, a previous id and a delay
    /// schedule the events that lead here.
    /// </summary>
    public void SpawnBoss()
    {
        Jesus.SpawnBoss();
    }

	public void SpawnDinoBoss()
	{
		Jesus.SpawnDinoBoss();
	}

    public void SpawnShootTutorial()
    {
        // The shoot-tutorial callback calls Jesus.SpawnTutorial, whose name differs from the
        // handler's.
        Jesus.SpawnTutorial();
    }
    public void SpawnBombTutorial()
    {
        Jesus.SpawnBombTutorial();
    }
    public void SpawnCritTutorial()
    {
        Jesus.SpawnCritTutorial();
    }
    public void SpawnSteroidTutorial()
    {
        Jesus.SpawnSteroidTutorial();
    }
    public void SpawnArmaggeddonTutorial()
    {
        // Starts the Armageddon tutorial on Jesus through BeginArmaggeddonTutorial.
        Jesus.BeginArmaggeddonTutorial();
    }


    void SendWave()
    {
    }
}
