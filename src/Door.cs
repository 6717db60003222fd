/*
 * Cycles a two-wing door through closed wait, opening, open wait and closing. The enum default
 * starts it closed. stageTime counts up each frame and is reset to zero on every stage change.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
	//Main parts of the door
	public GameObject leftWing;
	public GameObject rightWing;

	//Clock variables
	private DoorStage currentStage;
	private float stageTime;
	/// <summary>
	/// Each wait lasts 1 second and each swing lasts 0.2 seconds.
	/// </summary>
	private float waitTime = 1.0f;
	private float moveTime = 0.2f;

	//Movement variables
	private Vector3 lRotationVector;
	/// <summary>
	/// The wings open in opposite directions, to +90 and -90 degrees about y.
	/// </summary>
	private Vector3 rRotationVector;

	private void Start()
	{
		this.lRotationVector = new Vector3(0.0f, 90.0f, 0.0f);
		this.rRotationVector = new Vector3(0.0f, -90.0f, 0.0f);
	}

	private void Update()
	{
		//Clock
		this.stageTime += Time.deltaTime;

		//Door logic
		switch (this.currentStage)
		{
			case DoorStage.ClosedWaiting:
			{
				if (this.stageTime >= this.waitTime)
				{
					this.currentStage = DoorStage.Opening;
					this.stageTime = 0.0f;
				}
				break;
			}
			case DoorStage.OpenWaiting:
			{
				if (stageTime >= this.waitTime)
				{
					this.currentStage = DoorStage.Closing;
					this.stageTime = 0.0f;
				}
				break;
			}
			case DoorStage.Opening:
			{
				// The lerp fraction is stageTime/moveTime, so at 0.1 s the left wing is at 45
				// degrees.
				if (this.stageTime <= this.moveTime)
				{
					//Move
					this.leftWing.transform.localRotation = Quaternion.Euler(Vector3.Lerp(Vector3.zero, this.lRotationVector, this.stageTime / this.moveTime));
					this.rightWing.transform.localRotation = Quaternion.Euler(Vector3.Lerp(Vector3.zero, this.rRotationVector, this.stageTime / this.moveTime));
				}
				else
				{
					// The last frame can land short of the end pose, so the wings are snapped to
					// it exactly. Any time past the threshold is dropped by the reset.
					this.currentStage = DoorStage.OpenWaiting;
					this.stageTime = 0.0f;
					this.leftWing.transform.localRotation = Quaternion.Euler(this.lRotationVector);
					this.rightWing.transform.localRotation = Quaternion.Euler(this.rRotationVector);
				}
				break;
			}
			case DoorStage.Closing:
			{
				if (this.stageTime <= this.moveTime)
				{
					//Move
					this.leftWing.transform.localRotation = Quaternion.Euler(Vector3.Lerp(this.lRotationVector, Vector3.zero, this.stageTime / this.moveTime));
					this.rightWing.transform.localRotation = Quaternion.Euler(Vector3.Lerp(this.rRotationVector, Vector3.zero, this.stageTime / this.moveTime));
				}
				else
				{
					// Snaps the wings shut and restarts the cycle at the closed wait.
					this.currentStage = DoorStage.ClosedWaiting;
					this.stageTime = 0.0f;
					this.leftWing.transform.localRotation = Quaternion.Euler(Vector3.zero);
					this.rightWing.transform.localRotation = Quaternion.Euler(Vector3.zero);
				}
				break;
			}
		}
	}

	/**
	 * Door States
	 */
	private enum DoorStage
	{
		ClosedWaiting,
		Opening,
		OpenWaiting,
		Closing
	}
}
