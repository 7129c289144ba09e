/*
 * Keeps its object alive across scene loads and adds it to a static list shared by all instances.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyDontDestroyOnLoad : MonoBehaviour
{
	public static List<GameObject> ListDontDestroyOnLoads = new List<GameObject>();

	void Start()
	{
		DontDestroyOnLoad(this.gameObject);
		ListDontDestroyOnLoads.Add(this.gameObject);
	}

	void Update()
	{
	}
}
