using UnityEngine;

public class TaskManagerStar : TaskManager
{
	// The star task rewards more, and its end ends star mode, so that Player brings the normal tasks back
	protected override void finishTask()
	{
		Utils.newAddPlayerPoints += 50;
		Player.starTasks = false;
	}
}
