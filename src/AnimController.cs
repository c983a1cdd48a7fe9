/*
 * Each frame, plays the clips that match the requested state; Idle and JumpDown act once and then
 * reset to None, while Run stays set.
 */
using UnityEngine;

public class AnimController : MonoBehaviour
{
	public AnimState animState = AnimState.None;
	public Animation environmentAnim;
	public Animation playerUpperBody;
	public Animation playerBody;

	void Update()
	{
		switch(animState)
		{
		case AnimState.Idle:
			// Rewinds and freezes both run clips so the body rests on the first pose.
			playerUpperBody["Run"].time = 0f;
			playerBody["Run"].time = 0f;
			playerUpperBody["Run"].speed = 0f;
			playerBody["Run"].speed = 0f;
			animState = AnimState.None;
			break;

		case AnimState.Run:
			playerUpperBody["Run"].speed = 1f;
			playerBody["Run"].speed = 1.3f;
			playerUpperBody.Play("Run");
			playerBody.Play("Run");
			break;

		case AnimState.JumpDown:
			environmentAnim.Play("JumpDown");
			animState = AnimState.None;
			break;
		}
	}
}
