using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pairs an event with the condition that starts it: the event it follows and the delay after that
/// one finishes.
/// </summary>
public class CompoundEvent
{
    public LevelEvent LevelEvent;
    public LevelEventTriggerCondition Trigger;

    public CompoundEvent(LevelEvent levelEvent, LevelEventTriggerCondition trigger)
    {
        Trigger = trigger;
        LevelEvent = levelEvent;
    }
}

/// <summary>
/// Runs the level as a chain: when an event finishes, every entry whose trigger names its ID counts
/// down its delay and then starts.
/// </summary>
public class LevelEventDirector
{
    public List<CompoundEvent> LevelEventsList;
    
    /// <summary>
    /// One flag per entry in LevelEventsList, by position; true while that entry's delay is
    /// counting down.
    /// </summary>
    private bool[] _countDownFilter;

    public delegate void WaveSummonEvent(MonsterWave wave);
    public WaveSummonEvent OnSummonWave;
    public EventHub.SimpleTransmitter OnSpawnBoss;
    public EventHub.SimpleTransmitter OnSpawnDinoBoss;
    public EventHub.SimpleIntTransmitter OnSpawnPowerUp;
    public static event EventHub.GameOverDelegate OnGameOver;
    public static event EventHub.SimpleTransmitter OnClearBoard;
    public static event EventHub.SimpleIntTransmitter OnMonsterInfoShow;
    public static event EventHub.SimpleIntTransmitter OnSummonBuffingBoss;
    public EventHub.SimpleTransmitter OnSpawnShootTutorial;
    public EventHub.SimpleTransmitter OnSpawnBombTutorial;
    public EventHub.SimpleTransmitter OnSpawnCritTutorial;
    public EventHub.SimpleTransmitter OnSpawnSteroidTutorial;
    public EventHub.SimpleTransmitter OnSpawnArmaggeddonTutorial;
    public static event EventHub.StringListTransmitter OnUnlock;
    public static event EventHub.SimpleIntTransmitter OnWaveSpawned;
    public static event EventHub.SimpleTransmitter OnToggleDay;
    public static event EventHub.SimpleTransmitter OnToggleNight;
    public static event EventHub.SimpleIntTransmitter OnSpawnBackAnimation;

    private bool _gameOver;
    private int _numberOfWaves;

    /// <summary>
    /// Each handler is removed before it is added so a second director does not leave the same
    /// method subscribed twice to these static events.
    /// </summary>
    public LevelEventDirector()
    {
        _numberOfWaves = 0;
        God.OnWaveCleared -= MonsterWaveCleared;
        God.OnWaveCleared += MonsterWaveCleared;

        OverDorkEnemy.OnDead -= HandleDeadBoss;
        OverDorkEnemy.OnDead += HandleDeadBoss;

        Bossosaurus.OnDinoBossDead -= HandleDeadDinoBoss;
        Bossosaurus.OnDinoBossDead += HandleDeadDinoBoss;

        God.OnEndShootTutorial -= EndShootTutorial;
        God.OnEndShootTutorial += EndShootTutorial;

        God.OnEndBombTutorial -= EndBombTutorial;
        God.OnEndBombTutorial += EndBombTutorial;

        EventHub.OnCritEndTutorial -= EndCritTutorial;
        EventHub.OnCritEndTutorial += EndCritTutorial;

        God.OnEndArmaggeddonTutorial -= EndArmaggeddonTutorial;
        God.OnEndArmaggeddonTutorial += EndArmaggeddonTutorial;

        LevelEventsList = new List<CompoundEvent>();
    }

    /// <summary>
    /// Call after all InsertEvent calls; the filter array is sized to the list here, and events
    /// inserted later would index past it in Update.
    /// </summary>
    public void StartEventSystem()
    {
        _countDownFilter = new bool[LevelEventsList.Count];

        for (int i = 0; i < _countDownFilter.Length; i++)
        {
            _countDownFilter[i] = false;
        }
        // The start event has ID 0 and finishes at once, so entries whose trigger names 0 begin
        // counting down.
        StartLevelEvent startingEvent = new StartLevelEvent(){DirectorRef = this};
        TriggerEvent(startingEvent);
    }

    /// <summary>
    /// Finishes every wave event whose wave has this index, not just the first one found.
    /// </summary>
    private void MonsterWaveCleared(int waveIdx)
    {
        for (int eventIdx = 0; eventIdx < LevelEventsList.Count; eventIdx++)
        {
            if (!(LevelEventsList[eventIdx].LevelEvent is WaveEvent))
                continue;

            if (((WaveEvent) LevelEventsList[eventIdx].LevelEvent).Wave.Index != waveIdx)
                continue;

            LevelEventsList[eventIdx].LevelEvent.EventFinish();
        }
    }

