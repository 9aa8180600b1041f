public partial class EnAn_critterBehavior {
	public int state, rnd;
	/// <summary>
	/// The frog test runs killTime plus 0.1 s and then expects the die clip.
	/// </summary>
	public float behavChangeTime, moveSpeed, moveAnimSpeed, rotSpeed, rotTreshold, killTime;
	public float timeOfChange, xStart, zStart, timeCounter, killTimeCounter, rotTimeCounter, lendulet;
	public bool right, move2, stateChangeDone, useMove2;
}
