/*
 * Stores the arguments of one die roll and wraps its Die component, so the roll state and value
 * can be read and the roll can be redone with the same parameters.
 */
using UnityEngine;

class RollingDie {
	public GameObject gameObject;
	public Die die;
	public string name = string.Empty;
	public string mat;
	public Vector3 spawnPoint;
	public Vector3 force;
	
	public RollingDie(GameObject gameObject, string name, string mat, Vector3 spawnPoint, Vector3 force) {
		this.gameObject = gameObject;
		this.name = name;
		this.mat = mat;
		this.spawnPoint = spawnPoint;
		this.force = force;
		this.die = (Die)gameObject.GetComponent(typeof(Die));
	}
	
	public bool rolling { 
		get {
			return this.die.rolling; 
		}
	}
	
	public int value {
		get { 
			return this.die.value; 
		}
	}
	
	public void ReRoll() {
		// An empty name means no roll was recorded; otherwise it destroys the object and rolls
		// again with the stored settings.
		if (this.name != string.Empty) {
			Object.Destroy(gameObject); 
			Dice.Roll(this.gameObject, this.name, this.mat, this.spawnPoint, this.force);
		}
	}
}
