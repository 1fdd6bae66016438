/*
 * Builds and extends the chain of ThingMover tiles for the current level. Start seeds two tiles
 * behind the emitter and one at it. Update appends a random tile whenever the last one has drifted
 * past.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class TileEmitter : MonoBehaviour {
	public ThingMover[] tiles;

	public ThingMover firstTile;

	List<ThingMover> thisLevelTiles;

	ThingMover lastSpawned;

	public void Start(){
		SelectTiles();

		ThingMover t1 = ForceSpawnAhead(100.0f);
		ThingMover t2 = ForceSpawnAhead(50.0f);

		t2.previous = t1;
		t1.next = t2;

		lastSpawned = Instantiate(thisLevelTiles[Random.Range(0,thisLevelTiles.Count)],transform.position,transform.rotation) as ThingMover;
		lastSpawned.previous = t2;
		t2.next = lastSpawned;
	}

	public void Update(){

		

		if(Game.instance.state == GameState.Playing){
			if(Game.restarting){
				Start();
			}else if(lastSpawned.transform.position.x < transform.position.x - 50.0f){
				//ok to spawn the next one?
				ThingMover t = Instantiate(thisLevelTiles[Random.Range(0,thisLevelTiles.Count)],lastSpawned.transform.position + new Vector3(50.0f,0,0),transform.rotation) as ThingMover;

				// A new tile spawns once the last tile is more than 50 units left of the emitter.
				// With the emitter at x 0 and the last tile at -50.1, the new tile lands at -0.1.
				t.previous = lastSpawned;
				lastSpawned.next = t;
				lastSpawned = t;
			}
		}
	}

	public ThingMover ForceSpawnAhead(float dist){
		if(firstTile != null){
			return Instantiate(firstTile,transform.position - new Vector3(dist,0,0),transform.rotation) as ThingMover;
		}else{
			return Instantiate(thisLevelTiles[0],transform.position - new Vector3(dist,0,0),transform.rotation) as ThingMover;
		}
	}

	public void SelectTiles(){
		thisLevelTiles = new List<ThingMover>();


		foreach(ThingMover tile in tiles){
			if(tile.minLevel <= Daemon.currentLevel && tile.maxLevel >= Daemon.currentLevel){
				thisLevelTiles.Add(tile);
				if(tile.firstCard){
					firstTile = tile;
				}
			}
		}

		// If no tile's inclusive level range matches, every tile is used. The last matching
		// firstCard tile found seeds the chain.
		if(thisLevelTiles.Count == 0){
			thisLevelTiles = tiles.ToList<ThingMover>();
		}
	}
}
