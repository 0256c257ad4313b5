/*
 * Keeps its game object alive across scene loads; Start and Update do nothing.
 */
using UnityEngine;

public class RemainActive : MonoBehaviour {
	
	void Awake(){

		DontDestroyOnLoad (this.gameObject);
	}

	void Start () 
	{
	}
	
	void Update () 
	{
	}
}
