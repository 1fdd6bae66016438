/*
 * Holds one level's tuning values and its saved records. The three record properties load from
 * PlayerPrefs on first read and write back on every set. Their keys are the level's name plus a
 * suffix, so renaming a level separates it from records saved under the old name.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelData {

	public string name = "Level";
	public string localizedName;
	public Texture2D preview;
	public bool unlocked = false;
	public int unlockRequirement;
	
	public float bigFishChance;
	public float midFishChance;
	public float lilFishChance;
	public float zigFishChance;
	public float gunFishChance;
	public float shieldFishChance;
	public float anchorChance;
	public float mineChance;
	public float upwellingChance;

	public float shootingmineChance;
	
	/// <summary>
	/// -1 marks the value as not loaded yet; the first get reads the stored value, or 0 if the key
	/// is absent.
	/// </summary>
	int _highScore = -1;
	public int highScore {
		get {
			if(_highScore == -1) {
				if(PlayerPrefs.HasKey(name + "_best") ) {
					_highScore = PlayerPrefs.GetInt(name + "_best");
				}
				else {
					_highScore = 0;
				}
			} return _highScore;
		} set {
			_highScore = value;
			// Each assignment writes to PlayerPrefs at once, so the value persists without a
			// separate save step in this class.
			PlayerPrefs.SetInt(name + "_best", value);
		}
	}
	
	int _killScore = -1;
	public int killScore {
		get {
			if(_killScore == -1) {
				if(PlayerPrefs.HasKey(name + "_kills") ) {
					_killScore = PlayerPrefs.GetInt(name + "_kills");
				}
				else {
					_killScore = 0;
				}
			} return _killScore;
		} set {
			_killScore = value;
			PlayerPrefs.SetInt(name + "_kills", value);
		}
	}
	
	int _distScore = -1;
	public int distScore {
		get {
			if(_distScore == -1) {
				if(PlayerPrefs.HasKey(name + "_dist") ) {
					_distScore = PlayerPrefs.GetInt(name + "_dist");
				}
				else {
					_distScore = 0;
				}
			} return _distScore;
		} set {
			_distScore = value;
			PlayerPrefs.SetInt(name + "_dist", value);
		}
	}
	
	public float bigFishScalar = 0.0003f;
	public float midFishScalar = 0.0003f;
	public float lilFishScalar = 0.0003f;
	public float zigFishScalar = 0.0003f;
	public float gunFishScalar = 0.0003f;
	public float shieldFishScalar = 0.0003f;
	public float anchorScalar = 0.0003f;
	public float mineScalar = 0.0003f;
	public float upwellingScalar = 0.0003f;

	public float shootingmineScalar = 0.00001f;
}
