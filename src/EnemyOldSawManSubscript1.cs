/*
 * Handlers on a child of the saw enemy. TriggerPlayDeadType forwards to the parent EnemyController
 * and plays the cut sound. The other handlers swap saw sounds, play the cut sound, or raise the
 * saw's sorting order and show blood.
 */
using UnityEngine;

public class EnemyOldSawManSubscript1 : MonoBehaviour
{
	public Renderer SawRenderer;
	public AudioSource sawSound1;
	public AudioSource sawSound2;
	public AudioSource cutSound;
	public GameObject blood;

	// Use this for initialization
	void Start()
	{
	}

	public void TriggerPlayDeadType()
	{
		GetComponentInParent<EnemyController>().TriggerPlayDeadType();
		cutSound.Play();
	}

	public void TriggerChangeRenderOrder()
	{
		SawRenderer.sortingOrder = 500;
		blood.SetActive(true);
	}

	public void TriggerPlayCutSound()
	{
		cutSound.Play();
	}

	public void TriggerPlaySawSound2()
	{
		sawSound2.Play();
		sawSound1.Stop();
	}
	// Update is called once per frame
	void Update()
	{
		
	}
}
