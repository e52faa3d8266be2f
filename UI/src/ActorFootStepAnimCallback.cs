/*
 * Gives a MonoBehaviour two step handlers, OnStep0 and OnStep1, whose bodies are empty.
 */
using UnityEngine;

public class ActorFootStepAnimCallback : MonoBehaviour {

    protected void OnStep0()
    {
    }

    protected void OnStep1()
    {
    }
}
