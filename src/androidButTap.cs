using UnityEngine;

public class androidButTap
{
	/// <summary>
	/// True in the frame the device's back key goes down.
	/// </summary>
	public static bool tapExit()
	{
		return Input.GetKeyDown(KeyCode.Escape);
	}
}
