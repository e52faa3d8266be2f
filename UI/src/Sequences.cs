using UnityEngine;
using DG.Tweening;

/// <summary>
/// Shows how to create complex animations using Sequences
/// </summary>
public class Sequences : MonoBehaviour
{
    public Transform target;


    void Start()
    {
        // Creating a sequence is again really easy
        // you can use all the DOTween shortcuts you wish
        Sequence mySequence = DOTween.Sequence();

        // we just append them on a single sequence which will by default run them all in subsequence, 
        // one after the other

        mySequence.Append(target.DOMoveY(2, 1));
        // Join runs the rotation alongside the preceding move, so both fill the first second and
        // the scale starts at 1 s.
        mySequence.Join(target.DORotate(new Vector3(0, 135, 0), 1));

        // After this append the sequence lasts 2 s, which the Insert below reads as the X move's
        // duration.
        mySequence.Append(target.DOScaleY(0.2f, 1));

        // We can even inser animations at a specific time in the sequence.
        // the following line get the length of the sequence which is at this point 2 seconds
        // and add a relative animation at 0.0 seconds in.
        mySequence.Insert(0, target.DOMoveX(4, mySequence.Duration()).SetRelative());

        // to loop the sequence, it still works very easily no mater what happen inside.
        mySequence.SetLoops(4, LoopType.Yoyo);
    }

}
