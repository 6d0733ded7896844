// Stand-in for the engine's standard-assets camera image effect: nothing is drawn, only enabled is kept.
using UnityEngine;

public class GrayscaleEffect : MonoBehaviour
{
}
