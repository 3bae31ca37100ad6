/*
 * Holds one wave's monsters, each with a spawn time and armor flag, in three lists matched by
 * position.
 */
using System.Collections.Generic;

public class MonsterWave
{
    internal int Index;
    internal List<EnemyScript> Monsters;
    internal List<bool> HasArmor;
    internal List<float> MonsterSpawnTime;

    public MonsterWave(int idx)
    {
        Index = idx;
        Monsters = new List<EnemyScript>();
        MonsterSpawnTime = new List<float>();
        HasArmor = new List<bool>();
    }

    /// <summary>
    /// All three lists grow together, keeping them aligned.
    /// </summary>
    public void AddMonster(EnemyScript enemy, float spawnTime, bool armored = false)
    {
        Monsters.Add(enemy);
        HasArmor.Add(armored);
        MonsterSpawnTime.Add(spawnTime);
    }
}
