/*
 * Tracks one wave's enemies. AddEnemy subscribes RemoveEnemy to each enemy's OnKilled, so every
 * death drops that enemy from the list and lowers EnemyCount. Once the count reaches zero or less,
 * OnWaveCleared fires with Idx. BuffWith, KillAllBabies and NukeAllBabies act on each enemy still
 * listed.
 */
using UnityEngine;
using System.Collections.Generic;

public class CurrentWave
{
    public delegate void SimpleIntTransmitter(int n);
    internal List<EnemyScript> Enemies;
    internal readonly int Idx;
    /// <summary>
    /// AddEnemy leaves this unchanged, so if it starts at 0 the first death already clears the
    /// wave.
    /// </summary>
    public int EnemyCount;
    public SimpleIntTransmitter OnWaveCleared;
    public CurrentWave(int idx)
    {
        Enemies = new List<EnemyScript>();
        Idx = idx;
    }

    public void AddEnemy(EnemyScript enemy)
    {
        Enemies.Add(enemy);
        enemy.OnKilled += RemoveEnemy;
    }
    void RemoveEnemy(EnemyScript e)
    {
        e.OnKilled -= RemoveEnemy;
        Enemies.Remove(e);

        EnemyCount--;

        if(CheckIfEmpty())
            if(OnWaveCleared != null)
            {
                OnWaveCleared(Idx);
                // Cleared after firing so that later deaths cannot report the wave twice.
                OnWaveCleared = null;
            }
    }
    public void BuffWith(int val)
    {
        for (int i = 0; i < Enemies.Count; ++i)
        {
            Enemies[i].Buff(val);
        }
    }
    public void KillAllBabies()
    {
        var n = Enemies.Count;
        // Kill leads to OnKilled, which removes the enemy from Enemies during the loop, so the
        // loop walks a copy.
        var tempList = new List<EnemyScript>();
        for(int i = 0; i < n; i++)
        {
            tempList.Add(Enemies[i]);
        }
        for(int i = 0; i < n; i++)
        {
            tempList[i].Kill();
            Debug.Log("KillingEnemy: " + Idx + " -> " + i);
            Debug.Log("Enemy Count is now: " +  Enemies.Count + " / " + n);

        }
        tempList = null; 

    }
    public void NukeAllBabies()
    {
        for (int i = 0; i < Enemies.Count; i++)
        {
            Enemies[i].ApplyDamage(10000);
        }
    }

    public bool CheckIfEmpty()
    {
        return (EnemyCount <= 0);
    }
	

}
