/*
 * Randomly spawns copies of a LevelObject prefab at a uniform point inside the box from mins to
 * maxs. Once the minimum gap has passed, chance, the per-physics-step spawn probability, grows
 * every frame; it can reset after a spawn. Its start value and growth rate can be read by
 * reflection from the current level's LevelData fields named readLevelChanceFor + "Chance" and
 * readLevelChanceFor + "Scalar". A game restart reloads those values and restarts the gap timer.
 */
using System;
using System.Reflection;
using UnityEngine;

public class LevelObjectSpawner : MonoBehaviour
{
    public LevelObject spawnMe;
    public string readLevelChanceFor = string.Empty;
    public float chance = 0.001f;
    public float emitScalar = 0.0003f;
    private float initialChance;
    private float initialScalar;
    public Vector3 mins;
    public Vector3 maxs;
    public bool resetChanceAndScalarOnSpawn;
    public float minTimeBetweenSpawns;
    private float spawnTimer = 0.0f;

    public void Start()
    {
       if (this.readLevelChanceFor != string.Empty)
       {
            // The named LevelData fields must exist as public floats.
            var field = typeof(LevelData).GetField(this.readLevelChanceFor + "Chance");
            this.chance = (float)field.GetValue(Daemon.instance.levels[Daemon.currentLevel]);

            field = typeof(LevelData).GetField(this.readLevelChanceFor + "Scalar");
            this.emitScalar = (float)field.GetValue(Daemon.instance.levels[Daemon.currentLevel]);
        }

        this.initialChance = this.chance;
        this.initialScalar = this.emitScalar;

        // Only the reset values are halved here; the first spawn still uses the unhalved chance.
        if (OSUtil.IsLowProcessor)
        {
            this.initialChance *= 0.5f;
            this.initialScalar *= 0.5f;
        }
    }

    public void FixedUpdate()
    {
        // The roll happens once per physics step, so the real spawn rate also depends on the fixed
        // timestep.
        if (this.spawnTimer > this.minTimeBetweenSpawns && Game.instance.state == GameState.Playing && this.spawnMe != null && UnityEngine.Random.value < this.chance)
        {
            this.spawnTimer = 0;

            Instantiate(this.spawnMe, new Vector3(UnityEngine.Random.Range(this.mins.x, this.maxs.x), UnityEngine.Random.Range(this.mins.y, this.maxs.y), UnityEngine.Random.Range(this.mins.z, this.maxs.z)), UnityEngine.Quaternion.identity);
            if (this.resetChanceAndScalarOnSpawn)
            {
                this.chance = this.initialChance;
                this.emitScalar = this.initialScalar;
            }
        }
    }

    public void Update()
    {
        this.spawnTimer += Time.deltaTime;

        if (this.spawnTimer > this.minTimeBetweenSpawns) 
        {
            // chance approaches 1 but never passes it: from 0.001 with emitScalar 0.0003, one
            // second adds about 0.0003 * 0.999, giving roughly 0.0013.
            this.chance += this.emitScalar * Time.deltaTime * (1.0f - this.chance);
        }

        if (Game.restarting)
        {
            if (this.readLevelChanceFor != string.Empty)
            {
                var field = typeof(LevelData).GetField(this.readLevelChanceFor + "Chance");
                this.chance = (float)field.GetValue(Daemon.instance.levels[Daemon.currentLevel]);

                field = typeof(LevelData).GetField(this.readLevelChanceFor + "Scalar");
                this.emitScalar = (float)field.GetValue(Daemon.instance.levels[Daemon.currentLevel]);
            }
            else
            {
                // Without level data, a restart resets chance but keeps the grown emitScalar.
                this.chance = this.initialChance;
            }
            this.spawnTimer = 0;
        }
    }
}