    /// <summary>
    /// Only the first boss event in the list is finished per boss death, even if it had already
    /// finished.
    /// </summary>
    private void HandleDeadBoss()
    {
        for (int eventIdx = 0; eventIdx < LevelEventsList.Count; eventIdx++)
        {
            if (!(LevelEventsList[eventIdx].LevelEvent is BossEvent))
                continue;

            LevelEventsList[eventIdx].LevelEvent.EventFinish();
            break;
        }
    }

    private void HandleDeadDinoBoss()
    {
        for (int eventIdx = 0; eventIdx < LevelEventsList.Count; eventIdx++)
        {
            if (!(LevelEventsList[eventIdx].LevelEvent is DinoBossEvent))
                continue;

            LevelEventsList[eventIdx].LevelEvent.EventFinish();
            break;
        }
    }

    public void EndShootTutorial()
    {
        for (int eventIdx = 0; eventIdx < LevelEventsList.Count; eventIdx++)
        {
            if (!(LevelEventsList[eventIdx].LevelEvent is ShootTutorialEvent))
                continue;

            LevelEventsList[eventIdx].LevelEvent.EventFinish();
            break;
        }
    }

    public void EndBombTutorial()
    {
        for (int eventIdx = 0; eventIdx < LevelEventsList.Count; eventIdx++)
        {
            if (!(LevelEventsList[eventIdx].LevelEvent is BombTutorialEvent))
                continue;

            LevelEventsList[eventIdx].LevelEvent.EventFinish();
            break;
        }
        
    }

    public void EndCritTutorial()
    {
        for (int eventIdx = 0; eventIdx < LevelEventsList.Count; eventIdx++)
        {
            if (!(LevelEventsList[eventIdx].LevelEvent is CritTutorialEvent))
                continue;

            LevelEventsList[eventIdx].LevelEvent.EventFinish();
            break;
        }
    }

    public void EndArmaggeddonTutorial()
    {
        for (int eventIdx = 0; eventIdx < LevelEventsList.Count; eventIdx++)
        {
            if (!(LevelEventsList[eventIdx].LevelEvent is ArmaggeddonTutorialEvent))
                continue;

            LevelEventsList[eventIdx].LevelEvent.EventFinish();
            break;
        }
        
    }

    /// <summary>
    /// Sets the back reference the event needs before it can start or finish; wave events are also
    /// counted for OnWaveSpawned.
    /// </summary>
    public void InsertEvent(CompoundEvent lvlEvent)
    {
        LevelEventsList.Add(lvlEvent);
        lvlEvent.LevelEvent.DirectorRef = this;

        if (!(lvlEvent.LevelEvent is WaveEvent))
            return;

        _numberOfWaves++;
    }
    public void TriggerEvent(LevelEvent lvlEvent)
    {
        // After ClearLevelEvents nothing new starts, though countdowns keep running.
        if (_gameOver)
            return;

        lvlEvent.EventStart();
    }

    public void Update()
    {
#if UNITY_EDITOR
        // Pressing key 1 calls BuffMonsters(0) directly, outside the event chain.
        if (Input.GetKeyDown(KeyCode.Alpha1))
            BuffMonsters(0);
#endif

        for (int eventIdx = 0; eventIdx < LevelEventsList.Count; eventIdx++)
        {
            LevelEventsList[eventIdx].LevelEvent.EventUpdate();

            #region Count Down To Reaction To Finish
            // Every event gets EventUpdate each frame; only flagged entries count down.
            if (!_countDownFilter[eventIdx])
                continue;

            LevelEventsList[eventIdx].Trigger.TimeOffset -= Time.deltaTime;

            if (LevelEventsList[eventIdx].Trigger.TimeOffset > 0)
                continue;
            
            TriggerEvent(LevelEventsList[eventIdx].LevelEvent);
            _countDownFilter[eventIdx] = false;
            // The delay is set back after firing, so a second trigger of the same entry waits its
            // configured offset again.
            LevelEventsList[eventIdx].Trigger.TimeOffset = LevelEventsList[eventIdx].Trigger.Delay;
            #endregion
        }

    }

    /// <summary>
    /// Flags every entry that follows this ID; several entries can share a predecessor and then run
    /// in parallel.
    /// </summary>
    public void EventHasFinished(int id)
    {
        for (int eventIdx = 0; eventIdx < LevelEventsList.Count; eventIdx++)
        {
            if (LevelEventsList[eventIdx].Trigger.PreviousEventId != id)
                continue;
            
            _countDownFilter[eventIdx] = true;
        }
    }

    public void SummonWave(MonsterWave wave)
    {
        if(OnSummonWave != null)
            OnSummonWave(wave);

        // Passes the total number of wave events inserted, not the index of this wave.
        if(OnWaveSpawned != null)
            OnWaveSpawned(_numberOfWaves);
    }

