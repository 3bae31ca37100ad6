/*
 * Defines the event kinds the director chains: each start does one action through DirectorRef, and
 * each finish reports its ID so the director flags the entries that follow it. Most kinds finish
 * inside EventStart. Wave, boss and tutorial events finish only when something calls EventFinish,
 * which the director does on matching game events. BreakEvent and FinishEvent finish from
 * EventUpdate once their own timer runs out. DirectorRef must be set before a start or finish,
 * which InsertEvent and StartEventSystem do.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelEvent
{
    public LevelEventDirector DirectorRef;
    /// <summary>
    /// ID is matched against every entry's Trigger.PreviousEventId; it need not be unique, and all
    /// followers of a shared ID are flagged whenever any event with it finishes.
    /// </summary>
    public int ID;
    
    public LevelEvent()
    {
    }

    public virtual void EventStart()
    {
    }

    public virtual void EventFinish()
    {
        // The director's Update loop may be mid-iteration here, so a flagged entry later in the
        // list counts down this same frame, and with a zero delay it starts at once; an earlier
        // entry waits until the next frame.
        DirectorRef.EventHasFinished(ID);
    }

    public virtual void EventUpdate()
    {
    }
}

public class StartLevelEvent : LevelEvent
{
    private float _duration;

    public StartLevelEvent()
    {
        ID = 0;
        _duration = 1f;
    }

    /// <summary>
    /// This event is triggered by the director but never inserted in its list, so finishing here is
    /// the only thing it does.
    /// </summary>
    public override void EventStart()
    {
        base.EventStart();
        EventFinish();
    }

    public override void EventFinish()
    {
        base.EventFinish();
    }

    public override void EventUpdate()
    {
    }
}

/// <summary>
/// Followers of a wave event wait for God.OnWaveCleared to report Wave.Index, not for the wave to
/// spawn.
/// </summary>
public class WaveEvent : LevelEvent
{
	public MonsterWave Wave;

    public WaveEvent(int id, MonsterWave wave)
    {
		Wave = wave;
        ID = id;
    }

    public override void EventStart()
    {
        base.EventStart();
        // Trigger Event Without delay = spawn this Wave
        DirectorRef.SummonWave(Wave);
    }

    public override void EventFinish()
    {
        base.EventFinish();
    }
}

public class BossEvent : LevelEvent
{
    public BossEvent(int id)
    {
        ID = id;
    }

    public override void EventStart()
    {
        base.EventStart();
        DirectorRef.SpawnBoss();
    }

    public override void EventFinish()
    {
        base.EventFinish();
    }
}

public class DinoBossEvent : LevelEvent
{
    public DinoBossEvent(int id)
    {
        ID = id;
    }

    public override void EventStart()
    {
        base.EventStart();
        DirectorRef.SpawnDinoBoss();
    }

    public override void EventFinish()
    {
        base.EventFinish();
    }
}

public class BossBuffEvent : LevelEvent
{
    private int _type;

    public BossBuffEvent(int id, int type)
    {
        ID = id;
        _type = type;
    }

    /// <summary>
    /// Buffing and finishing in one call lets followers start counting down straight away; the
    /// other instant kinds below work the same way.
    /// </summary>
    public override void EventStart()
    {
        base.EventStart();
        DirectorRef.BuffMonsters(_type);
        EventFinish();
    }

    public override void EventFinish()
    {
        base.EventFinish();
    }
}

public class PowerUpSpawnEvent : LevelEvent
{
    public int Type;

    public PowerUpSpawnEvent(int id, int type)
    {
        ID = id;
        Type = type;
    }

    public override void EventStart()
    {
        base.EventStart();
        DirectorRef.SpawnPowerUp(Type);
        EventFinish();
    }

    public override void EventFinish()
    {
        base.EventFinish();
    }
}

public class ShootTutorialEvent : LevelEvent
{
    public ShootTutorialEvent(int id)
    {
        ID = id;
    }

    public override void EventStart()
    {
        base.EventStart();
        DirectorRef.SpawnTutorialShoot();
    }

    public override void EventFinish()
    {
        base.EventFinish();
    }
}

public class CritTutorialEvent : LevelEvent
{
    public CritTutorialEvent(int id)
    {
        ID = id;
    }

    public override void EventStart()
    {
        base.EventStart();
        DirectorRef.SpawnTutorialCrit();
    }

    public override void EventFinish()
    {
        base.EventFinish();
    }
}

public class BombTutorialEvent : LevelEvent
{
    public BombTutorialEvent(int id)
    {
        ID = id;
    }

    public override void EventStart()
    {
        base.EventStart();
        DirectorRef.SpawnTutorialBomb();
    }

    public override void EventFinish()
    {
        base.EventFinish();
    }
}

public class SteroidTutorialEvent : LevelEvent
{
    public SteroidTutorialEvent(int id)
    {
        ID = id;
    }

    public override void EventStart()
    {
        base.EventStart();
        DirectorRef.SpawnTutorialSteroid();
    }

    public override void EventFinish()
    {
        base.EventFinish();
    }
}

public class ArmaggeddonTutorialEvent : LevelEvent
{
    public ArmaggeddonTutorialEvent(int id)
    {
        ID = id;
    }

    public override void EventStart()
    {
        base.EventStart();
        DirectorRef.SpawnTutorialArmaggeddon();
    }

    public override void EventFinish()
    {
        base.EventFinish();
    }
}

public class BreakEvent : LevelEvent
{
    private float _duration;
    private bool _isOver;

    public BreakEvent(int id, float duration)
    {
        ID = id;
        _duration = duration;
        // With _isOver true, EventUpdate, which the director calls every frame for every entry,
        // does nothing until the break starts.
        _isOver = true;
    }

    public override void EventStart()
    {
        base.EventStart();
        _isOver = false;
    }

    public override void EventFinish()
    {
        base.EventFinish();
        DirectorRef.BreakOver();
    }

    public override void EventUpdate()
    {
        base.EventUpdate();

        if (_isOver)
            return;

        // Example: a 5-second break at 60 frames per second finishes about 300 updates after its
        // start, and then _isOver stops further countdown.
        _duration -= Time.deltaTime;

        if (_duration > 0)
            return;

        _isOver = true;
        EventFinish();
    }


}

public class PlayBackgroundAnimationEvent : LevelEvent
{
    private int _animation;

    public PlayBackgroundAnimationEvent(int id, int anim)
    {
        ID = id;
        _animation = anim;
    }
    
    public override void EventStart()
    {
        base.EventStart();
        DirectorRef.PlayBAnim(_animation);
        EventFinish();
    }

    public override void EventFinish()
    {
        base.EventFinish();
    }

    public override void EventUpdate()
    {
        base.EventUpdate();
    }
}

public class ToggleDay : LevelEvent
{
    public ToggleDay(int id)
    {
        ID = id;
    }
    
    public override void EventStart()
    {
        base.EventStart();
        DirectorRef.ToggleDay();
        EventFinish();
    }

    public override void EventFinish()
    {
        base.EventFinish();
    }

    public override void EventUpdate()
    {
        base.EventUpdate();
    }
}

public class ToggleNight : LevelEvent
{
    public ToggleNight(int id)
    {
        ID = id;
    }

    public override void EventStart()
    {
        base.EventStart();
        DirectorRef.ToggleNight();
        EventFinish();
    }

    public override void EventFinish()
    {
        base.EventFinish();
    }

    public override void EventUpdate()
    {
        base.EventUpdate();
    }
}

public class UnlockedEvent : LevelEvent
{
    private List<string> _unlockables;

    /// <summary>
    /// The list is kept by reference and handed to OnUnlock as is, so listeners see its contents at
    /// start time.
    /// </summary>
    public UnlockedEvent(int id, List<string> list)
    {
        ID = id;
        _unlockables = list;
    }

    public override void EventStart()
    {
        base.EventStart();
        DirectorRef.UnlockThese(_unlockables);
        EventFinish();
    }

    public override void EventFinish()
    {
        base.EventFinish();
    }
}

public class MonsterInfoEvent : LevelEvent
{
    public int Type;

    public MonsterInfoEvent(int id, int type)
    {
        ID = id;
        Type = type;
    }
    
    public override void EventStart()
    {
        base.EventStart();
        DirectorRef.ShowMonsterInfo(Type);
        EventFinish();
    }

    public override void EventFinish()
    {
        base.EventFinish();
    }

    public override void EventUpdate()
    {
    }
}

public class FinishEvent : LevelEvent
{
    private  float _duration = 2f;
    private  bool _isOver = true;

    public FinishEvent()
    {
        // A trigger naming -1 is flagged when this finishes, but TriggerEvent starts nothing after
        // ClearLevelEvents.
        ID = -1;
        _isOver = true;
    }

    public override void EventStart()
    {
        base.EventStart();
        _isOver = false;
        // ClearLevelEvents sets the game-over flag, so nothing else starts during the 2-second
        // timer; the timer still runs because the director keeps calling EventUpdate on every
        // inserted entry.
        DirectorRef.ClearLevelEvents();
    }

    public override void EventUpdate()
    {
        base.EventUpdate();

        if (_isOver)
            return;

        _duration -= Time.deltaTime;

        if (_duration > 0)
            return;

        _isOver = true;
        EventFinish();
    }

    public override void EventFinish()
    {
        base.EventFinish();
        // FinishedGame pays the win coins once the timer ends.
        DirectorRef.FinishedGame();
    }
}
