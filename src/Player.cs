using UnityEngine;

/// <summary>
/// The player's state that the other scripts read; the gameplay that moves or kills the player sets it.
/// </summary>
public class Player : MonoBehaviour 
{
		public		bool						isdead = false;//player hit the obstacle
		public		bool						isPause = false;//game paused
		public		Vector3						moveDirection;//moving speed
}