    public void SpawnBoss()
    {
        if (OnSpawnBoss != null)
            OnSpawnBoss();
    }

    public void SpawnDinoBoss()
    {
        if (OnSpawnDinoBoss != null)
            OnSpawnDinoBoss();
    }

    public void SpawnPowerUp(int type)
    {
        if (OnSpawnPowerUp != null)
            OnSpawnPowerUp(type);
    }

    public void BreakOver()
    {
        
    }

    /// <summary>
    /// Sets the game-over flag before the board is cleared, so no event started from a handler can
    /// run.
    /// </summary>
    public void ClearLevelEvents()
    {
        _gameOver = true;

        if (OnClearBoard != null)
            OnClearBoard();
    }

    public void ToggleDay()
    {
        if (OnToggleDay != null)
            OnToggleDay();
    }

    public void ToggleNight()
    {
        if (OnToggleNight != null)
            OnToggleNight();
    }

    /// <summary>
    /// The tries counter is raised only after the payout, so the reduction applies from the next
    /// win; it is not raised when no one listens to OnGameOver.
    /// </summary>
    public void FinishedGame()
    {
        Debug.Log("THE END!");
        if (OnGameOver != null)
        {
            OnGameOver(true, 3, CalculateCoinsForLevel(DataStorage.Instance.persistentObject.CurrentLevel) * DataStorage.Instance.persistentObject.Factor);
            DataStorage.Instance.persistentObject.NumberOfTries[DataStorage.Instance.persistentObject.CurrentLevel]++;
        }
    }

    /// <summary>
    /// Adds (max - min)/(levels - 1) using integer division, then rounds down to a multiple of 10.
    /// With 10000, 3000, 50: 7000/49 = 142, so 3000 becomes 3140. nrOfLevels of 1 divides by zero.
    /// </summary>
    private int CalculateCoins(int baseAmount, int maxAmount, int minAmount, int nrOfLevels)
    {
        float tAmount = baseAmount + (maxAmount - minAmount)/(nrOfLevels - 1);
        int newAmount = (int) tAmount;
        newAmount = newAmount/10;
        newAmount = newAmount*10;
        return newAmount;
    }

    /// <summary>
    /// Coins grow by 142 per level from 3000, rounded down to tens: level 0 gives 3000, level 2
    /// gives 3280.
    /// </summary>
    private int CalculateCoinsForLevel(int lvlNumber, bool isWin = true)
    {
        int amount = 3000;
        for (int i = 0; i < lvlNumber; i++)
        {
            amount = CalculateCoins(amount, 10000, 3000, 50);
        }

        // A loss pays an eighth, rounded down to tens: 3000 gives 370.
        if (!isWin)
        {
            amount /= 8;
            amount /= 10;
            amount *= 10;
        }
        else
        {
            // Wins pay full on the first try, then 3/4, 1/2 and 1/4; four or more tries fall
            // through with no reduction. Example: 3000 on the second try gives 2250.
            switch (DataStorage.Instance.persistentObject.NumberOfTries[DataStorage.Instance.persistentObject.CurrentLevel])
            {
                case 0:
                    //Skip reduction
                    break;
                case 1:
                    amount = (3*amount)/4;
                    amount /= 10;
                    amount *= 10;
                    break;
                case 2:
                    amount = amount/2;
                    amount /= 10;
                    amount *= 10;
                    break;
                case 3:
                     amount = amount / 4;
                    amount /= 10;
                    amount *= 10;
                    break;
            }
        }

        return amount;
    }

    public void ShowMonsterInfo(int type)
    {
        if (OnMonsterInfoShow != null)
            OnMonsterInfoShow(type);
    }

    public void UnlockThese(List<string> unlockables)
    {
        if (OnUnlock != null)
            OnUnlock(unlockables);
    }

    public void BuffMonsters(int type)
    {
        if (OnSummonBuffingBoss != null)
            OnSummonBuffingBoss(type);
    }

    public void SpawnTutorialShoot()
    {
        if(OnSpawnShootTutorial != null)
            OnSpawnShootTutorial();
    }

    public void SpawnTutorialBomb()
    {
        if(OnSpawnBombTutorial != null)
            OnSpawnBombTutorial();
    }

    public void SpawnTutorialSteroid()
    {
        if (OnSpawnSteroidTutorial != null)
            OnSpawnSteroidTutorial();
    }

    public void SpawnTutorialArmaggeddon()
    {
        if (OnSpawnArmaggeddonTutorial != null)
            OnSpawnArmaggeddonTutorial();
    }

    public void SpawnTutorialCrit()
    {
        if (OnSpawnCritTutorial != null)
            OnSpawnCritTutorial();
    }

    public void PlayBAnim(int animation)
    {
        if(OnSpawnBackAnimation != null)
            OnSpawnBackAnimation(animation);
    }
}
