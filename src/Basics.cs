/*
 * Initializes DOTween, then yoyos each cube forever by a (-2, 2, 0) offset, one through the
 * shortcut and one through the generic tween.
 */
using UnityEngine;
using DG.Tweening;

public class Basics : MonoBehaviour
{
	public Transform cubeA;
	public Transform cubeB;

	// Start is called before the first frame update
	void Start()
	{
		DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

		cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative(true).SetLoops(-1, LoopType.Yoyo);
		DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0), 1).SetRelative(true).SetLoops(-1, LoopType.Yoyo);
	}
}
