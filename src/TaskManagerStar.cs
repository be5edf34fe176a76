using UnityEngine;

public class TaskManagerStar : TaskManager
{
	// The end of the star task ends star mode, and Player brings the normal tasks back
	protected override void finishTask()
	{
		Player.starTasks = false;
	}
}
