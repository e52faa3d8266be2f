// Stand-in for PigeonCoopToolkit's trail effects: components holding their settings; no trail is drawn or kept.
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
    public abstract class TrailRenderer_Base : MonoBehaviour
    {
        public bool Emit = true;

        // Moves the trail's points with the object; no points are kept here, so there is nothing to move.
        public void Translate(Vector3 t) { }
    }

    public class SmokePlume : TrailRenderer_Base
    {
        public Vector3 ConstantForce;
    }
}

namespace PigeonCoopToolkit.Utillities
{
    [System.Serializable]
    public class Range
    {
        public float Min;
        public float Max;
    }
}
