/*
 * Picks a random body part and touch count, shows progress as "part done/needed", counts only
 * touches of that part and, when the count is met, pays points through finishTask and draws a new
 * task by rerunning Awake.
 */
using UnityEngine;

public class TaskManager : MonoBehaviour
{
	[SerializeField]
	private tk2dTextMesh	taskText;
	private string			part;
	private int				needed;
	private int				done;

	// Sets a new task: a number of touches with one body part
	void Awake()
	{
		string[] parts = { "head", "foot_left", "foot_right" };
		part = parts[Random.Range(0, parts.Length)];
		needed = Random.Range(3, 8);
		done = 0;
		showTask();
	}

	void vertificationTask(string touched)
	{
		if(touched != part)
			return;
		done++;
		if(done < needed)
		{
			showTask();
			return;
		}
		finishTask();
		Awake();
	}

	protected virtual void finishTask()
	{
		Utils.newAddPlayerPoints += 10;
	}

	private void showTask()
	{
		taskText.text = part + " " + done + "/" + needed;
		taskText.Commit();
	}
}
