using UnityEngine;
using System.Collections;

/// <summary>
/// First-time tutorial: step hints (walk both ways, jump, crouch) shown one after another, and a
/// shoot hint. Once finished it is never shown again.
/// </summary>
public class InstructionFirstTime : MonoBehaviour
{
	public static InstructionFirstTime instance;
	public GameObject[] StepHints;
	public GameObject ShootHint;

	private const string FINISHED_KEY = "InstructionFinished";
	private int step = 0;

	void Awake()
	{
		if (PlayerPrefs.GetInt(FINISHED_KEY, 0) == 1)
		{
			Destroy(this);
			return;
		}
		instance = this;
		// The steps move on only through the on-screen buttons, so only mobile shows them.
		if (GameManager.instance.IsMobilePlatform())
		{
			StepHints[0].SetActive(true);
		}
		ShootHint.SetActive(true);
	}

	public IEnumerator ChangeToStep1()
	{
		return ChangeToStep(1);
	}

	public IEnumerator ChangeToStep2()
	{
		return ChangeToStep(2);
	}

	public IEnumerator ChangeToStep3()
	{
		return ChangeToStep(3);
	}

	// Advances only from the step just before; the step moves on at once so repeats do nothing.
	IEnumerator ChangeToStep(int next)
	{
		if (step != next - 1)
		{
			yield break;
		}
		step = next;
		StepHints[next - 1].SetActive(false);
		yield return new WaitForSeconds(1f);
		// Ended meanwhile (ChangeDirectlyToEnd): show nothing more.
		if (instance != this)
		{
			yield break;
		}
		if (next < StepHints.Length)
		{
			StepHints[next].SetActive(true);
		}
		else
		{
			ChangeDirectlyToEnd();
		}
	}

	public void HideShootInstruction()
	{
		ShootHint.SetActive(false);
	}

	public void ChangeDirectlyToEnd()
	{
		foreach (GameObject hint in StepHints)
		{
			hint.SetActive(false);
		}
		ShootHint.SetActive(false);
		PlayerPrefs.SetInt(FINISHED_KEY, 1);
		PlayerPrefs.Save();
		instance = null;
	}
}
