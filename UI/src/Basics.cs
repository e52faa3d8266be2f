using UnityEngine;
using DG.Tweening;

/// <summary>
/// Shows how to create bouncy, round (and incredibly useless) objects using relative and loops
/// </summary>
public class Basics : MonoBehaviour
{
    public Transform cubeA;
    public Transform cubeB;

    /// <summary>
    /// SetRelative makes the target an offset from the start position, so each cube yoyos between
    /// its start and start plus (-2, 2, 0), forever.
    /// </summary>
    void Start()
    {
        //init DOTween's options as you like it once
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        //create a tween that moves a cube 2 unit up and back down (and back up and so on thanks to the -1 infinite loop)
        cubeA
            .DOMove(new Vector3(-2, 2, 0), 1)
            .SetRelative()
            .SetLoops(-1, LoopType.Yoyo);

        //alternately to be able to use .DOMove as a shortcut you can use .DOMoveX(2, 1), .DOMoveY(2, 1), etc
        DOTween.To(
            () => cubeB.position,
            x => cubeB.position = x,
            new Vector3(-2, 2, 0),
            1
        )
            .SetRelative()
            .SetLoops(-1, LoopType.Yoyo);
    }
}
